/*
 * Thin static wrappers over System.IO and WinForms: checks whether a file or folder exists,
 * creates a folder with any exception turned into false, and pumps the message loop; none of them
 * keep state.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VALSANO.Common
{
    public static class HelperFunctions
    {
        public static bool FileExists(string Path)
        {
            return File.Exists(Path);
        }

        public static bool DirExists(string Path)
        {
            return Directory.Exists(Path);
        }
    }

    public static class Helpers
    {
        /// <summary>Creates the folder (and missing parents); true also when it already exists, false on failure.</summary>
        public static bool MakeDir(string Path)
        {
            try
            {
                Directory.CreateDirectory(Path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Processes pending window messages on the calling thread, so a long loop there lets the
        /// UI repaint; event handlers can run again inside this call.
        /// </summary>
        public static void DoEvents()
        {
            Application.DoEvents();
        }
    }
}
