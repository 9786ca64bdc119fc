/*
 * Shows one environment file as an editable page: its filename and options, the settings of its
 * first database's first node, and a grid listing that database's tables. The controller passed to
 * the constructor does the saving, closing, adding and deleting, while the page keeps the grid and
 * the file's modified flag in step with those calls. InitializePanel must run before UpdatePanel
 * and before any click, because it sets the environment, file and database fields and builds the
 * grid columns that UpdatePanel fills. Clicking a table name selects that table in the tree, and
 * the delete column removes a table through the controller.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    internal class WelnetixPageTablesDesign : UserControl
    {
        /// <summary>
        /// Tree node given to InitializePanel; it selects table nodes on link clicks and is passed
        /// to the controller's add and delete calls.
        /// </summary>
        WelnetixTreeNodeEnvironment _environmentNode;
        /// <summary>
        /// Kept so the click handler can tell a name-link click from other cells by comparing
        /// column indexes.
        /// </summary>
        DataGridViewColumn _nameColumn;
        /// <summary>
        /// Remains null when the designer creates the control, since the constructor assigns it
        /// only at run time.
        /// </summary>
        WelnetixController _worker = null;
        WelnetixEnvironmentFile _odxEnvironmentFile;
        /// <summary>
        /// First database of the environment, fixed in InitializePanel; its tables and first node
        /// drive the grid and the database section.
        /// </summary>
        OdxDatabase _odxDatabase;

        private IContainer components = null;
        private BufferedTableLayoutPanel tableLayoutPanel2;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbSave;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbClose;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbAddTable;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbSql;
        private BufferedTableLayoutPanel tlpData;
        private WelnetixCollapsiblePanel labelTables;
        private WelnetixDataGridView dgvTables;
        private Label labelSeparator;
        private Label label3;
        private WelnetixCollapsiblePanel labelEnvironment;
        private WelnetixCollapsiblePanel labelDatabase;
        private BufferedTableLayoutPanel tlpEnvironment;
        private TextBox tbOptions;
        private Label label5;
        private BufferedTableLayoutPanel tlpDatabase;
        private WelnetixPageDatabaseNode databaseNode;
        private Label label2;
        private Label label4;
        private TextBox tbFilename;
        private Button buttonBrowse;
        private WelnetixToggleBasicAdvanced basicAdvancedToggle;

        public WelnetixPageTablesDesign(WelnetixController worker)
        {
            DoubleBuffered = true;
            InitializeComponent();
            // The forms designer creates this control without a worker, so runtime wiring such as
            // the renderer, the collapsible sections and the link handler is skipped there.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                _worker = worker;
                toolStrip1.Renderer = new WelnetixToolStripRenderer();

                labelEnvironment.Content = tlpEnvironment;
                labelDatabase.Content = tlpDatabase;
                labelTables.Content = dgvTables;
                labelTables.AddLink("Add Table").LinkClicked += linkAddTable_LinkClicked;
                // Save and close go straight to the controller, and the page adds no work of its
                // own around them.
                tsbSave.Click += (s, e) => _worker.SaveFile();
                tsbClose.Click += (s, e) => _worker.CloseFile();
            }
        }

        /// <summary>
        /// Meant to be called once per panel, since each call adds the grid columns again and
        /// attaches another options handler.
        /// </summary>
        public void InitializePanel(
            WelnetixTreeNodeEnvironment treeNode)
        {
            _environmentNode = treeNode;
            _odxEnvironmentFile = treeNode.OdxEnvironmentFile;
            // The panel assumes the environment holds at least one database and only ever shows
            // and edits the first.
            _odxDatabase = _odxEnvironmentFile.OdxEnvironment.Databases[0];
            // Layout is suspended so the field and grid changes below are laid out once, at
            // ResumeLayout.
            SuspendLayout();
            basicAdvancedToggle.Initialize(_worker, _odxEnvironmentFile);
            tbFilename.Text = _odxEnvironmentFile.FullName;
            tbOptions.Text = _odxEnvironmentFile.OdxEnvironment.Options;
            // The handler is attached only after the initial text is set, so filling the box does
            // not mark the file modified; every later edit writes the options back and sets the
            // flag.
            tbOptions.TextChanged += (s, e) =>
                {
                    _odxEnvironmentFile.OdxEnvironment.Options = tbOptions.Text;
                    _odxEnvironmentFile.SetModifiedFlag(true);
                };
            // The filename cannot be changed here; with no border and a larger top margin it reads
            // like a label lined up with its caption.
            tbFilename.ReadOnly = true;
            buttonBrowse.Visible = false;
            tbFilename.BorderStyle = BorderStyle.None;
            tbFilename.Margin = new Padding(3, 6, 3, 3);

            InitializeGridTables();

            ResumeLayout();


        }

        /// <summary>
        /// Refreshes the page from the model: the basic/advanced mode, the database node page and
        /// every table row. It reads fields set by InitializePanel.
        /// </summary>
        public void UpdatePanel()
        {
            SuspendLayout();

            // Rows are cleared and rebuilt from the model on each call, so repeated updates do not
            // duplicate tables.
            basicAdvancedToggle.AdvancedMode = _odxEnvironmentFile.AdvancedMode;

            // The as cast gives the node page null when the first database node is not an
            // OdxDatabaseNode.
            databaseNode.InitializePage(
                _odxEnvironmentFile, _odxDatabase.Nodes[0] as OdxDatabaseNode, false);

            dgvTables.SuspendLayout();
            dgvTables.Rows.Clear();
            foreach (var odxTable in _odxDatabase.Tables)
            {
                DisplayTableRow(odxTable);
            }
            dgvTables.ResumeLayout();

            labelTables.RefreshContent();

            ResumeLayout();
        }

        /// <summary>
        /// Sizes the grid against the data layout and moves focus to the grid.
        /// </summary>
        public void RefreshScroll()
        {
            dgvTables.AdjustSize(tlpData);
            ActiveControl = dgvTables;
        }

        public void EndEdit()
        {
            dgvTables.EndEdit();
        }

        /// <summary>
        /// The order in which columns are added here fixes the cell order that DisplayTableRow
        /// supplies. The grid is read-only, so a user acts on it only through the name links and
        /// the delete column.
        /// </summary>
        private void InitializeGridTables()
        {
            dgvTables.SuspendLayout();

            dgvTables.ReadOnly = true;

            // The column is stored so clicks can be matched to it by index.
            _nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
            dgvTables.AddNumericColumn("Rows", "Rows", 100,
                DataGridViewContentAlignment.MiddleRight, false);
            // The data storage column is shown only when the first database node is a heap; this
            // is decided once, when the grid is built.
            dgvTables.AddColumn("DataStorage", "Data Storage", 100,
                DataGridViewContentAlignment.MiddleRight).Visible =
                _odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.Heap;
            dgvTables.AddColumn("IndexStorage", "Index Storage", 100,
                DataGridViewContentAlignment.MiddleRight);
            dgvTables.AddDateColumn("DateBuilt", "Last Fully Indexed", true);
            dgvTables.AddColumn("Physical", "Physical Name", 0,
                DataGridViewContentAlignment.NotSet);
            dgvTables.AddDeleteColumn(1);

            dgvTables.ResumeLayout();
        }

        /// <summary>
        /// When the row's tag is not an OdxTable, an error is shown and null is returned; both
        /// callers then do nothing.
        /// </summary>
        OdxTable GetOdxTable(int rowIndex)
        {
            OdxTable odxTable = dgvTables.Rows[rowIndex].Tag as OdxTable;
            if (odxTable == null)
                WelnetixMessageBox.Error("Internal error (null odxtable)");
            return odxTable;
        }

        /// <summary>
        /// Appends one row for the table and returns it, so a caller can scroll to it.
        /// </summary>
        DataGridViewRow DisplayTableRow(OdxTable odxTable)
        {
            // Row count, sizes and build date come from the table's first node.
            var odxNode = odxTable.Nodes[0] as OdxTableNode;
            // The values must follow the column order set up in InitializeGridTables: name, rows,
            // data storage, index storage, date built, physical name. The delete column gets no
            // value.
            int index = dgvTables.Rows.Add(new object[] { 
                odxTable.Name,
                odxNode.Rows,
                WelnetixMethod.FormatBytes(odxNode.Filesize, false),
                WelnetixMethod.FormatBytes(odxNode.IndexFilesize, true),
                odxNode.DateBuilt,
                odxNode.Physical });
            DataGridViewRow row = dgvTables.Rows[index];
            // The tag is how clicks and GetOdxTable map a row back to its table.
            row.Tag = odxTable;
            return row;
        }

        /// <summary>
        /// Handles clicks on link and delete cells. A header cell reports row index -1, and it is
        /// ignored before GetOdxTable, where Rows[-1] would throw.
        /// </summary>
        private void dgvTables_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //
            // Click on link
            //
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == _nameColumn.Index)
            {
                OdxTable odxTable = GetOdxTable(e.RowIndex);
                if (odxTable != null)
                {
                    _environmentNode.SelectTableNode(odxTable);
                }
            }
                
            //
            // Delete Column
            //
            else if (dgvTables.IsDeleteColumn(e.ColumnIndex))
            {
                // The table is looked up from the row's tag, not by row position, so the model
                // table matches the clicked row even when grid and model order differ.
                OdxTable odxTable = GetOdxTable(e.RowIndex);
                if (odxTable != null)
                {
                    // The row is removed only when the worker reports the delete went through. The
                    // database is marked modified because its table list changed.
                    if (_worker.DeleteTable(_environmentNode, odxTable))
                    {
                        _odxEnvironmentFile.SetModifiedFlag(true);
                        dgvTables.SuspendLayout();
                        // Removing by e.RowIndex relies on the clicked row still being at that
                        // index once DeleteTable returns.
                        dgvTables.Rows.RemoveAt(e.RowIndex);
                        dgvTables.AdjustHeight(0);
                        dgvTables.ResumeLayout();
                    }
                }
            }
        }

        /// <summary>
        /// The controller creates the table together with its tree node, and the new row is added
        /// as the last grid row and scrolled into view. The next UpdatePanel rebuilds all rows from
        /// the database's tables.
        /// </summary>
        private void tsbAddTable_Click(object sender, EventArgs e)
        {
            try
            {
                // If adding fails, the error is shown and no row is added or marked modified.
                WelnetixTreeNodeTable odxTreeNodeTable = 
                    _worker.AddTable(_environmentNode, _odxDatabase);
                // The flag is set before the row is displayed, so if DisplayTableRow throws, the
                // catch shows the error and the flag stays set.
                _odxEnvironmentFile.SetModifiedFlag(true);

                DataGridViewRow row = DisplayTableRow(odxTreeNodeTable.OdxTable);
                dgvTables.AdjustHeight(0);
                dgvTables.ScrollRowIntoView(row);
            }
            catch (Exception error)
            {
                WelnetixMessageBox.Error(error);
            }
        }

        private void linkAddTable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The tables link does the same work as the Add Table button.
            tsbAddTable_Click(sender, e);
        }

        /// <summary>
        /// Opens a modal dialog for the environment's create statement; the using block disposes it
        /// once ShowDialog returns. The file's full name is passed both to CreateDDL and to the
        /// dialog.
        /// </summary>
        private void tsbSql_Click(object sender, EventArgs e)
        {
            using (WelnetixDialogSql welnetixDialogSql = new WelnetixDialogSql())
            {
                // The create statement is built from the in-memory environment when the button is
                // clicked.
                welnetixDialogSql.Initialize(
                    _odxEnvironmentFile.OdxEnvironment.CreateDDL(
                        _odxEnvironmentFile.FullName),
                            _odxEnvironmentFile.FullName);
                welnetixDialogSql.ShowDialog(this);
            }
        }

        private void tsbClose_MouseEnter(object sender, EventArgs e)
        {
            // Swaps the close image while the mouse is over the button; MouseLeave restores it.
            tsbClose.Image = WelnetixResources.closecur;
        }

        private void tsbClose_MouseLeave(object sender, EventArgs e)
        {
            tsbClose.Image = WelnetixResources.close;
        }

        /// <summary>
        /// Only containers created by the designer are disposed here, and only on an explicit
        /// dispose, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. An outer layout holds the toolbar and mode toggle in its
        /// 32-pixel top row, a separator line, and the data area. The data area places each
        /// collapsible caption in a 125-pixel left column with its section beside it: environment
        /// fields, database node page and tables grid, divided by two 3D lines. Save and close
        /// clicks are wired in the constructor, not here, while add, view SQL and the close image
        /// swap are wired below.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new BufferedTableLayoutPanel();
            this.label4 = new Label();
            this.tlpData = new BufferedTableLayoutPanel();
            this.labelTables = new WelnetixCollapsiblePanel();
            this.dgvTables = new WelnetixDataGridView();
            this.labelSeparator = new Label();
            this.label3 = new Label();
            this.labelEnvironment = new WelnetixCollapsiblePanel();
            this.labelDatabase = new WelnetixCollapsiblePanel();
            this.tlpEnvironment = new BufferedTableLayoutPanel();
            this.tbOptions = new TextBox();
            this.label5 = new Label();
            this.label2 = new Label();
            this.tbFilename = new TextBox();
            this.buttonBrowse = new Button();
            this.tlpDatabase = new BufferedTableLayoutPanel();
            this.databaseNode = new WelnetixPageDatabaseNode();
            this.toolStrip1 = new ToolStrip();
            this.tsbSave = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsbClose = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbAddTable = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsbSql = new ToolStripButton();
            this.basicAdvancedToggle = new WelnetixToggleBasicAdvanced();
            this.tableLayoutPanel2.SuspendLayout();
            this.tlpData.SuspendLayout();
            ((ISupportInitialize)(this.dgvTables)).BeginInit();
            this.tlpEnvironment.SuspendLayout();
            this.tlpDatabase.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tlpData, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.basicAdvancedToggle, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(881, 501);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.BorderStyle = BorderStyle.Fixed3D;
            this.tableLayoutPanel2.SetColumnSpan(this.label4, 2);
            this.label4.Dock = DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 35);
            this.label4.Margin = new Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(875, 2);
            this.label4.TabIndex = 8;
            // 
            // tlpData
            // 
            this.tlpData.ColumnCount = 2;
            this.tableLayoutPanel2.SetColumnSpan(this.tlpData, 2);
            this.tlpData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            this.tlpData.ColumnStyles.Add(new ColumnStyle());
            this.tlpData.Controls.Add(this.labelTables, 0, 4);
            this.tlpData.Controls.Add(this.dgvTables, 1, 4);
            this.tlpData.Controls.Add(this.labelSeparator, 0, 1);
            this.tlpData.Controls.Add(this.label3, 0, 3);
            this.tlpData.Controls.Add(this.labelEnvironment, 0, 0);
            this.tlpData.Controls.Add(this.labelDatabase, 0, 2);
            this.tlpData.Controls.Add(this.tlpEnvironment, 1, 0);
            this.tlpData.Controls.Add(this.tlpDatabase, 1, 2);
            this.tlpData.Dock = DockStyle.Fill;
            this.tlpData.Location = new System.Drawing.Point(3, 43);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 6;
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpData.Size = new System.Drawing.Size(875, 455);
            this.tlpData.TabIndex = 4;
            // 
            // labelTables
            // 
            this.labelTables.AutoSize = true;
            this.labelTables.ColumnCount = 2;
            this.labelTables.Dock = DockStyle.Fill;
            this.labelTables.Location = new System.Drawing.Point(0, 380);
            this.labelTables.Margin = new Padding(0, 3, 3, 3);
            this.labelTables.Name = "labelTables";
            this.labelTables.PromptText = "Tables";
            this.labelTables.RowCount = 2;
            this.labelTables.Size = new System.Drawing.Size(122, 33);
            this.labelTables.TabIndex = 26;
            this.labelTables.Text = "Tables";
            // 
            // dgvTables
            // 
            this.dgvTables.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTables.BorderStyle = BorderStyle.Fixed3D;
            this.dgvTables.Dock = DockStyle.Fill;
            this.dgvTables.Location = new System.Drawing.Point(128, 380);
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.Size = new System.Drawing.Size(744, 33);
            this.dgvTables.TabIndex = 27;
            this.dgvTables.CellContentClick += new DataGridViewCellEventHandler(this.dgvTables_CellContentClick);
            // 
            // labelSeparator
            // 
            this.labelSeparator.BorderStyle = BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelSeparator, 2);
            this.labelSeparator.Dock = DockStyle.Top;
            this.labelSeparator.Location = new System.Drawing.Point(23, 67);
            this.labelSeparator.Margin = new Padding(23, 9, 3, 6);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(849, 2);
            this.labelSeparator.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.BorderStyle = BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label3, 2);
            this.label3.Dock = DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(23, 366);
            this.label3.Margin = new Padding(23, 9, 3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(849, 2);
            this.label3.TabIndex = 35;
            // 
            // labelEnvironment
            // 
            this.labelEnvironment.AutoSize = true;
            this.labelEnvironment.ColumnCount = 2;
            this.labelEnvironment.Dock = DockStyle.Fill;
            this.labelEnvironment.Location = new System.Drawing.Point(0, 6);
            this.labelEnvironment.Margin = new Padding(0, 6, 3, 3);
            this.labelEnvironment.Name = "labelEnvironment";
            this.labelEnvironment.PromptText = "Environment";
            this.labelEnvironment.RowCount = 2;
            this.labelEnvironment.Size = new System.Drawing.Size(122, 49);
            this.labelEnvironment.TabIndex = 36;
            this.labelEnvironment.Text = "Environment";
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.ColumnCount = 2;
            this.labelDatabase.Dock = DockStyle.Fill;
            this.labelDatabase.Location = new System.Drawing.Point(0, 81);
            this.labelDatabase.Margin = new Padding(0, 6, 3, 3);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.PromptText = "Database";
            this.labelDatabase.RowCount = 2;
            this.labelDatabase.Size = new System.Drawing.Size(122, 273);
            this.labelDatabase.TabIndex = 37;
            this.labelDatabase.Text = "Database";
            // 
            // tlpEnvironment
            // 
            this.tlpEnvironment.AutoSize = true;
            this.tlpEnvironment.ColumnCount = 3;
            this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle());
            this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpEnvironment.Controls.Add(this.tbOptions, 1, 1);
            this.tlpEnvironment.Controls.Add(this.label5, 0, 1);
            this.tlpEnvironment.Controls.Add(this.label2, 0, 0);
            this.tlpEnvironment.Controls.Add(this.tbFilename, 1, 0);
            this.tlpEnvironment.Controls.Add(this.buttonBrowse, 2, 0);
            this.tlpEnvironment.Dock = DockStyle.Fill;
            this.tlpEnvironment.Location = new System.Drawing.Point(128, 3);
            this.tlpEnvironment.Name = "tlpEnvironment";
            this.tlpEnvironment.RowCount = 2;
            this.tlpEnvironment.RowStyles.Add(new RowStyle());
            this.tlpEnvironment.RowStyles.Add(new RowStyle());
            this.tlpEnvironment.Size = new System.Drawing.Size(744, 52);
            this.tlpEnvironment.TabIndex = 38;
            // 
            // tbOptions
            // 
            this.tbOptions.Dock = DockStyle.Left;
            this.tbOptions.Location = new System.Drawing.Point(113, 29);
            this.tbOptions.Name = "tbOptions";
            this.tbOptions.Size = new System.Drawing.Size(365, 20);
            this.tbOptions.TabIndex = 33;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(6, 26);
            this.label5.Margin = new Padding(6, 0, 3, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 25);
            this.label5.TabIndex = 32;
            this.label5.Text = "Options";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(6, 0);
            this.label2.Margin = new Padding(6, 0, 3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 22);
            this.label2.TabIndex = 36;
            this.label2.Text = "Filename";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFilename
            // 
            this.tbFilename.Dock = DockStyle.Left;
            this.tbFilename.Location = new System.Drawing.Point(113, 3);
            this.tbFilename.Name = "tbFilename";
            this.tbFilename.Size = new System.Drawing.Size(365, 20);
            this.tbFilename.TabIndex = 37;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(484, 3);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(30, 20);
            this.buttonBrowse.TabIndex = 38;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // tlpDatabase
            // 
            this.tlpDatabase.AutoSize = true;
            this.tlpDatabase.ColumnCount = 1;
            this.tlpDatabase.ColumnStyles.Add(new ColumnStyle());
            this.tlpDatabase.Controls.Add(this.databaseNode, 0, 0);
            this.tlpDatabase.Dock = DockStyle.Fill;
            this.tlpDatabase.Location = new System.Drawing.Point(128, 77);
            this.tlpDatabase.Margin = new Padding(3, 2, 3, 3);
            this.tlpDatabase.Name = "tlpDatabase";
            this.tlpDatabase.RowCount = 1;
            this.tlpDatabase.RowStyles.Add(new RowStyle());
            this.tlpDatabase.RowStyles.Add(new RowStyle(SizeType.Absolute, 277F));
            this.tlpDatabase.Size = new System.Drawing.Size(744, 277);
            this.tlpDatabase.TabIndex = 39;
            // 
            // databaseNode
            // 
            this.databaseNode.AutoSize = true;
            this.databaseNode.Dock = DockStyle.Left;
            this.databaseNode.Location = new System.Drawing.Point(0, 0);
            this.databaseNode.Margin = new Padding(0);
            this.databaseNode.MinimumSize = new System.Drawing.Size(680, 0);
            this.databaseNode.Name = "databaseNode";
            this.databaseNode.Size = new System.Drawing.Size(680, 277);
            this.databaseNode.TabIndex = 25;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbSave,
            this.toolStripSeparator2,
            this.tsbClose,
            this.toolStripSeparator3,
            this.tsbAddTable,
            this.toolStripSeparator1,
            this.tsbSql});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new Padding(6, 7, 3, 0);
            this.toolStrip1.Size = new System.Drawing.Size(675, 30);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = Properties.Resources.fileSave;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 20);
            this.tsbSave.Text = "Save";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbClose.Image = WelnetixResources.close;
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(23, 20);
            this.tsbClose.Text = "Close";
            this.tsbClose.MouseEnter += new EventHandler(this.tsbClose_MouseEnter);
            this.tsbClose.MouseLeave += new EventHandler(this.tsbClose_MouseLeave);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbAddTable
            // 
            this.tsbAddTable.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbAddTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTable.Name = "tsbAddTable";
            this.tsbAddTable.Size = new System.Drawing.Size(65, 20);
            this.tsbAddTable.Text = "Add Table";
            this.tsbAddTable.Click += new EventHandler(this.tsbAddTable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbSql
            // 
            this.tsbSql.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbSql.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSql.Name = "tsbSql";
            this.tsbSql.Size = new System.Drawing.Size(60, 20);
            this.tsbSql.Text = "View SQL";
            this.tsbSql.ToolTipText = "View Create Environment Statement";
            this.tsbSql.Click += new EventHandler(this.tsbSql_Click);
            // 
            // basicAdvancedToggle
            // 
            this.basicAdvancedToggle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            this.basicAdvancedToggle.Location = new System.Drawing.Point(678, 3);
            this.basicAdvancedToggle.Name = "toggleTab";
            this.basicAdvancedToggle.Size = new System.Drawing.Size(200, 26);
            this.basicAdvancedToggle.TabIndex = 9;
            // 
            // WelnetixPageTablesDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "WelnetixPageTablesDesign";
            this.Size = new System.Drawing.Size(881, 501);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            ((ISupportInitialize)(this.dgvTables)).EndInit();
            this.tlpEnvironment.ResumeLayout(false);
            this.tlpEnvironment.PerformLayout();
            this.tlpDatabase.ResumeLayout(false);
            this.tlpDatabase.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
