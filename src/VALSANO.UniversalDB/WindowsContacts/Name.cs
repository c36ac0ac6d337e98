/*
 * Name parts of one Name entry; Contact reads only the first such entry for its name properties.
 */
using System;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Name : EntryBase
    {
        public string FormattedName;
        public string FamilyName;

        public string GivenName;

        public string MiddleName;

        public string NickName;

        public string Title;

    }
}
