/*
 * One contact identifier entry; Contact.ContactID returns the Value of the first one.
 */
using System;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ContactID : EntryBase
    {

        public string Value;

    }
}
