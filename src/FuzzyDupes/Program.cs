/*
 * Starts the program and holds what every form shares. Main reads the saved interface language,
 * sets the UI culture, gives the library the same dialog title, creates the shared project and
 * language objects, then runs the main form. Settings are values under one key in the current
 * user's registry, and the message box helpers all use DialogTitle as their caption.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using VALSANO.Common;

namespace FuzzyDupes
{
    /// <summary>
    /// The program's start and the helpers every form shares. Message boxes and cursors work as their
    /// twins in VALSANO.UniversalDB.modGlobal; settings live in the user's registry.
    /// </summary>
    public static class Program
    {
        public const string PRJExtension = "fdp";
        private const string SettingsKey = "Software\\FuzzyDupes";

        /// <summary>
        /// Created in Main before the main form is run, so forms can use it from their
        /// constructors.
        /// </summary>
        public static clsProject Project;
        public static clsLanguageSelection LanguageSelection;
        public static string DialogTitle = "FuzzyDupes";
        public static string ApplicationRoot = "";
        public static bool bLicensed = false;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // An empty value means no language was saved, and the system's UI culture stays.
            string language = GetMySetting("GUILanguage", "").SafeString();
            if (language != "")
            {
                try
                {
                    // Set before any form exists, so forms load their resources in this culture;
                    // an unknown culture name is ignored.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            VALSANO.UniversalDB.modGlobal.DialogTitle = DialogTitle;
            LanguageSelection = new clsLanguageSelection();
            Project = new clsProject();
            Application.Run(new frmMain());
        }

        /// <summary>
        /// True only in a 64-bit process, where a pointer takes 8 bytes.
        /// </summary>
        public static bool Is64bit { get { return IntPtr.Size == 8; } }

        public static string CurrentGUIStyle = "";

        public static Janus.Windows.UI.InheritableBoolean JanusBool(bool b)
        {
            // Only True or False is ever returned, never an inherited value.
            return b ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }

        public static object GetMySetting(string key, object defaultValue)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                // The default comes back both when the key is missing and when the value is
                // missing.
                return k == null ? defaultValue : k.GetValue(key, defaultValue);
            }
        }

        public static void SaveMySetting(string key, object value)
        {
            // CreateSubKey opens the key, or creates it on the first save.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(SettingsKey))
            {
                k.SetValue(key, value);
            }
        }

        public static void ErrMsgBox(string s)
        {
            MessageBox.Show(s, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void InfoMsgBox(string s)
        {
            MessageBox.Show(s, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static DialogResult QuestionMsgBox(string s)
        {
            // The caller must handle Yes, No and Cancel.
            return MessageBox.Show(s, DialogTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static void CursorWait()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public static void CursorDefault()
        {
            Cursor.Current = Cursors.Default;
        }

        public static void OpenURL(string url)
        {
            // Only the empty string is skipped; when the start fails, the exception message
            // appears in an error box.
            if (url == "")
                return;
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                ErrMsgBox(ex.Message);
            }
        }
    }
}
