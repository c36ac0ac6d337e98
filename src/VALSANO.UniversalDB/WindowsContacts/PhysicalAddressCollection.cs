/*
 * A list of addresses that can be searched by role, used by Contact's address properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PhysicalAddressCollection : List<PhysicalAddress>
    {
        /// <summary>
        /// Returns the first non-null address whose label-derived role equals the argument, or null
        /// when none matches; AddressType is recomputed for each entry passed.
        /// </summary>
        public PhysicalAddress GetAddress(AddressTypes AddressType)
        {
            foreach (PhysicalAddress oAddress in this)
            {
                if (oAddress != null && oAddress.AddressType == AddressType) return oAddress;
            }
            return null;
        }
    }
}
