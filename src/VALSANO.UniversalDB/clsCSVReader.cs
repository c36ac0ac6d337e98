namespace VALSANO.UniversalDB
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Reads a delimited text file into one table of text columns. Values in TextMarker may hold
    /// the delimiter, line breaks and doubled markers. Open can detect the options from the file.
    /// </summary>
    public class clsCSVReader : ICancelable
    {
        public delegate void ProgressChangeEventHandler(int PercentDone);
        public event ProgressChangeEventHandler ProgressChange;

        public string Filename { get; set; } = "";
        /// <summary>Only its first character is used; "" reads each line as one value.</summary>
        public string Delimiter { get; set; } = ";";
        public string TextMarker { get; set; } = "\"";
        /// <summary>Kept with the options; values stay text as in the file, so it converts nothing.</summary>
        public string DecimalMarker { get; set; } = ".";
        /// <summary>The file is DOS text (code page 850) rather than Windows or UTF-8 text.</summary>
        public bool ConvertFromAscii { get; set; }
        /// <summary>The first line holds the column names.</summary>
        public bool ColumnHeaders { get; set; } = true;

        private Encoding FileEncoding;
        private volatile bool bCancel;
        private volatile bool bReading;

        /// <summary>
        /// Sets the file and with Detect guesses Delimiter ("" when none fits), TextMarker,
        /// ColumnHeaders and ConvertFromAscii from its start. A null Encoding means detected.
        /// </summary>
        public bool Open(string Filename, bool Detect, Encoding Encoding)
        {
            this.Filename = Filename;
            this.FileEncoding = Encoding;
            if (!File.Exists(Filename))
            {
                this.Delimiter = "";
                return false;
            }
            if (!Detect)
                return true;
            byte[] sample = ReadSample(Filename);
            this.ConvertFromAscii = !IsUtf8(sample) && LooksLikeDos(sample);
            string text = this.GetEncoding(sample).GetString(sample);
            this.TextMarker = text.StartsWith("'") ? "'" : text.Contains("\"") ? "\"" : "";
            // The delimiter that splits most of the first lines into the most values.
            this.Delimiter = "";
            int best = 1;
            foreach (char d in ";,\t|")
            {
                var counts = new List<int>();
                using (var r = new StringReader(text))
                {
                    List<string> rec;
                    while (counts.Count < 10 && (rec = ReadRecord(r, d, this.TextMarker)) != null)
                        if (rec.Count > 1 || rec[0] != "")
                            counts.Add(rec.Count);
                }
                int usual = counts.GroupBy(c => c).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).Select(g => g.Key).FirstOrDefault();
                if (usual > best)
                {
                    best = usual;
                    this.Delimiter = d.ToString();
                }
            }
            using (var r = new StringReader(text))
            {
                List<string> first = ReadRecord(r, this.Delimiter == "" ? '\0' : this.Delimiter[0], this.TextMarker);
                this.ColumnHeaders = first != null && first.All(s => s.Trim() != "" && !double.TryParse(s, out _))
                    && first.Distinct().Count() == first.Count;
            }
            return true;
        }

        /// <summary>
        /// Reads at most MaxRecords rows (all for 0 or less), in file order. Rows with more values
        /// than the first add columns. Cancel ends the read and returns the rows read so far.
        /// </summary>
        public DataSet GetDataset(int MaxRecords)
        {
            this.bCancel = false;
            this.bReading = true;
            try
            {
                var table = new DataTable(Path.GetFileName(this.Filename));
                char delim = this.Delimiter == "" ? '\0' : this.Delimiter[0];
                int percent = -1;
                using (var fs = new FileStream(this.Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var r = new StreamReader(fs, this.GetEncoding(ReadSample(this.Filename)), true))
                {
                    List<string> rec;
                    bool first = true;
                    while (!this.bCancel && (MaxRecords <= 0 || table.Rows.Count < MaxRecords)
                        && (rec = ReadRecord(r, delim, this.TextMarker)) != null)
                    {
                        if (rec.Count == 1 && rec[0] == "")
                            continue;
                        for (int i = table.Columns.Count; i < rec.Count; i++)
                            AddColumn(table, first && this.ColumnHeaders ? rec[i].Trim() : "");
                        if (first && this.ColumnHeaders)
                        {
                            first = false;
                            continue;
                        }
                        first = false;
                        table.Rows.Add(rec.ToArray());
                        int p = (int)(fs.Position * 100 / Math.Max(1, fs.Length));
                        if (p != percent)
                        {
                            percent = p;
                            this.ProgressChange?.Invoke(p);
                        }
                    }
                }
                table.AcceptChanges();
                this.ProgressChange?.Invoke(100);
                var ds = new DataSet();
                ds.Tables.Add(table);
                return ds;
            }
            finally
            {
                this.bReading = false;
            }
        }

        /// <summary>Stops a running GetDataset; true when one was running.</summary>
        public bool Cancel()
        {
            this.bCancel = true;
            return this.bReading;
        }

        /// <summary>Empty or repeated names become FieldN (N = the column's position from 1).</summary>
        private static void AddColumn(DataTable Table, string Name)
        {
            if (Name == "" || Table.Columns.Contains(Name))
                Name = "Field" + (Table.Columns.Count + 1);
            while (Table.Columns.Contains(Name))
                Name += "_";
            Table.Columns.Add(Name, typeof(string));
        }

        /// <summary>One record as its values, or null at the end of the text.</summary>
        private static List<string> ReadRecord(TextReader r, char Delim, string Marker)
        {
            int c = r.Read();
            if (c < 0)
                return null;
            int marker = Marker == "" ? -1 : Marker[0];
            var values = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, start = true;
            for (; c >= 0; c = r.Read())
            {
                if (quoted)
                {
                    if (c != marker)
                        sb.Append((char)c);
                    else if (r.Peek() == marker)
                        sb.Append((char)r.Read());
                    else
                        quoted = false;
                }
                else if (c == marker && start)
                {
                    quoted = true;
                    start = false;
                }
                else if (c == Delim)
                {
                    values.Add(sb.ToString());
                    sb.Clear();
                    start = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && r.Peek() == '\n')
                        r.Read();
                    break;
                }
                else
                {
                    sb.Append((char)c);
                    start = false;
                }
            }
            values.Add(sb.ToString());
            return values;
        }

        private Encoding GetEncoding(byte[] Sample)
        {
            if (this.ConvertFromAscii)
                return Encoding.GetEncoding(850);
            return this.FileEncoding ?? (IsUtf8(Sample) ? Encoding.UTF8 : Encoding.GetEncoding(1252));
        }

        private static byte[] ReadSample(string Filename)
        {
            using (var fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var buf = new byte[Math.Min(fs.Length, 65536)];
                int n = 0, k;
                while (n < buf.Length && (k = fs.Read(buf, n, buf.Length - n)) > 0)
                    n += k;
                return buf;
            }
        }

        private static bool IsUtf8(byte[] Sample)
        {
            try
            {
                // No flush: a character cut off at the end of the sample is no error.
                new UTF8Encoding(false, true).GetDecoder().GetCharCount(Sample, 0, Sample.Length, false);
                return true;
            }
            catch (DecoderFallbackException)
            {
                return false;
            }
        }

        /// <summary>More DOS umlauts (äöüÄÖÜß in code page 850) than Windows ones.</summary>
        private static bool LooksLikeDos(byte[] Sample)
        {
            byte[] dos = { 0x84, 0x94, 0x81, 0x8E, 0x99, 0x9A, 0xE1 }, win = { 0xE4, 0xF6, 0xFC, 0xC4, 0xD6, 0xDC, 0xDF };
            return Sample.Count(b => dos.Contains(b)) > Sample.Count(b => win.Contains(b));
        }
    }
}
