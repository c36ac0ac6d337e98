using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace VALSANO.Common
{
    /// <summary>
    /// VB-like string and path helpers: positions are 1-based, and cuts past the end of a
    /// string give what is there instead of throwing.
    /// </summary>
    public static class Strings
    {
        private static readonly char[] Separators = { '\\', '/' };

        public static string LeadingZero(string S, int Width)
        {
            return S.PadLeft(Width, '0');
        }

        /// <summary>Accepts "True"/"False" in any case and numbers (non-zero is true); "" is false.</summary>
        public static bool ParseBool(string S)
        {
            return bool.TryParse(S, out bool b) ? b : S.SafeDouble() != 0;
        }

        /// <summary>The text after StartMarker up to the next EndMarker (or the end); "" when StartMarker is absent.</summary>
        public static string FindBlock(string Source, string StartMarker, string EndMarker)
        {
            int i = Source.IndexOf(StartMarker, StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return "";
            i += StartMarker.Length;
            int j = Source.IndexOf(EndMarker, i, StringComparison.OrdinalIgnoreCase);
            return j < 0 ? Source.Substring(i) : Source.Substring(i, j - i);
        }

        public static string StrLeft(string S, int Length)
        {
            return StrMid(S, 1, Length);
        }

        public static string StrRight(string S, int Length)
        {
            S = S ?? "";
            return S.Substring(S.Length - Math.Max(0, Math.Min(Length, S.Length)));
        }

        public static string StrMid(string S, int Start)
        {
            return StrMid(S, Start, int.MaxValue);
        }

        public static string StrMid(string S, int Start, int Length)
        {
            S = S ?? "";
            int i = Math.Min(Math.Max(Start, 1) - 1, S.Length);
            return S.Substring(i, Math.Max(0, Math.Min(Length, S.Length - i)));
        }

        /// <summary>1-based position of Find in S, 0 when not found.</summary>
        public static int InStr(string S, string Find)
        {
            return (S ?? "").IndexOf(Find, StringComparison.Ordinal) + 1;
        }

        public static string ReplaceNoCase(string S, string Find, string Replacement)
        {
            return Regex.Replace(S, Regex.Escape(Find), m => Replacement, RegexOptions.IgnoreCase);
        }

        public static string[] Split(string S, string Delimiter)
        {
            return (S ?? "").Split(new[] { Delimiter }, StringSplitOptions.None);
        }

        /// <summary>DBNull.Value for a null or empty string, else the string.</summary>
        public static object ConvertNull(this string S)
        {
            return string.IsNullOrEmpty(S) ? DBNull.Value : (object)S;
        }

        /// <summary>Path with a trailing separator (the platform's, unless one is already there).</summary>
        public static string BackSlash(string Path)
        {
            return Path.EndsWith("\\") || Path.EndsWith("/") ? Path : Path + System.IO.Path.DirectorySeparatorChar;
        }

        /// <summary>The program's folder, by default with a trailing separator.</summary>
        public static string ApplicationPath(bool WithBackSlash = true)
        {
            string p = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Separators);
            return WithBackSlash ? BackSlash(p) : p;
        }

        public static string GetFilename(string Path)
        {
            return Path.Substring(Path.LastIndexOfAny(Separators) + 1);
        }

        /// <summary>The folder part without a trailing separator; "" when there is none.</summary>
        public static string GetPathName(string Path)
        {
            return Path.Substring(0, Math.Max(0, Path.LastIndexOfAny(Separators)));
        }

        public static string GetExtension(string Path, bool IncludeDot)
        {
            string f = GetFilename(Path);
            int i = f.LastIndexOf('.');
            return i < 0 ? "" : f.Substring(IncludeDot ? i : i + 1);
        }

        public static bool FileExists(string Path)
        {
            return File.Exists(Path);
        }

        /// <summary>The number with a "." decimal point whatever the culture, e.g. for SQL text and files.</summary>
        public static string SQLDouble(double D)
        {
            return D.ToString(CultureInfo.InvariantCulture);
        }

        public static int Bool2Int(bool B)
        {
            return B ? 1 : 0;
        }

        /// <summary>Seconds as "h:mm:ss", e.g. 3725 gives "1:02:05".</summary>
        public static string FormatSekunden2hms(double Seconds)
        {
            TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, Seconds));
            return string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }

        /// <summary>Cuts the middle of a long path to "...", keeping the file name where it fits, so the result has at most MaxLength characters.</summary>
        public static string ShortenFileName(string Path, int MaxLength)
        {
            if (Path.Length <= MaxLength)
                return Path;
            int keep = MaxLength - 3;
            int i = Path.LastIndexOfAny(Separators);
            string tail = i >= 0 && Path.Length - i <= keep ? Path.Substring(i) : Path.Substring(Path.Length - keep);
            return Path.Substring(0, keep - tail.Length) + "..." + tail;
        }
    }
}
