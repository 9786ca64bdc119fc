/*
 * Lets the user build a list of tables, each described by a data file and a column layout, and
 * switches between a table list (dgvTables) and an editor (tlpInput). EditTable loads a table into
 * _odxTable and the file's first bytes into _sampleData. Any change to the format controls goes
 * through FetchColumnInfo, which re-reads three sample records and rebuilds dgvColumns, whose row
 * i is tied to _odxTable.Columns[i] by dgvColumns_RowsAdded. In fixed-length mode the grid keeps
 * one trailing prompt row, and the current column's bytes are highlighted in fixedLengthBuffer.
 * The host wizard drives the page through buttonBack_Click, buttonNext_Click and
 * buttonImport_Click after InitializePage has supplied the environment file and database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Welnetix.Metadata;
using Method = Welnetix.Administrator.WelnetixMethod;

namespace Welnetix.Administrator.Panels
{
    internal partial class WelnetixPageWizardTable : UserControl
    {
        /// <summary>
        /// Raised through OnClearError, always with EventArgs.Empty, at the start of most user
        /// actions on the page.
        /// </summary>
        public event EventHandler ClearError;
        /// <summary>
        /// Raised with true when the editor's grids need vertical room and with false when the page
        /// can shrink back; nothing happens without a subscriber.
        /// </summary>
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ExpandLayout;
        /// <summary>
        /// Raised with true while a table is being edited with the grid shown, and with false when
        /// the table list or the import panel is shown.
        /// </summary>
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ShowImportButton;

        /// <summary>
        /// Set by InitializePage; supplies the connection, filename formatting and the temporary
        /// environment used for CREATE imports.
        /// </summary>
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        /// <summary>
        /// New tables are added to this database in AddTableRow.
        /// </summary>
        private OdxDatabase _odxDatabase;
        /// <summary>
        /// Table being edited; null until EditTable runs, so handlers that touch it only work once
        /// the editor has been opened.
        /// </summary>
        private OdxTable _odxTable;

        /// <summary>
        /// Column indexes of dgvColumns, in the order the constructor adds them; the delete column
        /// comes after Row3.
        /// </summary>
        private const Int32 COLUMN_NAME = 0;
        private const Int32 COLUMN_DATATYPE = 1;
        private const Int32 COLUMN_ROW1 = 2;
        private const Int32 COLUMN_ROW2 = 3;
        private const Int32 COLUMN_ROW3 = 4;

        /// <summary>
        /// Row indexes in tlpInput, matching InitializeComponent: row 5 holds dgvColumns, row 6
        /// fixedLengthBuffer and row 7 tlpImportData.
        /// </summary>
        private const Int32 ROW_COLUMNLIST = 5;
        private const Int32 ROW_RAWDATA = 6;
        private const Int32 ROW_IMPORTLAYOUT = 7;

        /// <summary>
        /// Built once in the constructor and given to the datatype cell's editing text box as its
        /// autocomplete source.
        /// </summary>
        private AutoCompleteStringCollection _datatypeList;
        /// <summary>
        /// Raw bytes and parse settings of the current data file; replaced by each
        /// SetSampleDataContent call.
        /// </summary>
        private SampleData _sampleData;

        /// <summary>
        /// True while code fills controls itself, so the CheckedChanged handlers do not call
        /// FetchColumnInfo again and CellValueChanged adds no prompt row.
        /// </summary>
        private Boolean _inProgress;
        /// <summary>
        /// Italic version of the grid font for prompt cells; owned here and disposed in Dispose.
        /// </summary>
        private Font _italic;
        /// <summary>
        /// A cell whose value equals one of these strings exactly is treated as not yet set,
        /// everywhere in this class.
        /// </summary>
        private const String PROMPT_NAME = "Enter Column Name";
        private const String PROMPT_DATATYPE = "Enter Datatype";

        /// <summary>
        /// ShowImportData(true) saves the SizeTypes of rows 5 and 6 here and ShowImportData(false)
        /// puts them back; both start as Percent.
        /// </summary>
        private SizeType _columnListSizeType = SizeType.Percent;
        private SizeType _rawDataSizeType = SizeType.Percent;

        public WelnetixPageWizardTable()
        {
            // Set before InitializeComponent so it applies when the child controls are first
            // painted.
            DoubleBuffered = true;

            InitializeComponent();

            //Don't run in designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            Method.Trace("Constructor");

            // Configure data grid layout.
            dgvTables.ReadOnly = true;
            dgvTables.AddColumn("Name", "Table Name", 200, DataGridViewContentAlignment.NotSet);
            dgvTables.AddColumn("Physical", "Physical Name", 0, DataGridViewContentAlignment.NotSet);
            dgvTables.AddDeleteColumn(0);
            dgvTables.AdjustHeight(1);

            // Made after InitializeComponent so it copies the grid's final font.
            _italic = new Font(dgvColumns.Font, FontStyle.Italic);

            // These two events are wired here instead of in InitializeComponent.
            fixedLengthBuffer.SelectionChanged += fixedLengthBuffer_SelectionChanged;
            fixedLengthBuffer.EnterKeyPressed += fixedLengthBuffer_EnterKeyPressed;

            dgvColumns.AddColumn("Name", "Column Name", 160, DataGridViewContentAlignment.NotSet);
            dgvColumns.AddColumn("Datatype", "Datatype", 130, DataGridViewContentAlignment.NotSet);
            // The three Row columns are read-only previews of the first three sample records; each
            // gets a pale cell colour, and fixedLengthBuffer gets a stronger shade of the same hue
            // for that record.
            DataGridViewColumn column = dgvColumns.AddColumn("Row1", "Row 1", 0, DataGridViewContentAlignment.NotSet);
            column.ReadOnly = true;
            // Back and selection colours are equal, so selecting a preview cell does not change
            // its look.
            column.DefaultCellStyle.BackColor = column.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0xFF, 0xF2, 0xCC);
            fixedLengthBuffer.Row1Color = Color.FromArgb(0xFF, 0xD9, 0x66);
            column = dgvColumns.AddColumn("Row2", "Row 2", 0, DataGridViewContentAlignment.NotSet);
            column.ReadOnly = true;
            column.DefaultCellStyle.BackColor = column.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0xE2, 0xEF, 0xDA);
            fixedLengthBuffer.Row2Color = Color.FromArgb(0xA9, 0xD0, 0x8E);
            column = dgvColumns.AddColumn("Row3", "Row 3", 0, DataGridViewContentAlignment.NotSet);
            column.ReadOnly = true;
            column.DefaultCellStyle.BackColor = column.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0xDD, 0xEB, 0xF7);
            fixedLengthBuffer.Row3Color = Color.FromArgb(0x9B, 0xC2, 0xE6);
            dgvColumns.AddDeleteColumn(1);
            dgvColumns.DoubleBuffered = false;
            dgvColumns.AllowUserToResizeColumns = true;
            dgvColumns.RowTemplate.Height = 21;
            dgvColumns.AdjustHeight(1);
            dgvColumns.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            // Grid-wide selection colours; the three preview columns override them with their own
            // styles above.
            dgvColumns.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            dgvColumns.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dgvColumns.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvColumns.MaximumColumn = 2;
            dgvColumns.HideSelection = true;

            _datatypeList = new AutoCompleteStringCollection();
            WelnetixDatatype dt = new WelnetixDatatype();
            // Only the list entries that do not start with '-' go into the autocomplete source.
            foreach (String s in dt.List.Items)
            {
                if (!s.StartsWith("-"))
                    _datatypeList.Add(s);
            }

            // A monospace font keeps pasted column lists and CREATE statements aligned.
            tbImportData.Font = new Font(FontFamily.GenericMonospace, 8.5f);
        }

        /// <summary>
        /// Gets the tables produced by this wizard.
        /// </summary>
        public OdxTable[] Tables
        {
            // Each row's Tag was set to its OdxTable in AddTableRow; the tables come back in grid
            // order, and an empty grid gives an empty array.
            get
            {
                List<OdxTable> lst = new List<OdxTable>();
                foreach (DataGridViewRow row in dgvTables.Rows)
                    lst.Add((OdxTable)row.Tag);
                return lst.ToArray();
            }
        }

        /// <summary>
        /// Sets the <see cref="WelnetixEnvironmentFile"/> instance that is used as storage.
        /// </summary>
        /// <param name="envFile">The <b>WelnetixEnvironmentFile</b> object.</param>
        /// <param name="odxDatabase">The database.</param>
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabase odxDatabase = null)
        {
            // Must run before any other public method, since they all use the environment file set
            // here.
            Method.Trace("InitializePage");

            _odxEnvironmentFile = envFile;
            _odxDatabase = odxDatabase;

            // Browse and file-system autocomplete are offered only for a local connection; remote
            // paths must be typed.
            buttonBrowse.Visible = _odxEnvironmentFile.OdxConnection.IsLocal;
            if (_odxEnvironmentFile.OdxConnection.IsLocal)
            {
                tbPhysical.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                tbPhysical.AutoCompleteSource = AutoCompleteSource.FileSystem;
            }

            dgvTables.SuspendLayout();
            // Only the grid is emptied; the tables already in the database are left as they are.
            dgvTables.Rows.Clear();
            dgvTables.ResumeLayout();
            ShowTableList(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // The italic font is created by this control, so it is released here with the
                // designer components.
                _italic?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ShowTableList(Boolean visible)
        {
            Method.Trace("ShowTableList({0})", visible);

            // The list view (Add button and tables grid) and the editor are never shown together.
            buttonAddTable.Visible = dgvTables.Visible = visible;
            tlpInput.Visible = !visible;

            if (visible)
            {
                // On returning to the list, the host collapses the page and hides its import
                // button.
                OnExpandLayout(false);
                OnShowImportButton(false);
            }
        }

        private void SetSampleDataContent(String physical)
        {
            Method.Trace("SetSampleDataContent({0})", physical);

            // An empty path gives a SampleData with no bytes, so later fetches have nothing to
            // parse.
            if (String.IsNullOrEmpty(physical))
            {
                _sampleData = new SampleData();
                return;
            }

            // The physical field may hold several comma-separated files; only the first is
            // sampled, e.g. "a.dat,b.dat" reads "a.dat".
            Int32 i = physical.IndexOf(',');
            if (i != -1)
                physical = physical.Substring(0, i);

            if (cbRelative.Checked)
                physical = _odxEnvironmentFile.FormatFilename(physical, false);
            // _sampleData is replaced before the file is opened, so a failed open leaves an empty
            // SampleData rather than the previous one; the exception reaches the caller's message
            // box.
            _sampleData = new SampleData();
            Byte[] b = null;
            // FileShare.ReadWrite lets the file be read while another process holds it open for
            // writing.
            using (BinaryReader br = new BinaryReader(File.Open(physical, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // At most 100000 bytes are sampled; a shorter file gives a shorter array.
                b = br.ReadBytes(100000);
            }
            _sampleData.NativeData = b;
        }

        private void RefreshRowData()
        {
            Method.Trace("RefreshRowData");

            // Prepare the OdxColumnDatatype array.
            List<OdxColumnDatatype> lst = new List<OdxColumnDatatype>();
            String str;
            foreach (DataGridViewRow row in dgvColumns.Rows)
            {
                str = (String)row.Cells[COLUMN_DATATYPE].Value;
                if (str == PROMPT_DATATYPE)
                    break;
                lst.Add(new OdxColumnDatatype(str));
            }

            if (lst.Count == 0)
            {
                // With no defined datatype no record is shown, so the preview cells below are set
                // to null.
                _sampleData.RowCount = 0;
            }
            else if (_sampleData.DataType == SampleDataType.Fixed)
            {
                // Specially treat fixed length data
                _sampleData.FormatData(lst.ToArray(), 3);
            }
            else
            {
                // Delimited data is split by separators first; the datatypes are then attached to
                // the fields.
                _sampleData.FetchData(3);
                _sampleData.ColumnDatatypes = lst.ToArray();
            }

            // Set the grid's column values.
            for (int i = 0; i < _sampleData.ColumnCount; i++)
            {
                DataGridViewRow row = dgvColumns.Rows[i];
                row.Cells[COLUMN_ROW1].Value = _sampleData.RowCount > 0 ? _sampleData.RowData[0, i] : null;
                row.Cells[COLUMN_ROW2].Value = _sampleData.RowCount > 1 ? _sampleData.RowData[1, i] : null;
                row.Cells[COLUMN_ROW3].Value = _sampleData.RowCount > 2 ? _sampleData.RowData[2, i] : null;
            }

        }

        private void ResetFormatType()
        {
            Method.Trace("ResetFormatType");

            // With no format button checked, the next FetchColumnInfo falls through to
            // DetectFormat.
            rbFormatComma.Checked = rbFormatFixed.Checked = rbFormatOther.Checked = rbFormatTab.Checked = false;
            // Tags are cleared so the next textBox_Leave on these boxes sees a change and
            // refetches.
            tbColumnSeparator.Tag = tbRecordSeparator.Tag = tbEscape.Tag = null;
            tbColumnSeparator.Text = tbRecordSeparator.Text = tbEscape.Text = null;
            cbHeader.Checked = cbQuotes.Checked = cbNulls.Checked = false;
        }

        private void UpdateFormatTypeUI()
        {
            // Guards against the CheckedChanged handlers below calling FetchColumnInfo again while
            // the controls are set from _sampleData.
            _inProgress = true;
            Method.Trace("UpdateFormatTypeUI");

            if (_sampleData.DataType == SampleDataType.Fixed)
            {
                rbFormatFixed.Checked = true;
                // Fixed-length files show their raw bytes; the separator and option controls are
                // left as they are.
                fixedLengthBuffer.Content = _sampleData.NativeData;
            }
            else
            {
                if (_sampleData.DataType == SampleDataType.Tab)
                    rbFormatTab.Checked = true;
                else if (_sampleData.DataType == SampleDataType.Comma)
                    rbFormatComma.Checked = true;
                else if (_sampleData.DataType == SampleDataType.Other)
                    rbFormatOther.Checked = true;

                // Tag is set equal to Text so that leaving an untouched box does not trigger
                // another fetch.
                tbColumnSeparator.Tag = tbColumnSeparator.Text = _sampleData.ColumnSeparator;
                tbRecordSeparator.Tag = tbRecordSeparator.Text = _sampleData.RecordSeparator;
                tbEscape.Tag = tbEscape.Text = _sampleData.EscapeString;
                cbHeader.Checked = _sampleData.HeaderRow;
                cbQuotes.Checked = _sampleData.Quotes;
                cbNulls.Checked = _sampleData.Nulls;
            }

            // Separators are editable only for Other; options are hidden for fixed-length and for
            // an undetected format.
            flpSeparator.Visible = _sampleData.DataType == SampleDataType.Other;
            labelOptions.Visible = flpOptions.Visible = (_sampleData.DataType != SampleDataType.Fixed) && (_sampleData.DataType != SampleDataType.Unknown);
            _inProgress = false;
        }

        private void UpdateColumnGridUI()
        {
            // Fill up the grid with the current columns.
            dgvColumns.Rows.Clear();
            if (_odxTable.Columns.Length > 0)
            {
                // Mono raises CellValueChanged for the values of added rows: no prompt row is added
                // between them.
                _inProgress = true;
                foreach (OdxColumn column in _odxTable.Columns)
                {
                    // A column with no name or with datatype NONE shows the matching prompt text,
                    // which ChangeCellUI styles grey and italic when RowsAdded runs.
                    dgvColumns.Rows.Add(
                        String.IsNullOrEmpty(column.Name) ? PROMPT_NAME : column.Name,
                        column.Datatype.Type == OdxColumnDatatypeType.NONE ? PROMPT_DATATYPE : column.Datatype.ToString()
                        );
                }
                _inProgress = false;
                // Called after the rows exist, since it writes previews into them.
                RefreshRowData();
                dgvColumns.Visible = true;
                dgvColumns.ClearSelection();

                AdjustColumnLayout();
            }
            else
                dgvColumns.Visible = false;

            // With no columns the grid stays empty and hidden, because AddNewColumnRow only
            // appends after an existing row.
            if (_sampleData.DataType == SampleDataType.Fixed)
                AddNewColumnRow();
            // Mono starts editing the first cell as it is added, before its value is set.
            dgvColumns.RefreshEdit();
        }

        private void OnExpandLayout(Boolean expand)
        {
            // The host is only notified when something is subscribed.
            if (ExpandLayout != null)
            {
                Method.Trace("OnExpandLayout");
                ExpandLayout.Invoke(this, new WelnetixPanelWizard.WizardEventArgs(expand));
            }
        }

        private void OnShowImportButton(Boolean visible)
        {
            if (ShowImportButton != null)
            {
                Method.Trace("OnShowImportButton");
                ShowImportButton.Invoke(this, new WelnetixPanelWizard.WizardEventArgs(visible));
            }
        }

        private void AdjustColumnLayout()
        {
            Method.Trace("AdjustColumnLayout");

            // Expands first so the row heights below are measured with the room the host gives.
            OnExpandLayout(true);

            // Re-adjust the percentage of the row's size.
            tlpInput.RowStyles[ROW_COLUMNLIST].SizeType = SizeType.Percent;
            // Percent sizing lets the columns grid and the byte view share the space equally;
            // delimited data has no byte view, so its row shrinks to fit.
            tlpInput.RowStyles[ROW_COLUMNLIST].Height = 50;
            if (_sampleData.DataType == SampleDataType.Fixed)
            {
                tlpInput.RowStyles[ROW_RAWDATA].SizeType = SizeType.Percent;
                tlpInput.RowStyles[ROW_RAWDATA].Height = 50;
            }
            else
                tlpInput.RowStyles[ROW_RAWDATA].SizeType = SizeType.AutoSize;
            tlpInput.RowStyles[ROW_IMPORTLAYOUT].SizeType = SizeType.AutoSize;

            dgvColumns.AdjustHeight(1);
            // When every visible row is shown in full, the columns grid only takes its own height;
            // for delimited data nothing then needs the extra room, so the host is told to
            // collapse.
            if (dgvColumns.DisplayedRowCount(false) == dgvColumns.VisibleRowCount)
            {
                tlpInput.RowStyles[ROW_COLUMNLIST].SizeType = SizeType.AutoSize;
                if (_sampleData.DataType != SampleDataType.Fixed)
                    OnExpandLayout(false);
            }
        }

        /// <summary>
        /// A new table is started empty; otherwise the given table is edited. Data that was saved
        /// without a detected format is shown as fixed-length.
        /// </summary>
        public void EditTable(OdxTable table, Boolean isNew)
        {
            Method.Trace("EditTable");

            // Clears the previous table's format choices before this one is loaded.
            ResetFormatType();
            _odxTable = table;
            // A new table starts with no columns even if the object passed in has some.
            if (isNew)
                _odxTable.DeleteAll();

            // Prepare raw data:
            SetSampleDataContent(_odxTable.Nodes[0].Physical);
            // The saved format settings are restored into _sampleData; ValidateNewTable writes
            // them back to the node.
            _sampleData.Options = _odxTable.Nodes[0].Options;

            if (!isNew && (_sampleData.DataType == SampleDataType.Unknown))
                _sampleData.DataType = SampleDataType.Fixed;

            // Tags equal the texts, so leaving the boxes unchanged causes no refetch.
            tbName.Tag = tbName.Text = isNew ? null : _odxTable.Name;
            tbPhysical.Tag = tbPhysical.Text = _odxTable.Nodes[0].Physical;

            UpdateFormatTypeUI();
            UpdateColumnGridUI();
            fixedLengthBuffer.Visible = (_sampleData.DataType == SampleDataType.Fixed);

            // A new table gets the import button only after its data file has been read in
            // FetchColumnInfo.
            OnShowImportButton(!isNew);
            tlpImportData.Visible = false;
            ShowTableList(false);
        }

        private void FetchColumnInfo(Boolean resetFormatType)
        {
            Method.Trace("FetchColumnInfo({0})", resetFormatType);

            OnClearError(EventArgs.Empty);
            // The physical path changed, or was never recorded; e.g. after EditTable set Tag equal
            // to Text, only an edit makes them differ.
            if ((tbPhysical.Tag == null) || ((String)tbPhysical.Tag != tbPhysical.Text))
            {
                // Data file has been obviously changed. Fetch the first 3 rows of the file.
                if (resetFormatType)
                    ResetFormatType();
                SetSampleDataContent(tbPhysical.Text);

                // Columns from the old file no longer apply, so they are all removed before the
                // new layout is built.
                _odxTable.DeleteAll();
                tbPhysical.Tag = tbPhysical.Text;
            }

            // Update SampleData from UI.
            if (rbFormatComma.Checked)
                _sampleData.DataType = SampleDataType.Comma;
            else if (rbFormatFixed.Checked)
                _sampleData.DataType = SampleDataType.Fixed;
            else if (rbFormatTab.Checked)
                _sampleData.DataType = SampleDataType.Tab;
            else if (rbFormatOther.Checked)
                _sampleData.DataType = SampleDataType.Other;
            else
                _sampleData.DataType = DetectFormat(_sampleData.NativeData);
            _sampleData.ColumnSeparator = tbColumnSeparator.Text;
            _sampleData.RecordSeparator = tbRecordSeparator.Text;
            _sampleData.EscapeString = tbEscape.Text;
            _sampleData.HeaderRow = cbHeader.Checked;
            _sampleData.Quotes = cbQuotes.Checked;
            _sampleData.Nulls = cbNulls.Checked;

            // A nonzero result stops here and leaves the grid as it was.
            if (_sampleData.FetchData(3) != 0)
                return;
            // Shows the settings the fetch may have detected, under the _inProgress guard.
            UpdateFormatTypeUI();

            dgvColumns.Rows.Clear();

            // Called after the grid is cleared and before rows are added, with the column count of
            // the fetch.
            SetColumnCount(_sampleData.ColumnCount);
            if (_sampleData.DataType == SampleDataType.Fixed)
            {
                // Fixed-length data has no known fields, so the grid starts with a single prompt
                // row the user fills in.
                dgvColumns.Rows.Add(PROMPT_NAME, PROMPT_DATATYPE);
            }
            else
            {
                for (Int32 i = 0; i < _sampleData.ColumnCount; i++)
                {
                    dgvColumns.Rows.Add(PROMPT_NAME, PROMPT_DATATYPE);

                    // Rows.Add has raised dgvColumns_RowsAdded, which set this row's Tag to the
                    // OdxColumn at the same index.
                    DataGridViewRow row = dgvColumns.Rows[i];
                    OdxColumn column = row.Tag as OdxColumn;
                    // Names from the header row are copied only when the fetch produced any;
                    // otherwise the name prompt stays.
                    if (_sampleData.ColumnNames.Length > 0)
                        row.Cells[COLUMN_NAME].Value = column.Name = _sampleData.ColumnNames[i];
                    
                    row.Cells[COLUMN_ROW1].Value = _sampleData.RowCount > 0 ? _sampleData.RowData[0, i] : null;
                    row.Cells[COLUMN_ROW2].Value = _sampleData.RowCount > 1 ? _sampleData.RowData[1, i] : null;
                    row.Cells[COLUMN_ROW3].Value = _sampleData.RowCount > 2 ? _sampleData.RowData[2, i] : null;

                    // Detected datatypes go into the OdxColumn first, and the cell shows the
                    // column's own text for them.
                    if (_sampleData.ColumnDatatypes.Length > 0)
                    {
                        column.Datatype.SetDatatype(_sampleData.ColumnDatatypes[i]);
                        row.Cells[COLUMN_DATATYPE].Value = column.Datatype.ToString();
                    }
                }
            }
            // Mono starts editing the first cell as it is added, before its value is set.
            dgvColumns.RefreshEdit();
            dgvColumns.Visible = true;
            dgvColumns.ClearSelection();

            AdjustColumnLayout();
            fixedLengthBuffer.Visible = (_sampleData.DataType == SampleDataType.Fixed);
            OnShowImportButton(true);
            tlpImportData.Visible = false;
        }

        private void OnClearError(EventArgs e)
        {
            Method.Trace("OnClearError");

            if (ClearError != null)
                ClearError.Invoke(this, e);
        }

        private void ChangeCellUI(Int32 columnIndex, Int32 rowIndex)
        {
            Method.Trace("ChangeCellUI({0}, {1})", columnIndex, rowIndex);

            // && binds tighter than ||, so a cell is a prompt only in the Name column with the
            // name prompt or the Datatype column with the datatype prompt; preview cells never
            // are.
            DataGridViewCell cell = dgvColumns[columnIndex, rowIndex];
            Boolean isPrompt = (columnIndex == 0) && ((String)cell.Value == PROMPT_NAME) || (columnIndex == 1) && ((String)cell.Value == PROMPT_DATATYPE);
            // Color.Empty and a null font let a real value fall back to the grid's default style.
            cell.Style.ForeColor = isPrompt ? Color.Gray : Color.Empty;
            cell.Style.Font = isPrompt ? _italic : null;
        }

        private void AddNewColumnRow()
        {
            Method.Trace("AddNewColumnRow");

            // Add new row when the last one is not.
            if (dgvColumns.Rows.Count > 0)
            {
                DataGridViewRow row = dgvColumns.Rows[dgvColumns.Rows.Count - 1];
                // A row is appended only when the last row holds a real name or datatype, so there
                // is never more than one trailing prompt row.
                if (((String)row.Cells[COLUMN_NAME].Value != PROMPT_NAME) ||
                    ((String)row.Cells[COLUMN_DATATYPE].Value != PROMPT_DATATYPE))
                {
                    dgvColumns.Rows.Add(PROMPT_NAME, PROMPT_DATATYPE);
                    AdjustColumnLayout();
                }
            }
        }

        // Return the new values of the display
        private String UpdateDatatype(DataGridViewCell currentCell, OdxColumn odxColumn, String datatype)
        {
            Method.Trace("UpdateDatatype({0})", datatype);

            // Parses the typed text and passes it on to the overload below.
            return UpdateDatatype(currentCell, odxColumn, new OdxColumnDatatype(datatype));
        }

        // Return the new values of the display
        private String UpdateDatatype(DataGridViewCell currentCell, OdxColumn odxColumn, OdxColumnDatatype dt)
        {
            Method.Trace("UpdateDatatype1({0})", dt);

            // Returned as is when nothing changes, so the caller shows the parsed form of what was
            // typed.
            String result = dt.ToString();
            // Commits the open editor first so the cell value below is the current one.
            dgvColumns.EndEdit();
            // A NONE datatype clears the column's type and puts the prompt back in the cell.
            if (dt.Type == OdxColumnDatatypeType.NONE)
            {
                odxColumn.Datatype.SetDatatype(dt);
                currentCell.Value = PROMPT_DATATYPE;
            }
            else if ((dt.Type != odxColumn.Datatype.Type) ||
                     (dt.Length != odxColumn.Datatype.Length) ||
                     ((String)currentCell.Value == PROMPT_DATATYPE))
            {

                odxColumn.Datatype.SetDatatype(dt);
                // The displayed text comes from the column after SetDatatype, so the cell and the
                // returned value show the same form.
                result = odxColumn.Datatype.ToString();
                currentCell.Value = result;

                // Fixed length's specially treated
                if (_sampleData.DataType == SampleDataType.Fixed)
                {
                    // Refresh row data.
                    RefreshRowData();

                    AddNewColumnRow();
                }
            }

            return result;
        }

        private void HighlightFixedData(Int32 rowIndex)
        {
            Method.Trace("HighlightFixedData({0})", rowIndex);

            // Cleared first, so nothing stays highlighted when no defined column is found.
            fixedLengthBuffer.ResetHighlight();
            // Walks up past prompt rows to the nearest defined column, e.g. with rows char(4),
            // char(6) and a prompt, entering the prompt row highlights the char(6) column.
            while ((rowIndex >= 0) && ((String)dgvColumns[COLUMN_DATATYPE, rowIndex].Value == PROMPT_DATATYPE))
                rowIndex--;

            if (rowIndex >= 0)
            {
                OdxColumn odxColumn = dgvColumns.Rows[rowIndex].Tag as OdxColumn;
                if (odxColumn != null)
                    fixedLengthBuffer.Highlight(odxColumn.Table.RecordLength, odxColumn.Offset, odxColumn.Datatype.Length);
            }
        }

        private void ShowImportData(Boolean visible)
        {
            Method.Trace("ShowImportData({0})", visible);

            dgvColumns.Visible = !visible;
            // The byte view comes back only for fixed-length data.
            fixedLengthBuffer.Visible = !visible && _sampleData.DataType == SampleDataType.Fixed;

            OnShowImportButton(!visible);
            tlpImportData.Visible = visible;

            // Expand or collapse the layout.
            if (visible)
            {
                // The current sizing is saved so closing the panel returns to it.
                _columnListSizeType = tlpInput.RowStyles[ROW_COLUMNLIST].SizeType;
                _rawDataSizeType = tlpInput.RowStyles[ROW_RAWDATA].SizeType;

                tlpInput.RowStyles[ROW_COLUMNLIST].SizeType = SizeType.AutoSize;
                tlpInput.RowStyles[ROW_RAWDATA].SizeType = SizeType.AutoSize;
                // Both grid rows shrink and the import text box takes the spare room.
                tlpInput.RowStyles[ROW_IMPORTLAYOUT].SizeType = SizeType.Percent;
                tlpInput.RowStyles[ROW_IMPORTLAYOUT].Height = 50;
                OnExpandLayout(true);
            }
            else
            {
                tlpInput.RowStyles[ROW_IMPORTLAYOUT].SizeType = SizeType.AutoSize;
                tlpInput.RowStyles[ROW_RAWDATA].SizeType = _rawDataSizeType;
                // Percent rows get their 50 back, as AutoSize does not keep a height.
                if (_rawDataSizeType == SizeType.Percent)
                    tlpInput.RowStyles[ROW_RAWDATA].Height = 50;

                tlpInput.RowStyles[ROW_COLUMNLIST].SizeType = _columnListSizeType;
                if (_columnListSizeType == SizeType.Percent)
                    tlpInput.RowStyles[ROW_COLUMNLIST].Height = 50;

                // The host collapses only when neither grid row asked for spare room.
                if ((_columnListSizeType == SizeType.AutoSize) && (_rawDataSizeType == SizeType.AutoSize))
                    OnExpandLayout(false);
            }
        }

        private void ImportColumnLayout()
        {
            Method.Trace("ImportColumnLayout");

            // An empty box closes the panel and keeps the columns as they are.
            if (String.IsNullOrEmpty(tbImportData.Text))
            {
                ShowImportData(false);
                return;
            }

            // Upper-cased here only to test for CREATE and to build the statement; the list
            // parsers read tbImportData.Lines and upper-case each line themselves.
            String str = tbImportData.Text.Trim().ToUpper();
            String uniqueDbName = null;

            try
            {
                if (str.StartsWith("CREATE "))
                {
                    // The statement is run against a temporary environment so its table layout can
                    // be read back.
                    uniqueDbName = _odxEnvironmentFile.OdxConnection.CreateEnvironment(_odxEnvironmentFile.GenerateTempCreate() + FormatCreateSql(str));

                    // Refresh the odxEnvironment object to let views be displayed.
                    WelnetixEnvironmentFile f = new WelnetixEnvironmentFile(_odxEnvironmentFile.OdxConnection, uniqueDbName, null);
                    f.RefreshContent();

                    OdxTable[] odxTables = f.OdxEnvironment.Databases[0].Tables;
                    // Copies from the last table of the first database in the temporary
                    // environment into the edited table.
                    _odxTable.CopyCCI(odxTables[odxTables.Length - 1]);
                }
                else
                {
                    Int32 nameIndex, datatypeIndex;
                    // The list replaces the columns, as the CREATE statement's table does.
                    _odxTable.DeleteAll();

                    // A first line naming both COLUMN and DATATYPE switches to positional parsing;
                    // otherwise each line is read as a name with an optional datatype.
                    if (ColumnHeaderExist(tbImportData.Lines[0], out nameIndex, out datatypeIndex))
                        ParseDelimitedColumnLayout(tbImportData.Lines, nameIndex, datatypeIndex);
                    else
                        ParseFreeColumnLayout(tbImportData.Lines);
                }

                // Update fields
                ShowImportData(false);

                UpdateColumnGridUI();
                // Clears any byte highlight left from before the import.
                dgvColumns_Leave(dgvColumns, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // On failure the panel stays open with its text, so the user can correct and
                // retry.
                WelnetixMessageBox.Error(ex);
            }
            finally
            {
                // The temporary environment is dropped whenever it was created, on success or
                // failure.
                if (uniqueDbName != null)
                    _odxEnvironmentFile.OdxConnection.DropEnvironment(uniqueDbName);
            }
        }

        /// <summary>
        /// Replaces or adds the statement's storage clause so the table is built in a temporary
        /// file, e.g. CREATE TABLE T (A CHAR(2)) IN "X.DAT"; becomes CREATE TABLE T (A CHAR(2)) IN
        /// "$TEMPFILE$"; and a statement without IN keeps its text and gets the clause appended.
        /// </summary>
        private String FormatCreateSql(String createSql)
        {
            Char[] chars = createSql.ToCharArray();
            Int32 i = chars.Length - 1;
            Char ch;

            // A final ';' and any spaces before it are skipped, so the scan starts on the last
            // real character.
            if (chars[i] == ';')
                i--;
            while ((i >= 0) && (chars[i] == ' '))
                i--;

            // Examine if delimited by '"' or "'".
            if (chars[i] == '"')
                ch = '"';
            else if (chars[i] == '\'')
                ch = '\'';
            else
                ch = ' ';
            i--;

            // Trim the storage name.
            while ((i >= 0) && (chars[i] != ch))
                i--;

            // After delimiter, remove 'IN'.
            if (i > 0)
                i--;
            while ((i >= 0) && (chars[i] == ' '))
                i--;
            // chars[i - 1] is read with no check that i is at least 1, so this test assumes at
            // least two characters remain before this point.
            if (((chars[i - 1] == 'I') && (chars[i] == 'N')))
                i -= 2;
            else            // No "IN" exist.
            {
                i = chars.Length;
                if (chars[i - 1] == ';')
                    i--;
            }

            // new String(chars, 0, i) drops the character at index i as well. On the IN path that
            // character is the space in front of "IN". On the no-IN path i is the length less a
            // final ';', so the whole statement is kept.
            return String.Format("{0} IN \"{1}\";", new String(chars, 0, i), "$TEMPFILE$");
        }

        private void ParseFreeColumnLayout(String[] lines)
        {
            List<OdxColumn> lst = new List<OdxColumn>();
            // Each line is a name, optionally followed by a space and a datatype, e.g. "CITY"
            // CHAR(20) gives name CITY and datatype CHAR(20).
            foreach (String line in lines)
            {
                String name = line.Trim().ToUpper();
                String datatype;
                Int32 index = name.IndexOf(' ');
                if (index != -1)
                {
                    datatype = name.Substring(index).Trim();
                    name = name.Substring(0, index);
                }
                else
                    datatype = null;
                // Double quotes, then single quotes, then spaces are stripped from the name.
                name = name.Trim('"').Trim('\'').Trim();

                // Blank lines, and lines that hold only quotes, add no column.
                if (!String.IsNullOrEmpty(name))
                {
                    OdxColumn column = new OdxColumn(_odxTable);
                    column.Name = name;
                    // Without a datatype the new column keeps the datatype it was created with.
                    if (!String.IsNullOrEmpty(datatype))
                        column.Datatype.SetDatatype(datatype);
                    lst.Add(column);
                }
            }

            // The table was emptied by the caller, so these columns become the whole layout.
            if (lst.Count > 0)
                _odxTable.AddColumns(lst.ToArray());
        }

        private Boolean ColumnHeaderExist(String buffer, out Int32 nameIndex, out Int32 datatypeIndex)
        {
            Boolean columnExist = false;
            // Fields are split on commas and tabs, e.g. Column,Datatype gives nameIndex 0 and
            // datatypeIndex 1.
            String[] strArray = buffer.Trim().ToUpper().Split(new Char[] { ',', '\t' });

            nameIndex = datatypeIndex = -1;
            Int32 index = 0;
            foreach (String str in strArray)
            {
                String field = str.Trim(' ', '"', '\'');
                // The header ends at the first empty field, any other word, or a repeat of COLUMN
                // or DATATYPE.
                if (String.IsNullOrEmpty(field))
                    break;
                else if (field == "COLUMN")
                {
                    if (nameIndex != -1)
                        break;
                    nameIndex = index;
                }
                else if (field == "DATATYPE")
                {
                    if (datatypeIndex != -1)
                        break;
                    datatypeIndex = index;
                }
                else
                    break;
                // Updated after each accepted field, so a later stop keeps the result, e.g.
                // COLUMN,DATATYPE,NOTE still returns true.
                columnExist = ((nameIndex != -1) && (datatypeIndex != -1));

                index++;
            }

            return columnExist;
        }

        private void ParseDelimitedColumnLayout(String[] lines, Int32 namePos, Int32 datatypePos)
        {
            List<OdxColumn> lst = new List<OdxColumn>();

            for (Int32 i = 1; i < lines.Length; i++)
            {
                String line = lines[i];
                String columnName = String.Empty, datatype = String.Empty;
                Int32 j = 0;

                foreach (String str in line.Trim().ToUpper().Split(new Char[] { ',', '\t' }))
                {
                    // Only the first two fields of a line are read, since the header holds one
                    // name and one datatype position.
                    if (j > 1)
                        break;

                    String field = str.Trim(' ', '"', '\'');
                    // An empty field ends the line's fields, e.g. ,CHAR(5) gives no name and adds
                    // no column.
                    if (String.IsNullOrEmpty(field))
                        break;

                    // The header decides the order, e.g. with header DATATYPE,COLUMN the line
                    // char(5),code gives name CODE and datatype CHAR(5).
                    if (j == namePos)
                        columnName = field;
                    else if (j == datatypePos)
                        datatype = field;

                    j++;
                }

                // Filter out the empty name.
                if (!String.IsNullOrEmpty(columnName))
                {
                    OdxColumn column = new OdxColumn(_odxTable);
                    column.Name = columnName;
                    // The datatype text is passed on even when it is empty.
                    column.Datatype.SetDatatype(datatype);
                    lst.Add(column);
                }
            }

            if (lst.Count > 0)
                _odxTable.AddColumns(lst.ToArray());
        }

        #region Wizard Callback
        /// <summary>
        /// Returning true lets the wizard move back a page from the table list, or back to the
        /// list from the editor. Only the import panel closing is handled here.
        /// </summary>
        public Boolean buttonBack_Click()
        {
            Method.Trace("BackButtonClicked");

            // On the table list the wizard is free to go back a page.
            if (dgvTables.Visible) // Cannot back up.
                return true;

            // Back first closes the import panel and keeps the editor open; false tells the wizard
            // to stay.
            if (tlpImportData.Visible)
                ShowImportData(false);
            else
                return true;

            return false;
        }

        public Boolean buttonNext_Click(Label label)
        {
            Method.Trace("NextButtonClicked");

            if (dgvTables.Visible)
            {
                // The list view requires at least one table before the wizard moves on.
                if (dgvTables.Rows.Count == 0)
                {
                    label.Text = "No tables in the environment";
                    return false;
                }
                return true;
            }

            // From the editor a valid table is saved and the list shown again; AddTableRow returns
            // false, so the wizard never moves on from here.
            return ValidateNewTable(label) && AddTableRow();
        }

        public Boolean ValidateNewTable(Label label)
        {
            // While the import panel is open, Next applies the import and the page stays put.
            if (tlpImportData.Visible)
            {
                ImportColumnLayout();
                return false;
            }

            // Prepare objects.
            _odxTable.Name = tbName.Text;
            _odxTable.Nodes[0].Physical = tbPhysical.Text;
            _odxTable.Nodes[0].Options = _sampleData.Options;
            // In fixed mode the trailing prompt row is not a column and is left out of the count.
            SetColumnCount(dgvColumns.Rows.Count - (_sampleData.DataType == SampleDataType.Fixed ? 1 : 0));

            // Check if every column has been configured.
            if (String.IsNullOrEmpty(_odxTable.Name))
            {
                label.Text = "Blank table name";
                return false;
            }
            else if (_odxTable.Name.Length > OdxTable.MAXSIZE_NAME)
            {
                label.Text = "Table name is too long";
                return false;
            }
            // Duplicate names are checked against the database's other tables.
            if (dgvTables.CurrentCell == null)
            {
                foreach (OdxTable table in _odxTable.Database.Tables)
                {
                    // The edited table itself is skipped, as it may already be in the database.
                    if ((table != _odxTable) && (table.Name == _odxTable.Name))
                    {
                        label.Text = "Duplicate table name";
                        return false;
                    }
                }
            }

            Int32 columnCount = dgvColumns.Rows.Count;
            if (_sampleData.DataType == SampleDataType.Fixed)
                columnCount--;
            if (columnCount == 0)
            {
                label.Text = "No column defined";
                return false;
            }

            // Rows are checked top-down and the first problem found is reported; for a missing
            // name or datatype the label shows the prompt text itself.
            for (int i = 0; i < columnCount; i++)
            {
                DataGridViewRow row = dgvColumns.Rows[i];
                String str = (String)row.Cells[0].Value;
                if (str == PROMPT_NAME)
                {
                    label.Text = PROMPT_NAME;
                    return false;
                }
                else if (str.Length > OdxColumn.MAXSIZE_NAME)
                {
                    label.Text = String.Format("{0} is too long", str);
                    return false;
                }
                else if ((String)row.Cells[1].Value == PROMPT_DATATYPE)
                {
                    label.Text = PROMPT_DATATYPE;
                    return false;
                }
            }
            String dup = _odxTable.GetDuplicateColumnName();
            if (!String.IsNullOrEmpty(dup))
            {
                label.Text = String.Format("Duplicate column name {0}", dup);
                return false;
            }

            return true;
        }

        private Boolean AddTableRow()
        {
            DataGridViewRow currentRow = null;
            // New table: added to the database and given a list row whose Tag is the table, which
            // the Tables property reads.
            if (dgvTables.CurrentCell == null)
            {
                _odxDatabase.AddTable(_odxTable);

                currentRow = dgvTables.Rows[dgvTables.Rows.Add()];
                currentRow.Tag = _odxTable;
                dgvTables.AdjustHeight(1);
            }
            else
                currentRow = dgvTables.CurrentCell.OwningRow;
            currentRow.Cells[0].Value = _odxTable.Name;
            currentRow.Cells[1].Value = _odxTable.Nodes[0].Physical;

            ShowTableList(true);
            // Always false, so buttonNext_Click keeps the wizard on this page after a save.
            return false;
        }

        public void buttonImport_Click()
        {
            Method.Trace("buttonImport_Click");

            // Opens the panel with an empty box and the caret in it.
            ShowImportData(true);
            tbImportData.Text = null;
            tbImportData.Focus();
        }
        #endregion

        #region UI Events
        private void buttonAddTable_Click(object sender, EventArgs e)
        {
            try
            {
                Method.Trace("buttonAddTable_Click");

                // Cleared first, so ValidateNewTable and AddTableRow treat the edit as a new
                // table.
                dgvTables.CurrentCell = null;
                OnClearError(EventArgs.Empty);

                // A new OdxTable for the page's database, opened with isNew so it starts empty.
                EditTable(new OdxTable(_odxDatabase), true);

                ShowTableList(false);
                tbName.Focus();
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        private void dgvTables_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a negative row index and are ignored.
            if (e.RowIndex < 0)
                return;

            Method.Trace("dgvTables_CellClick({0})", e.RowIndex);

            OnClearError(EventArgs.Empty);
            try
            {
                // Clicks in the delete column do not open the editor.
                if (!dgvTables.IsDeleteColumn(e.ColumnIndex))
                {
                    // The clicked row's current cell stays set, which marks the edit as an
                    // existing table for ValidateNewTable and AddTableRow.
                    EditTable(dgvTables.CurrentCell.OwningRow.Tag as OdxTable, false);

                    ShowTableList(false);
                    tbName.Focus();
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }

        }

        private void formatType_CheckedChanged(object sender, EventArgs e)
        {
            // Skips changes made by UpdateFormatTypeUI or ResetFormatType.
            if (_inProgress)
                return;

            RadioButton rb = sender as RadioButton;
            // Both the radio button losing its check and the one gaining it raise this event; only
            // the checked one refetches.
            if ((rb != null) && rb.Checked)
            {
                try
                {
                    Method.Trace("formatType_CheckedChanged({0})", rb.Name);

                    // false keeps the other format settings while the file is parsed with the new
                    // type.
                    FetchColumnInfo(false);
                }
                catch (Exception ex)
                {
                    WelnetixMessageBox.Error(ex);
                }
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            Method.Trace("buttonBrowse_Click");

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Browse Data File";
                ofd.Filter = "All Files (*.*)|*.*";
                ofd.Multiselect = true;
                ofd.FileName = tbPhysical.Text;
                ofd.CheckFileExists = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Concatenate the array to continuous comma delimited.
                    StringBuilder sb = new StringBuilder();
                    // Several files are joined by commas with a trailing comma, e.g. a and b give
                    // a,b, before the last comma is cut off below.
                    foreach (String s in ofd.FileNames)
                    {
                        // Each path is written relative or absolute according to the Relative Path
                        // box at this moment.
                        sb.Append(_odxEnvironmentFile.FormatFilename(s, cbRelative.Checked));
                        sb.Append(',');
                    }

                    if (sb.Length == 0)
                        tbPhysical.Text = ofd.FileName;
                    else
                        tbPhysical.Text = sb.ToString(0, sb.Length - 1);
                    // Handled as if the user had left the box, so a changed path is fetched at
                    // once.
                    textBox_Leave(tbPhysical, EventArgs.Empty);
                }
            }
        }

        #region Fixed Length Buffer
        private void fixedLengthBuffer_EnterKeyPressed(object sender, KeyEventArgs e)
        {
            // Only acts when a grid cell is current, since it continues editing there.
            if (dgvColumns.CurrentCell != null)
            {
                Method.Trace("fixedLengthBuffer_EnterKeyPressed");

                dgvColumns.EndEdit();
                // Enter in the byte view commits the current column and opens the next row for
                // editing.
                dgvColumns.SelectNextRow();
                dgvColumns.Focus();
                dgvColumns.BeginEdit(true);
            }
        }

        private void fixedLengthBuffer_SelectionChanged(object sender, EventArgs e)
        {
            // A selection is only tied to a column when a grid cell is current.
            if (dgvColumns.CurrentCell == null)
                return;
            Method.Trace("fixedLengthBuffer_SelectionChanged");

            DataGridViewCell datatypeCell = dgvColumns.CurrentCell;
            // Whatever cell is current, the datatype cell of its row is the one updated.
            if (datatypeCell.ColumnIndex != COLUMN_DATATYPE)
                datatypeCell = dgvColumns[COLUMN_DATATYPE, datatypeCell.RowIndex];

            DataGridViewCell cell = datatypeCell.OwningRow.Cells[COLUMN_DATATYPE];
            String str = (String)cell.Value;
            // A type is guessed from the selection when the cell was set by an earlier selection
            // (Tag true), still shows the prompt, or is empty; a type the user typed is kept.
            if ((cell.Tag != null) || (str == PROMPT_DATATYPE) || String.IsNullOrEmpty(str))
            {
                // Update selection type.
                Boolean allChar = true;
                for (Int32 i = 0; i < fixedLengthBuffer.SelectionLength; i++)
                {
                    // A zero byte anywhere in the selection picks string over char.
                    if (_sampleData.NativeData[fixedLengthBuffer.SelectionStart + i] == 0)
                    {
                        allChar = false;
                        break;
                    }
                }

                str = allChar ? "char(10)" : "string(9)";
                // Marks the type as coming from a selection, so later selections may change it
                // again.
                cell.Tag = true;
            }

            OdxColumn column = cell.OwningRow.Tag as OdxColumn;
            if (column == null)
                return;

            OdxColumnDatatype dt = new OdxColumnDatatype(str);
            // Only char and string types take the selection's length, e.g. selecting 6 bytes gives
            // a char column of length 6; other types are left as they are.
            if ((dt.Type == OdxColumnDatatypeType.CHARACTER) || (dt.Type == OdxColumnDatatypeType.STRING))
            {
                dt.Length = fixedLengthBuffer.SelectionLength;
                UpdateDatatype(cell, column, dt);
            }
        }
        #endregion

        private void dgvColumns_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks are ignored.
            if (e.RowIndex < 0)
                return;
            Method.Trace("dgvColumns_CellClick({0},{1})", e.ColumnIndex, e.RowIndex);

            OnClearError(EventArgs.Empty);
            DataGridViewRow row = dgvColumns.Rows[e.RowIndex];
            OdxColumn odxColumn = row.Tag as OdxColumn;
            // Rows with no OdxColumn in their Tag are ignored.
            if (odxColumn == null)
                return;

            if (e.ColumnIndex == COLUMN_DATATYPE)
            {
                // A fresh dropdown each click, set up from the column's current datatype.
                WelnetixDatatype dropDownDatatype = new WelnetixDatatype();
                dropDownDatatype.Initialize(odxColumn);
                dropDownDatatype.ValueChanged += (object o, EventArgs a) =>
                {
                    // The chosen value goes through UpdateDatatype, and the dropdown shows the
                    // parsed form it returns.
                    dropDownDatatype.Text = UpdateDatatype(dgvColumns.CurrentCell, odxColumn, dropDownDatatype.Text);
                };
                dropDownDatatype.Show(dgvColumns, e.ColumnIndex, e.RowIndex);
            }
            else if (dgvColumns.IsDeleteColumn(e.ColumnIndex))
            {
                // The column goes from the table before its row is removed from the grid.
                _odxTable.DeleteColumn(odxColumn);
                dgvColumns.Rows.RemoveAt(row.Index);

                AdjustColumnLayout();
                dgvColumns.CurrentCell = null;
                if (_sampleData.DataType == SampleDataType.Fixed)
                    AddNewColumnRow();
            }
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
                return;

            // The name box only moves focus on to the physical box; names are read when the table
            // is validated.
            if (tb == tbName)
            {
                Method.Trace("textBox_Leave({0})", tb.Name);
                tbPhysical.Focus();
            }
            // Ignore update when content has not been changed 
            else if ((tb.Tag == null) || ((String)tb.Tag != tb.Text))
            {
                try
                {
                    Method.Trace("textBox_Leave({0})", ((TextBox)sender).Name);

                    // true resets the format choice if the physical path changed, so the new
                    // file's format is detected.
                    FetchColumnInfo(true);
                    // Recorded only after a successful fetch, so a failed one is retried on the
                    // next leave.
                    tb.Tag = tb.Text;
                }
                catch (Exception ex)
                {
                    WelnetixMessageBox.Error(ex);
                }
            }
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Method.Trace("textBox_KeyDown({0}, {1})", ((TextBox)sender).Name, e.KeyCode);

                // Enter works like leaving the box, and the key press goes no further.
                textBox_Leave(sender, e);
                e.Handled = true;
            }
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Skips changes made by UpdateFormatTypeUI or ResetFormatType.
            if (_inProgress)
                return;

            try
            {
                Method.Trace("checkBox_CheckedChanged({0})", ((CheckBox)sender).Name);
                // false keeps the chosen format and reparses with the new options.
                FetchColumnInfo(false);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        private void dgvColumns_TextBoxPreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            // Return and Tab apply the typed datatype before the editor closes, and the box shows
            // its parsed form.
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Tab))
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    Method.Trace("dgvColumns_TextBoxPreviewKeyDown({0})", tb.Name);
                    OdxColumn column = dgvColumns.CurrentRow.Tag as OdxColumn;
                    if (column != null)
                        tb.Text = UpdateDatatype(dgvColumns.CurrentCell, column, tb.Text);
                }
            }
        }

        /// <summary>
        /// In fixed-length mode, typing into the last row adds a new prompt row, so there is always
        /// a free row for the next column.
        /// </summary>
        private void dgvColumns_TextBoxTextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                Method.Trace("dgvColumns_TextBoxTextChanged");
                // The editor starts with the prompt cell's grey italic style; once typing begins
                // it switches to the grid's normal look.
                if (tb.Font != dgvColumns.Font)
                {
                    // Add text box styles
                    tb.ForeColor = dgvColumns.DefaultCellStyle.ForeColor;
                    tb.Font = dgvColumns.Font;
                }

                // Only typing in the last row of a fixed-length grid adds a row, and only when the
                // text is not the prompt.
                if ((_sampleData.DataType == SampleDataType.Fixed) && (dgvColumns.CurrentCell.RowIndex + 1 == dgvColumns.Rows.Count))
                {
                    if (((dgvColumns.CurrentCell.ColumnIndex == COLUMN_NAME) && (tb.Text != PROMPT_NAME)) ||
                        ((dgvColumns.CurrentCell.ColumnIndex == COLUMN_DATATYPE) && (tb.Text != PROMPT_DATATYPE)))
                    {
                        dgvColumns.Rows.Add(PROMPT_NAME, PROMPT_DATATYPE);
                        AdjustColumnLayout();
                    }
                }
            }
        }

        private void dgvColumns_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            Method.Trace("dgvColumns_EditingControlShowing");

            OnClearError(EventArgs.Empty);

            TextBox tb = e.Control as TextBox;
            if (tb == null)
                return;
            // Remove first to avoid duplicate branching.
            tb.TextChanged -= dgvColumns_TextBoxTextChanged;
            tb.PreviewKeyDown -= dgvColumns_TextBoxPreviewKeyDown;
            if (dgvColumns.CurrentCell.ColumnIndex == COLUMN_NAME)
            {
                tb.TextChanged += dgvColumns_TextBoxTextChanged;
                tb.AutoCompleteMode = AutoCompleteMode.None;
            }
            else if (dgvColumns.CurrentCell.ColumnIndex == COLUMN_DATATYPE)
            {
                tb.TextChanged += dgvColumns_TextBoxTextChanged;
                tb.PreviewKeyDown += dgvColumns_TextBoxPreviewKeyDown;
                // Only the datatype column completes from the datatype list; the name column gets
                // none.
                tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                tb.AutoCompleteCustomSource = _datatypeList;
            }
        }

        private void dgvColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the Name and Datatype columns; previews and delete cells are skipped.
            if ((e.ColumnIndex < 2) && (e.RowIndex >= 0))
            {
                Method.Trace("dgvColumns_CellValueChanged({0}, {1})", e.ColumnIndex, e.RowIndex);
                if ((e.ColumnIndex == COLUMN_NAME) && ((String)dgvColumns[e.ColumnIndex, e.RowIndex].Value != PROMPT_NAME))
                {
                    DataGridViewCell cell = dgvColumns[e.ColumnIndex, e.RowIndex];
                    String str = cell.Value as String;
                    // An emptied name goes back to the prompt.
                    if (String.IsNullOrEmpty(str))
                        str = PROMPT_NAME;
                    else
                    {
                        // Names are kept upper-case, e.g. city is stored and shown as CITY.
                        str = str.ToUpper();
                        OdxColumn column = dgvColumns.Rows[e.RowIndex].Tag as OdxColumn;
                        if (column != null)
                            column.Name = str;
                        // While grids are filled by code, no prompt row is added here.
                        if ((_sampleData.DataType == SampleDataType.Fixed) && !_inProgress)
                            AddNewColumnRow();

                        String dup = _odxTable.GetDuplicateColumnName();
                        if (!String.IsNullOrEmpty(dup))
                        {
                            WelnetixMessageBox.Error("Duplicate column name");
                            // Shown at once on entry; ValidateNewTable checks for duplicates again
                            // on Next.
                            dgvColumns.DisableCellMove=true;
                        }
                    }
                    // Setting the same value again would raise this event again.
                    if ((String)cell.Value != str)
                        cell.Value = str;
                }
                // Restyles the cell for prompt or real text after every change.
                ChangeCellUI(e.ColumnIndex, e.RowIndex);
            }
        }

        private void dgvColumns_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            Method.Trace("dgvColumns_RowsAdded({0}, {1})", e.RowIndex, e.RowCount);

            // Adds table columns until there is one for each grid row index, e.g. the first row of
            // an empty grid (RowIndex 0, RowCount 1) adds one column.
            while (_odxTable.Columns.Length < e.RowIndex + e.RowCount)
                _odxTable.AddColumn();

            // Assign DataGridView rows to OdxTable rows
            for (Int32 i = 0; i < e.RowCount; i++)
            {
                ChangeCellUI(COLUMN_NAME, e.RowIndex + i);
                ChangeCellUI(COLUMN_DATATYPE, e.RowIndex + i);
                // Row i is tied to Columns[i] by index, which all later lookups through row.Tag
                // depend on.
                dgvColumns.Rows[e.RowIndex + i].Tag = _odxTable.Columns[e.RowIndex + i];
            }
        }

        private void dgvColumns_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Moving to a row in fixed mode highlights that column's bytes.
            if ((_sampleData.DataType == SampleDataType.Fixed) && (e.RowIndex >= 0))
            {
                Method.Trace("dgvColumns_CellEnter({0})", e.RowIndex);
                HighlightFixedData(e.RowIndex);
            }
        }

        private void dgvColumns_Leave(object sender, EventArgs e)
        {
            if (_sampleData.DataType == SampleDataType.Fixed)
            {
                Method.Trace("dgvColumns_Leave");
                // No highlight stays once focus leaves the grid.
                fixedLengthBuffer.ResetHighlight();
            }
        }

        private void dgvColumns_Enter(object sender, EventArgs e)
        {
            // Coming back into the grid restores the highlight for the current row.
            if ((_sampleData.DataType == SampleDataType.Fixed) && (dgvColumns.CurrentCell != null))
            {
                Method.Trace("dgvColumns_Enter");
                HighlightFixedData(dgvColumns.CurrentCell.RowIndex);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Released in Dispose when set.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Two columns, a fixed 110-pixel label column and the rest; row 0 holds the Add Table
        /// button and the tables grid, row 1 the editor spanning both columns.
        /// </summary>
        private BufferedTableLayoutPanel tlpContent;
        private Button buttonAddTable;
        /// <summary>
        /// Editor rows 0 to 4 hold label and field pairs; rows 5, 6 and 7 hold the columns grid,
        /// the byte view and the import panel, whose sizing AdjustColumnLayout and ShowImportData
        /// change at run time.
        /// </summary>
        private BufferedTableLayoutPanel tlpInput;
        private Label label1;
        private TextBox tbName;
        private Label label2;
        private TextBox tbPhysical;
        private Label label3;
        private FlowLayoutPanel flowType;
        private RadioButton rbFormatFixed;
        private RadioButton rbFormatTab;
        private RadioButton rbFormatComma;
        private RadioButton rbFormatOther;
        private FlowLayoutPanel flpSeparator;
        private Label labelColumnSeparator;
        private TextBox tbColumnSeparator;
        private Label labelRecordSeparator;
        private TextBox tbRecordSeparator;
        private Label labelEscape;
        private TextBox tbEscape;
        private Label labelOptions;
        private FlowLayoutPanel flpOptions;
        private CheckBox cbHeader;
        private CheckBox cbQuotes;
        /// <summary>
        /// Its columns are added in the constructor; the designer only wires its events.
        /// </summary>
        private WelnetixDataGridView dgvColumns;
        private FlowLayoutPanel flowLayoutPanel5;
        /// <summary>
        /// Read when a path is browsed or sampled; changing it alone does not refetch.
        /// </summary>
        private CheckBox cbRelative;
        private Button buttonBrowse;
        /// <summary>
        /// Column list and read-only mode are set in the constructor.
        /// </summary>
        private WelnetixDataGridView dgvTables;
        /// <summary>
        /// Shows the raw bytes of fixed-length data; its colours and events are set in the
        /// constructor.
        /// </summary>
        private WelnetixFixedLength fixedLengthBuffer;
        private CheckBox cbNulls;
        /// <summary>
        /// Shown only while a column layout is being imported.
        /// </summary>
        private TableLayoutPanel tlpImportData;
        private Label label4;
        private TextBox tbImportData;

        /// <summary>
        /// Builds and lays out every child control and wires the handlers used above; layout is
        /// suspended until all controls are placed.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpContent = new BufferedTableLayoutPanel();
            this.dgvTables = new WelnetixDataGridView();
            this.buttonAddTable = new Button();
            this.tlpInput = new BufferedTableLayoutPanel();
            this.flowType = new FlowLayoutPanel();
            this.rbFormatFixed = new RadioButton();
            this.rbFormatTab = new RadioButton();
            this.rbFormatComma = new RadioButton();
            this.rbFormatOther = new RadioButton();
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.flpSeparator = new FlowLayoutPanel();
            this.labelColumnSeparator = new Label();
            this.tbColumnSeparator = new TextBox();
            this.labelRecordSeparator = new Label();
            this.tbRecordSeparator = new TextBox();
            this.labelOptions = new Label();
            this.flpOptions = new FlowLayoutPanel();
            this.cbHeader = new CheckBox();
            this.cbQuotes = new CheckBox();
            this.cbNulls = new CheckBox();
            this.labelEscape = new Label();
            this.tbEscape = new TextBox();
            this.flowLayoutPanel5 = new FlowLayoutPanel();
            this.tbPhysical = new TextBox();
            this.cbRelative = new CheckBox();
            this.buttonBrowse = new Button();
            this.dgvColumns = new WelnetixDataGridView();
            this.fixedLengthBuffer = new WelnetixFixedLength();
            this.tlpImportData = new TableLayoutPanel();
            this.label4 = new Label();
            this.tbImportData = new TextBox();
            this.tlpContent.SuspendLayout();
            ((ISupportInitialize)(this.dgvTables)).BeginInit();
            this.tlpInput.SuspendLayout();
            this.flowType.SuspendLayout();
            this.flpSeparator.SuspendLayout();
            this.flpOptions.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            ((ISupportInitialize)(this.dgvColumns)).BeginInit();
            this.tlpImportData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpContent
            // 
            this.tlpContent.AutoSize = true;
            this.tlpContent.ColumnCount = 2;
            this.tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpContent.Controls.Add(this.dgvTables, 1, 0);
            this.tlpContent.Controls.Add(this.buttonAddTable, 0, 0);
            this.tlpContent.Controls.Add(this.tlpInput, 0, 1);
            this.tlpContent.Dock = DockStyle.Fill;
            this.tlpContent.Location = new Point(0, 0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.RowCount = 2;
            this.tlpContent.RowStyles.Add(new RowStyle());
            this.tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpContent.Size = new Size(686, 698);
            this.tlpContent.TabIndex = 0;
            // 
            // dgvTables
            // 
            this.dgvTables.BackgroundColor = SystemColors.Window;
            this.dgvTables.BorderStyle = BorderStyle.Fixed3D;
            this.dgvTables.Dock = DockStyle.Fill;
            this.dgvTables.Location = new Point(113, 3);
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.Size = new Size(570, 94);
            this.dgvTables.TabIndex = 1;
            this.dgvTables.CellClick += new DataGridViewCellEventHandler(this.dgvTables_CellClick);
            // 
            // buttonAddTable
            // 
            this.buttonAddTable.Location = new Point(3, 3);
            this.buttonAddTable.Name = "buttonAddTable";
            this.buttonAddTable.Size = new Size(90, 23);
            this.buttonAddTable.TabIndex = 0;
            this.buttonAddTable.Text = "Add Table";
            this.buttonAddTable.UseVisualStyleBackColor = true;
            this.buttonAddTable.Click += new EventHandler(this.buttonAddTable_Click);
            // 
            // tlpInput
            // 
            this.tlpInput.AutoSize = true;
            this.tlpInput.ColumnCount = 2;
            this.tlpContent.SetColumnSpan(this.tlpInput, 2);
            this.tlpInput.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpInput.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpInput.Controls.Add(this.flowType, 1, 2);
            this.tlpInput.Controls.Add(this.label1, 0, 0);
            this.tlpInput.Controls.Add(this.tbName, 1, 0);
            this.tlpInput.Controls.Add(this.label2, 0, 1);
            this.tlpInput.Controls.Add(this.label3, 0, 2);
            this.tlpInput.Controls.Add(this.flpSeparator, 1, 3);
            this.tlpInput.Controls.Add(this.labelOptions, 0, 4);
            this.tlpInput.Controls.Add(this.flpOptions, 1, 4);
            this.tlpInput.Controls.Add(this.flowLayoutPanel5, 1, 1);
            this.tlpInput.Controls.Add(this.dgvColumns, 0, 5);
            this.tlpInput.Controls.Add(this.fixedLengthBuffer, 0, 6);
            this.tlpInput.Controls.Add(this.tlpImportData, 0, 7);
            this.tlpInput.Dock = DockStyle.Fill;
            this.tlpInput.Location = new Point(3, 103);
            this.tlpInput.Name = "tlpInput";
            this.tlpInput.RowCount = 8;
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpInput.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpInput.RowStyles.Add(new RowStyle());
            this.tlpInput.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpInput.Size = new Size(680, 592);
            this.tlpInput.TabIndex = 2;
            // 
            // flowType
            // 
            this.flowType.AutoSize = true;
            this.flowType.BackColor = SystemColors.Control;
            this.flowType.Controls.Add(this.rbFormatFixed);
            this.flowType.Controls.Add(this.rbFormatTab);
            this.flowType.Controls.Add(this.rbFormatComma);
            this.flowType.Controls.Add(this.rbFormatOther);
            this.flowType.Dock = DockStyle.Fill;
            this.flowType.WrapContents = false;
            this.flowType.Location = new Point(110, 51);
            this.flowType.Margin = new Padding(0);
            this.flowType.Name = "flowType";
            this.flowType.Size = new Size(570, 23);
            this.flowType.TabIndex = 5;
            // 
            // rbFormatFixed
            // 
            this.rbFormatFixed.AutoSize = true;
            this.rbFormatFixed.Location = new Point(3, 3);
            this.rbFormatFixed.Name = "rbFormatFixed";
            this.rbFormatFixed.Size = new Size(86, 17);
            this.rbFormatFixed.TabIndex = 0;
            this.rbFormatFixed.TabStop = true;
            this.rbFormatFixed.Text = "Fixed Length";
            this.rbFormatFixed.UseVisualStyleBackColor = true;
            this.rbFormatFixed.CheckedChanged += new EventHandler(this.formatType_CheckedChanged);
            // 
            // rbFormatTab
            // 
            this.rbFormatTab.AutoSize = true;
            this.rbFormatTab.Location = new Point(95, 3);
            this.rbFormatTab.Name = "rbFormatTab";
            this.rbFormatTab.Size = new Size(88, 17);
            this.rbFormatTab.TabIndex = 1;
            this.rbFormatTab.TabStop = true;
            this.rbFormatTab.Text = "Tab-delimited";
            this.rbFormatTab.UseVisualStyleBackColor = true;
            this.rbFormatTab.CheckedChanged += new EventHandler(this.formatType_CheckedChanged);
            // 
            // rbFormatComma
            // 
            this.rbFormatComma.AutoSize = true;
            this.rbFormatComma.Location = new Point(189, 3);
            this.rbFormatComma.Name = "rbFormatComma";
            this.rbFormatComma.Size = new Size(110, 17);
            this.rbFormatComma.TabIndex = 2;
            this.rbFormatComma.TabStop = true;
            this.rbFormatComma.Text = "Comma-separated";
            this.rbFormatComma.UseVisualStyleBackColor = true;
            this.rbFormatComma.CheckedChanged += new EventHandler(this.formatType_CheckedChanged);
            // 
            // rbFormatOther
            // 
            this.rbFormatOther.AutoSize = true;
            this.rbFormatOther.Location = new Point(305, 3);
            this.rbFormatOther.Name = "rbFormatOther";
            this.rbFormatOther.Size = new Size(97, 17);
            this.rbFormatOther.TabIndex = 3;
            this.rbFormatOther.TabStop = true;
            this.rbFormatOther.Text = "Other Delimited";
            this.rbFormatOther.UseVisualStyleBackColor = true;
            this.rbFormatOther.CheckedChanged += new EventHandler(this.formatType_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(104, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Table Name";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Dock = DockStyle.Left;
            this.tbName.Location = new Point(113, 3);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(160, 20);
            this.tbName.TabIndex = 1;
            this.tbName.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new Point(3, 26);
            this.label2.Name = "label2";
            this.label2.Size = new Size(104, 25);
            this.label2.TabIndex = 2;
            this.label2.Text = "Physical";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Fill;
            this.label3.Location = new Point(3, 51);
            this.label3.Name = "label3";
            this.label3.Size = new Size(104, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Format";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // flpSeparator
            // 
            this.flpSeparator.AutoSize = true;
            this.flpSeparator.Controls.Add(this.labelColumnSeparator);
            this.flpSeparator.Controls.Add(this.tbColumnSeparator);
            this.flpSeparator.Controls.Add(this.labelRecordSeparator);
            this.flpSeparator.Controls.Add(this.tbRecordSeparator);
            this.flpSeparator.Dock = DockStyle.Fill;
            this.flpSeparator.Location = new Point(126, 74);
            this.flpSeparator.Margin = new Padding(16, 0, 0, 0);
            this.flpSeparator.Name = "flpSeparator";
            this.flpSeparator.Size = new Size(554, 26);
            this.flpSeparator.TabIndex = 7;
            // 
            // labelColumnSeparator
            // 
            this.labelColumnSeparator.AutoSize = true;
            this.labelColumnSeparator.Dock = DockStyle.Fill;
            this.labelColumnSeparator.Location = new Point(3, 0);
            this.labelColumnSeparator.Name = "labelColumnSeparator";
            this.labelColumnSeparator.Size = new Size(91, 26);
            this.labelColumnSeparator.TabIndex = 0;
            this.labelColumnSeparator.Text = "Column Separator";
            this.labelColumnSeparator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbColumnSeparator
            // 
            this.tbColumnSeparator.Location = new Point(100, 3);
            this.tbColumnSeparator.Name = "tbColumnSeparator";
            this.tbColumnSeparator.Size = new Size(40, 20);
            this.tbColumnSeparator.TabIndex = 1;
            this.tbColumnSeparator.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            this.tbColumnSeparator.Leave += new EventHandler(this.textBox_Leave);
            // 
            // labelRecordSeparator
            // 
            this.labelRecordSeparator.AutoSize = true;
            this.labelRecordSeparator.Dock = DockStyle.Fill;
            this.labelRecordSeparator.Location = new Point(146, 0);
            this.labelRecordSeparator.Name = "labelRecordSeparator";
            this.labelRecordSeparator.Size = new Size(91, 26);
            this.labelRecordSeparator.TabIndex = 2;
            this.labelRecordSeparator.Text = "Record Separator";
            this.labelRecordSeparator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbRecordSeparator
            // 
            this.tbRecordSeparator.Location = new Point(243, 3);
            this.tbRecordSeparator.Name = "tbRecordSeparator";
            this.tbRecordSeparator.Size = new Size(40, 20);
            this.tbRecordSeparator.TabIndex = 3;
            this.tbRecordSeparator.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            this.tbRecordSeparator.Leave += new EventHandler(this.textBox_Leave);
            // 
            // labelOptions
            // 
            this.labelOptions.AutoSize = true;
            this.labelOptions.Dock = DockStyle.Fill;
            this.labelOptions.Location = new Point(3, 100);
            this.labelOptions.Name = "labelOptions";
            this.labelOptions.Size = new Size(104, 26);
            this.labelOptions.TabIndex = 6;
            this.labelOptions.Text = "Options";
            this.labelOptions.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // flpOptions
            // 
            this.flpOptions.AutoSize = true;
            this.flpOptions.Controls.Add(this.cbHeader);
            this.flpOptions.Controls.Add(this.cbQuotes);
            this.flpOptions.Controls.Add(this.cbNulls);
            this.flpOptions.Controls.Add(this.labelEscape);
            this.flpOptions.Controls.Add(this.tbEscape);
            this.flpOptions.Dock = DockStyle.Fill;
            this.flpOptions.Location = new Point(110, 100);
            this.flpOptions.Margin = new Padding(0);
            this.flpOptions.Name = "flpOptions";
            this.flpOptions.Size = new Size(570, 26);
            this.flpOptions.TabIndex = 8;
            // 
            // cbHeader
            // 
            this.cbHeader.AutoSize = true;
            this.cbHeader.Dock = DockStyle.Fill;
            this.cbHeader.Location = new Point(3, 6);
            this.cbHeader.Margin = new Padding(3, 6, 3, 3);
            this.cbHeader.Name = "cbHeader";
            this.cbHeader.Size = new Size(86, 17);
            this.cbHeader.TabIndex = 0;
            this.cbHeader.Text = "Header Row";
            this.cbHeader.UseVisualStyleBackColor = true;
            this.cbHeader.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            // 
            // cbQuotes
            // 
            this.cbQuotes.AutoSize = true;
            this.cbQuotes.Dock = DockStyle.Fill;
            this.cbQuotes.Location = new Point(95, 6);
            this.cbQuotes.Margin = new Padding(3, 6, 3, 3);
            this.cbQuotes.Name = "cbQuotes";
            this.cbQuotes.Size = new Size(60, 17);
            this.cbQuotes.TabIndex = 1;
            this.cbQuotes.Text = "Quotes";
            this.cbQuotes.UseVisualStyleBackColor = true;
            this.cbQuotes.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            // 
            // cbNulls
            // 
            this.cbNulls.AutoSize = true;
            this.cbNulls.Dock = DockStyle.Fill;
            this.cbNulls.Location = new Point(161, 6);
            this.cbNulls.Margin = new Padding(3, 6, 3, 3);
            this.cbNulls.Name = "cbNulls";
            this.cbNulls.Size = new Size(61, 17);
            this.cbNulls.TabIndex = 4;
            this.cbNulls.Text = "NULLS";
            this.cbNulls.UseVisualStyleBackColor = true;
            this.cbNulls.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelEscape
            // 
            this.labelEscape.AutoSize = true;
            this.labelEscape.Dock = DockStyle.Fill;
            this.labelEscape.Location = new Point(234, 0);
            this.labelEscape.Margin = new Padding(9, 0, 3, 0);
            this.labelEscape.Name = "labelEscape";
            this.labelEscape.Size = new Size(92, 26);
            this.labelEscape.TabIndex = 2;
            this.labelEscape.Text = "Escape Character";
            this.labelEscape.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbEscape
            // 
            this.tbEscape.Location = new Point(332, 3);
            this.tbEscape.Name = "tbEscape";
            this.tbEscape.Size = new Size(40, 20);
            this.tbEscape.TabIndex = 3;
            this.tbEscape.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            this.tbEscape.Leave += new EventHandler(this.textBox_Leave);
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.tbPhysical);
            this.flowLayoutPanel5.Controls.Add(this.cbRelative);
            this.flowLayoutPanel5.Controls.Add(this.buttonBrowse);
            this.flowLayoutPanel5.Dock = DockStyle.Fill;
            this.flowLayoutPanel5.Location = new Point(110, 26);
            this.flowLayoutPanel5.Margin = new Padding(0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new Size(570, 25);
            this.flowLayoutPanel5.TabIndex = 3;
            // 
            // tbPhysical
            // 
            this.tbPhysical.Dock = DockStyle.Fill;
            this.tbPhysical.Location = new Point(3, 3);
            this.tbPhysical.Name = "tbPhysical";
            this.tbPhysical.Size = new Size(415, 20);
            this.tbPhysical.TabIndex = 0;
            this.tbPhysical.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
            this.tbPhysical.Leave += new EventHandler(this.textBox_Leave);
            // 
            // cbRelative
            // 
            this.cbRelative.AutoSize = true;
            this.cbRelative.Dock = DockStyle.Fill;
            this.cbRelative.Location = new Point(424, 5);
            this.cbRelative.Margin = new Padding(3, 5, 3, 3);
            this.cbRelative.Name = "cbRelative";
            this.cbRelative.Size = new Size(90, 17);
            this.cbRelative.TabIndex = 1;
            this.cbRelative.Text = "Relative Path";
            this.cbRelative.UseVisualStyleBackColor = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Dock = DockStyle.Right;
            this.buttonBrowse.Location = new Point(520, 3);
            this.buttonBrowse.Margin = new Padding(3, 3, 3, 2);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(30, 20);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // dgvColumns
            // 
            this.dgvColumns.BackgroundColor = SystemColors.Window;
            this.dgvColumns.BorderStyle = BorderStyle.Fixed3D;
            this.tlpInput.SetColumnSpan(this.dgvColumns, 2);
            this.dgvColumns.Dock = DockStyle.Fill;
            this.dgvColumns.Location = new Point(3, 129);
            this.dgvColumns.Name = "dgvColumns";
            this.dgvColumns.Size = new Size(674, 163);
            this.dgvColumns.TabIndex = 10;
            this.dgvColumns.CellClick += new DataGridViewCellEventHandler(this.dgvColumns_CellClick);
            this.dgvColumns.CellEnter += new DataGridViewCellEventHandler(this.dgvColumns_CellEnter);
            this.dgvColumns.CellValueChanged += new DataGridViewCellEventHandler(this.dgvColumns_CellValueChanged);
            this.dgvColumns.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvColumns_EditingControlShowing);
            this.dgvColumns.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgvColumns_RowsAdded);
            this.dgvColumns.Enter += new EventHandler(this.dgvColumns_Enter);
            this.dgvColumns.Leave += new EventHandler(this.dgvColumns_Leave);
            // 
            // fixedLengthBuffer
            // 
            this.tlpInput.SetColumnSpan(this.fixedLengthBuffer, 2);
            this.fixedLengthBuffer.Dock = DockStyle.Fill;
            this.fixedLengthBuffer.Location = new Point(3, 298);
            this.fixedLengthBuffer.Name = "fixedLengthBuffer";
            this.fixedLengthBuffer.Size = new Size(674, 163);
            this.fixedLengthBuffer.TabIndex = 18;
            // 
            // tlpImportData
            // 
            this.tlpImportData.AutoSize = true;
            this.tlpImportData.ColumnCount = 1;
            this.tlpInput.SetColumnSpan(this.tlpImportData, 2);
            this.tlpImportData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpImportData.Controls.Add(this.label4, 0, 0);
            this.tlpImportData.Controls.Add(this.tbImportData, 0, 1);
            this.tlpImportData.Dock = DockStyle.Fill;
            this.tlpImportData.Location = new Point(0, 464);
            this.tlpImportData.Margin = new Padding(0);
            this.tlpImportData.Name = "tlpImportData";
            this.tlpImportData.RowCount = 2;
            this.tlpImportData.RowStyles.Add(new RowStyle());
            this.tlpImportData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpImportData.Size = new Size(680, 128);
            this.tlpImportData.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Location = new Point(3, 6);
            this.label4.Margin = new Padding(3, 6, 3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new Size(674, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Enter the column layout as a list of column names, optionally with Welnetix datatypes, or as an Welnetix CREATE TABLE statement.";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbImportData
            // 
            this.tbImportData.Dock = DockStyle.Fill;
            this.tbImportData.Location = new Point(3, 25);
            this.tbImportData.Multiline = true;
            this.tbImportData.Name = "tbImportData";
            this.tbImportData.ScrollBars = ScrollBars.Both;
            this.tbImportData.Size = new Size(674, 100);
            this.tbImportData.TabIndex = 1;
            // 
            // WelnetixPageWizardTable
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpContent);
            this.Margin = new Padding(3, 3, 6, 3);
            this.Name = "WelnetixPageWizardTable";
            this.Size = new Size(686, 698);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            ((ISupportInitialize)(this.dgvTables)).EndInit();
            this.tlpInput.ResumeLayout(false);
            this.tlpInput.PerformLayout();
            this.flowType.ResumeLayout(false);
            this.flowType.PerformLayout();
            this.flpSeparator.ResumeLayout(false);
            this.flpSeparator.PerformLayout();
            this.flpOptions.ResumeLayout(false);
            this.flpOptions.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((ISupportInitialize)(this.dgvColumns)).EndInit();
            this.tlpImportData.ResumeLayout(false);
            this.tlpImportData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region WizardTableEventArgs
        /// <summary>
        /// Event data that carries a single Boolean.
        /// </summary>
        public class WizardTableEventArgs : EventArgs
        {
            /// <summary>
            /// Set once by the constructor; the setter is private, so the value cannot change after
            /// that.
            /// </summary>
            public Boolean Flag
            {
                get;
                private set;
            }

            public WizardTableEventArgs(Boolean flag)
            {
                Flag = flag;
            }
        }
        #endregion
    }
}
