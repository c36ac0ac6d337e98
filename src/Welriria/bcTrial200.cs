/*
 * Provides a designer component that enforces a trial period through values under one registry
 * subkey. RecordExpirationInfo writes a start marker and a "Valid" flag. IsExpired later reads the
 * flag, applies the mode chosen by TrialType, and on expiry overwrites the flag with "Expired" so
 * later checks fail at once. Every stored string passes through OnBeforeWriteValue and
 * OnAfterReadValue when handlers are attached, and otherwise through EncryptString and
 * DecryptString. IsExpired, GetTriesLeft and GetStartDate open the subkey and read values without
 * null checks, so RecordExpirationInfo must run first. InfoFound reports whether the subkey exists
 * yet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
namespace Welriria
{
    [ToolboxBitmapAttribute(typeof(Welriria.BcTrialVersion), "Welriria.BcTrialVersion.bmp")]
    public class BcTrialVersion : System.ComponentModel.Component
    {
        #region " VARIABLES AND PROPERTIES "
        private string m_ExpiresOnDate;

        /// <summary>
        /// Parsed with the invariant culture in IsExpired and GetDaysLeft, so it must be in a form
        /// that culture reads, such as "01/01/1980".
        /// </summary>
        [Category("Trial Mode"), Bindable(true), DefaultValue("01/01/1980"), Description("Expiration Date of the Application.")]
        public string ExpiresOnDate
        {
            get
            {
                return m_ExpiresOnDate;
            }
            set
            {
                m_ExpiresOnDate = value;
            }
        }


        private int m_ExpiresInDays;

        /// <summary>
        /// Compared with the whole days elapsed since the recorded start date.
        /// </summary>
        [Category("Trial Mode"), Bindable(true), Description("Expiration Period (in Days) for the Application."), DefaultValue("0")]
        public int ExpiresInDays
        {
            get
            {
                return m_ExpiresInDays;
            }
            set
            {
                m_ExpiresInDays = value;
            }
        }


        private int m_NumberOfTries;

        /// <summary>
        /// Total runs allowed. The registry holds the number of runs used, not the number left.
        /// </summary>
        [Category("Trial Mode"), Bindable(true), DefaultValue("0"), Description("Number of times that the Application can be executed before the trial version expires.")]
        public int NumberOfTries
        {
            get
            {
                return m_NumberOfTries;
            }
            set
            {
                m_NumberOfTries = value;
            }
        }


        private TRIAL_TYPE m_TrialType;

        /// <summary>
        /// Chooses what RecordExpirationInfo stores and which check IsExpired applies: a date for
        /// the two date modes, a run counter for tries.
        /// </summary>
        [Category("Trial Mode"), Bindable(true), DefaultValue(TRIAL_TYPE.ttEXPIRES_IN_DAYS), Description("The trial mode you wish to use for your Application. Can be number of tries, or expire in days, or expire on a certain date for example.")]
        public TRIAL_TYPE TrialType
        {
            get
            {
                return m_TrialType;
            }
            set
            {
                m_TrialType = value;
            }
        }


        private REG_KEY_TYPE m_RegRootKey;

        /// <summary>
        /// Turned into an actual hive by GetRegistryKey.
        /// </summary>
        [Category("Registry"), Bindable(true), DefaultValue(REG_KEY_TYPE.ktHKEY_LOCAL_MACHINE), Description("The Windows registry root key to store application expiration information.")]
        public REG_KEY_TYPE RegRootKey
        {
            get
            {
                return m_RegRootKey;
            }
            set
            {
                m_RegRootKey = value;
            }
        }


        private string m_RegSubKey;

        /// <summary>
        /// Every value lives under this one subkey, and ClearRegistryInfo deletes it.
        /// </summary>
        [Category("Registry"), Bindable(true), Description("The Windows registry sub key to store application expiration information.")]
        public string RegSubKey
        {
            get
            {
                return m_RegSubKey;
            }
            set
            {
                m_RegSubKey = value;
            }
        }


        private string m_ExpirationInfoVarKeyName;

        /// <summary>
        /// Name of the value holding the start date or the runs-used count.
        /// </summary>
        [Category("Registry"), Bindable(true), DefaultValue("Expiration"), Description("The Windows registry entry to store expiration information for the Application.")]
        public string ExpirationInfoVarKeyName
        {
            get
            {
                return m_ExpirationInfoVarKeyName;
            }
            set
            {
                m_ExpirationInfoVarKeyName = value;
            }
        }


        private string m_AlreadyExpiredFlagKeyName;

        /// <summary>
        /// Name of the value holding the encoded "Valid" or "Expired" flag, not the flag text
        /// itself.
        /// </summary>
        [Category("Registry"), Bindable(true), DefaultValue("Expired"), Description("The value of the flag to store in Windows registry to indicate that the Application has expired.")]
        public string AlreadyExpiredFlagKeyName
        {
            get
            {
                return m_AlreadyExpiredFlagKeyName;
            }
            set
            {
                m_AlreadyExpiredFlagKeyName = value;
            }
        }


        #region " Events "

        /// <summary>
        /// A handler gets the string by reference and its result replaces EncryptString. Attach it
        /// together with OnAfterReadValue, because each side falls back to the built-in transform
        /// only when its own handler is missing.
        /// </summary>
        [Category("Events"), Description("The event that is raised just before writing a value to the Windows registry. You can use this event to intercept and encrypt data.")]
        public event ReadWriteValue OnBeforeWriteValue;

        [Category("Events"), Description("The event that is raised just after reading a value from the Windows registry. You can use this event to intercept and decrypt data.")]
        public event ReadWriteValue OnAfterReadValue;
        #endregion

        #endregion

        #region " New and Dispose "

        /// <summary>
        /// Used when placed on a designer surface. Both constructors run InitializeComponent and
        /// then Init.
        /// </summary>
        public BcTrialVersion(System.ComponentModel.IContainer container)
        {

            //Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();

            Init();
        }

        #region " Initialization "
        public BcTrialVersion()
        {


            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            Init();
        }

        //Component overrides dispose to clean up the component list.
        private IContainer components;

        /// <summary>
        /// Sets the defaults declared in the attributes and detaches any event handlers.
        /// </summary>
        private void Init()
        {
            ExpiresOnDate = System.DateTime.Parse("01/01/1980", System.Globalization.CultureInfo.InvariantCulture).ToString();
            ExpiresInDays = 0;
            NumberOfTries = 0;
            TrialType = TRIAL_TYPE.ttEXPIRES_IN_DAYS;
            RegRootKey = REG_KEY_TYPE.ktHKEY_LOCAL_MACHINE;
            RegSubKey = "SOFTWARE\\WelriRia\\AppName\\1.0";
            ExpirationInfoVarKeyName = "Expiration";
            AlreadyExpiredFlagKeyName = "Expired";
            OnBeforeWriteValue = null;
            OnAfterReadValue = null;
        }
        #endregion

        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region " Component Designer generated code "

        /// <summary>
        /// Maps the enum to a registry hive, with ktHKEY_DYN_DATA also going to PerformanceData. An
        /// unmapped value returns null, and callers dereference the result directly, so that case
        /// ends in a NullReferenceException.
        /// </summary>
        public Microsoft.Win32.RegistryKey GetRegistryKey()
        {
            REG_KEY_TYPE t = RegRootKey;

            if (t == REG_KEY_TYPE.ktHKEY_CLASSES_ROOT)
            {
                return Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_CURRENT_CONFIG)
            {
                return Microsoft.Win32.Registry.CurrentConfig;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_CURRENT_USER)
            {
                return Microsoft.Win32.Registry.CurrentUser;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_DYN_DATA)
            {
                return Microsoft.Win32.Registry.PerformanceData;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_LOCAL_MACHINE)
            {
                return Microsoft.Win32.Registry.LocalMachine;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_PERFORMANCE_DATA)
            {
                return Microsoft.Win32.Registry.PerformanceData;
            }
            else if (t == REG_KEY_TYPE.ktHKEY_USERS)
            {
                return Microsoft.Win32.Registry.Users;
            }
            else
            {
                return null;
            }
        }


        //NOTE: The following procedure is required by the Component Designer
        //It can be modified using the Component Designer.
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion



        /// <summary>
        /// Opens the subkey writable. A missing subkey or flag value throws here.
        /// </summary>
        public virtual bool IsExpired()
        {
            //reading Expired
            Microsoft.Win32.RegistryKey r = GetRegistryKey().OpenSubKey(RegSubKey, true);
            string strValue = r.GetValue(AlreadyExpiredFlagKeyName).ToString();

            if (OnAfterReadValue != null)
            {
                OnAfterReadValue(this, ref strValue);
            }
            else
            {
                strValue = DecryptString(strValue);
            }
            // Any flag other than "Valid", including one this method wrote earlier, means expired
            // without checking the mode.
            if (strValue != "Valid")
            {
                return true;
            }

            if (TrialType == TRIAL_TYPE.ttEXPIRES_ON_DATE)
            {
                // Expired only once now is later than ExpiresOnDate. Falling through reaches the
                // code that writes the Expired flag.
                if (System.DateTime.Now > System.DateTime.Parse(ExpiresOnDate, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // expired
                }
                else
                {
                    return false;
                }
            }
            else if (TrialType == TRIAL_TYPE.ttEXPIRES_IN_DAYS)
            {
                // TimeSpan.Days truncates. With ExpiresInDays 30, an elapsed time of 30 days 23
                // hours still counts as 30 and is valid, while 31 days expires. A start date later
                // than now also counts as valid.
                if (System.DateTime.Now.Subtract(GetStartDate()).Days <= ExpiresInDays || !(System.DateTime.Now >= GetStartDate()))
                {
                    return false;
                    // should operate normally
                }
                else
                {
                    // expired
                }
            }
            else if (TrialType == TRIAL_TYPE.ttNUMBER_OF_TRIES)
            {
                // Example: NumberOfTries 5 with 2 stored gives 3 left, and this run stores 5 - 3 +
                // 1 = 3. With 5 stored, 0 are left and the check falls through to expiry.
                int i = GetTriesLeft();
                if (i > 0)
                {
                    // should operate normally
                    strValue = System.Convert.ToString(NumberOfTries - i + 1);

                    if (OnBeforeWriteValue != null)
                    {
                        OnBeforeWriteValue(this, ref strValue);
                    }
                    else
                    {
                        strValue = EncryptString(strValue);
                    }

                    r = GetRegistryKey().OpenSubKey(RegSubKey, true);
                    r.SetValue(m_ExpirationInfoVarKeyName, strValue);
                    return false;

                }
                else
                {
                    // expired
                }
            }

            // Reached by every mode once expired. The flag is written so that later calls stop at
            // the flag check.
            strValue = "Expired";
            if (OnBeforeWriteValue != null)
            {
                OnBeforeWriteValue(this, ref strValue);
            }
            else
            {
                strValue = EncryptString(strValue);
            }
            r = GetRegistryKey().OpenSubKey(RegSubKey, true);
            r.SetValue(AlreadyExpiredFlagKeyName, strValue);

            return true;
        }


        /// <summary>
        /// Opens read-only and checks only that the subkey exists, not that its values are present.
        /// </summary>
        public virtual bool InfoFound()
        {
            Microsoft.Win32.RegistryKey r = GetRegistryKey().OpenSubKey(RegSubKey);
            return !(r is null);
        }


        public virtual int GetDaysLeft()
        {
            if (m_TrialType == TRIAL_TYPE.ttEXPIRES_ON_DATE)
            {
                // TimeSpan.Days truncates toward zero, so 1.5 days gives 1 and half a day past the
                // date still gives 0.
                TimeSpan t = System.DateTime.Parse(ExpiresOnDate, System.Globalization.CultureInfo.InvariantCulture).Subtract(System.DateTime.Now);
                return t.Days;
            }
            else if (m_TrialType == TRIAL_TYPE.ttEXPIRES_IN_DAYS)
            {
                // Goes negative after expiry. Example: 30 allowed with 31 elapsed returns -1.
                return ExpiresInDays - System.DateTime.Now.Subtract(GetStartDate()).Days;
            }
            else
            {
                throw new System.Exception("Selected Trial Type does not support DaysLeft function.");
            }
        }


        public virtual int GetTriesLeft()
        {
            if (TrialType == TRIAL_TYPE.ttNUMBER_OF_TRIES)
            {
                Microsoft.Win32.RegistryKey r = GetRegistryKey().OpenSubKey(RegSubKey, true);
                // A missing value makes GetValue return null, and ToString then throws before the
                // try block.
                string strValue = r.GetValue(m_ExpirationInfoVarKeyName).ToString();

                if (OnAfterReadValue != null)
                {
                    OnAfterReadValue(this, ref strValue);
                }
                else
                {
                    strValue = DecryptString(strValue);
                }

                int temp1;

                try
                {
                    temp1 = NumberOfTries - int.Parse(strValue);
                }
                catch (System.Exception)
                {
                    // A decoded value that isn't an integer counts as zero runs used.
                    temp1 = NumberOfTries;
                }

                return temp1;
            }
            else
            {
                throw new System.Exception("Selected Trial Type does not support TriesLeft function.");
            }
        }

        /// <summary>
        /// Reads the stored start date in invariant-culture form. In tries mode the stored value is
        /// a count such as "0", which DateTime.Parse rejects.
        /// </summary>
        public virtual System.DateTime GetStartDate()
        {
            Microsoft.Win32.RegistryKey r = GetRegistryKey().OpenSubKey(RegSubKey, true);
            string strValue = r.GetValue(m_ExpirationInfoVarKeyName).ToString();

            if (OnAfterReadValue != null)
            {
                OnAfterReadValue(this, ref strValue);
            }
            else
            {
                strValue = DecryptString(strValue);
            }
            return System.DateTime.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Turns the string into UTF-16 bytes, XORs byte i with the low 8 bits of i, and
        /// Base64-encodes the result. Example: "A" is 0x41 0x00, becomes 0x41 0x01, and encodes as
        /// "QQE=".
        /// </summary>
        public virtual string EncryptString(string str)
        {

            // Unicode byte array
            byte[] by = System.Text.Encoding.Unicode.GetBytes(str);

            byte[] arrAfterXor = new byte[by.Length];

            for (int i = 0; i < by.Length; i++)
            {
                arrAfterXor[i] = (byte)(by[i] ^ i);
            }

            return Convert.ToBase64String(arrAfterXor);
        }

        /// <summary>
        /// XOR with the same index undoes itself, so the same loop reverses EncryptString. Input
        /// that isn't valid Base64 throws FormatException.
        /// </summary>
        public virtual string DecryptString(string str)
        {

            // process the encrypted byte array thru the XOR algo to decrypt
            byte[] by = System.Convert.FromBase64String(str);

            byte[] arrAfterXor = new byte[by.Length];

            for (int i = 0; i < by.Length; i++)
            {
                arrAfterXor[i] = (byte)(by[i] ^ i);
            }

            return System.Text.Encoding.Unicode.GetString(arrAfterXor);

        }


        /// <summary>
        /// Calling this again resets the trial: the start date or runs-used count is overwritten
        /// and the flag goes back to "Valid".
        /// </summary>
        public virtual void RecordExpirationInfo()
        {

            string curDateString = "";

            if (m_TrialType == TRIAL_TYPE.ttEXPIRES_IN_DAYS)
            {
                DateTime d;
                //use today's date
                d = System.DateTime.Now;
                curDateString = d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);


            }
            else if (m_TrialType == TRIAL_TYPE.ttNUMBER_OF_TRIES)
            {
                // Tries mode stores zero runs used. IsExpired raises this on each allowed run.
                curDateString = "0";

            }
            else if (m_TrialType == TRIAL_TYPE.ttEXPIRES_ON_DATE)
            {
                // Stores today's date. Date mode then checks ExpiresOnDate and never reads this
                // value back in IsExpired.
                curDateString = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

            }
            else
            {
                throw new System.Exception("Selected Trial Type does not support RecordExpirationInfo function.");
            }

            if (OnBeforeWriteValue != null)
            {
                OnBeforeWriteValue(this, ref curDateString);
            }
            else
            {
                curDateString = EncryptString(curDateString);
            }
            Microsoft.Win32.RegistryKey r = GetRegistryKey().OpenSubKey(RegSubKey, true);

            //   check whether r is null
            if (r is null)
            {

                Console.WriteLine("Key was null.");
                Console.WriteLine("1 Sub Key Path is: " + RegSubKey);
                // The key that CreateSubKey returns is discarded, so the subkey is opened again
                // below to get a writable handle.
                GetRegistryKey().CreateSubKey(RegSubKey);
            }
            else
            {

                Console.WriteLine("Key was NOT null.");
            }


            r = GetRegistryKey().OpenSubKey(RegSubKey, true);
            r.SetValue(m_ExpirationInfoVarKeyName, curDateString);

            curDateString = "Valid";
            if (OnBeforeWriteValue != null)
            {
                OnBeforeWriteValue(this, ref curDateString);
            }
            else
            {
                curDateString = EncryptString(curDateString);
            }
            // The flag is written last through the same handle, after the start info.
            r.SetValue(m_AlreadyExpiredFlagKeyName, curDateString);

        }

        public virtual void ClearRegistryInfo()
        {
            // Passing false means a missing subkey raises no error. RegistryKey.DeleteSubKey still
            // throws if the subkey has child subkeys.
            GetRegistryKey().DeleteSubKey(RegSubKey, false);
        }
    }
}
