/*
 * Models a contact document as a class that XmlSerializer fills from XML, then flattens its entry
 * lists into single read-only values. ReadFromFile is the entry point: it deserializes one file
 * into a Contact, and the properties then read the collection fields. The name and ID properties
 * take the first list entry, while the address, position and homepage properties search by a
 * Business or Personal role. The phone and date properties delegate to their collection types. The
 * collection-backed properties check their field for null first and return null, or
 * DateTime.MinValue for dates, when that part of the document was absent; nothing is cached, so
 * each read reflects the current field values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    /// <summary>
    /// The XML root element must be named "contact" in the namespace given here, or XmlSerializer
    /// rejects the document. Public fields without attributes map to child elements named after the
    /// field. List-typed fields map to a wrapper element whose items are named after the item type,
    /// e.g. a ContactIDCollection element holding ContactID elements.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.Xml.Serialization.XmlRootAttribute("contact", Namespace = "http://schemas.microsoft.com/Contact", IsNullable = false)]
    public class Contact
    {
        public string Notes;

        public string Gender;

        /// <summary>
        /// Kept as the raw text from the XML; CreationDateAsDateTime parses it on every read.
        /// </summary>
        public string CreationDate;

        /// <summary>
        /// Only the first entry is read, by the ContactID property.
        /// </summary>
        public List<ContactID> ContactIDCollection;

        /// <summary>
        /// Read by Email, which picks a single SMTP address from it.
        /// </summary>
        public List<EmailAddress> EmailAddressCollection;

        /// <summary>
        /// Only the first Name is used, by Title, FirstName, MiddleName, LastName, DisplayName and
        /// NickName.
        /// </summary>
        public List<Name> NameCollection;

        /// <summary>
        /// Searched by role through GetAddress for the Business* and Personal* address properties.
        /// </summary>
        public PhysicalAddressCollection PhysicalAddressCollection;

        /// <summary>
        /// Queried per phone type through GetPhoneNumber by the phone and fax properties.
        /// </summary>
        public PhoneNumberCollection PhoneNumberCollection;

        public UrlList UrlCollection;

        /// <summary>
        /// Searched through GetPosition for the Business role only, by CompanyName, JobTitle,
        /// Department and OfficeLocation.
        /// </summary>
        public PositionCollection PositionCollection;

        public DateCollection DateCollection;

        /// <summary>
        /// Public like the others, so XmlSerializer maps it to an element too; it holds an empty
        /// string when the XML has no such element.
        /// </summary>
        public string FileName="";

        #region ContactMethods
        /// <summary>
        /// Opens the file read-only and deserializes it with a new XmlSerializer for Contact. A
        /// missing file raises the FileStream exception, and XML that does not match the class
        /// raises the serializer's InvalidOperationException; both reach the caller. The finally
        /// block closes the stream on every path, including after a successful return.
        /// </summary>
        public static Contact ReadFromFile(string FileName)
        {
            System.IO.FileStream oTextReader = null;
            System.Xml.Serialization.XmlSerializer oSerializer = null;
            try
            {
                oTextReader = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                oSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Contact));
                return (Contact)oSerializer.Deserialize(oTextReader);
            }
            catch (System.Exception oException)
            {
                throw oException;
            }
            finally
            {
                if (oTextReader != null)
                {
                    oTextReader.Close();
                    oTextReader.Dispose();
                }
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Returns the Value of the first ContactIDCollection entry, or null when the list is null
        /// or empty; later IDs are ignored.
        /// </summary>
        public string ContactID
        {
            get
            {
                if (ContactIDCollection != null && ContactIDCollection.Count > 0)
                {
                    return ContactIDCollection[0].Value;
                }
                return null;
            }
        }
        /// <summary>
        /// Considers only entries whose Type is exactly "SMTP", compared case-sensitively. A
        /// collection with a single entry returns that entry's address if it is SMTP. Otherwise the
        /// first SMTP entry labelled Preferred wins at once, and failing that the first SMTP entry
        /// with a non-null Address is used. Example: [SMTP a, SMTP b labelled Preferred] gives b;
        /// [SMTP a, X400 c] gives a; no SMTP entry at all gives null.
        /// </summary>
        public string Email
        {
            get
            {
                if (EmailAddressCollection != null && EmailAddressCollection.Count > 0)
                {
                    string sDefaultEmail = null;
                    string sPreferredEmail = null;
                    foreach (EmailAddress oEmail in EmailAddressCollection)
                    {
                        if (oEmail != null && oEmail.Type == "SMTP")
                        {

                            // The count covers all entries, not only SMTP ones; a lone non-SMTP
                            // entry never gets here, so the result is null.
                            if (EmailAddressCollection.Count == 1)
                            {
                                //If only one email address is provided, then use it.
                                sPreferredEmail = oEmail.Address;
                                break;
                            }
                            else
                            {
                                // A Preferred entry with a null Address still ends the loop, and
                                // the getter then falls back to any default address found before
                                // it.
                                if (oEmail.IsPreferred)
                                {
                                    //If one of the emails has the preferred label, then use that.
                                    sPreferredEmail = oEmail.Address;
                                    break;
                                }
                                else//Otherwise, we will use the first email address that was returned.
                                {
                                    if (sDefaultEmail == null && oEmail.Address != null)
                                    {
                                        sDefaultEmail = oEmail.Address;
                                    }
                                }
                            }
                        }
                    }
                    if (sPreferredEmail != null)
                    {
                        return sPreferredEmail; 
                    }
                    else
                    {
                        return sDefaultEmail;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// DateTime.TryParse reads the text with the current culture's formats; null or unparseable
        /// text yields DateTime.MinValue instead of an exception.
        /// </summary>
        public DateTime CreationDateAsDateTime
        {
            get
            {
                DateTime dtCreateDate = DateTime.MinValue;
                if (DateTime.TryParse(CreationDate, out dtCreateDate))
                {
                    return dtCreateDate;
                }
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Like the other name properties below, this reads only NameCollection[0]; a null or empty
        /// list gives null.
        /// </summary>
        public string Title
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].Title;
                }
                return null;
            }
        }

        /// <summary>
        /// First name comes from the GivenName field.
        /// </summary>
        public string FirstName
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].GivenName;
                }
                return null;
            }
        }
        public string MiddleName
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].MiddleName;
                }
                return null;
            }
        }
        /// <summary>
        /// Last name comes from the FamilyName field.
        /// </summary>
        public string LastName
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].FamilyName;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the stored FormattedName as is; it is not built from the other name parts.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].FormattedName;
                }
                return null;
            }
        }
        public string NickName
        {
            get
            {
                if (NameCollection != null && NameCollection.Count > 0)
                {
                    return NameCollection[0].NickName;
                }
                return null;
            }
        }
        /// <summary>
        /// Each address getter searches the collection again with GetAddress, which returns the
        /// first address labelled Business, so all Business* properties describe the same entry.
        /// </summary>
        public string BusinessCountry
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oBusinessAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Business);
                if (oBusinessAddress != null)
                {
                    return oBusinessAddress.Country;
                }
                return null;
            }
        }
        public string BusinessRegion
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oBusinessAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Business);
                if (oBusinessAddress != null)
                {
                    return oBusinessAddress.Region;
                }
                return null;
            }
        }
        /// <summary>
        /// City comes from the Locality field.
        /// </summary>
        public string BusinessCity
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oBusinessAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Business);
                if (oBusinessAddress != null)
                {
                    return oBusinessAddress.Locality;
                }
                return null;
            }
        }
        public string BusinessPostalCode
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oBusinessAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Business);
                if (oBusinessAddress != null)
                {
                    return oBusinessAddress.PostalCode;
                }
                return null;
            }
        }
        public string BusinessStreet
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oBusinessAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Business);
                if (oBusinessAddress != null)
                {
                    return oBusinessAddress.Street;
                }
                return null;
            }
        }
        /// <summary>
        /// The Personal* properties use the first address labelled Personal; an address with
        /// neither label is never returned by these getters.
        /// </summary>
        public string PersonalCountry
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oHomeAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Personal);
                if (oHomeAddress != null)
                {
                    return oHomeAddress.Country;
                }
                return null;
            }
        }
        public string PersonalRegion
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oHomeAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Personal);
                if (oHomeAddress != null)
                {
                    return oHomeAddress.Region;
                }
                return null;
            }
        }
        /// <summary>
        /// City comes from the Locality field, as for the business address.
        /// </summary>
        public string PersonalCity
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oHomeAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Personal);
                if (oHomeAddress != null)
                {
                    return oHomeAddress.Locality;
                }
                return null;
            }
        }
        public string PersonalPostalCode
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oHomeAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Personal);
                if (oHomeAddress != null)
                {
                    return oHomeAddress.PostalCode;
                }
                return null;
            }
        }
        public string PersonalStreet
        {
            get
            {
                if (this.PhysicalAddressCollection == null) return null;
                PhysicalAddress oHomeAddress = this.PhysicalAddressCollection.GetAddress(AddressTypes.Personal);
                if (oHomeAddress != null)
                {
                    return oHomeAddress.Street;
                }
                return null;
            }
        }
        /// <summary>
        /// The phone properties guard only against a null collection and return whatever
        /// GetPhoneNumber yields for the requested type.
        /// </summary>
        public string CellularPhone
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.Cellular);
            }
        }
        public string PagerNumber
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.Pager);
            }
        }
        public string BusinessFax
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.FaxBusiness);
            }
        }
        public string BusinessPhone
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.VoiceBusiness);
            }
        }
        public string PersonalFax
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.FaxPersonal);
            }
        }
        public string PersonalPhone
        {
            get
            {
                if (this.PhoneNumberCollection == null) return null;
                return this.PhoneNumberCollection.GetPhoneNumber(PhoneNumberTypes.VoicePersonal);
            }
        }
        /// <summary>
        /// Homepages are looked up with the same AddressTypes roles used for physical addresses.
        /// </summary>
        public string BusinessHomepage
        {
            get
            {
                if (UrlCollection == null) return null;
                return UrlCollection.GetUrl(AddressTypes.Business);
            }
        }
        public string PersonalHomepage
        {
            get
            {
                if (UrlCollection == null) return null;
                return UrlCollection.GetUrl(AddressTypes.Personal);
            }
        }
        /// <summary>
        /// Only the Business position is consulted; no personal counterpart exists among these
        /// properties.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (this.PositionCollection == null) return null;
                Position oBusinessPosition = this.PositionCollection.GetPosition(AddressTypes.Business);
                if (oBusinessPosition != null)
                {
                    return oBusinessPosition.Company;
                }
                return null;
            }
        }
        public string JobTitle
        {
            get
            {
                if (this.PositionCollection == null) return null;
                Position oBusinessPosition = this.PositionCollection.GetPosition(AddressTypes.Business);
                if (oBusinessPosition != null)
                {
                    return oBusinessPosition.JobTitle;
                }
                return null;
            }
        }

        public string Department
        {
            get
            {
                if (this.PositionCollection == null) return null;
                Position oBusinessPosition = this.PositionCollection.GetPosition(AddressTypes.Business);
                if (oBusinessPosition != null)
                {
                    return oBusinessPosition.Department;
                }
                return null;
            }
        }
        /// <summary>
        /// Office location comes from the Office field.
        /// </summary>
        public string OfficeLocation
        {
            get
            {
                if (this.PositionCollection == null) return null;
                Position oBusinessPosition = this.PositionCollection.GetPosition(AddressTypes.Business);
                if (oBusinessPosition != null)
                {
                    return oBusinessPosition.Office;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns DateTime.MinValue when the document had no date collection; otherwise returns
        /// the Date of whatever GetDate gives for Birthday.
        /// </summary>
        public DateTime Birthday
        {
            get
            {
                if (this.DateCollection == null) return DateTime.MinValue;
                return this.DateCollection.GetDate(DateTypes.Birthday).Date;
            }
        }
        /// <summary>
        /// Same lookup as Birthday, using the Anniversary date type.
        /// </summary>
        public DateTime Anniversary
        {
            get
            {
                if (this.DateCollection == null) return DateTime.MinValue;
                return this.DateCollection.GetDate(DateTypes.Anniversary).Date;
            }
        }
        #endregion
    }
}
