namespace VALSANO.UniversalDB
{
	using System;
	using System.Data;
    using System.Data.SqlClient;
    using System.Threading;
    using System.Windows.Forms;
    using VALSANO.Common;
    using VALSANO.UniversalDB.Properties;

	public partial class frmCSV : VALSANO.VisualStyles.VistaWindow, ICancelable
	{
        /// <summary>
        /// The progress event We raise
        /// </summary>
        public delegate void ProgressChangeEventHandler(int PercentDone);
        private ProgressChangeEventHandler ProgressChangeEvent;

        public event ProgressChangeEventHandler ProgressChange
        {
            add { ProgressChangeEvent += value; }
            remove { ProgressChangeEvent -= value; }
        }
        #region	Class-Scope Variables
        /// <summary>Value signifying whether the form was return with OK or not</summary>
		public bool bOK;
        /// <summary>Value to signify whether the form has been activated or not</summary>
		private bool bActivated;
        /// <summary>The delimiter character--Comma, Semi-colon, Tabulator, Pipe,  or some other marker</summary>
		public string strDelimiter;
        /// <summary>The object that will help us read in the file, </summary>
		private VALSANO.UniversalDB.clsCSVReader CSVReader;
        /// <summary>The file name we are working with</summary>
        private string m_Filename;
		#endregion
		#region	Public Properties
        /// <summary>The file name we are working with</summary>
        public string Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }
        /// <summary>The current delimiter</summary>
        public string Delimiter { get { return strDelimiter; } }
        /// <summary>The current text marker</summary>
        public string TextMarker { get { return GetTextMarker(); } }
        /// <summary>The Current Dezimal Marker </summary>
        public string DezimalMarker { get { return GetDezimalMarker(); } }
        /// <summary>A Value to determine whethere or not to convert characters that the CSV reader determines</summary>
        public bool ConvertFromAscii { get { return chkASCII.Checked; } }
        /// <summary>A Value To determine whether the first row is the data or headers of the CSV file</summary>
        public bool ColumnHeaders { get { return chkSkipFirstLine.Checked; } }
        #endregion

        public frmCSV()
        {
            this.InitializeComponent();
        }

        /// <summary>Form load, set things up</summary>
        private void frmCSV_Load(object sender, System.EventArgs e)
		{
			this.bOK = false;
			this.bActivated = false;
			this.CSVReader = new VALSANO.UniversalDB.clsCSVReader();
            
            // Load up the delimiter combo boxes
            this.cboDelimiter.Items.Clear();
            this.cboDelimiter.Items.Add(Resources.CSVKomma);
            this.cboDelimiter.Items.Add(Resources.CSVSemikolon);
            this.cboDelimiter.Items.Add(Resources.CSVTabulator);
            this.cboDelimiter.Items.Add(Resources.CSVPipe);
            this.cboDelimiter.Items.Add(Resources.CSVOther);
            // Semicolon, double quote and dot are the defaults. Timer1_Tick overwrites the
            // delimiter and text marker with detected values, but never the decimal sign.
            this.cboDelimiter.SelectedIndex = 1;

            this.cboTextMarker.Items.Clear();
            this.cboTextMarker.Items.Add(Resources.CSVNone);
            this.cboTextMarker.Items.Add(" \" ");
            this.cboTextMarker.Items.Add(" ' ");
            this.cboTextMarker.SelectedIndex = 1;

            this.cboDezimalMarker.Items.Clear();
            this.cboDezimalMarker.Items.Add(Resources.CSVDot);
            this.cboDezimalMarker.Items.Add(Resources.CSVKomma);
            this.cboDezimalMarker.SelectedIndex = 0;
        }

