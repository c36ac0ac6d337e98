/*
 * Checks BcTrialVersion in both trial modes. Each test works under a new HKEY_CURRENT_USER subkey
 * made by NewTrial and always calls ClearRegistryInfo in finally, so no record is left behind
 * across runs.
 */
using System;
using Welriria;
using Xunit;

namespace FuzzyDupes.Tests
{
    // The trial component that modLicense.DaysLeft() rests on, under a registry key of the test's own.
    public class TrialTests
    {
        private static BcTrialVersion NewTrial(TRIAL_TYPE type)
        {
            // The GUID subkey guarantees that no earlier record exists, which the first InfoFound
            // check relies on.
            var trial = new BcTrialVersion
            {
                RegRootKey = REG_KEY_TYPE.ktHKEY_CURRENT_USER,
                RegSubKey = "SOFTWARE\\FuzzyDupesTests\\Trial" + Guid.NewGuid().ToString("N"),
                TrialType = type,
            };
            return trial;
        }

        [Fact]
        public void DaysLeftCountsFromTheRecordedStart()
        {
            var trial = NewTrial(TRIAL_TYPE.ttEXPIRES_IN_DAYS);
            trial.ExpiresInDays = 30;
            try
            {
                // Nothing is recorded until RecordExpirationInfo runs. Right after it, the start
                // date is today and all 30 days remain.
                Assert.False(trial.InfoFound());
                trial.RecordExpirationInfo();
                Assert.True(trial.InfoFound());
                Assert.Equal(30, trial.GetDaysLeft());
                Assert.Equal(DateTime.Today, trial.GetStartDate());
                Assert.False(trial.IsExpired());
            }
            finally { trial.ClearRegistryInfo(); }
        }

        [Fact]
        public void APastDateHasExpiredAndStaysExpired()
        {
            var trial = NewTrial(TRIAL_TYPE.ttEXPIRES_ON_DATE);
            // Invariant culture keeps the month-first order and slashes on any machine. Three days
            // before today gives a negative count of days left.
            trial.ExpiresOnDate = DateTime.Today.AddDays(-3).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                trial.RecordExpirationInfo();
                Assert.True(trial.GetDaysLeft() < 0);
                Assert.True(trial.IsExpired());
                // The test moves the expiry date ten days into the future after recording, yet
                // IsExpired still returns true.
                trial.ExpiresOnDate = DateTime.Today.AddDays(10).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                Assert.True(trial.IsExpired());
            }
            finally { trial.ClearRegistryInfo(); }
        }
    }
}
