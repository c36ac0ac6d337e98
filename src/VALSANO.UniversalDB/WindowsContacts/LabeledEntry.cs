using System;

namespace VALSANO.UniversalDB.WindowsContacts
{
    /// <summary>
    /// An entry typed by its labels, e.g. a phone number labelled Voice and Business.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class LabeledEntry : EntryBase
    {
        [System.Xml.Serialization.XmlArrayItemAttribute("Label")]
        [System.Xml.Serialization.XmlArray("LabelCollection")]
        public LabelCollection LabelCollection;

        public bool HasLabel(string Label)
        {
            return this.LabelCollection != null && this.LabelCollection.ContainsLabel(Label);
        }

        /// <summary>
        /// The first label that is Business or Personal decides, as for PhysicalAddress.
        /// </summary>
        public AddressTypes AddressType
        {
            get
            {
                if (this.LabelCollection != null)
                {
                    foreach (LabelClass oLabel in this.LabelCollection)
                    {
                        if (oLabel == null) continue;
                        if (oLabel.Label == "Business") return AddressTypes.Business;
                        if (oLabel.Label == "Personal") return AddressTypes.Personal;
                    }
                }
                return AddressTypes.Undefined;
            }
        }
    }
}
