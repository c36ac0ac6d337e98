/*
 * Shared static helpers for the user interface. They show message boxes captioned with
 * DialogTitle, switch between the wait and default cursors, check the process bitness and open a
 * URL through the shell.
 */
using VALSANO.Common;
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace VALSANO.UniversalDB
{
    internal sealed class modGlobal
    {
        /// <summary>
        /// Public and mutable, so changing it retitles every later message box from these helpers.
        /// </summary>
        public static string DialogTitle = "dbImport";

        public static void CursorWait()
        {
            // Pair with CursorDefault once the long operation ends.
            Cursor.Current = Cursors.WaitCursor;
            return;
        }

        public static void CursorDefault()
        {
            Cursor.Current = Cursors.Default;
            return;
        }

        public static void ErrMsgBox(string S)
        {
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        /// <summary>
        /// Returns the button chosen: Abort, Retry or Ignore.
        /// </summary>
        public static DialogResult ErrMsgBoxAbort(string S)
        {
            return MessageBox.Show(S, DialogTitle, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
        }

        public static void InfoMsgBox(string S)
        {
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        public static DialogResult QuestionMsgBox(string S)
        {
            return MessageBox.Show(S, DialogTitle, 
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Checks the pointer size of this process, so it reports a 64-bit process, not a 64-bit
        /// operating system.
        /// </summary>
        public static bool Is64bit { get { return System.IntPtr.Size == 8; } }
    
        /// <summary>
        /// An empty string is ignored; otherwise Process.Start hands the string to the shell, and
        /// any failure is shown in an error box instead of being thrown.
        /// </summary>
        public static void OpenURL(string strURL)
        {
            if (strURL != "")
            {
                try
                {
                    System.Diagnostics.Process.Start(strURL);
                }
                catch (System.Exception ex)
                {
                    ErrMsgBox(ex.Message);
                }
            }
            return;
        }

    }
}
