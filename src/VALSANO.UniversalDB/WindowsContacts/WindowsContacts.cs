/*
 * Enums that classify contact addresses, dates and phone numbers. Each one uses 0 as Undefined,
 * which is also the value an unset enum field holds.
 */
using System.Windows.Forms;

namespace VALSANO.UniversalDB.WindowsContacts
{
    public enum AddressTypes
    {
        Undefined = 0,
        Business = 1,
        Personal = 2,
    }

    public enum DateTypes
    {
        Undefined = 0,
        Birthday = 1,
        Anniversary = 2
    }

    public enum PhoneNumberTypes
    {
        Undefined = 0,
        Pager = 1,
        Cellular = 2,
        FaxBusiness = 3,
        FaxPersonal = 4,
        VoiceBusiness = 5,
        VoicePersonal = 6,
    }
}
