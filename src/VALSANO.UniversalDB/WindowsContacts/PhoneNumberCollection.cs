using System;
using System.Collections.Generic;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PhoneNumberCollection : List<PhoneNumber>
    {
        /// <summary>
        /// The number of the first entry of the requested type, or null.
        /// </summary>
        public string GetPhoneNumber(PhoneNumberTypes PhoneNumberType)
        {
            foreach (PhoneNumber oNumber in this)
            {
                if (oNumber != null && oNumber.PhoneNumberType == PhoneNumberType) return oNumber.Number;
            }
            return null;
        }
    }

    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PhoneNumber : LabeledEntry
    {
        public string Number;

        /// <summary>
        /// Pager and Cellular labels decide alone; otherwise Fax or voice (any other number) with
        /// Business or Personal, e.g. [Fax, Business] gives FaxBusiness, [Voice, Personal] VoicePersonal.
        /// </summary>
        public PhoneNumberTypes PhoneNumberType
        {
            get
            {
                if (HasLabel("Pager")) return PhoneNumberTypes.Pager;
                if (HasLabel("Cellular")) return PhoneNumberTypes.Cellular;
                bool bFax = HasLabel("Fax");
                switch (AddressType)
                {
                    case AddressTypes.Business:
                        return bFax ? PhoneNumberTypes.FaxBusiness : PhoneNumberTypes.VoiceBusiness;
                    case AddressTypes.Personal:
                        return bFax ? PhoneNumberTypes.FaxPersonal : PhoneNumberTypes.VoicePersonal;
                }
                return PhoneNumberTypes.Undefined;
            }
        }
    }
}
