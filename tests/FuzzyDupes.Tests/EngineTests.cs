/*
 * Builds small DataTables from a compact column spec and runs the matching engine's duplicate
 * search on them, checking which records end up grouped together. Table records the spec in the
 * table's ExtendedProperties. Engine reads it back by column ordinal and sets each column's
 * comparison and normalization options, using rules loaded from the XML file in the test's base
 * directory. Search creates an engine, runs it with threshold 90, checks that it was not cancelled
 * and disposes it. The tests compare results by sorted IDs or by group ID.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using KS.FuzzyDupesNet;
using Xunit;

namespace FuzzyDupes.Tests
{
    // The matching engine, configured as frmMain's GetInitializedFuzzyDupesObject does (MapWeight: 0.5 normal,
    // 0.75 high, 10 identical, -10 not identical), on the Normalize.xml that ships beside the program.
    public class EngineTests
    {
        private const double Normal = 0.5, High = 0.75, MustDiffer = -10;
        private static readonly string Xml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Normalize.xml");

        // Column spec: "Name" (carried only) or "Name:weight:rule[:c][:n]" (c = cluster, n = CompareNull, weight 0 = not compared).
        private static DataTable Table(string columns, params object[][] rows)
        {
            var t = new DataTable("Data");
            // Columns are separated by single spaces. Only a column spec of exactly "ID" becomes
            // int, and every other column is string.
            foreach (string spec in columns.Split(' '))
                t.Columns.Add(spec.Split(':')[0], spec == "ID" ? typeof(int) : typeof(string));
            // The first column is the primary key, so row values there must be unique.
            t.PrimaryKey = new[] { t.Columns[0] };
            foreach (object[] r in rows)
                t.Rows.Add(r);
            t.ExtendedProperties["spec"] = columns;
            return t;
        }

        private static KS.FuzzyDupesNet.FuzzyDupes Engine(DataTable t)
        {
            var fd = new KS.FuzzyDupesNet.FuzzyDupes();
            fd.License("Example-Vendor", "LICENSE-KEY-PLACEHOLDER");
            var rules = new NormalizationRules();
            rules.LoadFormats(Xml);
            // Columns were added in spec order, so a column's ordinal indexes its own spec.
            string[] specs = ((string)t.ExtendedProperties["spec"]).Split(' ');
            foreach (DataColumn c in t.Columns)
            {
                string[] p = specs[c.Ordinal].Split(':');
                // A bare name is carried into the result but is neither clustered nor compared,
                // and has weight 0.
                if (p.Length == 1)
                    fd.SetColumnOption(c.Ordinal, false, false, 0, false, c.ColumnName, -1);
                else
                {
                    // For "City:0.5::c:n" the parts are City, 0.5, an empty rule, c and n, giving
                    // cluster on, compare on, weight 0.5 and CompareNull on. The invariant culture
                    // makes "0.5" parse in locales that use a decimal comma.
                    fd.SetColumnOption(c.Ordinal, p.Contains("c"), p[1] != "0", double.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), p.Contains("n"), c.ColumnName, -1);
                    // Every compared column gets normalization switched on, with the rule list
                    // named in its third part.
                    fd.SetNormalizeOption(c.Ordinal, true, rules.GetNormalizeList(p[2], "", ""));
                }
            }
            return fd;
        }

        private static DataTable Search(DataTable t, DupeReturnResults mode = DupeReturnResults.FuzzyDupesDupes)
        {
            var fd = Engine(t);
            DataTable r = fd.DupeSearch(t, 90, 2.0 / 3, mode, true, null);
            Assert.False(fd.Canceled);
            fd.Dispose();
            return r;
        }

        /// <summary>
        /// IDs are sorted, so the assertions do not depend on the order in which the engine returns
        /// rows.
        /// </summary>
        private static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).OrderBy(i => i).ToArray();

        /// <summary>
        /// This returns null when the ID is absent and throws when the ID appears more than once.
        /// </summary>
        private static string GroupOf(DataTable t, int id) => t.Rows.Cast<DataRow>().Where(r => (int)r["ID"] == id).Select(r => (string)r["FuzzyDupesID"]).SingleOrDefault();

        /// <summary>
        /// Name uses the full-name rule and Street the street rule at high weight. City is a
        /// cluster column with CompareNull, and Phone has weight 10, so phones must be identical.
        /// </summary>
        private static DataTable People() => Table("ID Name:0.5:FULLNAME Street:0.75:STREETADDRESS City:0.5::c:n Phone:10:",
            new object[] { 1, "Hans Meier", "Hauptstr. 5", "Berlin", "030 1234" },
            new object[] { 2, "hans  MEIER", "Hauptstr 5", "Berlin", "(030) 1234" },      // case, spacing, punctuation
            new object[] { 3, "Hans Meyer", "Hauptstr 5", "Berlin", "030-1234" },         // typo
            new object[] { 4, "Herr Hans Meier", "Hauptstraße 5", "Berlin", "030/1234" }, // salutation and street rules
            new object[] { 5, "Anna Schmidt", "Gartenweg 1", "Berlin", "030 1234" },
            new object[] { 6, "Hans Meier", "Hauptstr 5", "Berlin", "040 1234" },         // must be identical
            new object[] { 7, "Hans Kurz", "Hauptstr 5", "Berlin", "030 1234" });

        [Fact]
        public void DupeSearchGroupsTyposCaseSpacingAndRuleReplacements()
        {
            DataTable r = Search(People());
            Assert.Null(r.DataSet);
            Assert.Empty(r.PrimaryKey);
            Assert.Equal(new[] { "ID", "Name", "Street", "City", "Phone", "FuzzyMatchFactor", "FuzzyDupesID" }, r.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(double), r.Columns["FuzzyMatchFactor"].DataType);
            // Only 1 to 4 group together. 5 has another name and street, 6 has another phone,
            // which weight 10 rules out, and 7 has another surname.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(r));
            Assert.Single(r.Rows.Cast<DataRow>().Select(x => x["FuzzyDupesID"]).Distinct());
            // With threshold 90, every factor in the result lies between 0.9 and 1.
            Assert.All(r.Rows.Cast<DataRow>(), x => Assert.InRange((double)x["FuzzyMatchFactor"], 0.9, 1.0));

            // All records come back: one group of 1 to 4, plus 5, 6 and 7 each in a group of its
            // own, which makes 4 group IDs.
            DataTable all = Search(People(), DupeReturnResults.FuzzyDupesDupesAll);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, Ids(all));
            Assert.Equal(4, all.Rows.Cast<DataRow>().Select(x => x["FuzzyDupesID"]).Distinct().Count());
            Assert.NotEqual(GroupOf(all, 1), GroupOf(all, 6));
        }

        [Fact]
        public void MustDifferColumnKeepsARecordOutOfTheGroup()
        {
            // 1-2 and 2-3 are duplicates, 1 and 3 share the source that must differ: 3 stays out of 1's group.
            DataTable r = Search(Table("ID Name:0.5::c Source:-10:",
                new object[] { 1, "Hans Meier", "A" }, new object[] { 2, "Hans Meier", "B" }, new object[] { 3, "Hans Meier", "A" }));
            // A weight of -10 means the Source values must differ.
            Assert.Equal(new[] { 1, 2 }, Ids(r));
        }

        [Fact]
        public void CancelInTheProgressWindowReturnsNull()
        {
            // 3000 records without cluster columns: every pair is compared, long enough to press Cancel.
            DataTable t = Table("ID Name:0.5:", Enumerable.Range(0, 3000).Select(i => new object[] { i, "Name " + i * 7919 }).ToArray());
            var clicker = new System.Threading.Thread(() =>
            {
                // The thread polls 100 times at 50 ms for the first open form, which is the
                // engine's progress window. It clicks that window's cancel button on the form's
                // own thread, then stops.
                for (int n = 0; n < 100; n++, System.Threading.Thread.Sleep(50))
                {
                    var f = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault();
                    if (f != null)
                    {
                        f.BeginInvoke(new Action(() => ((System.Windows.Forms.Button)f.CancelButton).PerformClick()));
                        return;
                    }
                }
            });
            clicker.Start();
            var fd = Engine(t);
            // A cancelled search returns null and leaves Canceled set.
            Assert.Null(fd.DupeSearch(t, 90, 2.0 / 3, DupeReturnResults.FuzzyDupesDupes, true, null));
            Assert.True(fd.Canceled);
        }

        [Fact]
        public void OnlyRecordsSharingTheClusterKeyAreCompared()
        {
            // Zip has weight 0 but is a cluster column, so it adds nothing to the score and only
            // decides which records are paired. Record 3 has another zip and is never compared.
            DataTable r = Search(Table("ID Name:0.5: Zip:0::c",
                new object[] { 1, "Hans Meier", "10115" }, new object[] { 2, "Hans Meier", "10115" }, new object[] { 3, "Hans Meier", "20095" }));
            Assert.Equal(new[] { 1, 2 }, Ids(r));
            // Empty cluster columns (standard fields a source leaves blank) do not keep a pair apart.
            r = Search(Table("ID Name:0.5::c Street:0.5::c City:0.5::c",
                new object[] { 1, "Hans Meier", "", null }, new object[] { 2, "Hans Meier", "", null }, new object[] { 3, "Eva Lang", "", null }));
            // Street is empty and City null in all three records, yet only the name decides: 1 and
            // 2 match, and 3 does not.
            Assert.Equal(new[] { 1, 2 }, Ids(r));
        }

        [Fact]
        public void CompareNullDecidesWhetherEmptyValuesCount()
        {
            object[][] rows = { new object[] { 1, "Berlin", "Schmidt" }, new object[] { 2, "Berlin", null }, new object[] { 3, "Berlin", null } };
            // Skipped when empty: all three are duplicates by City.
            Assert.Equal(new[] { 1, 2, 3 }, Ids(Search(Table("ID City:0.5::c Last:0.5:", rows))));
            // Empty is a value: only the two empty ones are equal.
            Assert.Equal(new[] { 2, 3 }, Ids(Search(Table("ID City:0.5::c Last:0.5::n", rows))));
        }

        [Fact]
        public void ABadRuleFilePathThrows()
        {
            // ThrowsAny accepts any exception type, because only the fact that the load fails is
            // checked.
            Assert.ThrowsAny<Exception>(() => new NormalizationRules().LoadFormats(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing", "Normalize.xml")));
        }
    }
}
