// Normalization of values before they are compared. Normalize.xml (beside the exe) holds the table Formats (ID,
// FormatName) and the table Replacements (FormatID, Find, Replace): Find is a .NET regular expression (case-insensitive)
// replaced by Replace, in file order. Standard normalization: lower case, punctuation to spaces, single spaces, then the
// replacements of the format STANDARD. The rules of a column follow in order rule1, rule2, rule3.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace KS.FuzzyDupesNet
{
    // The rules of one column, from NormalizationRules.GetNormalizeList.
    public class NormalizeList
    {
        internal List<KeyValuePair<Regex, string>> Standard = new List<KeyValuePair<Regex, string>>();
        internal List<KeyValuePair<Regex, string>> Rules = new List<KeyValuePair<Regex, string>>();
    }

    public class NormalizationRules
    {
        private readonly Dictionary<string, List<KeyValuePair<Regex, string>>> pFormats = new Dictionary<string, List<KeyValuePair<Regex, string>>>(StringComparer.OrdinalIgnoreCase);

        public void LoadFormats(string xmlPath)
        {
            var ds = new DataSet();
            ds.ReadXml(xmlPath);
            DataTable formats = ds.Tables["Formats"];
            if (formats == null || !formats.Columns.Contains("ID"))
                throw new InvalidDataException(xmlPath + ": the table Formats with the column ID is missing.");
            pFormats.Clear();
            foreach (DataRow r in formats.Rows)
                pFormats[Convert.ToString(r["ID"])] = new List<KeyValuePair<Regex, string>>();
            DataTable rep = ds.Tables["Replacements"];
            if (rep == null)
                return;
            foreach (DataRow r in rep.Rows)
            {
                if (pFormats.TryGetValue(Convert.ToString(r["FormatID"]), out var list) && Convert.ToString(r["Find"]) != "")
                    list.Add(new KeyValuePair<Regex, string>(new Regex(Convert.ToString(r["Find"]), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant),
                        rep.Columns.Contains("Replace") ? Convert.ToString(r["Replace"]) : ""));
            }
        }

        public NormalizeList GetNormalizeList(string rule1, string rule2, string rule3)
        {
            var result = new NormalizeList();
            if (pFormats.TryGetValue("STANDARD", out var std))
                result.Standard.AddRange(std);
            foreach (string id in new[] { rule1, rule2, rule3 })
            {
                if (!string.IsNullOrEmpty(id) && pFormats.TryGetValue(id, out var list))
                    result.Rules.AddRange(list);
            }
            return result;
        }

        internal static string Apply(string value, bool standard, NormalizeList list)
        {
            string s = value.Trim();
            if (standard)
            {
                s = Regex.Replace(s.ToLowerInvariant(), @"[^\p{L}\p{N}]+", " ");
                if (list != null)
                    s = Replace(s, list.Standard);
            }
            if (list != null)
                s = Replace(s, list.Rules);
            return Regex.Replace(s, @"\s+", " ").Trim();
        }

        private static string Replace(string s, List<KeyValuePair<Regex, string>> rules)
        {
            foreach (var r in rules)
                s = r.Key.Replace(s, r.Value);
            return s;
        }
    }
}
