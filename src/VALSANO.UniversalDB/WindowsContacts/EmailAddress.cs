/*
 * One email entry whose Type and Address come from child elements and whose labels come from a
 * LabelCollection element containing Label elements.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class EmailAddress : EntryBase
    {
        public string Type;
        public string Address;
        [System.Xml.Serialization.XmlArrayItemAttribute("Label")]
        [System.Xml.Serialization.XmlArray("LabelCollection")]
        public LabelCollection LabelCollection;
        /// <summary>
        /// True only when some label's text is exactly "Preferred"; a missing LabelCollection
        /// counts as not preferred.
        /// </summary>
        public bool IsPreferred
        {
            get
            {
                if (this.LabelCollection != null && this.LabelCollection.ContainsLabel("Preferred"))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
