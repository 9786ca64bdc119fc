/*
 * Runs a step-by-step wizard that fills in a new environment file: environment options, the first
 * database node, the table set, an indexing strategy, an index build and a finish page.
 * _pageNumber decides what UpdateUI shows; the Back and Next handlers move it and rebuild the one
 * shared grid, dgvTables, with a different set of columns for each step. One page control at a
 * time is placed in the content row of tlpData, while the grid, the recommend label and the
 * recommend button sit in the table row and move into the button area on the finish page. The
 * table scan and the recommendation run on BackgroundWorker threads and report back through
 * Invoke, with navigation disabled meanwhile. State shared across steps is the first database of
 * the environment, _tableInfo, and the _overwrite and _indexBuilt flags.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text;
using System.Windows.Forms;
using Welnetix.Metadata;
using System.Drawing;
using System.ComponentModel;

namespace Welnetix.Administrator.Panels
{
    /// <summary>
    /// Keeps the control out of the designer toolbox; it is created in code with a worker.
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixPanelWizard : UserControl
    {
        /// <summary>
        /// Page numbers used by _pageNumber. The handlers compare against 3 and 5 directly, so
        /// those values must stay fixed.
        /// </summary>
        const int PAGE_ENVIRONMENT = 1;
        const int PAGE_DATABASE = 2;
        /// <summary>
        /// Page numbers do not follow step order: a sequential database goes from file design (4)
        /// on to relational design (3), so both step-3 pages can be visited in one pass.
        /// </summary>
        const int PAGE_RELATIONALDESIGN = 3;
        const int PAGE_FILEDESIGN = 4;
        const int PAGE_TABLEINDEX = 5;
        const int PAGE_TABLEMAINTENANCE = 6;
        const int PAGE_FINISH = 7;
        /// <summary>
        /// Row indexes in tlpData for the page content and the table list.
        /// </summary>
        const int INDEX_CONTENT = 2;
        /// <summary>
        /// Matches the designer layout, where tlpTable sits in row 4 of tlpData and row 2 starts
        /// empty until UpdateContent fills it.
        /// </summary>
        const int INDEX_TABLELIST = 4;

        /// <summary>
        /// Applied to a row's default style on the relational design page when its checkbox is
        /// cleared, and reset to null when it is checked again.
        /// </summary>
        private Font _strikeFont;
        /// <summary>
        /// Captured before the finish page swaps labelHelp to the larger congratulation font, so
        /// the maintenance page can put the normal font back.
        /// </summary>
        private Font _helperFont;
        /// <summary>
        /// Points at the link column of the current grid. It is null on the maintenance grid, and
        /// dgvTables_CellContentClick treats null as "no links".
        /// </summary>
        private DataGridViewColumn _nameColumn;
        /// <summary>
        /// Set by InitializeTableIndexGrid and read by the detail page's DataChanged handler to
        /// write "Custom indexing" into the right cell.
        /// </summary>
        private DataGridViewColumn _indexTypeColumn;
        private WelnetixPageWizardEnvironment _wizEnvironment;
        private WelnetixPageDatabaseNode _wizDatabase;
        private WelnetixPageWizardTable _wizTable;
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private OdxDatabase _odxDatabase;
        private WelnetixWorker _worker;
        /// <summary>
        /// Makes UpdatePanel a one-time start; later calls keep the wizard on whatever page it has
        /// reached.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Holds one of the PAGE_ constants. Every handler switches on it, and UpdateUI reads it to
        /// decide what to show.
        /// </summary>
        private int _pageNumber;
        /// <summary>
        /// Set when the user agrees to overwrite an existing file, either on step 1 or during the
        /// save; SaveEnvironmentFile then drops the old environment before writing.
        /// </summary>
        private bool _overwrite;
        /// <summary>
        /// Set once an index build has started and cleared when the table selection changes. It
        /// lets Next skip the save and hides the build prompt on the finish page.
        /// </summary>
        private bool _indexBuilt;
        /// <summary>
        /// Created lazily by PrepareTimer, reused for every later scan or build, and disposed in
        /// Dispose.
        /// </summary>
        private WelnetixTimer _timer;
        /// <summary>
        /// Replaced wholesale by the scan, narrowed to the checked tables by CheckTableDesignInput,
        /// and read to build the index, maintenance and relational grids.
        /// </summary>
        private TableInfo[] _tableInfo;

        private IContainer components;
        private BufferedTableLayoutPanel tlpData;
        private Label labelSeparator;
        private Panel panelHeader;
        private Label labelHelp;
        private Label label1;
        private BufferedTableLayoutPanel tlpMain;
        private BufferedTableLayoutPanel tlpTable;
        private Button buttonRecommend;
        private Label labelRecommend;
        private AutoSortDataGridView dgvTables;
        private BufferedTableLayoutPanel tlpFinish;
        private Label labelCongrat;
        private Label label4;
        private BufferedTableLayoutPanel tlpButtons;
        private Label labelStatus;
        private Button buttonNext;
        private Button buttonCancel;
        private Button buttonBack;
        private Button buttonFinish;
        private BufferedTableLayoutPanel tlpBorder;
        private Button buttonImport;

        /// <summary>
        /// Per-table wizard state: whether the table is indexed and the strategy label shown in the
        /// grid.
        /// </summary>
        class TableInfo
        {
            /// <summary>
            /// Reassigned after a recommendation, because ChangeTables replaces the table objects
            /// and the old reference would point at a table no longer in the database.
            /// </summary>
            public OdxTable Table { get; set; }
            /// <summary>
            /// Mirrors the checkbox on the index page; only tables with Index set are sent to the
            /// recommendation.
            /// </summary>
            public bool Index { get; set; }
            /// <summary>
            /// Text shown in the Indexing Strategy column: the default, the recommended index
            /// types, or "Custom indexing".
            /// </summary>
            public string IndexType { get; set; }

            public TableInfo(OdxTable table)
            {
                Table = table;
                // New entries start checked, so every table is included in a recommendation until
                // the user clears it.
                Index = true;
                IndexType = "Not specified";
            }
        }

        public WelnetixPanelWizard(WelnetixWorker worker)
        {
            DoubleBuffered = true;
            InitializeComponent();
            // In the designer the method stops here, leaving _worker and _strikeFont null; Dispose
            // checks for null before disposing either.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            _worker = worker;
            // Only _strikeFont is created here, so Dispose frees only this font. _helperFont
            // refers to the label's own font.
            _strikeFont = new Font(dgvTables.Font, FontStyle.Strikeout);
            _helperFont = labelHelp.Font;
            Resources.SetButtonBackgroundColor(buttonRecommend, Color.Green, Color.DarkGreen);
            // Draws the grey borders around the title and data cells of tlpBorder; see
            // tlpBorder_CellPaint.
            tlpBorder.CellPaint += new TableLayoutCellPaintEventHandler(tlpBorder_CellPaint);
        }

        /// <summary>
        /// Must run before UpdatePanel, since UpdateUI and ClearError use the three page controls
        /// created here. The pages are only created and wired; none is added to the layout until
        /// UpdateUI shows it.
        /// </summary>
        public void InitializePanel(List<WelnetixConnection> odxConnections, WelnetixEnvironmentFile envFile)
        {
            _odxEnvironmentFile = envFile;
            // Only the first database and its first node are used by this wizard. The name is
            // cleared and the index directory defaults to "idx".
            _odxDatabase = _odxEnvironmentFile.OdxEnvironment.Databases[0];
            // The wizard edits this database in place, so later steps and the final save all work
            // on the environment passed in.
            _odxDatabase.Name = string.Empty;
            _odxDatabase.Nodes[0].IndexDirectory = "idx";

            _wizEnvironment = new WelnetixPageWizardEnvironment();
            _wizEnvironment.Dock = DockStyle.Left;
            _wizEnvironment.AutoSize = true;
            _wizEnvironment.InitializePage(odxConnections, envFile);
            // Each page raises ClearError when its input changes, which clears the shared status
            // line set by a failed Next.
            _wizEnvironment.ClearError += (s, e) => labelStatus.Text = null;
            // Enter on a page acts as the Next button; see ProcessEnterKey.
            _wizEnvironment.EnterKeyPressed += (s, e) => ProcessEnterKey();

            _wizDatabase = new WelnetixPageDatabaseNode();
            _wizDatabase.Dock = DockStyle.Fill;
            _wizDatabase.ClearError += (s, e) => labelStatus.Text = null;
            _wizDatabase.EnterKeyPressed += (s, e) => ProcessEnterKey();

            _wizTable = new WelnetixPageWizardTable();
            _wizTable.Dock = DockStyle.Fill;
            _wizTable.AutoSize = true;
            _wizTable.ClearError += (s, e) => labelStatus.Text = null;
            // The table page decides whether the content row takes the spare height, for example
            // when its own list grows.
            _wizTable.ExpandLayout += (s, e) => ExpandRowLayout(INDEX_CONTENT, e.Flag);
            // The Import Layout button lives in the wizard's button row, so the table page asks
            // for it to be shown or hidden.
            _wizTable.ShowImportButton += (s, e) => buttonImport.Visible = e.Flag;
             
        }

        /// <summary>
        /// Lays out the first page only once. Later calls leave the current page alone.
        /// </summary>
        public void UpdatePanel()
        {
            if (!_initialized)
            {
                _initialized = true;
                SuspendLayout();
                // The first page is set before UpdateUI, which reads _pageNumber to choose what to
                // show.
                _pageNumber = PAGE_ENVIRONMENT;
                UpdateUI();
                ResumeLayout();
            }
        }

        public void RefreshScroll()
        {
            // Focus goes to the environment page whatever page is current.
            _wizEnvironment.SetActiveControl();
        }

        protected override void Dispose(bool disposing)
        {
            // The page controls are disposed here because UpdateContent only removes them from
            // tlpData, and a page that is off the layout is not disposed with the control tree.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (_timer != null)
                    _timer.Dispose();
                // Only the font created in the constructor is disposed; _helperFont belongs to
                // labelHelp and is left alone.
                if (_strikeFont != null)
                    _strikeFont.Dispose();
                if (_wizEnvironment != null)
                    _wizEnvironment.Dispose();
                if (_wizDatabase != null)
                    _wizDatabase.Dispose();
                if (_wizTable != null)
                    _wizTable.Dispose();
            }
            base.Dispose(disposing);
        }

        private void UpdateUI()
        {
            // Layout is held while several controls are added, removed or hidden, then laid out
            // once at the end.
            tlpData.SuspendLayout();
            switch (_pageNumber)
            {
                // Each case hides the pages that can come before or after it, then shows its own.
                // The shared content cell holds only one page at a time.
                case PAGE_ENVIRONMENT: UpdateDatabaseUI(false); UpdateRelationalTableDesignUI(false); buttonBack.Visible = false; UpdateEnvironmentUI(true); break;
                case PAGE_DATABASE: UpdateEnvironmentUI(false); UpdateRelationalTableDesignUI(false); UpdateFileTableDesignUI(false); buttonBack.Visible = true; UpdateDatabaseUI(true); break;
                case PAGE_FILEDESIGN: UpdateDatabaseUI(false); UpdateFileTableDesignUI(true); break;
                case PAGE_RELATIONALDESIGN: UpdateDatabaseUI(false); UpdateRelationalTableDesignUI(true); break;
                // No page control is removed for pages 5 to 7: they are reached only from page 3
                // or later, where the content row is already empty and the shared grid is used
                // instead.
                case PAGE_TABLEINDEX: UpdateTableIndexUI(); break;
                case PAGE_TABLEMAINTENANCE: UpdateTableMaintenanceUI(); break;
                case PAGE_FINISH: UpdateFinishUI(); break;
            }
            tlpData.ResumeLayout();
            // Forces layout after resuming, so the row style changes made while layout was
            // suspended take effect at once.
            tlpData.PerformLayout();
        }

        /// <summary>
        /// All pages share data row INDEX_CONTENT. They are added to and removed from the layout
        /// but not disposed here.
        /// </summary>
        private void UpdateContent(Control content, bool visible)
        {
            // Adding to cell (0, INDEX_CONTENT) takes over the content row; the caller must first
            // remove any other page, which is why each UpdateUI case hides its neighbours before
            // showing its own page.
            if (visible)
                tlpData.Controls.Add(content, 0, INDEX_CONTENT);
            else
                tlpData.Controls.Remove(content);
        }

        private void UpdateEnvironmentUI(bool visible)
        {
            UpdateContent(_wizEnvironment, visible);
            if (visible)
            {
                labelHelp.Text = "Step 1: Enter the environment filename and any environment options.";
                // Focus is given only after the page is back in the layout, since a removed
                // control cannot take focus.
                _wizEnvironment.Focus();
            }
        }

        private void UpdateDatabaseUI(bool visible)
        {
            UpdateContent(_wizDatabase, visible);
            if (visible)
            {
                labelHelp.Text = "Step 2: Describe the database for this environment.";
                _wizDatabase.Focus();
            }
        }
        
        /// <summary>
        /// Called from Next on the database page for non-sequential databases. It returns at once;
        /// the move to page 3 happens later, on the UI thread, and only when the scan succeeds.
        /// </summary>
        private void InitializeRelationalTableDesign()
        {
            labelStatus.Text = "Scanning database...";
            // Back, Next and the database page are disabled so that the page and _odxDatabase
            // cannot change while the worker thread replaces the tables.
            buttonBack.Enabled = buttonNext.Enabled = false;
            _wizDatabase.Enabled = false;
            BackgroundWorker thread = new BackgroundWorker();
            // Runs on a worker thread. Every control access below goes through Invoke, and the
            // finally block re-enables navigation whether the scan succeeds or fails.
            thread.DoWork += (s, a) =>
            {
                try
                {
                    string sql = _odxEnvironmentFile.OdxEnvironment.CreateHelperCommand(false);
                    // The command's result is read into a fresh OdxEnvironment, and only its first
                    // database's tables are used.
                    OdxEnvironment environment = new OdxEnvironment();
                    environment.Initialize(_odxEnvironmentFile.OdxConnection.ExecuteReader(sql).OdbcReader);
                    // The tables are unsorted before they replace the database's tables, and each
                    // TableInfo starts checked with no strategy.
                    environment.UnsortTables();
                    _odxDatabase.ChangeTables(environment.Databases[0].Tables);
                    // Sized after ChangeTables, so there is one TableInfo for each table now in
                    // the database, in the same order.
                    _tableInfo = new TableInfo[_odxDatabase.Tables.Length];
                    int i = 0;
                    foreach (OdxTable table in _odxDatabase.Tables)
                        _tableInfo[i++] = new TableInfo(table);
                    // Invoke runs the grid rebuild and page change on the UI thread and blocks the
                    // worker until they finish, so the finally block runs only afterwards.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        InitializeRelationalTableDesignGrid();
                        ClearError();
                        // The page changes only after a successful scan. On failure the wizard
                        // stays on the database page with the error shown.
                        _pageNumber = PAGE_RELATIONALDESIGN;
                        UpdateUI();
                    }));
                }
                catch (Exception e)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The error text goes to labelStatus, so the user sees why Next did not
                        // advance.
                        labelStatus.Text = Method.FormatOdbcException(e);
                    }));
                }
                finally
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        buttonBack.Enabled = buttonNext.Enabled = true;
                        _wizDatabase.Enabled = true;
                        buttonNext.Focus();
                    }));
                }
            };
            thread.RunWorkerAsync();
        }

        /// <summary>
        /// Builds the step-3 grid: checkbox column 0, then name link, row count and physical name.
        /// It is also used when going Back from the index page, where _tableInfo holds only the
        /// chosen tables and every row is checked again.
        /// </summary>
        private void InitializeRelationalTableDesignGrid()
        {
            dgvTables.SuspendLayout();
            dgvTables.Columns.Clear();
            dgvTables.Rows.Clear();
            dgvTables.ResetMergeColumns();
            dgvTables.ReadOnly = true;
            dgvTables.AddChoiceColumn();
            dgvTables.ShowChoiceColumn = true;
            _nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
            dgvTables.AddNumericColumn("Rows", "Rows", 110, DataGridViewContentAlignment.MiddleRight, false);
            dgvTables.AddColumn("Physical", "Physical Name");
            foreach (TableInfo info in _tableInfo)
            {
                OdxTableNode node = info.Table.Nodes[0];
                // Values follow the column order above: checkbox true, name, the first node's row
                // count, and the physical name.
                int rowIndex = dgvTables.Rows.Add(new object[] { true, info.Table.Name, node.Rows, node.Physical });
                DataGridViewRow row = dgvTables.Rows[rowIndex];
                row.Tag = info;
                // Clears any strikeout left from an earlier visit to this page, so every freshly
                // checked row shows in the normal font.
                row.DefaultCellStyle.Font = null;
            }
            dgvTables.UpdateChoiceHeaderUI();
            dgvTables.ResumeLayout();
        }

        private void UpdateRelationalTableDesignUI(bool visible)
        {
            dgvTables.Visible = visible;
            // The recommend controls belong to step 4 and later, so they are hidden whether this
            // page is being shown or hidden.
            buttonRecommend.Visible = labelRecommend.Visible = false;
            if (visible)
            {
                labelHelp.Text = "Step 3: Choose which tables to include in the environment.";
                // The row is expanded first so the grid gets all spare height; only then does
                // DisplayedRowCount show whether every row fits.
                ExpandRowLayout(INDEX_TABLELIST, true);
                // When every row already fits, the row is collapsed back to auto size and the grid
                // height is fitted to its rows.
                if (dgvTables.DisplayedRowCount(false) == dgvTables.VisibleRowCount)
                {
                    ExpandRowLayout(INDEX_TABLELIST, false);
                    dgvTables.AdjustHeight(0);
                }
            }
            else
                ExpandRowLayout(INDEX_TABLELIST, false);
        }

        private void UpdateFileTableDesignUI(bool visible)
        {
            // The file design page uses the content row rather than the grid, so the grid and
            // recommend controls are hidden and the table row is collapsed.
            UpdateContent(_wizTable, visible);
            if (visible)
            {
                dgvTables.Visible = false;
                buttonRecommend.Visible = labelRecommend.Visible = false;
                ExpandRowLayout(INDEX_TABLELIST, false);
                labelHelp.Text = "Step 3: Add the table to include in the environment";
                _wizTable.Focus();
            }
        }

        /// <summary>
        /// Returns true after narrowing _odxDatabase.Tables and _tableInfo to the checked rows;
        /// returns false with the reason in labelStatus. For example, with three scanned tables and
        /// only the second checked, both arrays end with one entry.
        /// </summary>
        private bool CheckTableDesignInput()
        {
            try
            {
                List<OdxTable> tables = new List<OdxTable>();
                List<TableInfo> info = new List<TableInfo>();
                // The grid is read rather than _tableInfo, because the checkbox values live only
                // in the cells on this page.
                foreach (DataGridViewRow row in dgvTables.Rows)
                {
                    TableInfo i = row.Tag as TableInfo;
                    // Cell 0 is the choice column. Rows without a TableInfo tag are ignored.
                    if (i != null && (bool)row.Cells[0].Value)
                    {
                        // Re-selecting tables discards any earlier strategy: indexes are deleted
                        // and the label is reset, so the index page starts clean.
                        i.IndexType = "Not specified";
                        i.Table.DeleteAllIndexes();
                        info.Add(i);
                        tables.Add(i.Table);
                    }
                }
                // At least one table is required. The message is shown through the status label by
                // the catch below.
                if (tables.Count == 0)
                    throw new Exception("No tables in the environment");
                // A changed table set makes earlier built indexes stale, so the finish page will
                // ask for a build again.
                _indexBuilt = false;
                // The database's table array is replaced, so unchecked tables leave the
                // environment itself, not only the wizard's list.
                _odxDatabase.Tables = tables.ToArray();
                _tableInfo = info.ToArray();
                // Runs after the table array is replaced so that references match the reduced set.
                _odxDatabase.FixReferences();
                return true;
            }
            catch (Exception e)
            {
                labelStatus.Text = Method.FormatOdbcException(e);
                return false;
            }
        }

        /// <summary>
        /// Builds the step-4 grid: checkbox 0, name link 1, rows 2, strategy 3 and an empty Filler
        /// 4. The grid is editable so the checkbox can be changed, while the strategy and filler
        /// columns stay read-only.
        /// </summary>
        private void InitializeTableIndexGrid()
        {
            dgvTables.SuspendLayout();
            dgvTables.Columns.Clear();
            dgvTables.Rows.Clear();
            dgvTables.ResetMergeColumns();
            dgvTables.ReadOnly = false;
            dgvTables.AddChoiceColumn();
            dgvTables.ShowChoiceColumn = true;
            _nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
            dgvTables.AddNumericColumn("Rows", "Rows", 110, DataGridViewContentAlignment.MiddleRight, false);
            _indexTypeColumn = dgvTables.AddColumn("Indexing", "Indexing Strategy");
            _indexTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _indexTypeColumn.ReadOnly = true;
            dgvTables.AddColumn("Filler", "").ReadOnly = true;
            foreach (TableInfo info in _tableInfo)
            {
                OdxTableNode node = info.Table.Nodes[0];
                // The checkbox is filled from info.Index and the strategy from info.IndexType, so
                // choices and recommendations survive going back and forth; the filler column gets
                // no value.
                int rowIndex = dgvTables.Rows.Add(new object[] { info.Index, info.Table.Name, node.Rows, info.IndexType });
                DataGridViewRow row = dgvTables.Rows[rowIndex];
                row.Tag = info;
            }
            dgvTables.UpdateChoiceHeaderUI();
            dgvTables.ResumeLayout();
        }

        /// <summary>
        /// The grid is already built by the caller, so this only sets the texts and fits the table
        /// row to the rows.
        /// </summary>
        private void UpdateTableIndexUI()
        {
            labelRecommend.Visible = buttonRecommend.Visible = true;
            labelHelp.Text = "Step 4: Choose the indexing strategy for each table.";
            labelRecommend.Text = "Would you like Welnetix to evaluate your data and recommend an indexing strategy?";
            buttonRecommend.Text = "Recommend Strategy";
            // A null image means no scan or build is running, which lets buttonRecommend_Click
            // accept the next click.
            buttonRecommend.Image = null;
            if (dgvTables.DisplayedRowCount(false) == dgvTables.VisibleRowCount)
            {
                ExpandRowLayout(INDEX_TABLELIST, false);
                dgvTables.AdjustHeight(0);
            }
            buttonRecommend.Focus();
        }

        /// <summary>
        /// Saves the environment, reporting progress in the given label. Returns false when the
        /// user declines to overwrite an existing file, otherwise the result of SaveContent;
        /// exceptions from SaveContent reach the caller.
        /// </summary>
        private bool SaveEnvironmentFile(Label status)
        {
            status.Text = "Saving environment file...";
            // Refresh paints the text at once, because the save runs on the UI thread and would
            // block any later repaint.
            status.Refresh();
            // The overwrite answer from step 1 is remembered in _overwrite, so the user is asked
            // only if the file appeared after that check.
            if (!_overwrite)
            {
                string id = _odxEnvironmentFile.OdxConnection.GetFileID(_odxEnvironmentFile.Filename);
                if (id != null)
                {
                    string msg = string.Format("File {0} exists.\nDo you want to overwrite the file and its associate indexes?",
                        _odxEnvironmentFile.Filename);
                    if (!WelnetixMessageBox.Prompt(msg, "Overwrite Environment File"))
                        return false;
                    else
                        _overwrite = true;
                }
            }
            // Dropping first removes the old file and its associated indexes before the new
            // content is written. A failed drop is reported, and the save still goes ahead.
            if (_overwrite)
            {
                try
                {
                    _odxEnvironmentFile.OdxConnection.DropEnvironment(_odxEnvironmentFile.Filename);
                }
                catch (Exception ex)
                {
                    WelnetixMessageBox.Error(ex);
                }
            }
            bool success = _odxEnvironmentFile.SaveContent(null, true);
            // This always clears labelStatus, even when the status label passed in is
            // labelRecommend.
            labelStatus.Text = null;
            return success;
        }

        /// <summary>
        /// Builds the step-5 grid: checkbox, name merged with a progress image under one header,
        /// status, rows, keywords, elapsed and a hidden date. The grid is read-only here, and all
        /// rows start checked for the build.
        /// </summary>
        private void InitializeTableMaintenanceGrid()
        {
            dgvTables.SuspendLayout();
            dgvTables.Columns.Clear();
            dgvTables.Rows.Clear();
            dgvTables.ResetMergeColumns();
            dgvTables.ReadOnly = true;
            dgvTables.AddChoiceColumn();
            dgvTables.ShowChoiceColumn = true;
            _nameColumn = null;
            // The name and progress image columns are shown under a single header.
            dgvTables.MergeColumnHeader(dgvTables.AddColumn("Name", "Table", 200), dgvTables.AddImageColumn("Progress", "", null), null);
            dgvTables.AddColumn("Status", "Status").AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvTables.AddNumericColumn("Rows", "Rows", 80, DataGridViewContentAlignment.MiddleRight, false);
            dgvTables.AddColumn("Keywords", "Keywords", 80, DataGridViewContentAlignment.MiddleRight);
            dgvTables.AddColumn("Elapsed", "Elapsed", 80, DataGridViewContentAlignment.MiddleRight);
            dgvTables.AddColumn("Date", "Date").Visible = false;
            foreach (TableInfo info in _tableInfo)
            {
                OdxTableNode node = info.Table.Nodes[0];
                // Values follow the column order: checkbox true, name, empty progress and status,
                // then the row count; keywords, elapsed and date are left empty here.
                int rowIndex = dgvTables.Rows.Add(new object[] { true, info.Table.Name, null, null, node.Rows });
                DataGridViewRow row = dgvTables.Rows[rowIndex];
                // The tag here is the OdxTable itself, not a TableInfo, because the build step
                // reads tags as OdxTable.
                row.Tag = info.Table;
            }
            dgvTables.UpdateChoiceHeaderUI();
            dgvTables.ResumeLayout();
        }

        /// <summary>
        /// Undoes the finish page's changes when the user comes Back from it: help font and
        /// alignment, hidden controls, and the moved recommend controls.
        /// </summary>
        private void UpdateTableMaintenanceUI()
        {
            labelHelp.Text = "Step 5: Scan the data and build the Welnetix indexes.";
            labelHelp.TextAlign = ContentAlignment.MiddleLeft;
            labelHelp.Font = _helperFont;
            labelRecommend.Text = "Would you like Welnetix to scan your data and build the indexes?";
            buttonRecommend.Text = " Build  Indexes";
            buttonRecommend.Image = null;
            // These controls were hidden by the finish page and must be shown again here.
            dgvTables.Visible = labelStatus.Visible = buttonCancel.Visible = buttonBack.Visible = buttonNext.Visible = true;
            tlpFinish.Visible = buttonFinish.Visible = false;
            // On the finish page the recommend label and button are moved into the button area.
            // This moves them back into the table area once.
            if (tlpButtons.Controls.Contains(labelRecommend))
            {
                tlpButtons.Controls.Remove(labelRecommend);
                tlpButtons.Controls.Remove(buttonRecommend);
                tlpTable.Controls.Add(labelRecommend, 0, 1);
                tlpTable.Controls.Add(buttonRecommend, 2, 1);
            }
            // The table list row stretches only when not all rows fit.
            ExpandRowLayout(INDEX_TABLELIST, dgvTables.DisplayedRowCount(false) != dgvTables.VisibleRowCount);
            buttonRecommend.Focus();
        }

        /// <summary>
        /// Hides the grid and the navigation buttons, shows the finish panel and Finish button, and
        /// keeps the build prompt only when the indexes still need building.
        /// </summary>
        private void UpdateFinishUI()
        {
            labelHelp.Text = "Congratulations!";
            labelHelp.TextAlign = ContentAlignment.MiddleCenter;
            labelHelp.Font = labelCongrat.Font;
            // The build prompt is hidden when indexes were built or no table is indexed. Otherwise
            // it warns that a build is still needed.
            if (_indexBuilt || _odxEnvironmentFile.OdxEnvironment.GetIndexedTableCount() == 0)
                labelRecommend.Visible = buttonRecommend.Visible = false;
            else
                labelRecommend.Text = "IMPORTANT: Welnetix must scan your data and build the indexes before you can use this environment.";
            // Cancel and Back are hidden, so from here the user can only finish or start a build
            // through the recommend button.
            dgvTables.Visible = labelStatus.Visible = buttonCancel.Visible = buttonBack.Visible = buttonNext.Visible = false;
            tlpFinish.Visible = buttonFinish.Visible = true;
            ExpandRowLayout(INDEX_TABLELIST, false);
            // Moves the recommend controls below the buttons so the build prompt stays visible
            // while the grid is hidden.
            tlpTable.Controls.Remove(labelRecommend);
            tlpTable.Controls.Remove(buttonRecommend);
            // Row 1 of tlpButtons also holds the Finish button in column 5, so the prompt and the
            // build button sit beside it.
            tlpButtons.Controls.Add(labelRecommend, 0, 1);
            tlpButtons.Controls.Add(buttonRecommend, 2, 1);
            buttonFinish.Focus();
        }

        /// <summary>
        /// Expanding gives the main layout's first row and the given data row all spare height, and
        /// moves the header row to auto size. Collapsing does the reverse.
        /// </summary>
        private void ExpandRowLayout(int rowIndex, bool expand)
        {
            // In tlpMain, row 0 holds tlpBorder and row 1 is the row given the rest of the height
            // when not expanding.
            const int HEADER_INDEX = 1;
            if (expand)
            {
                tlpMain.RowStyles[HEADER_INDEX].SizeType = SizeType.AutoSize;
                // Height is set to 100 before switching to Percent, since a Percent row sizes by
                // its Height value.
                tlpMain.RowStyles[0].Height = 100f; tlpMain.RowStyles[0].SizeType = SizeType.Percent;
                tlpData.RowStyles[rowIndex].Height = 100f; tlpData.RowStyles[rowIndex].SizeType = SizeType.Percent;
            }
            else
            {
                tlpMain.RowStyles[HEADER_INDEX].Height = 100f; tlpMain.RowStyles[HEADER_INDEX].SizeType = SizeType.Percent;
                tlpMain.RowStyles[0].SizeType = SizeType.AutoSize;
                tlpData.RowStyles[rowIndex].SizeType = SizeType.AutoSize;
            }
        }

        /// <summary>
        /// Clears the wizard's status line and also the status kept inside the environment and
        /// database pages.
        /// </summary>
        private void ClearError()
        {
            labelStatus.Text = null;
            _wizEnvironment.ResetStatus();
            _wizDatabase.ResetStatus();
        }

        /// <summary>
        /// The timer and its handler are created once, so repeated scans and builds do not attach
        /// the handler twice; each call restarts it and it writes the elapsed time onto the button.
        /// </summary>
        private void PrepareTimer()
        {
            if (_timer == null)
            {
                _timer = new WelnetixTimer();
                _timer.Timer += (s, e) => buttonRecommend.Text = e.Time;
            }
            _timer.Start();
        }

        /// <summary>
        /// Asks the server for recommended index types for the checked tables, then rebuilds the
        /// index grid with the results. It returns at once; the work runs on a worker thread.
        /// </summary>
        private void PerformIndexRecommendation()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("$helper with recommend,recommend_sample=10000,recommend_existing=ignore");
            // Counts the checked tables; zero stops here, before any button is disabled, so
            // nothing needs to be re-enabled.
            int tables = 0;
            foreach (TableInfo info in _tableInfo)
            {
                if (info.Index)
                    tables++;
            }
            if (tables == 0)
            {
                labelStatus.Text = "No tables are selected for the evaluation.";
                return;
            }
            buttonBack.Enabled = buttonNext.Enabled = false;
            dgvTables.Enabled = false;
            // The table list is added only when some tables are unchecked. With all tables checked
            // the whole database is evaluated.
            if (tables != _tableInfo.Length)
            {
                sql.Append(",recommend_tablelist='");
                foreach (TableInfo info in _tableInfo)
                {
                    if (info.Index)
                    {
                        sql.Append(info.Table.Name);
                        sql.Append(",");
                    }
                }
                // Removes the trailing comma after the last table name, e.g. "A,B," becomes "A,B"
                // before the closing quote.
                sql.Length -= 1; sql.Append("'");
            }
            labelRecommend.Text = "Scanning database content...";
            buttonRecommend.Text = "0:00";
            // Setting the image marks the button as busy so buttonRecommend_Click ignores further
            // clicks.
            buttonRecommend.Image = Administrator.Panels.Properties.Resources.WizardBanner;
            PrepareTimer();

            // Declared outside the worker so the finally block can drop the temp environment; it
            // stays null if the save to a temp file fails.
            string filename = null;
            BackgroundWorker thread = new BackgroundWorker();
            thread.DoWork += (s, a) =>
            {
                try
                {
                    // The recommendation runs against a temporary copy of the environment, which
                    // is dropped in the finally block.
                    filename = _odxEnvironmentFile.SaveToTempFile();
                    using (OdbcConnection connection = _odxEnvironmentFile.OdxConnection.GetOdbcConnection(null, filename))
                    using (OdbcCommand command = new OdbcCommand(sql.ToString(), connection))
                    {
                        // Zero removes the command timeout, since sampling large tables may take
                        // longer than the default.
                        command.CommandTimeout = 0;
                        OdxEnvironment environment = new OdxEnvironment();
                        // The command's result replaces the database's tables with the recommended
                        // ones, which carry the suggested index types.
                        environment.Initialize(command.ExecuteReader());
                        _odxDatabase.ChangeTables(environment.Databases[0].Tables);
                        foreach (TableInfo info in _tableInfo)
                        {
                            // ChangeTables replaces the table objects, so each TableInfo is
                            // pointed at the new table with the same name. Only checked tables
                            // take the recommended index types.
                            info.Table = _odxDatabase.FindTable(info.Table.Name);
                            // Unchecked tables keep their current label, so a custom strategy from
                            // the detail page stays as it is.
                            if (info.Index)
                                info.IndexType = info.Table.IndexTypes;
                        }
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // The grid is rebuilt so the strategy column shows the new IndexType
                            // values.
                            InitializeTableIndexGrid();
                            labelRecommend.Text = "An indexing strategy has been recommended.";
                            buttonRecommend.Text = "Complete!";
                        }));
                    }
                }
                catch (Exception e)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The error goes to labelRecommend and the image is cleared, which allows
                        // another try.
                        labelRecommend.Text = Method.FormatOdbcException(e);
                        buttonRecommend.Text = "Recommend Strategy";
                        buttonRecommend.Image = null;
                    }));
                }
                finally
                {
                    // Errors during cleanup are swallowed so that a failed drop of the temp file
                    // cannot leave the buttons disabled.
                    try
                    {
                        // Stopped on the worker thread before the marshalled UI update that
                        // re-enables navigation.
                        _timer.Stop();
                        // Buttons are re-enabled before the temp environment is dropped, so the
                        // drop does not keep the wizard disabled.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            buttonBack.Enabled = buttonNext.Enabled = true;
                            dgvTables.Enabled = true;
                            buttonNext.Focus();
                        }));
                        if (filename != null)
                            _odxEnvironmentFile.OdxConnection.DropEnvironment(filename);
                    }
                    catch (Exception) { }
                }
            };
            thread.RunWorkerAsync();
        }

        /// <summary>
        /// Exceptions are ignored here; buttonNext_Click already reports its own.
        /// </summary>
        private void ProcessEnterKey()
        {
            try
            {
                buttonNext_Click(buttonNext, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves to the previous page, rebuilding the shared grid where the earlier page uses other
        /// columns. A failure is shown in a message box and the page is left as it was.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            try
            {
                ClearError();
                switch (_pageNumber)
                {
                    // Going back to step 1 keeps _overwrite, so a later save does not ask again.
                    case PAGE_DATABASE: _pageNumber = PAGE_ENVIRONMENT; break;
                    case PAGE_RELATIONALDESIGN: _pageNumber = PAGE_DATABASE; break;
                    // The table page may handle Back internally and return false to stay on the
                    // current page.
                    case PAGE_FILEDESIGN:
                        if (!_wizTable.buttonBack_Click())
                            return;
                        _pageNumber = PAGE_DATABASE;
                        break;
                    case PAGE_TABLEINDEX:
                        // Sequential databases skip the scan and go back to the single-table page.
                        // Other databases rebuild the selection grid from _tableInfo, which now
                        // holds only the chosen tables.
                        if (_odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.Sequential)
                            _pageNumber = PAGE_FILEDESIGN;
                        else
                        {
                            _pageNumber = PAGE_RELATIONALDESIGN;
                            InitializeRelationalTableDesignGrid();
                        }
                        break;
                    case PAGE_TABLEMAINTENANCE:
                        // The maintenance grid tagged rows with OdxTable, so the index grid is
                        // rebuilt to restore TableInfo tags and the strategy column.
                        _pageNumber = PAGE_TABLEINDEX;
                        InitializeTableIndexGrid();
                        break;
                    // The finish page hid the grid, and the maintenance grid is rebuilt with every
                    // row checked again.
                    case PAGE_FINISH: _pageNumber = PAGE_TABLEMAINTENANCE; InitializeTableMaintenanceGrid(); break;
                }
                // Runs even when the page did not change, such as an unknown page number.
                UpdateUI();
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Checks the current page's input and moves forward. Pages 2 to 5 each have a branch that
        /// advances later or by re-entering this method, which the comments below trace.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            try
            {
                ClearError();
                switch (_pageNumber)
                {
                    case PAGE_ENVIRONMENT:
                        // CheckInput writes its own message to labelStatus and returns false to
                        // stay on step 1.
                        if (_wizEnvironment.CheckInput(labelStatus))
                        {
                            // Asked before leaving step 1. A "yes" is remembered so the later save
                            // drops the old file without asking again.
                            string id = _odxEnvironmentFile.OdxConnection.GetFileID(_odxEnvironmentFile.Filename);
                            if (id != null)
                            {
                                string msg = string.Format("File {0} exists.\nDo you want to overwrite this file and its associated indexes?",
                                    _odxEnvironmentFile.Filename);
                                // Declining leaves the wizard on step 1, so a different filename
                                // can be entered.
                                if (!WelnetixMessageBox.Prompt(msg, "Overwrite Environment File"))
                                    break;
                                else
                                    _overwrite = true;
                            }
                            // The database page is re-initialized with the first node each time
                            // step 1 is passed, so changes made on step 1 reach it.
                            _wizDatabase.InitializePage(_odxEnvironmentFile, _odxDatabase.Nodes[0], false);
                            _pageNumber = PAGE_DATABASE; UpdateUI();
                        }
                        break;
                    case PAGE_DATABASE:
                        // The database type on the first node, as set on this page, chooses the
                        // next step: file design or a scan of the data source.
                        if (_wizDatabase.CheckInput(labelStatus))
                        {
                            if (_odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.Sequential)
                            {
                                // Sequential databases have no scan. Tables are added by hand on
                                // the file design page, starting from an empty set.
                                _odxDatabase.Tables = new OdxTable[0];
                                _wizTable.InitializePage(_odxEnvironmentFile, _odxDatabase);
                                _pageNumber = PAGE_FILEDESIGN; UpdateUI();
                            }
                            else
                                InitializeRelationalTableDesign();
                        }
                        break;
                    case PAGE_FILEDESIGN:
                        // The table page checks its own input and reports errors in labelStatus;
                        // false stays on this page.
                        if (_wizTable.buttonNext_Click(labelStatus))
                        {
                            // The grid is rebuilt with only a checked choice column, and each row
                            // is tagged with a TableInfo for a table from the page.
                            dgvTables.Columns.Clear();
                            dgvTables.Rows.Clear();
                            dgvTables.AddChoiceColumn();
                            foreach (OdxTable table in _wizTable.Tables)
                            {
                                int rowIndex = dgvTables.Rows.Add(new object[] { true });
                                dgvTables.Rows[rowIndex].Tag = new TableInfo(table);
                            }
                            // The file page is removed from the content row and the grid is shown,
                            // as for a scanned database.
                            UpdateFileTableDesignUI(false);
                            UpdateRelationalTableDesignUI(true);
                            _pageNumber = PAGE_RELATIONALDESIGN;
                            // Re-enters Next with the page now set to relational design, so file
                            // tables pass through the same selection check as scanned tables. The
                            // grid has only the choice column, which is all the check reads.
                            buttonNext_Click(sender, e);
                        }
                        break;
                    case PAGE_RELATIONALDESIGN:
                        // The index grid is built only after the selection has been narrowed, so
                        // it lists just the chosen tables.
                        if (CheckTableDesignInput())
                        {
                            InitializeTableIndexGrid();
                            _pageNumber = PAGE_TABLEINDEX;
                            UpdateUI();
                        }
                        break;
                    case PAGE_TABLEINDEX:
                        _pageNumber = PAGE_TABLEMAINTENANCE;
                        // With no indexed tables there is nothing to build, so the maintenance
                        // page is skipped: re-entering Next with page 6 saves the file and goes to
                        // the finish page.
                        if (_odxEnvironmentFile.OdxEnvironment.GetIndexedTableCount() > 0)
                        {
                            InitializeTableMaintenanceGrid();
                            UpdateUI();
                        }
                        else
                            buttonNext_Click(sender, e);
                        break;
                    case PAGE_TABLEMAINTENANCE:
                        // A build already saved the file before it started, so the save runs only
                        // when no build has been started.
                        if (_indexBuilt || SaveEnvironmentFile(labelStatus))
                        {
                            _pageNumber = PAGE_FINISH; UpdateUI();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ClearError();
                // Only a Yes answer closes the tab; nothing is saved.
                if (MessageBox.Show("Are you sure?", "Cancel New Environment File", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _worker.RemoveSelectedTab();
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the final save are shown in a message box, and the wizard stays on
                // the finish page.
                _worker.SaveFileNew(_odxEnvironmentFile);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        private void buttonRecommend_Click(object sender, EventArgs e)
        {
            // A non-null image marks a scan or build in progress, so repeated clicks are ignored
            // until the image is cleared.
            if (buttonRecommend.Image != null)
                return;
            try
            {
                ClearError();
                switch (_pageNumber)
                {
                    // The recommendation keeps the button busy and re-enables navigation itself.
                    case PAGE_TABLEINDEX: PerformIndexRecommendation(); break;
                    case PAGE_TABLEMAINTENANCE:
                        // The busy image and a zero time are shown before the save, so repeated
                        // clicks are ignored during it.
                        buttonRecommend.Text = "0:00";
                        buttonRecommend.Image = Administrator.Panels.Properties.Resources.WizardBanner;
                        buttonBack.Enabled = buttonNext.Enabled = false;
                        bool saved = false;
                        try
                        {
                            // Progress text goes to labelRecommend, next to the build button,
                            // rather than to the hidden status line.
                            saved = SaveEnvironmentFile(labelRecommend);
                        }
                        catch (Exception ex)
                        {
                            WelnetixMessageBox.Error(ex);
                        }
                        if (saved)
                        {
                            labelRecommend.Text = "Building indexes...";
                            WelnetixTaskUpdate update = new WelnetixTaskUpdate(_odxEnvironmentFile, dgvTables,
                                labelRecommend, buttonRecommend);
                            // When the build finishes, navigation is restored and the update
                            // object is disposed.
                            update.Completed += (s1, e1) =>
                                {
                                    buttonBack.Enabled = buttonNext.Enabled = true;
                                    buttonNext.Focus();
                                    update.Dispose();
                                };
                            WelnetixUpdateInfo info = new WelnetixUpdateInfo();
                            info.task = "UPDATE INDEXES";
                            info.nodes.Add(new WelnetixUpdateInfoNode(null));
                            info.nodes[0].databases.Add(new WelnetixUpdateInfoDatabase(info.nodes[0], _odxDatabase));
                            // Each tag is an OdxTable, set in InitializeTableMaintenanceGrid. The
                            // checkbox decides whether that table's indexes are built.
                            foreach (DataGridViewRow row in dgvTables.Rows)
                            {
                                WelnetixUpdateInfoTable table = new WelnetixUpdateInfoTable(info.nodes[0].databases[0], row.Tag as OdxTable);
                                table.row = row;
                                // Unchecked rows are still added, but with selected false.
                                table.selected = (bool)row.Cells[0].Value;
                                info.nodes[0].databases[0].tables.Add(table);
                            }
                            update.Execute(info);
                            // Set right after Execute starts the update, not when it completes.
                            _indexBuilt = true;
                        }
                        else
                        {
                            // When the save is declined or fails, the button returns to its idle
                            // state so the build can be tried again.
                            buttonRecommend.Text = " Build Indexes"; buttonRecommend.Image = null;
                            buttonBack.Enabled = buttonNext.Enabled = true;
                        }
                        break;
                    case PAGE_FINISH:
                        // From the finish page this first steps back to the maintenance page and
                        // rebuilds its grid, then re-enters this handler, which now takes the
                        // build branch.
                        buttonBack_Click(sender, e);
                        buttonRecommend_Click(sender, e);
                        break;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Handles the grid's checkbox changes. It acts only on page 3 and page 5; on the
        /// maintenance page the checkbox is read only when the build starts.
        /// </summary>
        private void dgvTables_CheckedChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                ClearError();
                // Page 3 is relational design, where unchecked tables are struck through. Page 5
                // is the index page, where the checkbox sets whether the table is indexed.
                if (_pageNumber == 3)
                    dgvTables.Rows[e.RowIndex].DefaultCellStyle.Font = (bool)dgvTables[e.ColumnIndex, e.RowIndex].Value ? null : _strikeFont;
                else if (_pageNumber == 5)
                {
                    TableInfo info = dgvTables.Rows[e.RowIndex].Tag as TableInfo;
                    if (info != null)
                        info.Index = (bool)dgvTables[e.ColumnIndex, e.RowIndex].Value;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Opens a detail page for the clicked table, anchored at its name cell.
        /// </summary>
        private void dgvTables_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the name link open the detail view. On the maintenance grid
            // _nameColumn is null, so names are not links.
            if (e.RowIndex < 0 || _nameColumn == null || e.ColumnIndex != _nameColumn.Index)
                return;
            DataGridViewRow row = dgvTables.Rows[e.RowIndex];
            TableInfo info = row.Tag as TableInfo;
            if (info == null)
                return;
            // A new detail page is created on every click.
            WelnetixPageWizardTableDetail sub = new WelnetixPageWizardTableDetail();
            // Passes true only on the relational design page.
            sub.InitializePage(_odxEnvironmentFile, info.Table, _pageNumber == 3);
            // Only the index page listens for changes, because only there does the grid show a
            // strategy that must follow edits.
            if (_pageNumber == 5)
            {
                // Any custom edit unchecks the row so a later recommendation leaves this table's
                // custom strategy alone.
                sub.DataChanged += (s, e1) =>
                {
                    info.IndexType = info.Table.IndexTypes;
                    row.Cells[0].Value = false;
                    row.Cells[_indexTypeColumn.Index].Value = "Custom indexing";
                };
            }
            sub.Show(row.Cells[e.ColumnIndex]);
        }

        /// <summary>
        /// Draws a 2-pixel dark grey border around each cell of tlpBorder.
        /// </summary>
        private void tlpBorder_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Rectangle r = e.CellBounds;
            // Shrinking by one pixel on each side keeps the 2-pixel pen inside the cell.
            r.Inflate(-1, -1);
            if (e.Row != 0)
            {
                // Cells below the title row are extended upward by 2 pixels so the two borders
                // meet without a gap.
                r.Y -= 2;
                r.Height += 2;
            }
            // A new pen is made and disposed for each cell paint.
            using (Pen b = new Pen(Color.DarkGray, 2))
            {
                e.Graphics.DrawRectangle(b, r);
            }
        }

        /// <summary>
        /// Attached to the grid and the recommend button, so Enter there acts as Next; Handled
        /// keeps the key from reaching the control.
        /// </summary>
        private void control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ProcessEnterKey();
                e.Handled = true;
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // The wizard's Import Layout button only forwards to the table page, which does the
            // import.
            _wizTable.buttonImport_Click();
        }

        /// <summary>
        /// Builds the fixed layout. In tlpData, row 0 is the banner header, row 1 a 15-pixel gap,
        /// row 2 the empty content row, row 3 the finish panel, row 4 the table area, row 5 the
        /// separator and row 6 the button row.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpData = new BufferedTableLayoutPanel();
            this.tlpTable = new BufferedTableLayoutPanel();
            this.labelRecommend = new Label();
            this.dgvTables = new AutoSortDataGridView();
            this.buttonRecommend = new Button();
            this.tlpButtons = new BufferedTableLayoutPanel();
            this.labelStatus = new Label();
            this.buttonNext = new Button();
            this.buttonCancel = new Button();
            this.buttonBack = new Button();
            this.buttonFinish = new Button();
            this.buttonImport = new Button();
            this.labelSeparator = new Label();
            this.panelHeader = new Panel();
            this.labelHelp = new Label();
            this.tlpFinish = new BufferedTableLayoutPanel();
            this.labelCongrat = new Label();
            this.label4 = new Label();
            this.label1 = new Label();
            this.tlpMain = new BufferedTableLayoutPanel();
            this.tlpBorder = new BufferedTableLayoutPanel();
            this.tlpData.SuspendLayout();
            this.tlpTable.SuspendLayout();
            ((ISupportInitialize)(this.dgvTables)).BeginInit();
            this.tlpButtons.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.tlpFinish.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tlpBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpData
            // 
            this.tlpData.AutoSize = true;
            this.tlpData.ColumnCount = 1;
            this.tlpData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpData.Controls.Add(this.tlpTable, 0, 4);
            this.tlpData.Controls.Add(this.tlpButtons, 0, 6);
            this.tlpData.Controls.Add(this.labelSeparator, 0, 5);
            this.tlpData.Controls.Add(this.panelHeader, 0, 0);
            this.tlpData.Controls.Add(this.tlpFinish, 0, 3);
            this.tlpData.Dock = DockStyle.Left;
            this.tlpData.Location = new Point(2, 30);
            this.tlpData.Margin = new Padding(2, 0, 2, 2);
            this.tlpData.MaximumSize = new Size(680, 0);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 7;
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.Size = new Size(678, 453);
            this.tlpData.TabIndex = 0;
            // 
            // tlpTable
            // 
            this.tlpTable.AutoSize = true;
            this.tlpTable.ColumnCount = 3;
            this.tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tlpTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpTable.ColumnStyles.Add(new ColumnStyle());
            this.tlpTable.Controls.Add(this.labelRecommend, 0, 1);
            this.tlpTable.Controls.Add(this.dgvTables, 0, 0);
            this.tlpTable.Controls.Add(this.buttonRecommend, 2, 1);
            this.tlpTable.Dock = DockStyle.Fill;
            this.tlpTable.Location = new Point(3, 180);
            this.tlpTable.Name = "tlpTable";
            this.tlpTable.RowCount = 2;
            this.tlpTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpTable.RowStyles.Add(new RowStyle());
            this.tlpTable.Size = new Size(672, 162);
            this.tlpTable.TabIndex = 3;
            // 
            // labelRecommend
            // 
            this.labelRecommend.AutoSize = true;
            this.tlpTable.SetColumnSpan(this.labelRecommend, 2);
            this.labelRecommend.Dock = DockStyle.Fill;
            this.labelRecommend.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelRecommend.Location = new Point(6, 106);
            this.labelRecommend.Margin = new Padding(6, 0, 3, 0);
            this.labelRecommend.Name = "labelRecommend";
            this.labelRecommend.Size = new Size(554, 56);
            this.labelRecommend.TabIndex = 1;
            this.labelRecommend.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dgvTables
            // 
            this.dgvTables.BackgroundColor = SystemColors.Window;
            this.dgvTables.BorderStyle = BorderStyle.Fixed3D;
            this.tlpTable.SetColumnSpan(this.dgvTables, 3);
            this.dgvTables.Dock = DockStyle.Fill;
            this.dgvTables.Location = new Point(9, 3);
            this.dgvTables.Margin = new Padding(9, 3, 6, 3);
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.Size = new Size(657, 100);
            this.dgvTables.TabIndex = 0;
            this.dgvTables.CheckedChanged += new DataGridViewCellEventHandler(this.dgvTables_CheckedChanged);
            this.dgvTables.CellContentClick += new DataGridViewCellEventHandler(this.dgvTables_CellContentClick);
            this.dgvTables.KeyDown += new KeyEventHandler(this.control_KeyDown);
            // 
            // buttonRecommend
            // 
            this.buttonRecommend.BackColor = Color.DarkGreen;
            this.buttonRecommend.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonRecommend.FlatStyle = FlatStyle.Flat;
            this.buttonRecommend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonRecommend.ForeColor = Color.White;
            this.buttonRecommend.Location = new Point(566, 109);
            this.buttonRecommend.Margin = new Padding(3, 3, 6, 3);
            this.buttonRecommend.Name = "buttonRecommend";
            this.buttonRecommend.Size = new Size(100, 50);
            this.buttonRecommend.TabIndex = 2;
            this.buttonRecommend.Text = "Recommend Strategy";
            this.buttonRecommend.UseVisualStyleBackColor = false;
            this.buttonRecommend.Click += new EventHandler(this.buttonRecommend_Click);
            this.buttonRecommend.KeyDown += new KeyEventHandler(this.control_KeyDown);
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.ColumnCount = 6;
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.Controls.Add(this.labelStatus, 1, 0);
            this.tlpButtons.Controls.Add(this.buttonNext, 5, 0);
            this.tlpButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.tlpButtons.Controls.Add(this.buttonBack, 3, 0);
            this.tlpButtons.Controls.Add(this.buttonFinish, 5, 1);
            this.tlpButtons.Controls.Add(this.buttonImport, 0, 0);
            this.tlpButtons.Dock = DockStyle.Fill;
            this.tlpButtons.Location = new Point(3, 362);
            this.tlpButtons.Margin = new Padding(3, 3, 6, 6);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new RowStyle());
            this.tlpButtons.RowStyles.Add(new RowStyle());
            this.tlpButtons.Size = new Size(669, 85);
            this.tlpButtons.TabIndex = 5;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Dock = DockStyle.Fill;
            this.labelStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new Point(102, 0);
            this.labelStatus.Margin = new Padding(6, 0, 3, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(296, 29);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new Point(566, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(80, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(404, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new Point(485, 3);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new Point(566, 32);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new Size(100, 50);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Visible = false;
            this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Dock = DockStyle.Left;
            this.buttonImport.Location = new Point(3, 3);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new Size(90, 23);
            this.buttonImport.TabIndex = 5;
            this.buttonImport.Text = "Import Layout";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Visible = false;
            this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
            // 
            // labelSeparator
            // 
            this.labelSeparator.BackColor = Color.MidnightBlue;
            this.labelSeparator.BorderStyle = BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelSeparator, 2);
            this.labelSeparator.Dock = DockStyle.Top;
            this.labelSeparator.Location = new Point(9, 351);
            this.labelSeparator.Margin = new Padding(9, 6, 9, 6);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new Size(660, 2);
            this.labelSeparator.TabIndex = 4;
            // 
            // panelHeader
            // 
            this.panelHeader.BackgroundImage = Administrator.Panels.Properties.Resources.WizardBanner;
            this.panelHeader.BackgroundImageLayout = ImageLayout.Stretch;
            this.tlpData.SetColumnSpan(this.panelHeader, 2);
            this.panelHeader.Controls.Add(this.labelHelp);
            this.panelHeader.Dock = DockStyle.Fill;
            this.panelHeader.Location = new Point(0, 0);
            this.panelHeader.Margin = new Padding(0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(678, 50);
            this.panelHeader.TabIndex = 51;
            // 
            // labelHelp
            // 
            this.labelHelp.BackColor = Color.Transparent;
            this.labelHelp.Dock = DockStyle.Fill;
            this.labelHelp.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelHelp.ForeColor = Color.WhiteSmoke;
            this.labelHelp.Location = new Point(0, 0);
            this.labelHelp.Margin = new Padding(0);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Padding = new Padding(9, 0, 0, 0);
            this.labelHelp.Size = new Size(678, 50);
            this.labelHelp.TabIndex = 0;
            this.labelHelp.Text = "Step:";
            this.labelHelp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlpFinish
            // 
            this.tlpFinish.AutoSize = true;
            this.tlpFinish.ColumnCount = 1;
            this.tlpFinish.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpFinish.Controls.Add(this.labelCongrat, 0, 0);
            this.tlpFinish.Controls.Add(this.label4, 0, 1);
            this.tlpFinish.Dock = DockStyle.Fill;
            this.tlpFinish.Location = new Point(3, 68);
            this.tlpFinish.Name = "tlpFinish";
            this.tlpFinish.RowCount = 2;
            this.tlpFinish.RowStyles.Add(new RowStyle());
            this.tlpFinish.RowStyles.Add(new RowStyle());
            this.tlpFinish.Size = new Size(672, 106);
            this.tlpFinish.TabIndex = 2;
            this.tlpFinish.Visible = false;
            // 
            // labelCongrat
            // 
            this.labelCongrat.AutoSize = true;
            this.labelCongrat.Dock = DockStyle.Fill;
            this.labelCongrat.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelCongrat.ForeColor = Color.MidnightBlue;
            this.labelCongrat.Location = new Point(3, 0);
            this.labelCongrat.Name = "labelCongrat";
            this.labelCongrat.Size = new Size(666, 20);
            this.labelCongrat.TabIndex = 0;
            this.labelCongrat.Text = "Congratulations!";
            this.labelCongrat.TextAlign = ContentAlignment.MiddleCenter;
            this.labelCongrat.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.MidnightBlue;
            this.label4.Location = new Point(3, 50);
            this.label4.Margin = new Padding(3, 30, 3, 40);
            this.label4.Name = "label4";
            this.label4.Size = new Size(666, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Your Welnetix environment has been successfully created.";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = SystemColors.ControlText;
            this.label1.Location = new Point(2, 2);
            this.label1.Margin = new Padding(2);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(9, 0, 0, 3);
            this.label1.Size = new Size(678, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Create a New Environment";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpBorder, 0, 0);
            this.tlpMain.Dock = DockStyle.Left;
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new Padding(10);
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.Size = new Size(712, 536);
            this.tlpMain.TabIndex = 0;
            // 
            // tlpBorder
            // 
            this.tlpBorder.AutoSize = true;
            this.tlpBorder.ColumnCount = 1;
            this.tlpBorder.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBorder.Controls.Add(this.tlpData, 0, 1);
            this.tlpBorder.Controls.Add(this.label1, 0, 0);
            this.tlpBorder.Dock = DockStyle.Left;
            this.tlpBorder.Location = new Point(10, 10);
            this.tlpBorder.Margin = new Padding(0);
            this.tlpBorder.Name = "tlpBorder";
            this.tlpBorder.RowCount = 2;
            this.tlpBorder.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpBorder.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpBorder.Size = new Size(682, 485);
            this.tlpBorder.TabIndex = 2;
            // 
            // WelnetixPanelWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "WelnetixPanelWizard";
            this.Size = new Size(712, 536);
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            ((ISupportInitialize)(this.dgvTables)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.tlpFinish.ResumeLayout(false);
            this.tlpFinish.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpBorder.ResumeLayout(false);
            this.tlpBorder.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
