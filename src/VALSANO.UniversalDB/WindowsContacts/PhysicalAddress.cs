/*
 * One postal address read from XML, whose Business or Personal role is derived from its labels
 * rather than stored in a field.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PhysicalAddress : EntryBase
    {

        public string Country;

        public string PostalCode;

        public string Region;

        public string Locality;

        public string Street;

        [System.Xml.Serialization.XmlArrayItemAttribute("Label")]
        [System.Xml.Serialization.XmlArray("LabelCollection")]
        public LabelCollection LabelCollection;

        /// <summary>
        /// Scans the labels in order and returns on the first one that is exactly "Business" or
        /// "Personal", skipping all other labels. Example: the labels Preferred, Personal, Business
        /// give Personal. A null collection, an empty one, or one holding only other labels gives
        /// Undefined. The role is recomputed on every read.
        /// </summary>
        public AddressTypes AddressType
        {
            get
            {
                if (this.LabelCollection != null)
                {
                    foreach (LabelClass oLabel in this.LabelCollection)
                    {
                        if (oLabel != null)
                        {
                            switch (oLabel.Label)
                            {
                                case "Business":
                                    return AddressTypes.Business;
                                case "Personal":
                                    return AddressTypes.Personal;
                                
                            }
                        }
                    }
                }
                return AddressTypes.Undefined;
            }
        }

    }
}
