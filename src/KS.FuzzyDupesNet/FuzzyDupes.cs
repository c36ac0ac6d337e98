// The matching engine behind duplicate search, fuzzy match and fuzzy merge.
// Values are normalized (NormalizationRules) and compared with the normalized Levenshtein similarity
// 1 - distance / length of the longer value. The score of a pair is the weighted mean of the similarities of the
// compared columns (weights 0.25 / 0.5 / 0.75); weight 10 requires identical values, -10 different ones. An empty value
// skips the column unless CompareNull is set; then empty is a value of its own (two empties are equal).
// Candidates: two records must share a key (first or last two characters) in at least ClusterThreshold (a fraction)
// of the cluster columns that both have a value in (empty counts as a value with CompareNull); without cluster columns every pair is compared. Pairs at or above Threshold (percent) form
// groups, joined best pair first and transitively, never joining records that break a 10 / -10 condition.
// Results are new tables (no DataSet, no constraints): the source columns, then FuzzyMatchFactor (fraction),
// FuzzyDupesID (group id, string) and/or FuzzyDupesFlag (int).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace KS.FuzzyDupesNet
{
    /// <summary>
    /// FuzzyDupesDupes drops records that joined no group; FuzzyDupesDupesAll keeps them, each in a
    /// group of its own with factor 1.
    /// </summary>
    public enum DupeReturnResults { FuzzyDupesDupes, FuzzyDupesDupesAll }
    /// <summary>
    /// All three modes list database rows only. Negative lists those without any pair at or above
    /// the threshold, Positive those with one, and Both lists all of them with the flag telling
    /// which.
    /// </summary>
    public enum MatchReturnResults { FuzzyMatchNegativeList, FuzzyMatchPositiveList, FuzzyMatchBoth }
    /// <summary>
    /// NewOnly lists unpaired import rows. OnlyDupes lists groups of database and import rows.
    /// Clean lists every database row plus the unpaired import rows. NewDupes lists every import
    /// row, flagged.
    /// </summary>
    public enum MergeReturnResults { FuzzyMergeNewOnly, FuzzyMergeOnlyDupes, FuzzyMergeClean, FuzzyMergeNewDupes }
    /// <summary>
    /// DeleteListe returns the rows to delete; CleanResult returns the rows to keep.
    /// </summary>
    public enum DeleteReturnResults { FuzzyDupesDeleteListe, FuzzyDupesCleanResult }
    public enum DeleteOrders { Newer, Older }
    public enum SortOrders { Ascending, Descending }
    public enum ExactMatchReturnResults { dbResultsNegative, dbResultsPositive }

    public class FuzzyDupes : IDisposable
    {
        /// <summary>
        /// Settings for one source column, created on first use by Option. ImportIndex -1 means
        /// unmapped, which leaves the column out of two-table runs and out of Cast. Standard is
        /// passed on to NormalizationRules.Apply.
        /// </summary>
        private class ColumnOption
        {
            public int Ordinal, ImportIndex = -1;
            public bool Cluster, DSearch, CompareNull, Standard = true;
            public double Weight;
            public NormalizeList Rules;
        }

        /// <summary>
        /// A pair at or above the threshold. A indexes the first record list and B the second, or
        /// the same list in a self run; Score is the weighted similarity from 0 to 1.
        /// </summary>
        private struct Edge { public int A, B; public double Score; }

        private const string FactorColumn = "FuzzyMatchFactor", GroupColumn = "FuzzyDupesID", FlagColumn = "FuzzyDupesFlag";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Keyed by source column ordinal; the settings persist across runs until Dispose clears
        /// them.
        /// </summary>
        private readonly Dictionary<int, ColumnOption> pColumns = new Dictionary<int, ColumnOption>();
        /// <summary>
        /// Set from the progress window on the UI thread and read by the loop in Pairs on the
        /// worker thread. Begin, DeleteDupes and ExactMatch reset it.
        /// </summary>
        private volatile bool pCancel;
        /// <summary>
        /// Written by Pairs on the worker thread and read by the progress timer.
        /// </summary>
        private volatile int pProgress; // per mille
        /// <summary>
        /// Every record array built by Values and Normalize follows this order, so index k of a
        /// record is the column of pAct[k].
        /// </summary>
        private ColumnOption[] pAct;    // the columns of the current run (compared or cluster)
        private double pThreshold;

        public bool Canceled { get { return pCancel; } }

        // The library's licence-key check is not part of this code: the call is taken and nothing is kept.
        public void License(string vendor, string key)
        {
        }

        public void SetColumnOption(int columnOrdinal, bool cluster, bool dupeSearch, double weight, bool compareNull, string fieldName, int importFieldIndex)
        {
            // Merges into the existing entry for the ordinal, so this method and
            // SetNormalizeOption can be called in either order without losing each other's
            // settings.
            ColumnOption o = Option(columnOrdinal);
            o.Cluster = cluster;
            o.DSearch = dupeSearch;
            o.Weight = weight;
            o.CompareNull = compareNull;
            o.ImportIndex = importFieldIndex;
        }

        public void SetNormalizeOption(int columnOrdinal, bool normalizeStandard, NormalizeList rules)
        {
            ColumnOption o = Option(columnOrdinal);
            o.Standard = normalizeStandard;
            o.Rules = rules;
        }

        private ColumnOption Option(int ordinal)
        {
            if (!pColumns.TryGetValue(ordinal, out ColumnOption o))
                pColumns[ordinal] = o = new ColumnOption { Ordinal = ordinal };
            return o;
        }

        public void Dispose()
        {
            // Drops all column settings, so a later run finds no active columns until options are
            // set again.
            pColumns.Clear();
            pAct = null;
        }

        #region Operations

        public DataTable DupeSearch(DataTable source, double threshold, double clusterThreshold, DupeReturnResults mode, bool showProgress, IWin32Window owner)
        {
            // Deleted and detached rows are left out, so every index below refers to this list,
            // not to source.Rows.
            List<DataRow> rows = LiveRows(source);
            // -1 import columns tells Begin not to require an import mapping.
            Begin(threshold, source.Columns.Count, -1);
            // Raw values are read on the calling thread before Run; normalizing, pairing and
            // grouping happen inside Run.
            string[][] raw = Values(rows, o => o.Ordinal);
            var factor = new double[rows.Count];
            int[] group = null;
            Run(showProgress, owner, () =>
            {
                string[][] v = Normalize(raw);
                // A null second set makes a self comparison. The best-score array is thrown away,
                // because the factor comes from Group instead.
                List<Edge> edges = Pairs(v, null, clusterThreshold, new double[v.Length], null);
                group = Group(v, edges, factor);
            });
            // A cancelled run returns null, not a partial table.
            if (pCancel)
                return null;

            DataTable t = Schema(source);
            t.Columns.Add(FactorColumn, typeof(double));
            t.Columns.Add(GroupColumn, typeof(string));
            // GroupBy keeps the order in which keys first appear, so groups come out in order of
            // their lowest record. Each group's rows are written together under one fresh id.
            foreach (var g in Enumerable.Range(0, rows.Count).GroupBy(i => group[i]))
            {
                // A lone record is written only in FuzzyDupesDupesAll mode, with factor 1.0 and an
                // id of its own.
                bool single = g.Count() < 2;
                if (single && mode == DupeReturnResults.FuzzyDupesDupes)
                    continue;
                string id = NewGroupId();
                foreach (int i in g)
                    t.Rows.Add(Row(rows[i].ItemArray, single ? 1.0 : factor[i], id));
            }
            return t;
        }

        public DataTable FuzzyMatch(DataTable source, DataTable importTable, double threshold, double clusterThreshold, MatchReturnResults mode, bool showProgress, IWin32Window owner)
        {
            List<DataRow> rows = LiveRows(source), imp = LiveRows(importTable);
            // bestA receives each database row's best score over all candidate import rows,
            // including scores below the threshold. The import side's scores are not used here.
            double[] bestA = new double[rows.Count];
            List<Edge> edges = Compare(rows, imp, source, importTable, threshold, clusterThreshold, showProgress, owner, bestA, new double[imp.Count]);
            if (edges == null)
                return null;

            var matched = new bool[rows.Count];
            foreach (Edge e in edges)
                matched[e.A] = true;
            DataTable t = Schema(source);
            t.Columns.Add(FactorColumn, typeof(double));
            t.Columns.Add(FlagColumn, typeof(int));
            for (int i = 0; i < rows.Count; i++)
            {
                // Both keeps every row; otherwise the row's matched state must equal whether the
                // positive list was asked for. The factor is the best score even when that is
                // below the threshold, and flag 1 marks matched rows.
                if (mode == MatchReturnResults.FuzzyMatchBoth || matched[i] == (mode == MatchReturnResults.FuzzyMatchPositiveList))
                    t.Rows.Add(Row(rows[i].ItemArray, bestA[i], matched[i] ? 1 : 0));
            }
            return t;
        }

        // Flag: 0 = database row, 1 = import row; in FuzzyMergeNewDupes (import rows only) 1 = duplicate, 0 = new.
        public DataTable FuzzyMerge(DataTable source, DataTable importTable, double threshold, double clusterThreshold, MergeReturnResults mode, bool showProgress, IWin32Window owner)
        {
            List<DataRow> rows = LiveRows(source), imp = LiveRows(importTable);
            double[] bestA = new double[rows.Count], bestB = new double[imp.Count];
            List<Edge> edges = Compare(rows, imp, source, importTable, threshold, clusterThreshold, showProgress, owner, bestA, bestB);
            if (edges == null)
                return null;

            var dupe = new bool[imp.Count];
            // An import row is a duplicate when it pairs with any database row at or above the
            // threshold.
            foreach (Edge e in edges)
                dupe[e.B] = true;
            DataTable t = Schema(source);
            t.Columns.Add(FactorColumn, typeof(double));
            if (mode == MergeReturnResults.FuzzyMergeOnlyDupes)
            {
                t.Columns.Add(GroupColumn, typeof(string));
                t.Columns.Add(FlagColumn, typeof(int));
                // Groups over database and import records together: import record j is record rows.Count + j.
                string[][] all = Values(rows, o => o.Ordinal).Concat(Values(imp, o => o.ImportIndex)).ToArray();
                var factor = new double[all.Length];
                // Edges are shifted into the combined index space. Group needs normalized values
                // for its 10 / -10 checks, and Compare keeps only edges, so the values are
                // normalized again here, outside any progress window.
                int[] group = Group(Normalize(all), edges.Select(e => new Edge { A = e.A, B = rows.Count + e.B, Score = e.Score }).ToList(), factor);
                // Only groups of two or more are written. No pair joins two import records
                // directly, so import records share a group only through a database record.
                foreach (var g in Enumerable.Range(0, all.Length).GroupBy(i => group[i]).Where(g => g.Count() > 1))
                {
                    string id = NewGroupId();
                    foreach (int i in g)
                    {
                        if (i < rows.Count)
                            t.Rows.Add(Row(rows[i].ItemArray, factor[i], id, 0));
                        else
                            t.Rows.Add(Row(Cast(imp[i - rows.Count], source), factor[i], id, 1));
                    }
                }
                return t;
            }

            t.Columns.Add(FlagColumn, typeof(int));
            // Clean writes every database row first; the loop below then adds the new import rows,
            // giving the merged list.
            if (mode == MergeReturnResults.FuzzyMergeClean)
            {
                for (int i = 0; i < rows.Count; i++)
                    t.Rows.Add(Row(rows[i].ItemArray, bestA[i], 0));
            }
            for (int j = 0; j < imp.Count; j++)
            {
                // NewDupes lists every import row with its flag. NewOnly and Clean list only the
                // unpaired import rows, flagged 1 as import rows.
                if (mode == MergeReturnResults.FuzzyMergeNewDupes)
                    t.Rows.Add(Row(Cast(imp[j], source), bestB[j], dupe[j] ? 1 : 0));
                else if (!dupe[j])
                    t.Rows.Add(Row(Cast(imp[j], source), bestB[j], 1));
            }
            return t;
        }

        // Keeps one row per group (groupColumn and groupColumn2 together), sorted ascending by sortColumn:
        // Newer deletes the newer rows (keeps the first), Older the older ones (keeps the last).
        public DataTable DeleteDupes(DataTable table, int groupColumn, int sortColumn, int groupColumn2, DeleteOrders order, DeleteReturnResults mode)
        {
            pCancel = false;
            List<DataRow> rows = LiveRows(table);
            var keep = new HashSet<DataRow>();
            var inGroup = new HashSet<DataRow>();
            // The two Key texts are joined with a control character, so that, for example,
            // ("ab","c") and ("a","bc") stay apart. A null key concatenates as empty, so rows with
            // empty values group together.
            foreach (var g in rows.GroupBy(r => Key(r[groupColumn]) + "\u0001" + Key(r[groupColumn2])))
            {
                // OrderBy is stable, so rows with equal sort values keep their table order.
                // CompareValues puts nulls first, so under Newer a row with an empty sort value is
                // the one kept.
                List<DataRow> sorted = g.OrderBy(r => r[sortColumn], Comparer<object>.Create(CompareValues)).ToList();
                keep.Add(order == DeleteOrders.Newer ? sorted[0] : sorted[sorted.Count - 1]);
                // Only groups of two or more rows mark their members, so a single row is kept but
                // never listed for deletion.
                if (sorted.Count > 1)
                    inGroup.UnionWith(sorted);
            }
            DataTable t = Schema(table);
            foreach (DataRow r in rows)
            {
                // CleanResult writes the kept rows; DeleteListe writes the rows of multi-row
                // groups that are not kept. Both keep the table's row order.
                if (mode == DeleteReturnResults.FuzzyDupesCleanResult ? keep.Contains(r) : inGroup.Contains(r) && !keep.Contains(r))
                    t.Rows.Add(r.ItemArray);
            }
            return t;
        }

        // The rows of source whose key (column keyColumn in both tables) is missing from (negative) or in (positive) compare.
        public DataTable ExactMatch(DataTable source, DataTable compare, int keyColumn, ExactMatchReturnResults mode)
        {
            pCancel = false;
            // Rows of compare with an empty key are not added to the set.
            var keys = new HashSet<string>(LiveRows(compare).Select(r => Key(r[keyColumn])).Where(k => k != null));
            DataTable t = Schema(source);
            foreach (DataRow r in LiveRows(source))
            {
                string k = Key(r[keyColumn]);
                // A row with an empty key never counts as found, so it always goes to the negative
                // list. Numbers match by value: int 5 and double 5.0 both give the key "5".
                if ((k != null && keys.Contains(k)) == (mode == ExactMatchReturnResults.dbResultsPositive))
                    t.Rows.Add(r.ItemArray);
            }
            return t;
        }

        #endregion

        #region Matching

        private void Begin(double threshold, int sourceColumns, int importColumns)
        {
            pCancel = false;
            pProgress = 0;
            // Percent becomes a fraction, lowered by 1e-9 so that a score equal to the threshold
            // still passes despite rounding error; for example, 90 becomes 0.899999999.
            pThreshold = threshold / 100 - 1e-9;
            // A column takes part if it lies within the source table and is a cluster column or a
            // dupe-search column with non-zero weight. In two-table runs it must also map to an
            // existing import column. Sorting by ordinal fixes the order of the record arrays.
            pAct = pColumns.Values
                .Where(o => o.Ordinal >= 0 && o.Ordinal < sourceColumns && (o.Cluster || (o.DSearch && o.Weight != 0)))
                .Where(o => importColumns < 0 || (o.ImportIndex >= 0 && o.ImportIndex < importColumns))
                .OrderBy(o => o.Ordinal).ToArray();
        }

        // Database rows against import rows (unmapped columns are left out); null when cancelled.
        private List<Edge> Compare(List<DataRow> rows, List<DataRow> imp, DataTable source, DataTable importTable, double threshold, double clusterThreshold, bool showProgress, IWin32Window owner, double[] bestA, double[] bestB)
        {
            Begin(threshold, source.Columns.Count, importTable.Columns.Count);
            string[][] rawA = Values(rows, o => o.Ordinal), rawB = Values(imp, o => o.ImportIndex);
            List<Edge> edges = null;
            // Both sides are normalized and paired inside Run, so with showProgress this happens
            // behind the progress window.
            Run(showProgress, owner, () => edges = Pairs(Normalize(rawA), Normalize(rawB), clusterThreshold, bestA, bestB));
            // A cancelled run returns null, and the callers pass that on as a null table.
            return pCancel ? null : edges;
        }

        // Pairs at or above the threshold; b == null compares a with itself. best* receive each record's best score.
        private List<Edge> Pairs(string[][] a, string[][] b, double clusterThreshold, double[] bestA, double[] bestB)
        {
            bool self = b == null;
            if (self)
            {
                b = a;
                // In a self run both sides share one value array and one best-score array, so a
                // pair raises both records' best score in the same array.
                bestB = bestA;
            }
            // Positions in pAct of the cluster columns; cluster column c below means pAct[cl[c]].
            int[] cl = Enumerable.Range(0, pAct.Length).Where(k => pAct[k].Cluster).ToArray();
            // The number of cluster columns two records must share: the threshold times the filled
            // columns, rounded up, at least 1. For example, 0.6667 needs 2 of 3 filled columns, or
            // 1 of 1. The 1e-9 keeps a product a hair above a whole number from rounding up.
            Func<int, int> need = filled => Math.Max(1, (int)Math.Ceiling(clusterThreshold * filled - 1e-9));
            // For each b record, the number of cluster columns that yield keys; with CompareNull
            // an empty value still counts.
            int[] filledB = b.Select(r => cl.Count(c => Keys(r[c], pAct[c]).Any())).ToArray();
            // One inverted index per cluster column, mapping each key to the b records that hold
            // it.
            var index = new Dictionary<string, List<int>>[cl.Length];
            for (int c = 0; c < cl.Length; c++)
            {
                index[c] = new Dictionary<string, List<int>>();
                for (int j = 0; j < b.Length; j++)
                {
                    // Each value gives a start key and an end key, so a record can sit under two
                    // keys of one column; the seen set below makes it count once per column.
                    foreach (string key in Keys(b[j][cl[c]], pAct[cl[c]]))
                    {
                        if (!index[c].TryGetValue(key, out List<int> list))
                            index[c][key] = list = new List<int>();
                        list.Add(j);
                    }
                }
            }

            var edges = new List<Edge>();
            var count = new Dictionary<int, int>();
            var seen = new HashSet<int>();
            for (int i = 0; i < a.Length && !pCancel; i++)
            {
                // In a self run, the pairs done after i rows are 1 - (1 - done)^2 of all pairs;
                // halfway through the rows, three quarters of the pairs are done.
                double done = (double)i / a.Length;
                pProgress = (int)(1000 * (self ? 1 - (1 - done) * (1 - done) : done)); // self: row i has a.Length - i pairs
                IEnumerable<int> candidates;
                // Self runs start after i, so each unordered pair is scored once and no record is
                // paired with itself.
                int first = self ? i + 1 : 0;
                if (cl.Length == 0)
                    candidates = Enumerable.Range(first, b.Length - first);
                else
                {
                    count.Clear();
                    for (int c = 0; c < cl.Length; c++)
                    {
                        // seen is reset per column, so each column adds at most 1 to a record's
                        // count.
                        seen.Clear();
                        foreach (string key in Keys(a[i][cl[c]], pAct[cl[c]]))
                        {
                            if (index[c].TryGetValue(key, out List<int> list))
                            {
                                foreach (int j in list)
                                {
                                    // In a self run the j >= first test also drops earlier
                                    // records, whose pairs with i were already scored.
                                    if (j >= first && seen.Add(j))
                                        count[j] = count.TryGetValue(j, out int n) ? n + 1 : 1;
                                }
                            }
                        }
                    }
                    // need uses the smaller of the two filled counts. For example, with i filled
                    // in 3 columns, j in 2 and threshold 0.6667, they must share 2 columns.
                    int filledA = cl.Count(c => Keys(a[i][c], pAct[c]).Any());
                    candidates = count.Where(p => p.Value >= need(Math.Min(filledA, filledB[p.Key]))).Select(p => p.Key).ToList();
                }
                foreach (int j in candidates)
                {
                    double s = Score(a[i], b[j]);
                    // Best scores are kept for every scored candidate, including those below the
                    // threshold; FuzzyMatch and FuzzyMerge report them as the factor.
                    bestA[i] = Math.Max(bestA[i], s);
                    bestB[j] = Math.Max(bestB[j], s);
                    if (s >= pThreshold)
                        edges.Add(new Edge { A = i, B = j, Score = s });
                }
            }
            return edges;
        }

        private static IEnumerable<string> Keys(string value, ColumnOption o)
        {
            // Spaces are removed first, so "ab c" and "abc" give the same keys.
            string s = value.Replace(" ", "");
            if (s.Length == 0)
                return o.CompareNull ? new[] { "\0" } : new string[0];
            // The < and > prefixes keep start and end keys apart: "Street" gives "<St" and ">et",
            // and a one-character value gives that character in both keys.
            return new[] { "<" + s.Substring(0, Math.Min(2, s.Length)), ">" + s.Substring(Math.Max(0, s.Length - 2)) };
        }

        // Weighted mean similarity, or 0 when a 10 / -10 condition fails or no column could be compared.
        private double Score(string[] a, string[] b)
        {
            double sum = 0, weights = 0;
            bool identical = false;
            for (int k = 0; k < pAct.Length; k++)
            {
                ColumnOption o = pAct[k];
                // A column is skipped if it is only a cluster column, or if either value is empty
                // while CompareNull is off. With CompareNull, two empties count as equal and an
                // empty value against a filled one counts as different.
                if (!o.DSearch || ((a[k].Length == 0 || b[k].Length == 0) && !o.CompareNull))
                    continue;
                // Weights between -10 and 0, exclusive, fall through every branch and count for
                // nothing.
                if (o.Weight >= 10)
                {
                    if (a[k] != b[k])
                        return 0;
                    identical = true;
                }
                else if (o.Weight <= -10)
                {
                    if (a[k] == b[k])
                        return 0;
                }
                else if (o.Weight > 0)
                {
                    sum += o.Weight * Similarity(a[k], b[k]);
                    weights += o.Weight;
                }
            }
            // Example: weight 0.5 with similarity 0.8 and weight 0.25 with similarity 0.4 give
            // (0.4 + 0.1) / 0.75 = 0.667. Passing only 10 conditions gives 1; with nothing
            // compared the score is 0.
            return weights > 0 ? sum / weights : identical ? 1 : 0;
        }

        /// <summary>
        /// Runs the same 10 / -10 checks as Score, without scoring; Group uses it to test every
        /// member pair before joining two groups.
        /// </summary>
        private bool Conditions(string[] a, string[] b)
        {
            for (int k = 0; k < pAct.Length; k++)
            {
                ColumnOption o = pAct[k];
                if (!o.DSearch || ((a[k].Length == 0 || b[k].Length == 0) && !o.CompareNull))
                    continue;
                if ((o.Weight >= 10 && a[k] != b[k]) || (o.Weight <= -10 && a[k] == b[k]))
                    return false;
            }
            return true;
        }

        private static double Similarity(string x, string y)
        {
            // Equal strings, including two empty ones, give 1; this also avoids the division by
            // zero below.
            if (x == y)
                return 1;
            // A two-row Levenshtein table: prev holds the distances for the first i-1 characters
            // of x, cur for the first i. The rows are swapped instead of reallocated.
            var prev = new int[y.Length + 1];
            var cur = new int[y.Length + 1];
            for (int j = 0; j <= y.Length; j++)
                prev[j] = j;
            for (int i = 1; i <= x.Length; i++)
            {
                cur[0] = i;
                for (int j = 1; j <= y.Length; j++)
                    cur[j] = Math.Min(Math.Min(cur[j - 1], prev[j]) + 1, prev[j - 1] + (x[i - 1] == y[j - 1] ? 0 : 1));
                int[] swap = prev;
                prev = cur;
                cur = swap;
            }
            // After the last swap, prev holds the final row. For example, "kitten" and "sitting"
            // have distance 3, giving 1 - 3/7 = 0.571.
            return 1 - (double)prev[y.Length] / Math.Max(x.Length, y.Length);
        }

        // Joins the pairs, best first, into disjoint groups; returns a group number per record and in factor each
        // record's best score within its group.
        private int[] Group(string[][] v, List<Edge> edges, double[] factor)
        {
            // Each record starts alone in a group numbered by its own index; a merged group keeps
            // the number of the larger side.
            int[] group = Enumerable.Range(0, v.Length).ToArray();
            var members = group.Select(i => new List<int> { i }).ToArray();
            // Ties in score are broken by A, then B, which gives equal scores a fixed order.
            List<Edge> sorted = edges.OrderByDescending(e => e.Score).ThenBy(e => e.A).ThenBy(e => e.B).ToList();
            foreach (Edge e in sorted)
            {
                int ga = group[e.A], gb = group[e.B];
                // Edges inside one group are skipped. Two groups join only if every member of one
                // passes Conditions with every member of the other, so a rule cannot be broken
                // through a third record. For example, with -10 on a column, A differs from B and
                // B from C there, but if A equals C, C stays out.
                if (ga == gb || !members[ga].All(x => members[gb].All(y => Conditions(v[x], v[y]))))
                    continue;
                // The smaller group is relabelled into the larger one, so records are moved as few
                // times as possible.
                if (members[ga].Count < members[gb].Count)
                {
                    int swap = ga;
                    ga = gb;
                    gb = swap;
                }
                foreach (int y in members[gb])
                    group[y] = ga;
                members[ga].AddRange(members[gb]);
                // The absorbed group's number no longer occurs in group, so its null entry is
                // never looked up again.
                members[gb] = null;
            }
            // Factors come only from edges that ended inside one group, so an edge skipped by a
            // failed condition raises nothing, and a record left alone keeps 0.
            foreach (Edge e in sorted.Where(e => group[e.A] == group[e.B]))
            {
                factor[e.A] = Math.Max(factor[e.A], e.Score);
                factor[e.B] = Math.Max(factor[e.B], e.Score);
            }
            return group;
        }

        #endregion

        #region Tables

        private static List<DataRow> LiveRows(DataTable t)
        {
            // Deleted rows stay in Rows until changes are accepted, and reading their current
            // values throws, so they are filtered out here.
            return t.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached).ToList();
        }

        private string[][] Values(List<DataRow> rows, Func<ColumnOption, int> column)
        {
            // One string per active column, in pAct order. The selector reads source rows by
            // Ordinal and import rows by ImportIndex. DBNull converts to an empty string, which
            // Score and Keys treat as empty.
            return rows.Select(r => pAct.Select(o => Convert.ToString(r[column(o)], Inv)).ToArray()).ToArray();
        }

        private string[][] Normalize(string[][] raw)
        {
            // Each value goes through the rules of its column, found by its position k in pAct.
            return raw.Select(r => r.Select((s, k) => NormalizationRules.Apply(s, pAct[k].Standard, pAct[k].Rules)).ToArray()).ToArray();
        }

        // An empty table of the source's columns, without constraints, keys or read-only columns.
        private static DataTable Schema(DataTable source)
        {
            // Clone copies columns and constraints but no rows. The steps below relax them, so
            // result rows with DBNull from Cast or repeated key values can be added.
            DataTable t = source.Clone();
            t.PrimaryKey = null;
            t.Constraints.Clear();
            foreach (DataColumn c in t.Columns)
            {
                c.AutoIncrement = false;
                c.ReadOnly = false;
                c.AllowDBNull = true;
            }
            return t;
        }

        private static object[] Row(object[] values, params object[] tail)
        {
            // Appends the extra result values after the source values; their order must match the
            // columns added after Schema: factor, then group id and/or flag.
            return values.Concat(tail).ToArray();
        }

        // An import row in the columns of the database table, through the mapping; DBNull where unmapped or not convertible.
        private object[] Cast(DataRow r, DataTable source)
        {
            var values = new object[source.Columns.Count];
            for (int c = 0; c < values.Length; c++)
            {
                values[c] = DBNull.Value;
                // Columns without an option, with ImportIndex -1, with an index past the import
                // table, or with a null value stay DBNull.
                if (!pColumns.TryGetValue(c, out ColumnOption o) || o.ImportIndex < 0 || o.ImportIndex >= r.Table.Columns.Count || r.IsNull(o.ImportIndex))
                    continue;
                object v = r[o.ImportIndex];
                Type type = source.Columns[c].DataType;
                try
                {
                    // Values already of the column type are kept as they are. Others are converted
                    // with the invariant culture, so "1.5" becomes 1.5 whatever the user's locale.
                    values[c] = type.IsInstanceOfType(v) ? v : Convert.ChangeType(v, type, Inv);
                }
                catch (Exception) { }
            }
            return values;
        }

        private static string NewGroupId()
        {
            // A new upper-case GUID text for each group, so group ids differ between runs.
            return Guid.NewGuid().ToString().ToUpper();
        }

        // Type-tolerant key: numbers by value, everything else as invariant text; null for empty.
        private static string Key(object v)
        {
            if (v == null || v is DBNull)
                return null;
            TypeCode code = Type.GetTypeCode(v.GetType());
            // TypeCode SByte through Decimal covers the integer and floating-point types. Decimal
            // text in G29 drops trailing zeros, so int 5 and double 5.0 both give "5".
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
            {
                try { return Convert.ToDecimal(v, Inv).ToString("G29", Inv); }
                catch (OverflowException) { }
            }
            // Other values are trimmed, so " A " and "A" give the same key; case still matters.
            return Convert.ToString(v, Inv).Trim();
        }

        private static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb)
                return na == nb ? 0 : na ? -1 : 1;
            // Values of one type use their own comparison. Mixed types fall back to
            // case-insensitive ordinal text: int 10 against "9" compares "10" with "9" and sorts
            // first.
            if (a.GetType() == b.GetType() && a is IComparable c)
                return c.CompareTo(b);
            return string.Compare(Convert.ToString(a, Inv), Convert.ToString(b, Inv), StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Progress

        // Runs the work on a worker thread behind a modal progress window with a Cancel button.
        private void Run(bool showProgress, IWin32Window owner, Action work)
        {
            if (!showProgress)
            {
                // Without the window the work runs on the calling thread, and nothing can set
                // pCancel during the run.
                work();
                return;
            }
            // An exception is captured on the worker and rethrown here, after the window has
            // closed, with its original stack trace.
            Exception error = null;
            using (var f = new ProgressForm(this))
            {
                var worker = new Thread(() =>
                {
                    // Done is set in finally, so the window closes whether the work finishes,
                    // fails or stops after a cancel.
                    try { work(); }
                    catch (Exception ex) { error = ex; }
                    finally { f.Done = true; }
                }) { IsBackground = true };
                worker.Start();
                // ShowDialog blocks the caller while keeping the message loop running, until the
                // timer sees Done and closes the window.
                f.ShowDialog(owner);
                // The worker has already set Done; Join waits for the thread to end, so error and
                // the results written by the work can be read.
                worker.Join();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private class ProgressForm : Form
        {
            /// <summary>
            /// Set by the worker thread; read by the timer and the closing handler on the UI
            /// thread.
            /// </summary>
            public volatile bool Done;
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so it can update the bar and close the
            /// form without Invoke.
            /// </summary>
            private readonly System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 100 };

            public ProgressForm(FuzzyDupes fd)
            {
                var bar = new ProgressBar { Maximum = 1000, Bounds = new Rectangle(12, 12, 296, 20) };
                var cancel = new Button { Text = global::FuzzyDupes.Properties.Resources.Cancel, Bounds = new Rectangle(233, 44, 75, 25) };
                Text = "FuzzyDupes";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = MinimizeBox = ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(320, 80);
                Controls.Add(bar);
                Controls.Add(cancel);
                CancelButton = cancel;
                cancel.Click += (s, e) =>
                {
                    fd.pCancel = true;
                    // One click is enough. The window stays open until the worker sees pCancel at
                    // its next row and finishes.
                    cancel.Enabled = false;
                };
                FormClosing += (s, e) =>
                {
                    // Closing before the work is done is refused and turned into a cancel request,
                    // so the title-bar close acts like Cancel; the timer closes the form later.
                    if (!Done)
                    {
                        fd.pCancel = true;
                        e.Cancel = true;
                    }
                };
                pTimer.Tick += (s, e) =>
                {
                    // Clamped to the bar's 0..1000 range, because setting Value outside it throws.
                    bar.Value = Math.Max(0, Math.Min(1000, fd.pProgress));
                    if (Done)
                    {
                        pTimer.Stop();
                        // This Close passes the closing handler, because Done is already true.
                        Close();
                    }
                };
                pTimer.Start();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    pTimer.Dispose();
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
