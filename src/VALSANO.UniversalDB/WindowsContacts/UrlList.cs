/*
 * Looks up a contact's web address by type: UrlList returns the Value of the first Url whose
 * Business or Personal label matches the requested AddressType.
 */
using System;
using System.Collections.Generic;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class UrlList : List<Url>
    {
        /// <summary>
        /// The address of the first URL labelled with the requested type, or null.
        /// </summary>
        public string GetUrl(AddressTypes AddressType)
        {
            foreach (Url oUrl in this)
            {
                // Null entries are skipped. A URL with neither label counts as Undefined, so
                // asking for Undefined returns the first such URL.
                if (oUrl != null && oUrl.AddressType == AddressType) return oUrl.Value;
            }
            return null;
        }
    }

    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Url : LabeledEntry
    {
        public string Value;
    }
}
