using System;
using System.IO;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The wizard's editor of one flat-file table (from 002's older single class): its name, its
    /// data file, and the layout read from a sample of the file (up to 100000 bytes): the format
    /// detected from the first record, the header row, and a grid of the columns with three
    /// sample rows, whose names and datatypes can be edited.
    /// </summary>
    internal class WelnetixPageWizardTable : WelnetixUserControl
    {
        public event EventHandler ClearError;
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ExpandLayout;
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ShowImportButton;
        public event EventHandler NewTableCancelled;

        public WelnetixPageWizardColumns WizardColumns { get; set; }
        public OdxTable OdxTable { get; private set; }

        private WelnetixEnvironmentFile _envFile;
        private SampleData _sample = new SampleData();
        private readonly TextBox tbName = new TextBox { Width = 200 };
        private readonly TextBox tbPhysical = new TextBox { Width = 400 };
        private readonly ComboBox cbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox cbHeader = new CheckBox { Text = "First row holds the column names", AutoSize = true };
        private readonly DataGridView dgvColumns = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, Height = 160 };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { AutoSize = true, Visible = false };
        private readonly Label _status = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
        private bool _inProgress;

        public WelnetixPageWizardTable()
        {
            Dock = DockStyle.Fill;
            AutoSize = true;
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true };
            cbFormat.Items.AddRange(new object[] { SampleDataType.Comma, SampleDataType.Tab, SampleDataType.Fixed });
            foreach (Control[] row in new[] {
                new Control[] { new Label { Text = "Table Name", AutoSize = true }, tbName },
                new Control[] { new Label { Text = "Data File", AutoSize = true }, tbPhysical },
                new Control[] { new Label { Text = "Format", AutoSize = true }, cbFormat },
                new Control[] { null, cbHeader } })
            {
                if (row[0] != null) { tlp.Controls.Add(row[0], 0, tlp.RowCount); }
                tlp.Controls.Add(row[1], 1, tlp.RowCount++);
            }
            tlp.Controls.Add(dgvColumns, 0, tlp.RowCount++);
            tlp.SetColumnSpan(dgvColumns, 2);
            // In a table panel (with a columns step) the page has its own Next and Cancel.
            Button next = new Button { Text = "Next" }, cancel = new Button { Text = "Cancel" };
            next.Click += (s, a) => { if (ValidateNewTable(_status)) { WizardColumns.Active = true; } };
            cancel.Click += (s, a) => { if (NewTableCancelled != null) { NewTableCancelled(this, EventArgs.Empty); } };
            _buttons.Controls.AddRange(new Control[] { next, cancel, _status });
            tlp.Controls.Add(_buttons, 1, tlp.RowCount);
            Controls.Add(tlp);
            dgvColumns.Columns.Add("Name", "Column Name");
            dgvColumns.Columns.Add("Datatype", "Datatype");
            for (int i = 1; i <= 3; i++) { dgvColumns.Columns[dgvColumns.Columns.Add("Row" + i, "Row " + i)].ReadOnly = true; }

            tbPhysical.Leave += (s, a) => { if (!_inProgress && (string)tbPhysical.Tag != tbPhysical.Text) { FetchColumnInfo(true); } };
            cbFormat.SelectedIndexChanged += (s, a) => { if (!_inProgress) { FetchColumnInfo(false); } };
            cbHeader.CheckedChanged += (s, a) => { if (!_inProgress) { FetchColumnInfo(false); } };
            dgvColumns.CellValueChanged += (s, a) => { if (!_inProgress) { UpdateColumn(a.RowIndex); } };
        }

        public void InitializePage(WelnetixEnvironmentFile envFile)
        {
            _envFile = envFile;
            _buttons.Visible = WizardColumns != null;
        }

        public void EditTable(OdxTable table, bool isNew)
        {
            OdxTable = table;
            if (isNew) { table.DeleteAll(); }
            _inProgress = true;
            tbName.Text = isNew ? string.Empty : table.Name;
            tbPhysical.Text = table.Nodes[0].Physical;
            tbPhysical.Tag = tbPhysical.Text;
            _sample = new SampleData();
            _sample.Options = table.Nodes[0].Options;
            cbFormat.SelectedItem = _sample.DataType;
            cbHeader.Checked = _sample.HeaderRow;
            _inProgress = false;
            ShowColumns();
        }

        public void SetNameFocus()
        {
            tbName.Focus();
        }

        /// <summary>
        /// A table needs a name, unique among the database's tables, and at least one column,
        /// each named and with a datatype.
        /// </summary>
        public bool ValidateNewTable(Label status)
        {
            OdxTable.Name = tbName.Text.Trim().ToUpperInvariant();
            OdxTable.Nodes[0].Physical = tbPhysical.Text;
            OdxTable.Nodes[0].Options = _sample.Options;
            string error = null;
            if (OdxTable.Name.Length == 0) { error = "Blank table name"; }
            else if (Array.Exists(OdxTable.Database.Tables, t => t != OdxTable && t.Name == OdxTable.Name)) { error = "Duplicate table name"; }
            else if (OdxTable.Columns.Length == 0) { error = "No column defined"; }
            else if (Array.Exists(OdxTable.Columns, c => string.IsNullOrEmpty(c.Name))) { error = "Enter Column Name"; }
            else if (Array.Exists(OdxTable.Columns, c => c.Datatype.Type == OdxColumnDatatypeType.NONE)) { error = "Enter Datatype"; }
            else if (!string.IsNullOrEmpty(OdxTable.GetDuplicateColumnName())) { error = "Duplicate column name " + OdxTable.GetDuplicateColumnName(); }
            status.Text = error;
            return error == null;
        }

        public bool buttonBack_Click()
        {
            return true;
        }

        public void buttonImport_Click()
        {
        }

        public void RefreshScroll()
        {
        }

        public void DisplayButtons(bool visible)
        {
            _buttons.Visible = visible;
        }

        /// <summary>
        /// The layout of a sample: tab or comma when the first record holds one (tab first),
        /// else fixed-length records.
        /// </summary>
        internal static SampleDataType DetectFormat(byte[] sample)
        {
            string text = System.Text.Encoding.Default.GetString(sample);
            string first = text.Split('\n')[0];
            return first.Length == 0 ? SampleDataType.Unknown : first.Contains("\t") ? SampleDataType.Tab : first.Contains(",") ? SampleDataType.Comma : SampleDataType.Fixed;
        }

        /// <summary>
        /// Reads the sample again when the file changed (with its detected format) and rebuilds
        /// the table's columns from it: the header names or COLUMNn, and the guessed datatypes.
        /// </summary>
        private void FetchColumnInfo(bool fileChanged)
        {
            if (ClearError != null) { ClearError(this, EventArgs.Empty); }
            _sample.DataType = cbFormat.SelectedItem == null ? SampleDataType.Unknown : (SampleDataType)cbFormat.SelectedItem;
            _sample.HeaderRow = cbHeader.Checked;
            if (fileChanged)
            {
                tbPhysical.Tag = tbPhysical.Text;
                _sample.NativeData = null;
                // A relative name is taken from the environment's folder.
                string file = tbPhysical.Text.Split(',')[0];
                if (!Path.IsPathRooted(file)) { file = _envFile.FormatFilename(file, false); }
                if (file.Length != 0)
                {
                    using (BinaryReader br = new BinaryReader(File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        _sample.NativeData = br.ReadBytes(100000);
                    }
                    _sample.DataType = DetectFormat(_sample.NativeData);
                }
            }
            OdxTable.DeleteAll();
            if (_sample.FetchData(3) == 0 && _sample.DataType != SampleDataType.Fixed)
            {
                for (int i = 0; i < _sample.ColumnCount; i++)
                {
                    OdxColumn column = OdxTable.AddColumn();
                    column.Name = i < _sample.ColumnNames.Length ? _sample.ColumnNames[i].Trim().ToUpperInvariant() : "COLUMN" + (i + 1);
                    column.Datatype.SetDatatype(_sample.ColumnDatatypes[i]);
                }
            }
            _inProgress = true;
            cbFormat.SelectedItem = _sample.DataType;
            _inProgress = false;
            ShowColumns();
        }

        private void ShowColumns()
        {
            _inProgress = true;
            dgvColumns.Rows.Clear();
            for (int i = 0; i < OdxTable.Columns.Length; i++)
            {
                OdxColumn c = OdxTable.Columns[i];
                Func<int, string> data = r => _sample.RowCount > r && _sample.RowData != null && i < _sample.RowData.GetLength(1) ? _sample.RowData[r, i] : null;
                dgvColumns.Rows.Add(c.Name, c.Datatype.ToString(), data(0), data(1), data(2));
            }
            _inProgress = false;
            if (ExpandLayout != null) { ExpandLayout(this, new WelnetixPanelWizard.WizardEventArgs(OdxTable.Columns.Length != 0)); }
        }

        private void UpdateColumn(int row)
        {
            OdxColumn column = OdxTable.Columns[row];
            column.Name = Convert.ToString(dgvColumns[0, row].Value).Trim().ToUpperInvariant();
            column.Datatype.SetDatatype(new OdxColumnDatatype(Convert.ToString(dgvColumns[1, row].Value)));
        }
    }
}
