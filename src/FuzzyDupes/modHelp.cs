namespace FuzzyDupes
{
    /// <summary>
    /// Context help: each key is a page below the online help address (C_HelpURL).
    /// </summary>
    public static class modHelp
    {
        public enum HelpKeys
        {
            CTX_RobinsonOptions,
            CTX_ImportOptions,
            CTX_Wizard,
            CTX_WizardTips,
            CTX_WizardOptions
        }

        public static string GetHelpURL(HelpKeys key)
        {
            return Properties.Resources.C_HelpURL + key.ToString() + ".html";
        }

        public static void ShowHelp(HelpKeys key)
        {
            Program.OpenURL(GetHelpURL(key));
        }
    }
}
