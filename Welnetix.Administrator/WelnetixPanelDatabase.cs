/*
 * Edits one database of an environment file in a designer-built panel: a database section with
 * name, controller index directory and an embedded node page, plus grids for nodes, tables and
 * multi-table index groups. The constructor wires the headers and links, InitializePanel binds the
 * panel to a tree node and builds the grid columns, UpdatePanel fills the rows from the model, and
 * RefreshScroll sizes the grids. Edits are written straight into the shared metadata objects and
 * set the file's modified flag, which UpdateSaveUI mirrors in the Save button. Each grid row's Tag
 * holds its model object, which the click and validation handlers read back. Adding and deleting
 * tables, saving, closing and explorer selection go through the controller.
 */
using Welnetix.Metadata;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// ToolboxItem(false) keeps this control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    class WelnetixPanelDatabase : WelnetixUserControl
    {
        /// <summary>
        /// Tree node set by InitializePanel. It is used to add, delete and select tables and to
        /// reach the environment node.
        /// </summary>
        WelnetixTreeNodeDatabase _databaseNode;
        /// <summary>
        /// Kept so UpdatePanel can set this column's visibility from the single-node flag.
        /// </summary>
        DataGridViewComboBoxColumn _indexMaintColumn;
        /// <summary>
        /// Table name link column of dgvTables. Its Index tells a select click apart from a delete
        /// click.
        /// </summary>
        DataGridViewColumn _nameColumn;

        WelnetixController _controller;
        /// <summary>
        /// Supplies the modified flag, view mode, connection and file path that the handlers below
        /// read and set.
        /// </summary>
        WelnetixEnvironmentFile _odxEnvironmentFile;
        /// <summary>
        /// The database being edited. The name and controller index directory boxes write to it
        /// directly.
        /// </summary>
        OdxDatabase _odxDatabase;
        /// <summary>
        /// Folder of the environment file, set only for local connections, and used as the starting
        /// point of the browse prompt.
        /// </summary>
        string _directory;

        #region Constructor and initialization

        /// <summary>
        /// Only builds controls and wiring. InitializePanel must run before UpdatePanel or
        /// RefreshScroll, since both use the fields it sets.
        /// </summary>
        public WelnetixPanelDatabase(WelnetixController controller)
        {
            InitializeComponent();

            // In the designer the control stops here, with no controller and no event wiring.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            _controller = controller;

            this.toolStrip1.Renderer = new WelnetixToolStripRenderer();

            // Resize can fire before InitializePanel has run, when no file is set yet.
            tlpContent.Resize += (s, a) =>
                                 {
                                     if (_odxEnvironmentFile != null)
                                         RefreshScroll();
                                 };

            // Button order gives the indices 0 Design, 1 Maintenance and 2 Activity, which are
            // stored in ViewMode and compared in PerformToolUpdate and the toggle handler.
            toggleTabControl.AddButtons(new string[] {"Design", "Maintenance", "Activity"});

            // Each collapsible header owns one content control. Toggling a header changes which
            // grids fit, so the row sizes are recomputed.
            labelDatabase.Content = tlpDatabase;
            labelDatabase.ToggleClicked += (s, a) => AdjustScrollBar();

            labelNodes.Content = dgvNodes;
            labelNodes.ToggleClicked += (s, a) => AdjustScrollBar();

            labelTables.Content = dgvTables;
            // The header link and the toolbar button both go to AddTable.
            labelTables.AddLink("Add Table").LinkClicked += linkAddTable_LinkClicked;
            labelTables.ToggleClicked += (s, a) => AdjustScrollBar();

            labelIndexGroups.Content = dgvIndexGroups;
            labelIndexGroups.AddLink("Add Index Group").LinkClicked += linkAddIndexGroup_LinkClicked;
            labelIndexGroups.ToggleClicked += (s, a) => AdjustScrollBar();
        }

        /// <summary>
        /// Binds the panel to one database tree node and builds the grid columns. Grid rows are
        /// filled by UpdatePanel.
        /// </summary>
        public void InitializePanel(WelnetixTreeNodeDatabase treeNode)
        {
            _databaseNode = treeNode;
            _odxEnvironmentFile = treeNode.OdxEnvironmentFile;
            _odxDatabase = treeNode.OdxDatabase;

            // Layout is suspended so the text and grid setup below lays out once, at ResumeLayout.
            this.SuspendLayout();

            toggleTabControl.SelectedIndex = 0;
            basicAdvancedToggle.Initialize(_controller, _odxEnvironmentFile);

            tbName.Text = _odxDatabase.Name;
            // Subscribed after Text is set, so loading the value does not mark the file modified.
            tbName.TextChanged += (s, a) =>
            {
                _odxDatabase.Name = tbName.Text;
                _odxEnvironmentFile.SetModifiedFlag(true);
                UpdateSaveUI();
            };

            // Same pattern as the name: the stored value is loaded first, then the handler writes
            // edits back and marks the file modified.
            tbControllerIndex.Text = _odxDatabase.ControllerIndexDirectory;
            tbControllerIndex.TextChanged += (s, a) =>
            {
                _odxDatabase.ControllerIndexDirectory = tbControllerIndex.Text;
                _odxEnvironmentFile.SetModifiedFlag(true);
                UpdateSaveUI();
            };

            // _directory stays null for non-local connections and is passed as is to the browse
            // prompt.
            if (_odxEnvironmentFile.OdxConnection.IsLocal)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(_odxEnvironmentFile.FullName);
                _directory = info.DirectoryName;
            }

            // The columns made here fix the value order used by UpdatePanel and DisplayTableRow.
            InitializeGridNodes();
            InitializeGridTables();
            InitializeGridIndexGroups();

            this.ResumeLayout();
        }
        #endregion

        /// <summary>
        /// Rebuilds all grid rows from the model and shows the single-node page or the nodes grid.
        /// </summary>
        public void UpdatePanel()
        {
            this.SuspendLayout();
            // True when the environment is not a grid. In that case the single databaseNode page
            // shows Nodes[0] and the nodes grid is hidden.
            bool singleNode = !_odxDatabase.Environment.IsGrid;

            dgvNodes.SuspendLayout();
            // Rows are cleared first, so UpdatePanel can run any number of times without
            // duplicating rows.
            dgvNodes.Rows.Clear();
            if (singleNode)
            {
                // Requires at least one database node.
                databaseNode.InitializePage(_odxEnvironmentFile, _odxDatabase.Nodes[0]);
                // Row 2 holds the hidden nodes grid; AutoSize keeps it from taking a third of the
                // height.
                tlpData.RowStyles[2].SizeType = SizeType.AutoSize;
            }
            else
            {
                foreach (OdxDatabaseNode node in _odxDatabase.Nodes)
                {
                    // Value order must match the columns added in InitializeGridNodes.
                    int rownum = dgvNodes.Rows.Add(new object[] { node.Node == null ? null : node.Node.Name, node.DatabaseType.ToString(), node.IndexMaintenance.ToString(), node.IndexDirectory });
                    // The Tag is how CellValidating and the name-link click find the database node
                    // behind a row.
                    dgvNodes.Rows[rownum].Tag = node;
                }
                // The grid height is adjusted before the header refreshes its content.
                dgvNodes.AdjustHeight();
                labelNodes.RefreshContent();
            }
            dgvNodes.ResumeLayout();

            // Single-node mode shows the embedded page and the IndexMaintenance column. Grid mode
            // shows the name, controller index, browse button and the nodes section instead.
            databaseNode.Visible = _indexMaintColumn.Visible = singleNode;

            labelName.Visible = tbName.Visible =
            labelControllerIndex.Visible = tbControllerIndex.Visible = buttonControllerBrowse.Visible =
            labelNodes.Visible = dgvNodes.Visible = labelNodeSeparator.Visible =
                !singleNode;

            dgvTables.SuspendLayout();
            dgvTables.Rows.Clear();
            // Each table gets one row through DisplayTableRow, which also sets the row's Tag.
            foreach (OdxTable table in _odxDatabase.Tables)
                DisplayTableRow(table);
            dgvTables.ResumeLayout();
            labelTables.RefreshContent();

            dgvIndexGroups.SuspendLayout();
            dgvIndexGroups.Rows.Clear();
            // Only multi-table groups are listed. The value order matches
            // InitializeGridIndexGroups: name, owner table, index names.
            foreach (OdxIndexGroup group in _odxDatabase.MultiTableIndexGroups)
            {
                int rownum = dgvIndexGroups.Rows.Add(new object[] { group.Name, group.OwnerTable, group.IndexNames });
                // The Tag lets the Group Name link open the page for this group.
                dgvIndexGroups.Rows[rownum].Tag = group;
            }
            dgvIndexGroups.ResumeLayout();
            labelIndexGroups.RefreshContent();

            // Loading rows does not set the modified flag, so Save only reflects earlier edits.
            UpdateSaveUI();

            // Resets to Design and stores the same index in ViewMode, so the toggle handler's
            // comparison starts out equal.
            toggleTabControl.SelectedIndex = 0;
            _odxEnvironmentFile.ViewMode = toggleTabControl.SelectedIndex;

            this.ResumeLayout();
        }

        /// <summary>
        /// Runs on resize once a file is bound. It re-fits the tables and index groups grids, then
        /// shares the height among the layout rows. The nodes grid keeps the height set in
        /// UpdatePanel.
        /// </summary>
        public void RefreshScroll()
        {
            dgvTables.AdjustHeight();
            dgvIndexGroups.AdjustHeight();
            AdjustScrollBar();

            // Focus goes to the name box with the caret at the end of the text.
            this.ActiveControl = tbName;
            tbName.Select(tbName.Text.Length, 0);
        }

        /// <summary>
        /// Commits any in-progress cell edit in all three grids, so CellValidating writes it to the
        /// model.
        /// </summary>
        public void EndEdit()
        {
            dgvNodes.EndEdit();
            dgvTables.EndEdit();
            dgvIndexGroups.EndEdit();
        }

        /// <summary>
        /// Adds no row to dgvTables itself. It only sets the modified flag when the controller
        /// returns a new table node.
        /// </summary>
        public void AddTable()
        {
            try
            {
                // A null result leaves the modified flag unchanged. Exceptions are shown to the
                // user, not rethrown.
                WelnetixTreeNodeTable tableNode = _controller.AddTable(_databaseNode, _databaseNode.OdxDatabase);
                if (tableNode != null)
                {
                    _odxEnvironmentFile.SetModifiedFlag(true);
                    UpdateSaveUI();
                }
            }
            catch (Exception e)
            {
                // The error is shown to the user and the panel state is left as it was.
                WelnetixMessageBox.Error(e);
            }
        }

        public void AddIndexGroup()
        {
            WelnetixMessageBox.Info("Under construction");
        }
        /// <summary>
        /// Switches to Maintenance and runs a task on the environment node. For example, from
        /// Design, the index becomes 1 and the handler sees ViewMode 0 ≠ 1. It stores 1 and selects
        /// the environment node, so SelectedNode below is that node and ExecuteUpdate(task) runs.
        /// </summary>
        public void PerformToolUpdate(string task)
        {
            // The handler is called directly after the index is set, so ViewMode and the explorer
            // selection follow the switch. It must run before SelectedNode is read below.
            if (toggleTabControl.SelectedIndex != 1)
            {
                toggleTabControl.SelectedIndex = 1;
                toggleTabControl_ButtonClicked(toggleTabControl, EventArgs.Empty);
            }

            // The update only runs when the explorer selection is an environment node.
            var envNode = _controller.Explorer.SelectedNode as WelnetixTreeNodeEnvironment;
            if (envNode != null)
                envNode.ExecuteUpdate(task);
        }

        void UpdateSaveUI()
        {
            // Save is enabled only while the environment file reports changes.
            tsbSave.Enabled = _odxEnvironmentFile.IsModified;
        }

        /// <summary>
        /// CellValidating and the DataChanged copy-back match these column names. The Name link
        /// sits at index 0, which the click handler checks.
        /// </summary>
        void InitializeGridNodes()
        {
            dgvNodes.SuspendLayout();

            dgvNodes.AddLinkColumn(   "Name",             "Node Name", 200);
            // Combo items are the enum's string values. CellValidating turns the chosen text back
            // into the enum with GetEnumValue.
            dgvNodes.AddComboBoxColumn("Type",             "Type", 90, WelnetixEnum.GetEnumStringValues(typeof(OdxDatabaseType)));
            _indexMaintColumn = dgvNodes.AddComboBoxColumn(  "IndexMaintenance", "Index Maintenance", 110, WelnetixEnum.GetEnumStringValues(typeof(OdxIndexMaintenanceType)));
            dgvNodes.AddColumn(       "IndexDirectory",   "Index Directory", 0);

            dgvNodes.ResumeLayout();
        }

        /// <summary>
        /// The grid is read-only, so a click can only select a table or delete it.
        /// </summary>
        void InitializeGridTables()
        {
            dgvTables.SuspendLayout();

            dgvTables.ReadOnly = true;

            // Kept because clicks are matched by column index, and the delete column comes after
            // it.
            _nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
            dgvTables.AddNumericColumn("Rows", "Rows", 100);
            // Shown only when the first node is LargeMemory. This is decided once here, not in
            // UpdatePanel.
            dgvTables.AddColumn("DataStorage", "Data Storage", 100, DataGridViewContentAlignment.MiddleRight).Visible
                = _odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.LargeMemory;
            dgvTables.AddColumn("IndexStorage", "Index Storage", 100, DataGridViewContentAlignment.MiddleRight);
            // Shows the first table node's DateBuilt value, under the header Last Fully Indexed.
            dgvTables.AddDateColumn("DateBuilt", "Last Fully Indexed", true);
            dgvTables.AddColumn("Physical", "Physical Name", 0);

            dgvTables.AddDeleteColumn();

            dgvTables.ResumeLayout();
        }

        /// <summary>
        /// Column 0 is a link that opens the group page. The other two columns are display only.
        /// </summary>
        void InitializeGridIndexGroups()
        {
            dgvIndexGroups.SuspendLayout();

            dgvIndexGroups.AddLinkColumn("Name", "Group Name", 200);
            dgvIndexGroups.AddColumn("OwnerName", "Owner Table Name", 200);
            dgvIndexGroups.AddColumn("IndexNames", "Index Names", 0);

            dgvIndexGroups.ResumeLayout();
        }

        /// <summary>
        /// Shows an error and returns null when the row has no OdxTable Tag. Both callers check for
        /// null before use.
        /// </summary>
        OdxTable GetOdxTable(int rowIndex)
        {
            OdxTable odxTable = dgvTables.Rows[rowIndex].Tag as OdxTable;
            if (odxTable == null)
                WelnetixMessageBox.Error("Internal error (null odxtable)");
            return odxTable;
        }

        DataGridViewRow DisplayTableRow(OdxTable odxTable)
        {
            // Only the first table node's row count, file sizes, build date and physical name are
            // shown.
            OdxTableNode tablenode = odxTable.Nodes[0];
            // Value order must match InitializeGridTables. The delete column added last gets no
            // value. Requires at least one table node.
            int rownum = dgvTables.Rows.Add(new object[] { 
                odxTable.Name, 
                tablenode.Rows,
                WelnetixMethod.FormatBytes(tablenode.Filesize, false),
                WelnetixMethod.FormatBytes(tablenode.IndexFilesize, true),
                tablenode.DateBuilt,
                tablenode.Physical});

            DataGridViewRow row = dgvTables.Rows[rownum];
            // The Tag is what GetOdxTable and the click handlers read back.
            row.Tag = odxTable;
            return row;
        }

        /// <summary>
        /// Row indices in tlpData for the tables, index groups and nodes grids, in that order
        /// (designer rows 4, 6 and 2). The two arrays must stay aligned, and nodes must stay last
        /// so it can be left out when its section is hidden.
        /// </summary>
        void AdjustScrollBar()
        {
            int[] layoutRows = { 4, 6, 2 };
            DataGridView[] datagrid = { dgvTables, dgvIndexGroups, dgvNodes };

            // Only the first two entries are sized when the nodes section is hidden, so row 2
            // keeps the AutoSize set in UpdatePanel.
            int gridCount = labelNodes.Visible ? 3 : 2;

            // Every row starts as Percent. The loop below then turns a row to AutoSize when its
            // grid is hidden or already shows all of its rows.
            for (int i = 0; i < gridCount; i++)
                tlpData.RowStyles[layoutRows[i]].SizeType = SizeType.Percent;

            // Trace with three grids: tables show 5 of 5 rows, so row 4 becomes AutoSize. Index
            // groups are hidden, so row 6 becomes AutoSize, and j=0 is already AutoSize. Nodes
            // show 3 of 8 rows, so row 2 stays Percent and takes the space left.
            for (int i = 0; i < gridCount; i++)
            {
                // DisplayedRowCount(false) counts only fully shown rows. A partly cut-off last row
                // therefore keeps the grid at Percent.
                if (!datagrid[i].Visible ||
                    datagrid[i].DisplayedRowCount(false) == datagrid[i].Rows.Count)
                {
                    tlpData.RowStyles[layoutRows[i]].SizeType = SizeType.AutoSize;
                    // Once a row collapses to AutoSize, the space it frees may let an earlier
                    // Percent grid show all its rows, so that grid is checked again. For example,
                    // tables at 10 of 12 rows may fit once index groups shrink.
                    for (int j = 0; j < i; j++)
                    {
                        if (tlpData.RowStyles[layoutRows[j]].SizeType == SizeType.Percent &&
                            datagrid[j].DisplayedRowCount(false) == datagrid[j].Rows.Count)
                        {
                            tlpData.RowStyles[layoutRows[j]].SizeType = SizeType.AutoSize;
                        }
                    }
                }
            }
        }

        #region Event handling

        void buttonControllerBrowse_Click(object sender, System.EventArgs e)
        {
            // The box's TextChanged handler runs when the returned text differs. It writes
            // ControllerIndexDirectory and sets the modified flag.
            tbControllerIndex.Text = WelnetixMethod.PromptForIndexDirectory(_directory, tbControllerIndex.Text);
        }

        /// <summary>
        /// Writes the edited cell back to the database node when the cell is validated. Columns are
        /// matched by name, so the Name column is not written. A row without a node Tag cancels,
        /// which keeps focus in the cell.
        /// </summary>
        private void dgvNodes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            OdxDatabaseNode odxDatabaseNode = dgvNodes.Rows[e.RowIndex].Tag as OdxDatabaseNode;
            if (odxDatabaseNode == null)
            {
                WelnetixMessageBox.Error("Internal error (missing node information)");
                e.Cancel = true;
                return;
            }

            if (dgvNodes.Columns[e.ColumnIndex].Name == "Type")
            {
                // The combo's formatted text, for example a type name, is mapped back to the enum
                // value.
                odxDatabaseNode.DatabaseType = (OdxDatabaseType)WelnetixEnum.GetEnumValue(e.FormattedValue, typeof(OdxDatabaseType));
            }
            else if (dgvNodes.Columns[e.ColumnIndex].Name == "IndexMaintenance")
            {
                odxDatabaseNode.IndexMaintenance = (OdxIndexMaintenanceType)WelnetixEnum.GetEnumValue(e.FormattedValue, typeof(OdxIndexMaintenanceType));
            }
            else if (dgvNodes.Columns[e.ColumnIndex].Name == "IndexDirectory")
            {
                // Index Directory is a plain text column, so its formatted value is taken as a
                // string.
                odxDatabaseNode.IndexDirectory = (string)e.FormattedValue;
            }
        }

        /// <summary>
        /// Marks the file modified as soon as a cell is dirty, before validation writes the value.
        /// </summary>
        private void dgvNodes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The event also fires when the cell turns clean after a commit. Both transitions set
            // the flag to true.
            _odxEnvironmentFile.SetModifiedFlag(true);
            UpdateSaveUI();
        }

        private void dgvNodes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is a header click.
            if (e.RowIndex < 0)
                return;

            // Column 0 is the Node Name link column. Clicks elsewhere do nothing here.
            if (e.ColumnIndex == 0)
            {
                var row = dgvNodes.Rows[e.RowIndex];
                OdxDatabaseNode dbNode = row.Tag as OdxDatabaseNode;
                if (dbNode == null)
                {
                    WelnetixMessageBox.Error("Internal error (null dbnode)");
                    return;
                }

                // A new page is created on each click and shown anchored to the clicked cell.
                var dbnodepage = new WelnetixPageDatabaseNode();
                // Copies the node's values back into the row cells after the page edits them.
                dbnodepage.DataChanged += (s, a) =>
                                         {
                                             row.Cells["Type"].Value = dbNode.DatabaseType.ToString();
                                             row.Cells["IndexMaintenance"].Value = dbNode.IndexMaintenance.ToString();
                                             row.Cells["IndexDirectory"].Value = dbNode.IndexDirectory;
                                         };
                dbnodepage.InitializePage(_odxEnvironmentFile, dbNode, true);
                dbnodepage.Show(row.Cells[e.ColumnIndex]);
            }
        }

        private void dgvTables_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Compared through _nameColumn.Index rather than a fixed number.
            if (e.ColumnIndex == _nameColumn.Index)
            {
                OdxTable odxTable = GetOdxTable(e.RowIndex);
                if (odxTable != null)
                    _databaseNode.SelectTableNode(odxTable);
            }
            else if (dgvTables.IsDeleteColumn(e.ColumnIndex))
            {
                OdxTable odxTable = GetOdxTable(e.RowIndex);
                // If DeleteTable returns false, the grid is left unchanged. The row is removed by
                // the clicked index.
                if (odxTable != null && _controller.DeleteTable(_databaseNode, odxTable))
                {
                    _odxEnvironmentFile.SetModifiedFlag(true);
                    UpdateSaveUI();
                    dgvTables.SuspendLayout();
                    // The clicked index is removed after the controller has deleted the table. The
                    // remaining rows shift up. The layout rows are only redistributed on the next
                    // resize or header toggle.
                    dgvTables.Rows.RemoveAt(e.RowIndex);
                    dgvTables.AdjustHeight();
                    dgvTables.ResumeLayout();
                }
            }
        }

        private void dgvIndexGroups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Column 0 is the Group Name link column.
            if (e.ColumnIndex == 0)
            {
                var row = dgvIndexGroups.Rows[e.RowIndex];
                OdxIndexGroup indexGroup = row.Tag as OdxIndexGroup;
                if (indexGroup == null)
                    WelnetixMessageBox.Error("Internal error (null indexgroup)");
                else
                {
                    var indexgrouppage = new WelnetixPageIndexGroup();
                    // Edits made in the group page only set the modified flag. The row text stays
                    // as loaded until UpdatePanel runs again.
                    indexgrouppage.DataChanged += (s, a) =>
                    {
                        _odxEnvironmentFile.SetModifiedFlag(true);
                        UpdateSaveUI();
                    };
                    indexgrouppage.InitializePage(indexGroup);
                    indexgrouppage.Show(row.Cells[e.ColumnIndex]);
                }
            }
        }

        // buttons
        private void tsbAddTable_Click(object sender, EventArgs e)
        {
            AddTable();
        }
        private void tsbAddGroup_Click(object sender, EventArgs e)
        {
            AddIndexGroup();
        }

        // labels
        private void linkAddTable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddTable();
        }
        private void linkAddIndexGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddIndexGroup();
        }

        // tool strip
        private void tsbSql_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when the modal view closes.
            using (var dialogSql = new WelnetixDialogSql())
            {
                // The DDL text is built from the database using the environment file's Name. The
                // dialog also receives the file's full path.
                dialogSql.Initialize(_odxDatabase.CreateDDL(_odxEnvironmentFile.Name), _odxEnvironmentFile.FullName);
                dialogSql.ShowDialog(this);
            }
        }
        private void tsbSave_Click(object sender, EventArgs e)
        {
            _controller.SaveFile();
        }
        private void tsbClose_Click(object sender, EventArgs e)
        {
            _controller.CloseFile();
        }
        private void toggleTabControl_ButtonClicked(object sender, EventArgs e)
        {
            // Acts only on a real change. Any tab other than Design moves the explorer selection
            // to the environment node.
            if (_odxEnvironmentFile.ViewMode != toggleTabControl.SelectedIndex)
            {
                _odxEnvironmentFile.ViewMode = toggleTabControl.SelectedIndex;
                // For example, going from Design to Maintenance stores 1 and selects the
                // environment node. Going back to Design stores 0 and leaves the explorer
                // selection as it is.
                if (toggleTabControl.SelectedIndex != 0)
                {
                    var envNode = _databaseNode.EnvironmentNode;
                    if (envNode != null)
                        _controller.Explorer.SelectedNode = envNode;
                }
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base class
        /// release the control.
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
        /// tlpData holds the database section in row 0 and separators in rows 1, 3 and 5. The grids
        /// are nodes in row 2, tables in row 4 and index groups in row 6. The three grid rows start
        /// at 33.33 percent each until UpdatePanel and AdjustScrollBar change their size types.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.toggleTabControl = new WelnetixToggleTabControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSql = new System.Windows.Forms.ToolStripButton();
            this.tlpData = new System.Windows.Forms.TableLayoutPanel();
            this.labelIndexGroups = new WelnetixCollapsiblePanel();
            this.labelTables = new WelnetixCollapsiblePanel();
            this.dgvIndexGroups = new WelnetixDataGridView();
            this.dgvTables = new WelnetixDataGridView();
            this.labelNodes = new WelnetixCollapsiblePanel();
            this.dgvNodes = new WelnetixDataGridView();
            this.labelDatabase = new WelnetixCollapsiblePanel();
            this.tlpDatabase = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelControllerIndex = new System.Windows.Forms.Label();
            this.tbControllerIndex = new System.Windows.Forms.TextBox();
            this.buttonControllerBrowse = new System.Windows.Forms.Button();
            this.databaseNode = new WelnetixPageDatabaseNode();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNodeSeparator = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.basicAdvancedToggle = new WelnetixToggleBasicAdvanced();
            this.tlpContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tlpData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).BeginInit();
            this.tlpDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpContent
            // 
            this.tlpContent.ColumnCount = 1;
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Controls.Add(this.toggleTabControl, 0, 0);
            this.tlpContent.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContent.Location = new System.Drawing.Point(0, 0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.tlpContent.RowCount = 2;
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Size = new System.Drawing.Size(868, 777);
            this.tlpContent.TabIndex = 4;
            // 
            // toggleTabControl
            // 
            this.toggleTabControl.AutoSize = true;
            this.toggleTabControl.BackColor = System.Drawing.Color.LightGray;
            this.toggleTabControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 868F));
            this.toggleTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toggleTabControl.Location = new System.Drawing.Point(0, 0);
            this.toggleTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.toggleTabControl.Name = "toggleTabControl";
            this.toggleTabControl.Size = new System.Drawing.Size(867, 1);
            this.toggleTabControl.TabIndex = 1;
            this.toggleTabControl.ButtonClicked += new System.EventHandler(this.toggleTabControl_ButtonClicked);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpData, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.basicAdvancedToggle, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(861, 771);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel1.SetColumnSpan(this.label4, 2);
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 35);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(855, 2);
            this.label4.TabIndex = 9;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.toolStripSeparator4,
            this.tsbClose,
            this.toolStripSeparator3,
            this.tsbAddTable,
            this.toolStripSeparator1,
            this.tsbAddGroup,
            this.toolStripSeparator2,
            this.tsbSql});
            this.toolStrip1.Location = new System.Drawing.Point(6, 6);
            this.toolStrip1.Margin = new System.Windows.Forms.Padding(6, 6, 3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(646, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::Welnetix.Administrator.Properties.Resources.fileSave;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClose.Image = global::Welnetix.Administrator.Properties.Resources.close;
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(23, 22);
            this.tsbClose.Text = "Close";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAddTable
            // 
            this.tsbAddTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTable.Name = "tsbAddTable";
            this.tsbAddTable.Size = new System.Drawing.Size(65, 22);
            this.tsbAddTable.Text = "Add Table";
            this.tsbAddTable.Click += new System.EventHandler(this.tsbAddTable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAddGroup
            // 
            this.tsbAddGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGroup.Name = "tsbAddGroup";
            this.tsbAddGroup.Size = new System.Drawing.Size(100, 22);
            this.tsbAddGroup.Text = "Add Index Group";
            this.tsbAddGroup.Click += new System.EventHandler(this.tsbAddGroup_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSql
            // 
            this.tsbSql.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSql.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSql.Name = "tsbSql";
            this.tsbSql.Size = new System.Drawing.Size(60, 22);
            this.tsbSql.Text = "View SQL";
            this.tsbSql.ToolTipText = "View Create Database statement";
            this.tsbSql.Click += new System.EventHandler(this.tsbSql_Click);
            // 
            // tlpData
            // 
            this.tlpData.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tlpData, 2);
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpData.Controls.Add(this.labelIndexGroups, 0, 6);
            this.tlpData.Controls.Add(this.labelTables, 0, 4);
            this.tlpData.Controls.Add(this.dgvIndexGroups, 1, 6);
            this.tlpData.Controls.Add(this.dgvTables, 1, 4);
            this.tlpData.Controls.Add(this.labelNodes, 0, 2);
            this.tlpData.Controls.Add(this.dgvNodes, 1, 2);
            this.tlpData.Controls.Add(this.labelDatabase, 0, 0);
            this.tlpData.Controls.Add(this.tlpDatabase, 1, 0);
            this.tlpData.Controls.Add(this.label1, 0, 1);
            this.tlpData.Controls.Add(this.labelNodeSeparator, 0, 3);
            this.tlpData.Controls.Add(this.label3, 0, 5);
            this.tlpData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpData.Location = new System.Drawing.Point(3, 43);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 7;
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.Size = new System.Drawing.Size(855, 725);
            this.tlpData.TabIndex = 4;
            // 
            // labelIndexGroups
            // 
            this.labelIndexGroups.AutoSize = true;
            this.labelIndexGroups.ColumnCount = 2;
            this.labelIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexGroups.Location = new System.Drawing.Point(0, 617);
            this.labelIndexGroups.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
            this.labelIndexGroups.Name = "labelIndexGroups";
            this.labelIndexGroups.PromptText = "Multi-Table Index Group";
            this.labelIndexGroups.RowCount = 2;
            this.labelIndexGroups.Size = new System.Drawing.Size(122, 105);
            this.labelIndexGroups.TabIndex = 29;
            this.labelIndexGroups.Text = "Multi Table Index Groups";
            // 
            // labelTables
            // 
            this.labelTables.AutoSize = true;
            this.labelTables.ColumnCount = 2;
            this.labelTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTables.Location = new System.Drawing.Point(0, 485);
            this.labelTables.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
            this.labelTables.Name = "labelTables";
            this.labelTables.PromptText = "Tables";
            this.labelTables.RowCount = 2;
            this.labelTables.Size = new System.Drawing.Size(122, 105);
            this.labelTables.TabIndex = 26;
            this.labelTables.Text = "Tables";
            // 
            // dgvIndexGroups
            // 
            this.dgvIndexGroups.AllowUserToAddRows = false;
            this.dgvIndexGroups.AllowUserToDeleteRows = false;
            this.dgvIndexGroups.AllowUserToResizeColumns = false;
            this.dgvIndexGroups.AllowUserToResizeRows = false;
            this.dgvIndexGroups.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvIndexGroups.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvIndexGroups.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIndexGroups.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvIndexGroups.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvIndexGroups.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIndexGroups.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvIndexGroups.Location = new System.Drawing.Point(128, 616);
            this.dgvIndexGroups.MultiSelect = false;
            this.dgvIndexGroups.Name = "dgvIndexGroups";
            this.dgvIndexGroups.RowHeadersVisible = false;
            this.dgvIndexGroups.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvIndexGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIndexGroups.Size = new System.Drawing.Size(724, 106);
            this.dgvIndexGroups.TabIndex = 28;
            this.dgvIndexGroups.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvIndexGroups_CellContentClick);
            // 
            // dgvTables
            // 
            this.dgvTables.AllowUserToAddRows = false;
            this.dgvTables.AllowUserToDeleteRows = false;
            this.dgvTables.AllowUserToResizeColumns = false;
            this.dgvTables.AllowUserToResizeRows = false;
            this.dgvTables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTables.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTables.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTables.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTables.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTables.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvTables.Location = new System.Drawing.Point(128, 484);
            this.dgvTables.MultiSelect = false;
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.RowHeadersVisible = false;
            this.dgvTables.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvTables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTables.Size = new System.Drawing.Size(724, 106);
            this.dgvTables.TabIndex = 27;
            this.dgvTables.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTables_CellContentClick);
            // 
            // labelNodes
            // 
            this.labelNodes.AutoSize = true;
            this.labelNodes.ColumnCount = 2;
            this.labelNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNodes.Location = new System.Drawing.Point(0, 353);
            this.labelNodes.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
            this.labelNodes.Name = "labelNodes";
            this.labelNodes.PromptText = "Nodes";
            this.labelNodes.RowCount = 2;
            this.labelNodes.Size = new System.Drawing.Size(122, 105);
            this.labelNodes.TabIndex = 20;
            this.labelNodes.Text = "Nodes";
            // 
            // dgvNodes
            // 
            this.dgvNodes.AllowUserToAddRows = false;
            this.dgvNodes.AllowUserToDeleteRows = false;
            this.dgvNodes.AllowUserToResizeColumns = false;
            this.dgvNodes.AllowUserToResizeRows = false;
            this.dgvNodes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNodes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvNodes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvNodes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvNodes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNodes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNodes.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNodes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvNodes.Location = new System.Drawing.Point(128, 352);
            this.dgvNodes.MultiSelect = false;
            this.dgvNodes.Name = "dgvNodes";
            this.dgvNodes.RowHeadersVisible = false;
            this.dgvNodes.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvNodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvNodes.Size = new System.Drawing.Size(724, 106);
            this.dgvNodes.TabIndex = 21;
            this.dgvNodes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNodes_CellContentClick);
            this.dgvNodes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvNodes_CellValidating);
            this.dgvNodes.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvNodes_CurrentCellDirtyStateChanged);
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.ColumnCount = 2;
            this.labelDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDatabase.Location = new System.Drawing.Point(0, 4);
            this.labelDatabase.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.PromptText = "Database";
            this.labelDatabase.RowCount = 2;
            this.labelDatabase.Size = new System.Drawing.Size(122, 322);
            this.labelDatabase.TabIndex = 30;
            // 
            // tlpDatabase
            // 
            this.tlpDatabase.AutoSize = true;
            this.tlpDatabase.ColumnCount = 3;
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatabase.Controls.Add(this.labelName, 0, 0);
            this.tlpDatabase.Controls.Add(this.tbName, 1, 0);
            this.tlpDatabase.Controls.Add(this.labelControllerIndex, 0, 1);
            this.tlpDatabase.Controls.Add(this.tbControllerIndex, 1, 1);
            this.tlpDatabase.Controls.Add(this.buttonControllerBrowse, 2, 1);
            this.tlpDatabase.Controls.Add(this.databaseNode, 0, 2);
            this.tlpDatabase.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpDatabase.Location = new System.Drawing.Point(125, 0);
            this.tlpDatabase.Margin = new System.Windows.Forms.Padding(0);
            this.tlpDatabase.Name = "tlpDatabase";
            this.tlpDatabase.RowCount = 3;
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.Size = new System.Drawing.Size(680, 329);
            this.tlpDatabase.TabIndex = 31;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Location = new System.Drawing.Point(3, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(104, 26);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbName.Location = new System.Drawing.Point(113, 3);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(294, 20);
            this.tbName.TabIndex = 1;
            // 
            // labelControllerIndex
            // 
            this.labelControllerIndex.AutoSize = true;
            this.labelControllerIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControllerIndex.Location = new System.Drawing.Point(3, 26);
            this.labelControllerIndex.Name = "labelControllerIndex";
            this.labelControllerIndex.Size = new System.Drawing.Size(104, 26);
            this.labelControllerIndex.TabIndex = 22;
            this.labelControllerIndex.Text = "Controller Index Dir.";
            this.labelControllerIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbControllerIndex
            // 
            this.tbControllerIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControllerIndex.Location = new System.Drawing.Point(113, 29);
            this.tbControllerIndex.MaximumSize = new System.Drawing.Size(500, 20);
            this.tbControllerIndex.Name = "tbControllerIndex";
            this.tbControllerIndex.Size = new System.Drawing.Size(294, 20);
            this.tbControllerIndex.TabIndex = 23;
            // 
            // buttonControllerBrowse
            // 
            this.buttonControllerBrowse.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonControllerBrowse.Location = new System.Drawing.Point(413, 29);
            this.buttonControllerBrowse.Name = "buttonControllerBrowse";
            this.buttonControllerBrowse.Size = new System.Drawing.Size(30, 20);
            this.buttonControllerBrowse.TabIndex = 24;
            this.buttonControllerBrowse.Text = "...";
            this.buttonControllerBrowse.UseVisualStyleBackColor = true;
            this.buttonControllerBrowse.Click += new System.EventHandler(this.buttonControllerBrowse_Click);
            // 
            // databaseNode
            // 
            this.databaseNode.AutoSize = true;
            this.tlpDatabase.SetColumnSpan(this.databaseNode, 3);
            this.databaseNode.Dock = System.Windows.Forms.DockStyle.Left;
            this.databaseNode.Location = new System.Drawing.Point(0, 52);
            this.databaseNode.Margin = new System.Windows.Forms.Padding(0);
            this.databaseNode.Name = "databaseNode";
            this.databaseNode.Size = new System.Drawing.Size(680, 277);
            this.databaseNode.TabIndex = 25;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label1, 2);
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(23, 338);
            this.label1.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(829, 2);
            this.label1.TabIndex = 32;
            // 
            // labelNodeSeparator
            // 
            this.labelNodeSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelNodeSeparator, 2);
            this.labelNodeSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNodeSeparator.Location = new System.Drawing.Point(23, 470);
            this.labelNodeSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelNodeSeparator.Name = "labelNodeSeparator";
            this.labelNodeSeparator.Size = new System.Drawing.Size(829, 2);
            this.labelNodeSeparator.TabIndex = 33;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label3, 2);
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(23, 602);
            this.label3.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(829, 2);
            this.label3.TabIndex = 34;
            // 
            // basicAdvancedToggle
            // 
            this.basicAdvancedToggle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.basicAdvancedToggle.Location = new System.Drawing.Point(658, 3);
            this.basicAdvancedToggle.Name = "basicAdvancedToggle";
            this.basicAdvancedToggle.Size = new System.Drawing.Size(200, 26);
            this.basicAdvancedToggle.TabIndex = 10;
            // 
            // WelnetixPanelDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContent);
            this.Name = "WelnetixPanelDatabase";
            this.Size = new System.Drawing.Size(868, 777);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).EndInit();
            this.tlpDatabase.ResumeLayout(false);
            this.tlpDatabase.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TableLayoutPanel tlpData;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox tbName;
        private WelnetixCollapsiblePanel labelNodes;
        private WelnetixDataGridView dgvNodes;
        private System.Windows.Forms.Label labelControllerIndex;
        private System.Windows.Forms.TextBox tbControllerIndex;
        private System.Windows.Forms.Button buttonControllerBrowse;
        /// <summary>
        /// Embedded page that shows Nodes[0] in single-node mode and is hidden otherwise.
        /// </summary>
        private WelnetixPageDatabaseNode databaseNode;
        private WelnetixDataGridView dgvTables;
        private WelnetixCollapsiblePanel labelTables;
        private WelnetixDataGridView dgvIndexGroups;
        private WelnetixCollapsiblePanel labelIndexGroups;
        private System.Windows.Forms.ToolStripButton tsbAddTable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbAddGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbSql;
        private WelnetixCollapsiblePanel labelDatabase;
        private System.Windows.Forms.TableLayoutPanel tlpDatabase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelNodeSeparator;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label4;
        private WelnetixToggleBasicAdvanced basicAdvancedToggle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
        /// <summary>
        /// Its buttons are added in the constructor. Its SelectedIndex is what ViewMode stores.
        /// </summary>
        private WelnetixToggleTabControl toggleTabControl;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbClose;

        #endregion
    }
}
