using VALSANO.Common;

namespace FuzzyDupes
{
    /// <summary>
    /// The user's licence and the trial period. The maker's key check is not part of this code,
    /// so no key is accepted and the program runs as the trial.
    /// </summary>
    public static class modLicense
    {
        public const int TrialDays = 30;

        public static void CheckRegistration()
        {
            Program.bLicensed = IsValidKey(Program.GetMySetting("LicenseName", "").SafeString(),
                Program.GetMySetting("LicenseKey", "").SafeString());
        }

        public static bool IsValidKey(string name, string key)
        {
            return false;
        }

        public static int DaysLeft()
        {
            using (var trial = new Welriria.BcTrialVersion())
            {
                trial.RegRootKey = Welriria.REG_KEY_TYPE.ktHKEY_CURRENT_USER;
                trial.RegSubKey = "Software\\FuzzyDupes\\Trial";
                trial.TrialType = Welriria.TRIAL_TYPE.ttEXPIRES_IN_DAYS;
                trial.ExpiresInDays = TrialDays;
                if (!trial.InfoFound())
                    trial.RecordExpirationInfo();
                return trial.GetDaysLeft();
            }
        }
    }
}
