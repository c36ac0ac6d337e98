using System;
using System.Collections.Generic;
using System.IO;

namespace VALSANO.Common
{
    /// <summary>
    /// Collects the files matching FileMask below DrivePath (in subfolders too when Recursive),
    /// synchronously; errors such as a missing or unreadable folder are thrown to the caller.
    /// </summary>
    public class clsFileEnumerator
    {
        public delegate void FileFoundEventHandler(string FileName);

        public event FileFoundEventHandler FileFound;

        private volatile bool bCancel;

        public string DrivePath { get; set; } = "";

        public bool Recursive { get; set; }

        public string FileMask { get; set; } = "*";

        /// <summary>The full paths found by the last Scan, in the order found.</summary>
        public List<string> FileList { get; } = new List<string>();

        public void Scan()
        {
            this.bCancel = false;
            this.FileList.Clear();
            this.ScanFolder(this.DrivePath);
        }

        /// <summary>Stops a running Scan; the files found so far stay in FileList.</summary>
        public void Cancel()
        {
            this.bCancel = true;
        }

        private void ScanFolder(string Folder)
        {
            string[] files = Directory.GetFiles(Folder, this.FileMask);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string f in files)
            {
                if (this.bCancel)
                    return;
                this.FileList.Add(f);
                this.FileFound?.Invoke(f);
            }
            if (!this.Recursive)
                return;
            string[] folders = Directory.GetDirectories(Folder);
            Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
            foreach (string d in folders)
                if (!this.bCancel)
                    this.ScanFolder(d);
        }
    }
}