        /// <summary>OK, close this and return OK enabled</summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// bOK tells the caller whether the form closed through OK or another way.
			this.bOK = true;
			this.Close();
		}

        /// <summary>Start the timer the first time the form is activated</summary>	
		private void frmCSV_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form regains focus, so this flag keeps the file from
			// being read again.
			if (!this.bActivated)
			{
				this.bActivated = true;
				this.Timer1.Enabled = true;
			}
		}

        /// <summary>Timer to open the file and load the preview</summary>
		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the tick runs only once. Opening the file here, not in Load, lets
			// the form show before detection and the preview run.
			this.Timer1.Enabled = false;
			modGlobal.CursorWait();
			// Opens with detection; the delimiter, text marker, header and conversion settings it
			// finds are read back below.
			this.CSVReader.Open(this.m_Filename, true, null);
			this.strDelimiter = this.CSVReader.Delimiter;

			// An empty delimiter means none was found; the controls keep their Load defaults and
			// no preview is loaded.
			if (this.strDelimiter == "")
			{
				modGlobal.CursorDefault();
				modGlobal.InfoMsgBox(Resources.CSVDelimiterError);
				return;
			}
			// Must run before UpdateData, which rebuilds strDelimiter from the combo index; for
			// the Other entry the text box must already hold the detected delimiter.
			this.SetDelimiter();
			this.EnableDisabletxtDelimiter();
			this.SetTextMarker(this.CSVReader.TextMarker.SafeString());
			this.chkSkipFirstLine.Checked = this.CSVReader.ColumnHeaders;
			this.chkASCII.Checked = this.CSVReader.ConvertFromAscii;
			this.UpdateData();
			modGlobal.CursorDefault();
		}

		/// <summary>
		/// The indexes follow the items added in Load. Any other index, including -1, gives "".
		/// </summary>
		public string GetTextMarker()
		{
			string marker = "";
			switch (this.cboTextMarker.SelectedIndex)
			{
				case 0:
					marker = "";
					break;
				case 1:
					marker = "\"";
					break;
				case 2:
					marker = "'";
					break;
			}
			return marker;
		}

		public string GetDezimalMarker()
		{
			string marker = "";
			switch (this.cboDezimalMarker.SelectedIndex)
			{
				case 0:
					marker = ".";
					break;
				case 1:
					marker = ",";
					break;
				case 2:
					marker = "";
					break;
			}
			return marker;
		}

		private void EnableDisabletxtDelimiter()
		{
			// Index 4 is the Other entry added in Load. The item order there must match the
			// switches in SetDelimiter, UpdateData and GetTextMarker.
			this.txtDelimiter.Enabled = (this.cboDelimiter.SelectedIndex == 4);
		}

		private void SetTextMarker(string Marker)
		{
			// A marker outside these three leaves the current selection unchanged.
			switch (Marker)
			{
				case "":
					this.cboTextMarker.SelectedIndex = 0;
					break;
				case "\"":
					this.cboTextMarker.SelectedIndex = 1;
					break;
				case "'":
					this.cboTextMarker.SelectedIndex = 2;
					break;
			}
		}

		private void SetDelimiter()
		{
			// With no file name the delimiter controls are cleared and disabled.
			if (this.m_Filename == "")
			{
				this.cboDelimiter.SelectedIndex = -1;
				this.txtDelimiter.Text = "";
				this.cboDelimiter.Enabled = false;
				this.cmdTestDelimiter.Enabled = false;
				this.EnableDisabletxtDelimiter();
				return;
			}
			this.cboDelimiter.Enabled = true;
			this.cmdTestDelimiter.Enabled = true;
			switch (this.strDelimiter)
			{
				case ",":
					this.cboDelimiter.SelectedIndex = 0;
					break;
				case ";":
					this.cboDelimiter.SelectedIndex = 1;
					break;
				case "\t":
					this.cboDelimiter.SelectedIndex = 2;
					break;
                case "|":
                    this.cboDelimiter.SelectedIndex = 3;
                    break;
				default:
					this.cboDelimiter.SelectedIndex = 4;
					this.txtDelimiter.Text = this.strDelimiter;
					break;
			}
			this.EnableDisabletxtDelimiter();
		}

		public void SetGRDDataset(ref System.Data.DataSet NewDS)
		{
			// A null dataset leaves the previous preview on screen.
			if (NewDS == null)
			{
				return;
			}
            // The old source is detached and its columns cleared so RetrieveStructure builds
            // columns from the new table only.
            this.GRD.DataSource = null;
            if (this.GRD.RootTable != null)
			{
				this.GRD.RootTable.Columns.Clear();
			}
            // Only the first table of the dataset is shown.
            this.GRD.DataSource = NewDS.Tables[0].DefaultView;
            this.GRD.RetrieveStructure(false);
            this.GRD.Refetch();
			if (this.GRD.Tables.Count == 0)
			{
				return;
			}
			foreach (Janus.Windows.GridEX.GridEXColumn column in this.GRD.RootTable.Columns)
			{
				column.Selectable = true;
				column.SelectableCells = Janus.Windows.GridEX.SelectableCells.SingleColumn;
			}
		}

		private void UpdateData()
		{
			switch (this.cboDelimiter.SelectedIndex)
			{
				case 0:
					this.strDelimiter = ",";
					break;
				case 1:
					this.strDelimiter = ";";
					break;
				case 2:
					this.strDelimiter = "\t";
					break;
				case 3:
					this.strDelimiter = "|";
					break;
				case 4:
                    // Only the first character of the typed text is used, so "::" becomes ":". An
                    // empty box gives "" and stops at the message below.
                    this.strDelimiter = VALSANO.Common.Strings.StrLeft(this.txtDelimiter.Text, 1);
					break;
			}

			// The reader settings and the preview stay as they were when no delimiter is set.
			if (this.strDelimiter == "")
			{
				modGlobal.ErrMsgBox(Resources.CSVEnterDelimiter);
				try
				{
					this.txtDelimiter.Focus();
				}
				catch (Exception)
				{

				}
				return;
			}
			this.CSVReader.Filename = this.Filename;
			this.CSVReader.Delimiter = this.strDelimiter;
			this.CSVReader.ConvertFromAscii = this.chkASCII.Checked;
			this.CSVReader.TextMarker = this.GetTextMarker();
			this.CSVReader.ColumnHeaders = this.chkSkipFirstLine.Checked;
			modGlobal.CursorWait();
			// The preview reads at most 50 rows.
			System.Data.DataSet NewDS = this.CSVReader.GetDataset(50);
			this.SetGRDDataset(ref NewDS);
			modGlobal.CursorDefault();
		}

		private void cmdTestDelimiter_Click(object sender, System.EventArgs e)
		{
			this.UpdateData();
		}

		private void cboDelimiter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.EnableDisabletxtDelimiter();
		}

		public DataSet GetDataset(int MaxRecords)
		{
			if (MaxRecords <= 0)
			CSVReader.ProgressChange += new  VALSANO.UniversalDB.clsCSVReader.ProgressChangeEventHandler(CSV_ProgressChange);
			return this.CSVReader.GetDataset(MaxRecords);
		}

		/// <summary>
		/// Fire off the Progress change event we 
		/// </summary>
		/// <param name="PercentDone">Percent Done with the export</param>
		private void CSV_ProgressChange(int PercentDone)
		{
			// Passes the reader's progress on to this form's own subscribers.
			if (ProgressChangeEvent != null)
			ProgressChangeEvent(PercentDone);
		}

		///<summary>
		/// If the query is created and running cancel it
		///</summary>
		///<return> true if there is a query running, otherwise it returns false</return>
		public bool Cancel()
		{
			// Returns true whenever the reader exists, which holds once Load has run.
			if (this.CSVReader != null)
			{
				this.CSVReader.Cancel();
				return true;
			}
			else
				return false;
		}
	}
}
