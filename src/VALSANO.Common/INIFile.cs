using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VALSANO.Common
{
    /// <summary>
    /// A plain Windows INI file ("[Section]" lines followed by "Key=Value" lines), read and
    /// written in C#. Section and key names ignore letter case; values are trimmed and lose
    /// surrounding quotes, as with the Windows profile functions. Every call reads the file anew.
    /// </summary>
    public class INIFile
    {
        public string Filename { get; set; }

        /// <summary>The value, or Default when the file, section or key is missing.</summary>
        public string INIRead(string Section, string Key, string Default)
        {
            List<string> lines = this.Load();
            int i = this.FindKey(lines, Section, Key, out int end);
            if (i < 0)
                return Default;
            string v = lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            return v.Length > 1 && (v[0] == '"' || v[0] == '\'') && v[v.Length - 1] == v[0] ? v.Substring(1, v.Length - 2) : v;
        }

        /// <summary>The key names of the section in file order; empty when it is missing.</summary>
        public ArrayList INIReadKeys(string Section)
        {
            List<string> lines = this.Load();
            ArrayList keys = new ArrayList();
            foreach (int i in this.KeyLines(lines, Section, out int end))
                keys.Add(KeyOf(lines[i]));
            return keys;
        }

        /// <summary>Replaces the key in place, or adds it at the end of its section; a missing section is added at the end of the file, which is created if needed.</summary>
        public void INIWrite(string Section, string Key, string Value)
        {
            List<string> lines = this.Load();
            int i = this.FindKey(lines, Section, Key, out int end);
            string entry = Key + "=" + Value;
            if (i >= 0)
                lines[i] = entry;
            else if (end >= 0)
                lines.Insert(end, entry);
            else
            {
                if (lines.Count > 0)
                    lines.Add("");
                lines.Add("[" + Section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(this.Filename, lines, Encoding.Default);
        }

        private List<string> Load()
        {
            return File.Exists(this.Filename) ? new List<string>(File.ReadAllLines(this.Filename, Encoding.Default)) : new List<string>();
        }

        private static string KeyOf(string Line)
        {
            return Line.Substring(0, Line.IndexOf('=')).Trim();
        }

        private int FindKey(List<string> Lines, string Section, string Key, out int End)
        {
            foreach (int i in this.KeyLines(Lines, Section, out End))
                if (string.Equals(KeyOf(Lines[i]), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        /// <summary>Indices of the "Key=Value" lines of the first section named Section; End is the index after its last non-blank line, -1 when the section is missing.</summary>
        private List<int> KeyLines(List<string> Lines, string Section, out int End)
        {
            List<int> result = new List<int>();
            End = -1;
            for (int i = 0; i < Lines.Count; i++)
            {
                string t = Lines[i].Trim();
                if (t.StartsWith("["))
                {
                    if (End >= 0)
                        break;
                    if (string.Equals(t.Substring(1).Split(']')[0].Trim(), Section, StringComparison.OrdinalIgnoreCase))
                        End = i + 1;
                }
                else if (End >= 0 && t.Length > 0)
                {
                    End = i + 1;
                    if (!t.StartsWith(";") && t.IndexOf('=') > 0)
                        result.Add(i);
                }
            }
            return result;
        }
    }
}
