/*
 * Base type for contact entries, with an ElementID read from an XML attribute rather than a child
 * element.
 */
using System;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class EntryBase
    {
        [System.Xml.Serialization.XmlAttribute("ElementID")]
        public string ElementID;

    }
}
