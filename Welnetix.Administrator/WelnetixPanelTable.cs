/*
 * Edits one table definition of an environment file. The table's name, role and SQL text are bound
 * through the nested Data wrapper, and single-node storage settings are bound through a
 * WelnetixPageTableNode.Data wrapper. Five grids (nodes, columns, constraints, indexes, index
 * groups) are filled from the OdxTable, and every row's Tag holds the model object it shows, so
 * edits, deletes and drag reordering write straight back into the table's arrays. The required
 * call order is the constructor, then InitializePanel once with the tree node (it sets _odxTable
 * and _odxEnvironmentFile and builds the grid columns), then UpdatePanel to load values; a table
 * still named OdxTable.NEW_TABLE gets the wizard pages instead. Any edit ends in OnDataChanged,
 * which sets the file's modified flag and adds a '*' to the tree node text, except while
 * UpdatePanel holds _inProgress true during binding.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Welnetix.Library;
using Welnetix.Metadata;
using Welnetix.Administrator.Panels;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)]
    partial class WelnetixPanelTable : WelnetixUserControl
    {
        /// <summary>
        /// Tree node for this table: its Text carries the name (with '*' when modified), and it
        /// supplies the environment file, the OdxTable and the environment node used by delete and
        /// view switching.
        /// </summary>
        private WelnetixTreeNodeTable _tableNode;
        /// <summary>
        /// Kept so dgvNodes_CellValidating can tell by column index whether the edited cell is the
        /// Physical column.
        /// </summary>
        private DataGridViewTextBoxColumn _nodePhysical;
        /// <summary>
        /// Kept so dgvNodes_CellValidating can recognise edits to the Partition By column.
        /// </summary>
        private DataGridViewTextBoxColumn _nodePartition;
        /// <summary>
        /// Image column whose clicks open the node edit page in dgvNodes_CellContentClick.
        /// </summary>
        private DataGridViewColumn _nodeEdit;
        private DataGridViewColumn _nodeDelete;
        /// <summary>
        /// Edit and Delete image columns of the index grid; their Index values pick the action in
        /// dgvIndexes_CellContentClick.
        /// </summary>
        private DataGridViewColumn _indexEdit;
        private DataGridViewColumn _indexDelete;
        /// <summary>
        /// Edit and Delete image columns of the index group grid, compared against e.ColumnIndex in
        /// dgvIndexGroups_CellContentClick.
        /// </summary>
        private DataGridViewColumn _groupEdit;
        private DataGridViewColumn _groupDelete;
        /// <summary>
        /// Created on the first ShowTableWizard call and kept afterwards; while it sits in tlpData,
        /// AdjustScrollBar hands scrolling to it, and RefreshScroll focuses its name field when
        /// tbName is hidden.
        /// </summary>
        private WelnetixPageWizardTable _wizTable;
        /// <summary>
        /// Column wizard page created together with _wizTable; ShowColumnWizard swaps it into the
        /// cell normally held by dgvColumns.
        /// </summary>
        private WelnetixPageWizardColumns _wizColumns;
        /// <summary>
        /// Kept so UpdateAddNodeUI can hide the link once the table has as many nodes as its
        /// database.
        /// </summary>
        private LinkLabel _linkAddNode;
        /// <summary>
        /// Add Indexing and Remove Indexing links; UpdateLinkUI enables each according to whether
        /// any column lacks or has a simple index.
        /// </summary>
        private LinkLabel _linkAddIndex;
        private LinkLabel _linkDelIndex;
        /// <summary>
        /// Reset Order links: Update*Order sets both Visible and Tag to the same bool, true after a
        /// drag and false after a reset.
        /// </summary>
        private LinkLabel _linkResConstraint;
        private LinkLabel _linkResIndex;
        /// <summary>
        /// Hidden by UpdateAddIndexGroupUI while the table has no indexes.
        /// </summary>
        private LinkLabel _linkAddIndexGroup;
        private LinkLabel _linkResIndexGroup;
        private LinkLabel _linkRecommend;

        private WelnetixController _controller;
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private OdxTable _odxTable;
        /// <summary>
        /// Created on the first UpdatePanel and then only repointed with SetTable, so its
        /// DataChanged handler is attached once.
        /// </summary>
        private Data _data;
        /// <summary>
        /// Binding wrapper for the storage fields of a table whose first node has no Node assigned;
        /// created lazily like _data and repointed with SetSource.
        /// </summary>
        private WelnetixPageTableNode.Data _nodeData;
        /// <summary>
        /// True while UpdatePanel binds controls; the DataChanged handlers skip OnDataChanged then,
        /// so loading a table does not mark the file modified.
        /// </summary>
        private bool _inProgress;
        /// <summary>
        /// Last text written to the tree node, so UpdateText only writes the node's Text when the
        /// name or the '*' changes.
        /// </summary>
        private string _tableName;
        /// <summary>
        /// Set only while RecommendIndexes runs its query, so CancelRecommend can cancel that
        /// command from the UI thread while the worker thread is still waiting.
        /// </summary>
        private OdbcCommand _recOdbcCommand;
        /// <summary>
        /// Set by CancelRecommend and checked after the reader has been read, so a cancelled run
        /// throws before any table is replaced.
        /// </summary>
        private bool _cancelled;

        /// <summary>
        /// Wraps an OdxTable for binding the Name, Role and SQL fields. Changes are raised through
        /// DataChanged from WelnetixUserData.
        /// </summary>
        private class Data : WelnetixUserData
        {
            /// <summary>
            /// Table whose properties are read and written; SetTable swaps it without a new
            /// wrapper.
            /// </summary>
            private OdxTable _odxTable;

            /// <summary>
            /// The getter shows the NEW_TABLE placeholder as an empty box. The setter stores upper
            /// case and turns null into empty, e.g. typing "orders" stores "ORDERS".
            /// </summary>
            public string Name
            {
                get {
                    return _odxTable.Name == OdxTable.NEW_TABLE ? string.Empty : _odxTable.Name;
                }
                set {
                    _odxTable.Name = value == null ? string.Empty : value.ToUpper();
                }
            }

            /// <summary>
            /// Role is the table's Type; cbRole holds OdxTableType values, so the selected item
            /// maps straight onto it.
            /// </summary>
            public OdxTableType Role
            {
                get { return _odxTable.Type; }
                set { _odxTable.Type = value; }
            }

            /// <summary>
            /// Text is shown as OdxDL.FormatSql returns it for the stored As, and before storing,
            /// the typed text passes back through FormatSql with the "UNFORMATTED" argument, so the
            /// stored form can differ from what is displayed.
            /// </summary>
            public string As
            {
                get { return OdxDL.FormatSql(_odxTable.As); }
                set { _odxTable.As = OdxDL.FormatSql(value, "UNFORMATTED"); }
            }

            public Data(OdxTable tbl)
            {
                _odxTable = tbl;
            }

            /// <summary>
            /// Lets UpdatePanel point the existing wrapper at a replaced OdxTable, such as one
            /// swapped in by RecommendIndexes.
            /// </summary>
            public void SetTable(OdxTable tbl)
            {
                _odxTable = tbl;
            }
        }

        #region Initialize/Update

        /// <summary>
        /// Builds the fixed UI once: the toolbar renderer, enum values in the three combo boxes,
        /// collapsible headers with their grids and links, and the three view buttons.
        /// Table-specific work waits for InitializePanel.
        /// </summary>
        public WelnetixPanelTable(WelnetixController controller)
        {
            InitializeComponent();

            // In the designer no controller exists, so everything after InitializeComponent is
            // skipped.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            _controller = controller;

            toolStrip1.Renderer = new WelnetixToolStripRenderer();

            // The combos hold enum values rather than strings, which is why
            // cbRole_SelectedIndexChanged can cast SelectedItem to OdxTableType.
            cbRole.Items.AddRange(WelnetixEnum.GetEnumValues(typeof(OdxTableType)));
            cbIndexMaintenance.Items.AddRange(WelnetixEnum.GetEnumValues(typeof(OdxIndexMaintenanceType)));
            cbCaching.Items.AddRange(WelnetixEnum.GetEnumValues(typeof(OdxTableCachingType)));

            // Link label events
            tlpContent.Resize += (s, a) =>
            {
                // Resizes before InitializePanel has set the environment file would have nothing
                // to measure, so they are ignored.
                if (_odxEnvironmentFile != null)
                    RefreshScroll();
            };
            // Each header is given the control it collapses, and every collapse or expand
            // recomputes the row sizes of tlpData.
            labelTable.Content = tlpTable;
            labelTable.ToggleClicked += (s, a) => AdjustScrollBar();

            labelNodes.Content = dgvNodes;
            labelNodes.ToggleClicked += (s, a) => AdjustScrollBar();
            (_linkAddNode = labelNodes.AddLink("Add Node")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddNode_LinkClicked);

            labelColumns.Content = dgvColumns;
            labelColumns.ToggleClicked += (s, a) => AdjustScrollBar();
            // Only links whose state changes later are stored in fields; Add Column stays as
            // created.
            labelColumns.AddLink("Add Column").LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddColumn_LinkClicked);
            (_linkAddIndex = labelColumns.AddLink("Add Indexing")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddIndexing_LinkClicked);
            (_linkRecommend = labelColumns.AddLink("Suggest Indexing")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkRecommend_LinkClicked);
            (_linkDelIndex = labelColumns.AddLink("Remove Indexing")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkRemoveIndexing_LinkClicked);

            labelConstraints.Content = dgvConstraints;
            labelConstraints.ToggleClicked += (s, a) => AdjustScrollBar();
            labelConstraints.AddLink("Add Constraint").LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddConstraint_LinkClicked);
            (_linkResConstraint = labelConstraints.AddLink("Reset Order")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkRestoreConstraint_LinkClicked);
            // Reset Order links start with Tag false to match their not-yet-used state.
            _linkResConstraint.Tag = false;

            labelIndexes.Content = dgvIndexes;
            labelIndexes.ToggleClicked += (s, a) => AdjustScrollBar();
            labelIndexes.AddLink("Add Index").LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddIndex_LinkClicked);
            (_linkResIndex = labelIndexes.AddLink("Reset Order")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkRestoreIndex_LinkClicked);
            _linkResIndex.Tag = false;

            labelIndexGroups.Content = dgvIndexGroups;
            labelIndexGroups.ToggleClicked += (s, a) => AdjustScrollBar();
            (_linkAddIndexGroup = labelIndexGroups.AddLink("Add Index Group")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddIndexGroup_LinkClicked);
            (_linkResIndexGroup = labelIndexGroups.AddLink("Reset Order")).LinkClicked += new LinkLabelLinkClickedEventHandler(linkRestoreIndexGroup_LinkClicked);
            _linkResIndexGroup.Tag = false;

            // Button 0 is Design; toggleTabControl_ButtonClicked treats any other index as a
            // request to leave this panel for the environment node.
            toggleTabControl.AddButtons(new string[] { "Design", "Maintenance", "Activity" });
        }

        /// <summary>
        /// Binds the panel to a tree node and builds grid columns and event subscriptions.
        /// UpdatePanel only fills rows and relies on the columns made here, so this runs first and
        /// once per panel.
        /// </summary>
        public void InitializePanel(WelnetixTreeNodeTable treeNode)
        {
            _tableNode = treeNode;
            _odxEnvironmentFile = treeNode.OdxEnvironmentFile;
            _odxTable = treeNode.OdxTable;
            SuspendLayout();

            // Table toggle control
            toggleTabControl.SelectedIndex = 0;

            basicAdvancedToggle.Initialize(_controller, _odxEnvironmentFile);
            // In basic mode the node and index group sections and their Add menu items are hidden.
            // Rows 2 and 10 switch to AutoSize so the hidden sections take none of the percentage
            // height.
            if (!_odxEnvironmentFile.AdvancedMode)
            {
                labelNodes.Visible = dgvNodes.Visible = labelNodeSeparator.Visible = 
                    labelIndexGroups.Visible = dgvIndexGroups.Visible = labelIndexSeparator.Visible =
                    tsbAddNode.Visible = tsbAddIndexGroup.Visible = false;
                tlpData.RowStyles[2].SizeType = tlpData.RowStyles[10].SizeType = SizeType.AutoSize;
            }

            // Shows the plain name on the tree node and disables Save until something changes.
            UpdateText(false);
            InitializeNodeGrid();
            InitializeColumnGrid();
            InitializeConstraintGrid();
            InitializeIndexGrid();
            InitializeIndexGroupGrid();
            ResumeLayout();
        }

        /// <summary>
        /// Reloads every control from _odxTable. Bindings are made with _inProgress set, node
        /// fields or node grid are chosen by the first node, and every grid is redisplayed. Layout
        /// is resumed and _inProgress cleared in finally, even if a step throws.
        /// </summary>
        public void UpdatePanel()
        {
            // A placeholder table has nothing to bind yet, so only the table wizard is shown.
            if (_odxTable.Name == OdxTable.NEW_TABLE)
            {
                ShowTableWizard(true);
                return;
            }
            try
            {
                this.SuspendLayout();
                _inProgress = true;
                basicAdvancedToggle.AdvancedMode = _odxEnvironmentFile.AdvancedMode;
                UpdateLinkUI();

                #region Table

                // firstSetup tells Bind whether this is the wrapper's first binding or a rebinding
                // after SetTable.
                bool firstSetup = _data == null;
                if (_data == null)
                {
                    _data = new Data(_odxTable);
                    _data.DataChanged += (s, a) =>
                    {
                        if (!_inProgress)
                            OnDataChanged();
                    };
                }
                else
                {
                    // The wrapper is kept and only repointed, so its DataChanged subscription is
                    // not duplicated.
                    _data.SetTable(_odxTable);
                }
                if (_odxTable.Name == OdxTable.NEW_TABLE)
                {
                    UpdateText(true);
                }
                _data.Bind(tbName, "Name", firstSetup);
                _data.Bind(cbRole, "Role", firstSetup);
                _data.Bind(rtbAs, "As", firstSetup);
                tbOdxType.Text = _odxTable.WelnetixTableType.ToString();
                // N0 groups thousands with no decimals, e.g. a cardinality of 1234567 shows as
                // "1,234,567" under an en-US culture.
                tbRows.Text = _odxTable.Cardinality.ToString("N0");

                #endregion

                #region Node

                // Only the first node decides the layout. If it is assigned to a node, the table
                // is shown as multi-node with the node grid; otherwise its storage fields are
                // bound to the single-node controls.
                OdxTableNode tableNode = _odxTable.Nodes[0];
                if (tableNode.Node != null)
                {
                    ShowSingleNode(false);
                    DisplayNodeGrid();
                }
                else
                {
                    firstSetup = _nodeData == null;
                    if (firstSetup)
                    {
                        _nodeData = new WelnetixPageTableNode.Data(tableNode);
                        _nodeData.DataChanged += (s, a) =>
                        {
                            if (!_inProgress)
                                OnDataChanged();
                        };
                    }
                    else
                    {
                        _nodeData.SetSource(tableNode);
                    }
                    _nodeData.Bind(tbPhysical, "Physical", firstSetup);
                    _nodeData.Bind(cbIndexMaintenance, "IndexMaintenance", firstSetup);
                    _nodeData.Bind(cbCaching, "Caching", firstSetup);
                    _nodeData.Bind(tbAutoFilter, "AutoFilter", firstSetup);
                    _nodeData.Bind(tbOptions, "Options", firstSetup);

                    // Physical may list several files separated by commas; the Relative checkbox
                    // follows only the first, e.g. "data\a.dat,c:\b.dat" checks it if
                    // IsRelativePath accepts "data\a.dat". A change to Checked raises
                    // cbRelative_CheckedChanged, which rewrites all listed paths in that form.
                    if (!string.IsNullOrWhiteSpace(tbPhysical.Text))
                    {
                        string[] files = tbPhysical.Text.Split(',');
                        cbRelative.Checked = WelnetixMethod.IsRelativePath(files[0]);
                    }

                    // DateBuilt of MinValue is taken as never built, and the label is left with
                    // whatever it showed before.
                    if (tableNode.DateBuilt != DateTime.MinValue)
                    {
                        labelIndexTime.Text = WelnetixMethod.FormatDate(tableNode.DateBuilt, true);
                    }
                    // Builds one storage line where a size of 0 reads as Unknown, e.g. data 0 and
                    // index 2048 give "Unknown (data)" followed by FormatBytes of 2048 with
                    // "(index)".
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Storage:     ");
                    if (tableNode.Filesize == 0)
                    {
                        sb.Append("Unknown (data)     ");
                    }
                    else
                    {
                        sb.Append(string.Format("{0} (data)     ", WelnetixMethod.FormatBytes(tableNode.Filesize, false)));
                    }
                    if (tableNode.IndexFilesize == 0) 
                    {
                        sb.Append("Unknown (index)");
                    }
                    else
	                {
		                 sb.Append(string.Format("{0} (index)", WelnetixMethod.FormatBytes(tableNode.IndexFilesize, false)));
	                }

                    labelStorage.Text = sb.ToString();

                    // In single-node layout the node grid is hidden, and its rows are cleared so
                    // no rows from a previously shown table remain.
                    ShowSingleNode(true);
                    dgvNodes.SuspendLayout();
                    dgvNodes.Rows.Clear();
                    dgvNodes.ResumeLayout();
                }

                #endregion

                #region Column/Constraint

                // Applies the role-dependent visibility (SQL box, index maintenance) for the role
                // just bound.
                cbRole_SelectedIndexChanged(this, EventArgs.Empty);
                DisplayColumnGrid();
                DisplayConstraintGrid();

                #endregion

                #region Index/Index Group

                DisplayIndexGrid();
                DisplayIndexGroupGrid();

                #endregion

                // Loading always returns to Design and records view mode 0 in the file, so
                // toggleTabControl_ButtonClicked later reacts only to a real change.
                toggleTabControl.SelectedIndex = 0;
                _odxEnvironmentFile.ViewMode = toggleTabControl.SelectedIndex;
            }
            finally
            {
                this.ResumeLayout();
                _inProgress = false;
            }
        }

        /// <summary>
        /// Recomputes each grid's height and the row sizes of tlpData, then puts the cursor in the
        /// name box with its text selected, or in the wizard's name field when the table box is
        /// hidden.
        /// </summary>
        public void RefreshScroll()
        {
            dgvNodes.AdjustHeight(0);
            dgvColumns.AdjustHeight(0);
            dgvConstraints.AdjustHeight(0);
            dgvIndexes.AdjustHeight(0);
            dgvIndexGroups.AdjustHeight(0);

            AdjustScrollBar();

            if (tbName.Visible)
            {
                tbName.Focus();
                tbName.Select(0, tbName.Text.Length);
            }
            else if (_wizTable != null)
            {
                _wizTable.SetNameFocus();
            }
        }

        /// <summary>
        /// Commits any cell still being edited in all five grids, so typed values reach the model
        /// objects in the row Tags.
        /// </summary>
        public void EndEdit()
        {
            dgvNodes.EndEdit();
            dgvColumns.EndEdit();
            dgvConstraints.EndEdit();
            dgvIndexes.EndEdit();
            dgvIndexGroups.EndEdit();
        }

        /// <summary>
        /// Switches to Maintenance (index 1) and calls the click handler directly, so ViewMode,
        /// UpdateTable and the move to the environment node happen as for a user click. The task
        /// then runs only if the selected explorer node is an environment node.
        /// </summary>
        public void PerformToolUpdate(string task)
        {
            if (toggleTabControl.SelectedIndex != 1)
            {
                toggleTabControl.SelectedIndex = 1;
                toggleTabControl_ButtonClicked(toggleTabControl, EventArgs.Empty);
            }
            WelnetixTreeNodeEnvironment envNode = _controller.Explorer.SelectedNode as WelnetixTreeNodeEnvironment;
            if (envNode != null)
                envNode.ExecuteUpdate(task);
        }

        /// <summary>
        /// Marks the tree node text with '*' while modified, e.g. "ORDERS" becomes "ORDERS*". The
        /// node's Text is written only when that string changes, and Save is enabled exactly when
        /// modified is true.
        /// </summary>
        private void UpdateText(bool modified)
        {
            string newName = modified ? _odxTable.Name + "*" : _odxTable.Name;
            if (_tableName != newName)
                _tableName = _tableNode.Text = newName;
            tsbSave.Enabled = modified;
        }

        #endregion

        #region Wizard

        /// <summary>
        /// visible true hides the table sections and the toolbar row (height 0) and puts the table
        /// wizard in tlpTable's cell; false restores the normal sections. On restore, the node
        /// header comes back for grid environments or advanced mode, and index groups only in
        /// advanced mode.
        /// </summary>
        private void ShowTableWizard(bool visible)
        {
            labelTableSeparator.Visible = labelColumns.Visible = labelColumnSeparator.Visible =
                labelConstraints.Visible = labelConstraintSeparator.Visible = labelIndexes.Visible = tlpTable.Visible = !visible;
            if (visible)
            {
                tlpTool.RowStyles[0].Height = 0;
                labelToolSeparator.Visible = false;
                labelNodes.Visible = labelNodeSeparator.Visible = dgvNodes.Visible = 
                    labelIndexSeparator.Visible = labelIndexGroups.Visible = dgvIndexGroups.Visible = false;
            }
            else
            {
                tlpTool.RowStyles[0].Height = 32;
                labelToolSeparator.Visible = true;
                if (_odxEnvironmentFile.OdxEnvironment.IsGrid)
                    labelNodes.Visible = labelNodeSeparator.Visible = true;
                if (_odxEnvironmentFile.AdvancedMode)
                    labelNodes.Visible = labelNodeSeparator.Visible = 
                        labelIndexSeparator.Visible = labelIndexGroups.Visible = dgvIndexGroups.Visible = true;
            }
            tlpData.SuspendLayout();
            // Runs only the first time: creates and wires both wizard pages and loads the table
            // into the table page. It also sets every tlpData row to AutoSize except row 4, the
            // column area, which keeps a percentage height.
            if (_wizTable == null)
            {
                _wizColumns = new WelnetixPageWizardColumns();
                _wizColumns.ActiveChanged += (s, a) => ShowColumnWizard(_wizColumns.Active, false);
                _wizColumns.RecommendIndexes += (s, a) => RecommendIndexes();
                _wizColumns.CancelRecommend += (s, a) => CancelRecommend();
                _wizColumns.NewTableCancelled += OnNewTableCancelled;
                _wizColumns.NewTableCompleted += OnNewTableCompleted;

                _wizTable = new WelnetixPageWizardTable();
                _wizTable.Margin = new Padding(0);
                _wizTable.WizardColumns = _wizColumns;
                _wizTable.NewTableCancelled += OnNewTableCancelled;
                _wizTable.InitializePage(_odxEnvironmentFile);
                // The wizard pages edit the same OdxTable instance that the panel shows after
                // completion.
                _wizTable.EditTable(_odxTable, true);

                foreach (RowStyle rs in tlpData.RowStyles)
                    rs.SizeType = SizeType.AutoSize;
                tlpData.RowStyles[4].SizeType = SizeType.Percent;
            }
            Control oldControl, newControl;
            if (visible)
            {
                oldControl = tlpTable;
                newControl = _wizTable;
            }
            else
            {
                oldControl = _wizTable;
                newControl = tlpTable;
            }
            // Swaps controls only when the new one is absent, putting it in the old one's cell,
            // e.g. tlpTable at column 1 row 0 is replaced by the wizard at column 1 row 0.
            if (!tlpData.Controls.Contains(newControl))
            {
                TableLayoutPanelCellPosition tlpCell = tlpData.GetCellPosition(oldControl);
                tlpData.Controls.Remove(oldControl);
                tlpData.Controls.Add(newControl, tlpCell.Column, tlpCell.Row);
            }
            // The header's Content follows the swap so collapsing hides whichever control is
            // showing.
            labelTable.Content = newControl;
            tlpData.ResumeLayout();
        }

        /// <summary>
        /// wizVisible puts the column wizard in dgvColumns' cell and hides the table wizard's
        /// buttons. Otherwise the grid returns, and it, its header and the header's links are shown
        /// only when colVisible. ActiveChanged calls it with colVisible false; completion calls it
        /// with (false, true).
        /// </summary>
        private void ShowColumnWizard(bool wizVisible, bool colVisible)
        {
            Control tlpOldControl = null, tlpNewControl = null;
            tlpData.SuspendLayout();
            labelColumns.Visible = labelTableSeparator.Visible = wizVisible ? true : colVisible;
            labelColumns.ShowLinks(colVisible);
            _wizTable.DisplayButtons(!wizVisible);

            if (wizVisible)
            {
                tlpOldControl = dgvColumns;
                tlpNewControl = _wizColumns;
            }
            else
            {
                tlpOldControl = _wizColumns;
                tlpNewControl = dgvColumns;
            }
            if (!tlpData.Controls.Contains(tlpNewControl))
            {
                TableLayoutPanelCellPosition tlpControl = tlpData.GetCellPosition(tlpOldControl);
                tlpData.Controls.Remove(tlpOldControl);
                tlpData.Controls.Add(tlpNewControl, tlpControl.Column, tlpControl.Row);
            }
            labelColumns.Content = tlpNewControl;
            tlpNewControl.Visible = wizVisible ? true : colVisible;
            tlpData.ResumeLayout();
        }

        /// <summary>
        /// After the wizard finishes, the normal layout returns, the panel is reloaded from the
        /// table, the scroll and focus are refreshed, and the file is marked modified.
        /// </summary>
        private void OnNewTableCompleted(object sender, EventArgs e)
        {
            ShowTableWizard(false);
            ShowColumnWizard(false, true);
            UpdatePanel();
            RefreshScroll();
            OnDataChanged();
        }

        /// <summary>
        /// Cancelling the wizard removes the placeholder table through the controller.
        /// </summary>
        private void OnNewTableCancelled(object sender, EventArgs e)
        {
            _controller.DeleteTable(_tableNode, _odxTable);
        }

        #endregion

        #region Node

        /// <summary>
        /// For a single-node table in basic mode, role, type, caching, index maintenance and auto
        /// filter are hidden. Otherwise the node section shows only for multi-node tables, and the
        /// storage settings and statistics only for single-node ones. Physical and Options always
        /// follow singleNode, and Browse and Relative also need a local connection.
        /// </summary>
        private void ShowSingleNode(bool singleNode)
        {
            if (singleNode && !_odxEnvironmentFile.AdvancedMode)
            {
                labelRole.Visible = cbRole.Visible = labelOdxType.Visible = tbOdxType.Visible =
                    labelCaching.Visible = cbCaching.Visible = labelIndexMaintenance.Visible = cbIndexMaintenance.Visible =
                    labelAutoFilter.Visible = tbAutoFilter.Visible = false;
            }
            else
            {
                labelNodes.Visible = dgvNodes.Visible = labelNodeSeparator.Visible = tsbAddNode.Visible = !singleNode;
                tlpData.RowStyles[2].SizeType = singleNode ? SizeType.AutoSize : SizeType.Percent;
                labelIndexMaintenance.Visible = cbIndexMaintenance.Visible = labelCaching.Visible = cbCaching.Visible =
                    labelAutoFilter.Visible = tbAutoFilter.Visible = tlpStatistics.Visible = singleNode;
            }
            labelOptions.Visible = tbOptions.Visible = labelPhysical.Visible = tbPhysical.Visible = singleNode;
            cbRelative.Visible = buttonBrowse.Visible = singleNode && _odxEnvironmentFile.OdxConnection.IsLocal;
        }

        /// <summary>
        /// Column order matters: DisplayNodeRow writes cells 0 to 4 by position as name, physical,
        /// partition, rows and date modified. Physical and Partition By get fill weights 30 and 70,
        /// splitting the remaining width 3 to 7 where fill sizing applies.
        /// </summary>
        private void InitializeNodeGrid()
        {
            dgvNodes.SuspendLayout();
            dgvNodes.AddColumn("Name", "Node Name", 200, DataGridViewContentAlignment.NotSet).ReadOnly = true;

            _nodePhysical = dgvNodes.AddColumn("ColumnPhysical", "Physical", 0, DataGridViewContentAlignment.NotSet);
            _nodePhysical.FillWeight = 30;
            _nodePartition = dgvNodes.AddColumn("ColumnPartitionBy", "Partition By", 0, DataGridViewContentAlignment.NotSet);
            _nodePartition.FillWeight = 70;
            dgvNodes.AddNumericColumn("Rows", "Rows", 100, DataGridViewContentAlignment.MiddleRight, false).ReadOnly = true;
            dgvNodes.AddColumn("ColumnDateModified", "Date Modified", 140, DataGridViewContentAlignment.NotSet).ReadOnly = true;

            _nodeEdit = dgvNodes.AddImageColumn("Edit", "", Properties.Resources.edit);
            _nodeDelete = dgvNodes.AddImageColumn("Delete", "", Properties.Resources.delete);

            dgvNodes.ResumeLayout();
        }

        /// <summary>
        /// Subscribes to the column grid before Initialize. A rename is read from cell 1 of the row
        /// and written to the OdxColumn, the constraint grid is redisplayed, and the index grid is
        /// redisplayed only when the column has indexes other than its own single column index. For
        /// example, Index equal to Indexes[0] with one entry skips it, while a null Index or two
        /// entries refreshes it.
        /// </summary>
        private void InitializeColumnGrid()
        {
            dgvColumns.NameChanged += new DataGridViewCellEventHandler((s, a) =>
            {
                OdxColumn odxCol = dgvColumns.GetOdxColumn(a.RowIndex);
                if (odxCol == null)
                    return;
                string name = dgvColumns[1, a.RowIndex].Value as string;
                if (name != odxCol.Name)
                {
                    odxCol.Name = name;
                    DisplayConstraintGrid();
                    if (odxCol.Indexes != null)
                    {
                        if (odxCol.Index == null || odxCol.Indexes.Length > 1 || !ReferenceEquals(odxCol.Index, odxCol.Indexes[0]))
                            DisplayIndexGrid();
                    }
                }
                // The file is marked modified even when the name turned out unchanged.
                OnDataChanged();
            });
            dgvColumns.DatatypeChanged += (s, a) => OnDataChanged();
            dgvColumns.IndexTypeChanged += (s, a) => OnDataChanged();
            dgvColumns.IndexOptionsChanged += (s, a) => OnDataChanged();
            dgvColumns.UsageChanged += (s, a) => OnDataChanged();
            // A deleted column changes the grid height, so row sizes are recomputed as well.
            dgvColumns.ColumnDeleted += (s, a) =>
                {
                    OnDataChanged();
                    AdjustScrollBar();
                };
            dgvColumns.Initialize(_odxEnvironmentFile);
        }

        private void InitializeConstraintGrid()
        {
            dgvConstraints.DataChanged += (s, a) => OnDataChanged();
            dgvConstraints.ConstraintDeleted += (s, a) =>
                {
                    OnDataChanged();
                    AdjustScrollBar();
                };
            dgvConstraints.Initialize(_odxEnvironmentFile);
        }

        /// <summary>
        /// Cell order used by DisplayIndexRow: 0 name, 1 type combo, 2 column names, 3 options,
        /// then Edit, Delete and an order column.
        /// </summary>
        private void InitializeIndexGrid()
        {
            dgvIndexes.SuspendLayout();
            dgvIndexes.AddColumn("Name", "Index Name", 200, DataGridViewContentAlignment.NotSet);
            DataGridViewComboBoxColumn cb = dgvIndexes.AddComboBoxColumn("Type", "Type", 100, WelnetixEnum.GetEnumStringValues(typeof(OdxIndexType)));
            // The grid reuses its combo editor, so the handler is removed before it is added to
            // keep exactly one subscription.
            dgvIndexes.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler((s, a) =>
                {
                    ComboBox combo = a.Control as ComboBox;
                    if (combo != null)
                    {
                        combo.SelectedIndexChanged -= new EventHandler(dgvIndexes_SelectedIndexChanged);
                        combo.SelectedIndexChanged += new EventHandler(dgvIndexes_SelectedIndexChanged);
                    }
                });

            // Without an enterprise license the Inverted and Index types are not offered. Column
            // is never offered, since this grid lists only indexes whose IsColumnIndex is false.
            if (!_odxEnvironmentFile.OdxConnection.IsEnterpriseLicense)
            {
                cb.Items.Remove(OdxIndexType.Inverted.ToString());
                cb.Items.Remove(OdxIndexType.Index.ToString());
            }
            cb.Items.Remove(OdxIndexType.Column.ToString());

            dgvIndexes.AddColumn("Column", "Column Names", 300, DataGridViewContentAlignment.NotSet).ReadOnly = true;

            WelnetixIndexOptions.GridColumn opt = new WelnetixIndexOptions.GridColumn();
            opt.Name = "IndexOptions";
            opt.HeaderText = "Index Options";
            opt.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvIndexes.Columns.Add(opt);

            _indexEdit = dgvIndexes.AddImageColumn("Edit", "", Properties.Resources.edit);
            _indexDelete = dgvIndexes.AddImageColumn("Delete", "", Properties.Resources.delete);
            dgvIndexes.AddOrderColumn();

            // EditOnEnter starts editing as soon as a cell is entered, so the type combo opens
            // without an extra click.
            dgvIndexes.EditMode = DataGridViewEditMode.EditOnEnter;

            dgvIndexes.ResumeLayout();
        }

        /// <summary>
        /// DisplayIndexGroupRow writes cell 0 as the group name and cell 1 as its index names.
        /// </summary>
        private void InitializeIndexGroupGrid()
        {
            dgvIndexGroups.SuspendLayout();
            dgvIndexGroups.AddColumn("Name", "Group Name", 200, DataGridViewContentAlignment.NotSet);
            dgvIndexGroups.AddColumn("IndexNames", "Index Names", 0, DataGridViewContentAlignment.NotSet);
            _groupEdit = dgvIndexGroups.AddImageColumn("Edit", "", Properties.Resources.edit);
            _groupDelete = dgvIndexGroups.AddImageColumn("Delete", "", Properties.Resources.delete);
            dgvIndexGroups.AddOrderColumn();
            dgvIndexGroups.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds every node row from _odxTable.Nodes, then refreshes the delete column, the
        /// header and the Add Node availability.
        /// </summary>
        private void DisplayNodeGrid()
        {
            dgvNodes.SuspendLayout();
            dgvNodes.Rows.Clear();
            foreach (OdxTableNode tblNode in _odxTable.Nodes)
            {
                AddNodeRow(tblNode);
            }
            dgvNodes.AdjustDeleteColumn();
            dgvNodes.ResumeLayout();
            labelNodes.RefreshContent();
            UpdateAddNodeUI();
        }

        /// <summary>
        /// The row's Tag keeps the OdxTableNode so edits and validation can find it again with
        /// GetOdxTableNode.
        /// </summary>
        private DataGridViewRow AddNodeRow(OdxTableNode tblNode)
        {
            DataGridViewRow row = dgvNodes.Rows[dgvNodes.Rows.Add()];
            row.Tag = tblNode;
            DisplayNodeRow(row, tblNode);
            return row;
        }

        private void DisplayNodeRow(DataGridViewRow row, OdxTableNode tblNode)
        {
            // An unassigned node shows an empty name, and a DateModified of MinValue shows as an
            // empty string.
            row.Cells[0].Value = tblNode.Node == null ? null : tblNode.Node.Name;
            row.Cells[1].Value = tblNode.Physical;
            row.Cells[2].Value = tblNode.PartitionBy;
            row.Cells[3].Value = tblNode.Cardinality;
            row.Cells[4].Value = tblNode.DateModified == DateTime.MinValue ? "" : tblNode.DateModified.ToString();
        }

        private void DisplayColumnGrid()
        {
            dgvColumns.DisplayRows(_odxTable);
            labelColumns.RefreshContent();
        }

        private void DisplayConstraintGrid()
        {
            dgvConstraints.DisplayRows(_odxTable);
            labelConstraints.RefreshContent();
        }

        /// <summary>
        /// Skips column indexes, so grid row j is the j-th non-column index of _odxTable.Indexes,
        /// which UpdateIndexOrder relies on when writing order back.
        /// </summary>
        private void DisplayIndexGrid()
        {
            dgvIndexes.SuspendLayout();
            dgvIndexes.Rows.Clear();
            foreach (OdxIndex odxIndex in _odxTable.Indexes)
            {
                if (!odxIndex.IsColumnIndex)
                    AddIndexRow(odxIndex);
            }
            // Mono's grid begins editing a first new row before its values are set, and its editor
            // keeps that text: it is refreshed to show the name.
            if (dgvIndexes.IsCurrentCellInEditMode && dgvIndexes.CurrentCell.EditType != null)
                dgvIndexes.RefreshEdit();
            dgvIndexes.ResumeLayout();
            labelIndexes.RefreshContent();
        }

        private DataGridViewRow AddIndexRow(OdxIndex odxIndex)
        {
            DataGridViewRow row = dgvIndexes.Rows[dgvIndexes.Rows.Add()];
            row.Tag = odxIndex;
            DisplayIndexRow(row, odxIndex, false);
            return row;
        }

        /// <summary>
        /// The options cell keeps one WelnetixIndexOptions per row: it is created with the current
        /// advanced-mode flag on first display and only repointed later. With refresh set, the
        /// whole grid repaints.
        /// </summary>
        private void DisplayIndexRow(DataGridViewRow row, OdxIndex odxIndex, bool refresh)
        {
            row.Cells[0].Value = odxIndex.Name;
            row.Cells[1].Value = odxIndex.Type.ToString();
            row.Cells[2].Value = odxIndex.ColumnNames;
            WelnetixIndexOptions opt = row.Cells[3].Value as WelnetixIndexOptions;
            if (opt == null)
                row.Cells[3].Value = new WelnetixIndexOptions(odxIndex, _odxEnvironmentFile.AdvancedMode);
            else
                opt.OdxIndex = odxIndex;
            if (refresh)
                dgvIndexes.Refresh();
        }

        /// <summary>
        /// Rebuilds the group rows and then shows or hides Add Index Group according to whether any
        /// index exists.
        /// </summary>
        private void DisplayIndexGroupGrid()
        {
            dgvIndexGroups.SuspendLayout();
            dgvIndexGroups.Rows.Clear();
            foreach (OdxIndexGroup grp in _odxTable.IndexGroups)
            {
                AddIndexGroupRow(grp);
            }
            dgvIndexGroups.ResumeLayout();
            labelIndexGroups.RefreshContent();
            UpdateAddIndexGroupUI();
        }

        private DataGridViewRow AddIndexGroupRow(OdxIndexGroup idxGroup)
        {
            DataGridViewRow row = dgvIndexGroups.Rows[dgvIndexGroups.Rows.Add()];
            row.Tag = idxGroup;
            DisplayIndexGroupRow(row, idxGroup);
            return row;
        }

        private void DisplayIndexGroupRow(DataGridViewRow row, OdxIndexGroup idxGroup)
        {
            row.Cells[0].Value = idxGroup.Name;
            row.Cells[1].Value = idxGroup.IndexNames;
        }

        /// <summary>
        /// Throws instead of returning null when the row's Tag is missing or of another type.
        /// </summary>
        private OdxTableNode GetOdxTableNode(DataGridViewRow row)
        {
            OdxTableNode odxTableNode = row.Tag as OdxTableNode;
            if (odxTableNode == null)
                throw new Exception("Internal error (null tblnode)");
            return odxTableNode;
        }

        private OdxIndex GetOdxIndex(DataGridViewRow row)
        {
            OdxIndex odxIndex = row.Tag as OdxIndex;
            if (odxIndex == null)
                throw new Exception("Internal error (null index)");
            return odxIndex;
        }

        private OdxIndexGroup GetOdxIndexGroup(DataGridViewRow row)
        {
            OdxIndexGroup idxGroup = row.Tag as OdxIndexGroup;
            if (idxGroup == null)
                throw new Exception("Internal error (null index group)");
            return idxGroup;
        }

        /// <summary>
        /// Removes the row at its current index; adjust refreshes the grid's delete column
        /// afterwards.
        /// </summary>
        private void DeleteGridRow(WelnetixDataGridView dgv, DataGridViewRow row, bool adjust)
        {
            dgv.SuspendLayout();
            dgv.Rows.RemoveAt(row.Index);
            if (adjust)
                dgv.AdjustDeleteColumn();
            dgv.ResumeLayout();
        }

        /// <summary>
        /// After a group changes, each member index's display is refreshed: the column grid row for
        /// indexes bound to a column, and the index grid row matched by name.
        /// </summary>
        private void UpdateIndexOptions(OdxIndexGroup idxGroup)
        {
            foreach (OdxIndexGroupIndex groupIndex in idxGroup.Indexes)
            {
                if (groupIndex.Index.Column != null)
                    dgvColumns.UpdateColumnRow(groupIndex.Index.Column);
                UpdateIndexRow(groupIndex.Index);
            }
        }

        /// <summary>
        /// If ChangeIndexType throws, the error is shown and the row is not redisplayed.
        /// </summary>
        private void UpdateIndexType(DataGridViewRow row, OdxIndex odxIndex, string indexType)
        {
            try
            {
                odxIndex.ChangeIndexType(indexType);
                DisplayIndexRow(row, odxIndex, true);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Redisplays the first index row with the same Name. Column indexes have no row here, so
        /// nothing happens for them.
        /// </summary>
        private void UpdateIndexRow(OdxIndex odxIndex)
        {
            OdxIndex nextIdx;

            foreach (DataGridViewRow row in dgvIndexes.Rows)
            {
                nextIdx = GetOdxIndex(row);
                if (nextIdx.Name == odxIndex.Name)
                {
                    DisplayIndexRow(row, odxIndex, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Adding a node stays possible while the table has fewer nodes than its database, e.g. 2
        /// of 3 enables it and 3 of 3 hides the link and disables the menu item.
        /// </summary>
        private void UpdateAddNodeUI()
        {
            _linkAddNode.Visible = tsbAddNode.Enabled = _odxTable.Nodes.Length != _odxTable.Database.Nodes.Length;
        }

        /// <summary>
        /// An index group needs indexes, so both Add Index Group entries depend on Indexes.Length
        /// being non-zero.
        /// </summary>
        private void UpdateAddIndexGroupUI()
        {
            _linkAddIndexGroup.Visible = tsbAddIndexGroup.Enabled = _odxTable.Indexes.Length != 0;
        }

        /// <summary>
        /// Add Indexing is enabled if any column lacks a simple index, and Remove Indexing if any
        /// column has one; the scan stops once both are on. A table with no columns leaves both
        /// disabled.
        /// </summary>
        private void UpdateLinkUI()
        {
            _linkAddIndex.Enabled = _linkDelIndex.Enabled = false;
            foreach (OdxColumn odxCol in _odxTable.Columns)
            {
                if (odxCol.hasSimpleIndex)
                    _linkDelIndex.Enabled = true;
                else
                    _linkAddIndex.Enabled = true;
                if (_linkAddIndex.Enabled && _linkDelIndex.Enabled)
                    break;
            }
        }

        /// <summary>
        /// Every edit path ends here: the environment file is flagged modified, the '*' is added,
        /// and Save is enabled.
        /// </summary>
        private void OnDataChanged()
        {
            _odxEnvironmentFile.SetModifiedFlag(true);
            UpdateText(true);
        }

        private void AdjustScrollBar()
        {
            AdjustScrollBar(null);
        }

        /// <summary>
        /// Sizes the rows of tlpData so fully visible grids shrink to their content and grids that
        /// need scrolling share the percentage height. rowIndexes pairs with grids by position:
        /// columns row 4, constraints 6, indexes 8, nodes 2, groups 10. In basic mode only the
        /// first three pairs are used, since nodes and groups are hidden.
        /// </summary>
        private void AdjustScrollBar(DataGridView currentGrid)
        {
            int[] rowIndexes = new int[] { 4, 6, 8, 2, 10 };
            DataGridView[] grids = new DataGridView[] { dgvColumns, dgvConstraints, dgvIndexes, dgvNodes, dgvIndexGroups };
            int lastRow = _odxEnvironmentFile.AdvancedMode ? 5 : 3;

            // While the table wizard occupies tlpData, the wizard does its own scrolling and the
            // grid rows are left alone.
            if (tlpData.Controls.Contains(_wizTable))
            {
                _wizTable.RefreshScroll();
                return;
            }

            // All handled rows start as Percent so each grid is measured at its shared height
            // before deciding.
            for (int i = 0; i < lastRow; ++i)
            {
                tlpData.RowStyles[rowIndexes[i]].SizeType = SizeType.Percent;
            }
            // A grid whose displayed row count equals its row count needs no scrolling and becomes
            // AutoSize. Earlier grids still at Percent are checked again, since the freed height
            // can let them show all their rows too.
            for (int i = 0; i < lastRow; ++i)
            {
                if (grids[i].DisplayedRowCount(false) == grids[i].Rows.Count)
                {
                    tlpData.RowStyles[rowIndexes[i]].SizeType = SizeType.AutoSize;
                    for (int j = 0; j < i; ++j)
                    {
                        if (tlpData.RowStyles[rowIndexes[j]].SizeType == SizeType.Percent &&
                            grids[j].DisplayedRowCount(false) == grids[j].Rows.Count)
                        {
                            tlpData.RowStyles[rowIndexes[j]].SizeType = SizeType.AutoSize;
                        }
                    }
                }
            }
            // After a row is added to currentGrid, it scrolls to the end, e.g. 12 rows with 5
            // displayed sets the first displayed row to 7 so rows 7 to 11 show.
            if (currentGrid != null && currentGrid.DisplayedRowCount(false) != currentGrid.Rows.Count)
            {
                int rowsBelow = currentGrid.Rows.Count - currentGrid.DisplayedRowCount(false);
                if (rowsBelow < 0)
                    rowsBelow = 0;
                currentGrid.FirstDisplayedScrollingRowIndex = rowsBelow;
            }
        }

        /// <summary>
        /// Copies the grid's column order into the table's Columns array slot by slot, then
        /// recomputes column offsets for the new order.
        /// </summary>
        private void UpdateColumnOrder(bool visible)
        {
            // Update the column order
            for (int i = 0; i < _odxTable.Columns.Length; i++)
            {
                _odxTable.Columns[i] = dgvColumns.GetOdxColumn(i);
            }
            _odxTable.UpdateColumnOffsets();
        }

        /// <summary>
        /// Writes constraints back in grid order from each row's Tag, then shows the Reset Order
        /// link after a drag or hides it after a reset.
        /// </summary>
        private void UpdateConstraintOrder(bool visible)
        {
            // Update the constraint order
            for (int i = 0; i < _odxTable.Constraints.Length; i++)
            {
                _odxTable.Constraints[i] = dgvConstraints.Rows[i].Tag as OdxConstraint;
            }
            _linkResConstraint.Visible = visible;
            _linkResConstraint.Tag = visible;
        }

        /// <summary>
        /// Only slots holding non-column indexes are overwritten, in grid order, so column indexes
        /// keep their positions. For example, Indexes [C1, A, C2, B] with grid rows [B, A] becomes
        /// [C1, B, C2, A].
        /// </summary>
        private void UpdateIndexOrder(bool visible)
        {
            // Update the index order
            int j = 0, indexes = _odxTable.Indexes.Length;
            for (int i = 0; i < indexes; i++)
            {
                if (!_odxTable.Indexes[i].IsColumnIndex)
                {
                    _odxTable.Indexes[i] = dgvIndexes.Rows[j++].Tag as OdxIndex;
                }
            }
            _linkResIndex.Visible = visible;
            _linkResIndex.Tag = visible;
        }

        /// <summary>
        /// Writes group order back from the grid rows and sets the Reset Order link to match.
        /// </summary>
        private void UpdateIndexGroupOrder(bool visible)
        {
            // Update the index group order
            for (int i = 0; i < _odxTable.IndexGroups.Length; i++)
            {
                _odxTable.IndexGroups[i] = dgvIndexGroups.Rows[i].Tag as OdxIndexGroup;
            }
            _linkResIndexGroup.Visible = visible;
            _linkResIndexGroup.Tag = visible;
        }
        #endregion

        #region Suggest Index

        /// <summary>
        /// Cancels the running command if there is one and sets the flag that RecommendIndexes
        /// checks after reading.
        /// </summary>
        private void CancelRecommend()
        {
            if (_recOdbcCommand != null)
            {
                _recOdbcCommand.Cancel();
            }
            _cancelled = true;
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread. It saves the environment to a temporary file, runs a
        /// recommendation statement for this table over an ODBC connection on that file, and builds
        /// a new OdxEnvironment from the reader. The table with the same database and table names
        /// then replaces this one in its database's Tables array and in the panel and tree node.
        /// The temporary environment is dropped in finally.
        /// </summary>
        private void RecommendIndexes()
        {
            string tempFileName = null;
            try
            {
                _cancelled = false;
                // Names are placed inside single quotes with each quote doubled by EscapeQuotes,
                // e.g. O'NEIL becomes O''NEIL. The sample count is passed through as written.
                string recommendSql = string.Format("$helper with recommend,recommend_sample=10000,recommend_existing=ignore,recommend_tablelist='{0}.{1}'", 
                    EscapeQuotes(_odxTable.Database.Name), EscapeQuotes(_odxTable.Name));
                tempFileName = _odxEnvironmentFile.SaveToTempFile();
                using (OdbcConnection odbcConnection = _odxEnvironmentFile.OdxConnection.GetOdbcConnection(null, tempFileName))
                {
                    using (OdbcCommand odbcCommand = new OdbcCommand(recommendSql, odbcConnection))
                    {
                        _recOdbcCommand = odbcCommand;
                        // A CommandTimeout of 0 lets the ODBC command wait without a time limit.
                        odbcCommand.CommandTimeout = 0;
                        OdxEnvironment recEnvironment = new OdxEnvironment();
                        recEnvironment.Initialize(odbcCommand.ExecuteReader());
                        // A cancel surfaces as an exception, so no table is replaced, and the
                        // worker reports it through RunWorkerCompleted as its Error.
                        if (_cancelled)
                            throw new Exception("Cancelled");

                        OdxTable recTable = null;
                        foreach (OdxDatabase db in recEnvironment.Databases)
                        {
                            if (db.Name == _odxTable.Database.Name)
                            {
                                foreach (OdxTable tbl in db.Tables)
                                {
                                    if (tbl.Name == _odxTable.Name)
                                    {
                                        recTable = tbl;
                                        break;
                                    }
                                }
                                if (recTable != null)
                                    break;
                            }
                        }
                        if (recTable != null)
                        {
                            // The recommended table is attached to the existing database object
                            // rather than to the temporary environment's database.
                            recTable.Database = _odxTable.Database;
                            for (int i = 0; i < _odxTable.Database.Tables.Length; i++)
                            {
                                // The slot is found by reference rather than by name. The panel's
                                // own _odxTable and its tree node's are switched only when that
                                // slot is found.
                                if (ReferenceEquals(_odxTable.Database.Tables[i], _odxTable))
                                {
                                    _odxTable.Database.Tables[i] = recTable;
                                    _odxTable = _tableNode.OdxTable = recTable;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The command reference is cleared first so a late cancel does not touch a
                // disposed command. Failures while dropping the temporary environment are
                // swallowed so they do not replace the original outcome.
                _recOdbcCommand = null;
                try
                {
                    if (tempFileName != null)
                        _odxEnvironmentFile.OdxConnection.DropEnvironment(tempFileName);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL string; null passes through as
        /// null.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// The SQL statement box shows only for the Enterprise role. In advanced mode on a non-grid
        /// environment, index maintenance is hidden for Enterprise and shown otherwise. The cast
        /// relies on the combo holding OdxTableType values.
        /// </summary>
        private void cbRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enterprise = (OdxTableType)cbRole.SelectedItem == OdxTableType.Enterprise;
            labelAs.Visible = rtbAs.Visible = enterprise;
            if (_odxEnvironmentFile.AdvancedMode && !_odxTable.Database.Environment.IsGrid)
                labelIndexMaintenance.Visible = cbIndexMaintenance.Visible = !enterprise;
        }

        /// <summary>
        /// Any cell becoming dirty in the node grid marks the file modified.
        /// </summary>
        private void dgvNodes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Writes the typed Physical or Partition By value into the row's OdxTableNode as soon as
        /// the cell validates; other columns are ignored. A formatted value that is not a string is
        /// stored as null.
        /// </summary>
        private void dgvNodes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == _nodePhysical.Index)
            {
                OdxTableNode tableNode = GetOdxTableNode(dgvNodes.Rows[e.RowIndex]);
                if (tableNode == null)
                {
                    e.Cancel = true;
                    return;
                }
                tableNode.Physical = e.FormattedValue as string;
                return;
            }
            if (e.ColumnIndex == _nodePartition.Index)
            {
                OdxTableNode tableNode = GetOdxTableNode(dgvNodes.Rows[e.RowIndex]);
                if (tableNode == null)
                {
                    e.Cancel = true;
                    return;
                }
                tableNode.PartitionBy = e.FormattedValue as string;
                return;
            }
        }

        /// <summary>
        /// Header clicks (row -1) are ignored. The Edit image opens a node page anchored on the
        /// name cell, whose changes redisplay the row and mark the file modified. Errors are shown
        /// in a message box.
        /// </summary>
        private void dgvNodes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            try
            {
                DataGridViewRow row = dgvNodes.Rows[e.RowIndex];
                if (e.ColumnIndex == _nodeEdit.Index)
                {
                    OdxTableNode tblNode = GetOdxTableNode(row);
                    if (tblNode != null)
                    {
                        WelnetixPageTableNode pageTlbNode = new WelnetixPageTableNode();
                        pageTlbNode.DataChanged += (s, a) =>
                        {
                            DisplayNodeRow(row, tblNode);
                            OnDataChanged();
                        };
                        pageTlbNode.InitializePage(tblNode);
                        pageTlbNode.Show(row.Cells[0]);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Any cell becoming dirty in the column grid marks the file modified.
        /// </summary>
        private void dgvColumns_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Names typed in column 0 are upper-cased in the cell and copied to the index while
        /// typing, e.g. "idx_a" becomes "IDX_A"; a null value counts as empty.
        /// </summary>
        private void dgvIndexes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvIndexes.CurrentCell.ColumnIndex == 0)
            {
                string name = string.Empty;
                if (dgvIndexes.CurrentCell.Value != null)
                    name = (string)dgvIndexes.CurrentCell.Value;
                name = name.ToUpper();
                dgvIndexes.CurrentCell.Value = name;
                OdxIndex odxIndex = GetOdxIndex(dgvIndexes.CurrentRow);
                if (odxIndex != null)
                    odxIndex.Name = name;
            }
            OnDataChanged();
        }

        /// <summary>
        /// The combo's text, the chosen type name, is applied to the current row's index through
        /// UpdateIndexType.
        /// </summary>
        private void dgvIndexes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null)
            {
                WelnetixMessageBox.Error("Internal error (null combobox)");
                return;
            }
            OdxIndex odxIndex = GetOdxIndex(dgvIndexes.CurrentRow);
            if (odxIndex != null)
                UpdateIndexType(dgvIndexes.CurrentRow, odxIndex, cb.Text);
        }

        /// <summary>
        /// Edit opens the index page and redisplays the row on change. Delete asks for
        /// confirmation, removes the index from the table before removing its row, then updates
        /// height, group and indexing links and row sizes.
        /// </summary>
        private void dgvIndexes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            try
            {
                DataGridViewRow row = dgvIndexes.Rows[e.RowIndex];
                if (e.ColumnIndex == _indexEdit.Index)
                {
                    OdxIndex odxIndex = GetOdxIndex(row);
                    WelnetixPageIndex idx = new WelnetixPageIndex();
                    idx.DataChanged += (s, a) =>
                        {
                            DisplayIndexRow(row, odxIndex, true);
                            OnDataChanged();
                        };
                    idx.InitializePage(_odxEnvironmentFile, odxIndex);
                    idx.Show(row.Cells[0]);
                    return;
                }
                if (e.ColumnIndex == _indexDelete.Index)
                {
                    OdxIndex odxIndex = GetOdxIndex(row);
                    if (WelnetixMessageBox.ConfirmDelete(odxIndex.Name))
                    {
                        try
                        {
                            _odxTable.DeleteIndex(odxIndex);
                            OnDataChanged();
                            DeleteGridRow(dgvIndexes, row, false);
                            dgvIndexes.AdjustHeight(0);
                            UpdateAddIndexGroupUI();
                            UpdateLinkUI();
                            AdjustScrollBar();
                        }
                        catch (Exception ex)
                        {
                            WelnetixMessageBox.Error(ex);
                        }
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Edit opens the group page; on change, member index displays, the group row and the full
        /// index grid are redisplayed. Delete removes the group from the table and grid, then
        /// refreshes its former members using the group object still held.
        /// </summary>
        private void dgvIndexGroups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            try
            {
                DataGridViewRow row = dgvIndexGroups.Rows[e.RowIndex];
                if (e.ColumnIndex == _groupEdit.Index)
                {
                    OdxIndexGroup idxGroup = GetOdxIndexGroup(row);
                    if (idxGroup != null)
                    {
                        WelnetixPageIndexGroup pageGroup = new WelnetixPageIndexGroup();
                        pageGroup.DataChanged += (s, a) =>
                           {
                               try
                               {
                                   UpdateIndexOptions(idxGroup);
                                   DisplayIndexGroupRow(row, idxGroup);
                                   DisplayIndexGrid();
                                   OnDataChanged();
                                   AdjustScrollBar();
                               }
                               catch (Exception ex)
                               {
                                   WelnetixMessageBox.Error(ex);
                               }
                           };
                        pageGroup.InitializePage(idxGroup);
                        pageGroup.Show(row.Cells[0]);
                    }
                    return;
                }
                if (e.ColumnIndex == _groupDelete.Index)
                {
                    OdxIndexGroup idxGroup = GetOdxIndexGroup(row);
                    if (WelnetixMessageBox.ConfirmDelete(idxGroup.Name))
                    {
                        try
                        {
                            _odxTable.DeleteIndexGroup(idxGroup);
                            OnDataChanged();
                            DeleteGridRow(dgvIndexGroups, row, false);
                            UpdateIndexOptions(idxGroup);
                            AdjustScrollBar();
                        }
                        catch (Exception ex)
                        {
                            WelnetixMessageBox.Error(ex);
                        }
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Deletes through the environment node. Only when the controller reports success is the
        /// file marked modified and the explorer moved to that node.
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            WelnetixTreeNode envNode = _tableNode.EnvironmentNode;
            if (envNode != null)
            {
                if (_controller.DeleteTable(envNode, _odxTable))
                {
                    _odxEnvironmentFile.SetModifiedFlag(true);
                    _controller.Explorer.SelectedNode = envNode;
                }
            }
        }

        /// <summary>
        /// Adds a new table to the same database under this node's parent in the tree, marking the
        /// file modified when one is created.
        /// </summary>
        private void tsbAddTable_Click(object sender, EventArgs e)
        {
            WelnetixTreeNode envNode = _tableNode.Parent as WelnetixTreeNode;
            if (envNode != null)
            {
                WelnetixTreeNodeTable tableNode = _controller.AddTable(envNode, _odxTable.Database);
                if (tableNode != null)
                {
                    _odxEnvironmentFile.SetModifiedFlag(true);
                }
            }
        }

        /// <summary>
        /// Adds the node to the model first, then appends its row, grows the grid, rechecks whether
        /// more nodes can be added and scrolls to the new row.
        /// </summary>
        private void tsbAddNode_Click(object sender, EventArgs e)
        {
            try
            {
                OdxTableNode newNode = _odxTable.AddNode();
                OnDataChanged();
                dgvNodes.SuspendLayout();
                AddNodeRow(newNode);
                dgvNodes.AdjustHeight(0);
                dgvNodes.ResumeLayout();
                UpdateAddNodeUI();
                AdjustScrollBar(dgvNodes);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Marks the file modified, creates the column in the model, appends its grid row and
        /// scrolls the column grid to it.
        /// </summary>
        private void tsbAddColumn_Click(object sender, EventArgs e)
        {
            try
            {
                OnDataChanged();
                dgvColumns.AddColumn(_odxTable.AddColumn());
                dgvColumns.AdjustHeight(0);
                AdjustScrollBar(dgvColumns);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Same order as for columns: mark modified, create the constraint, append its row, resize
        /// and scroll.
        /// </summary>
        private void tsbAddConstraint_Click(object sender, EventArgs e)
        {
            try
            {
                OnDataChanged();
                dgvConstraints.AddConstraint(_odxTable.AddConstraint());
                dgvConstraints.AdjustHeight(0);
                AdjustScrollBar(dgvConstraints);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// New indexes start as Subindex. They make index groups possible and can change the
        /// indexing links, so both are rechecked.
        /// </summary>
        private void tsbAddIndex_Click(object sender, EventArgs e)
        {
            try
            {
                OdxIndex odxIndex = _odxTable.AddIndex(OdxIndexType.Subindex);
                OnDataChanged();
                dgvIndexes.SuspendLayout();
                AddIndexRow(odxIndex);
                dgvIndexes.AdjustHeight(0);
                dgvIndexes.ResumeLayout();
                UpdateAddIndexGroupUI();
                UpdateLinkUI();
                AdjustScrollBar(dgvIndexes);
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// Adding an index group only shows an informational message.
        /// </summary>
        private void tsbAddIndexGroup_Click(object sender, EventArgs e)
        {
            try
            {
                WelnetixMessageBox.Info("Under construction");
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// The header links reuse the toolbar handlers so both entry points behave the same.
        /// </summary>
        private void linkAddNode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tsbAddNode_Click(sender, e);
        }

        private void linkAddColumn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tsbAddColumn_Click(sender, e);
        }

        private void linkAddConstraint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tsbAddConstraint_Click(sender, e);
        }

        private void linkAddIndex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tsbAddIndex_Click(sender, e);
        }

        private void linkAddIndexGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tsbAddIndexGroup_Click(sender, e);
        }

        /// <summary>
        /// Adds column indexes and redisplays the column grid. The links are flipped directly
        /// rather than rescanned through UpdateLinkUI.
        /// </summary>
        private void linkAddIndexing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                _odxTable.AddColumnIndexes();
                DisplayColumnGrid();
                _linkAddIndex.Enabled = false;
                _linkDelIndex.Enabled = true;
                OnDataChanged();
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
        }

        /// <summary>
        /// After confirmation, all indexes are deleted and the column, index and group grids are
        /// redisplayed. tlpData is made visible afterwards whether or not the deletion threw.
        /// </summary>
        private void linkRemoveIndexing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (WelnetixMessageBox.Prompt("Confirm Remove", "Do you want to remove all indexes?"))
            {
                try
                {
                    _odxTable.DeleteAllIndexes();
                    DisplayColumnGrid();
                    DisplayIndexGrid();
                    DisplayIndexGroupGrid();
                    _linkAddIndex.Enabled = true;
                    _linkDelIndex.Enabled = false;
                    OnDataChanged();
                    AdjustScrollBar();
                }
                catch (Exception ex)
                {
                    WelnetixMessageBox.Error(ex);
                }
                tlpData.Visible = true;
            }
        }

        private void linkRestoreColumn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            dgvColumns.ResetOrder();
            UpdateColumnOrder(false);
        }

        /// <summary>
        /// The grid's own ResetOrder is written back to the model and the Reset Order link is
        /// hidden.
        /// </summary>
        private void linkRestoreConstraint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            dgvConstraints.ResetOrder();
            UpdateConstraintOrder(false);
        }

        /// <summary>
        /// Restores the grid's index order, writes it back over the non-column slots and hides the
        /// link.
        /// </summary>
        private void linkRestoreIndex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            dgvIndexes.ResetOrder();
            UpdateIndexOrder(false);
        }

        /// <summary>
        /// Restores the grid's group order, writes it back and hides the link.
        /// </summary>
        private void linkRestoreIndexGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            dgvIndexGroups.ResetOrder();
            UpdateIndexGroupOrder(false);
        }

        /// <summary>
        /// After confirmation, RecommendIndexes runs on a BackgroundWorker. RunWorkerCompleted,
        /// raised back on the UI thread in WinForms, shows any error and then always reloads the
        /// panel and marks the file modified.
        /// </summary>
        private void linkRecommend_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!WelnetixMessageBox.Prompt("Suggest Indexing", "Warning: This procedure will remove any existing indexes.\nDo you want to continue?"))
                return;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, a) =>
                {
                    RecommendIndexes();
                };
            worker.RunWorkerCompleted += (s, a) =>
                {
                    if (a.Error != null)
                    {
                        WelnetixMessageBox.Error(a.Error);
                    }
                    UpdatePanel();
                    OnDataChanged();
                };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// A dragged row changes model order immediately; the Reset Order link is shown for the
        /// grids that have one.
        /// </summary>
        private void dgvColumns_RowMoved(object sender, EventArgs e)
        {
            UpdateColumnOrder(true);
            OnDataChanged();
        }

        private void dgvConstraints_RowMoved(object sender, EventArgs e)
        {
            UpdateConstraintOrder(true);
            OnDataChanged();
        }

        private void dgvIndexes_RowMoved(object sender, EventArgs e)
        {
            UpdateIndexOrder(true);
            OnDataChanged();
        }

        private void dgvIndexGroups_RowMoved(object sender, EventArgs e)
        {
            UpdateIndexGroupOrder(true);
            OnDataChanged();
        }

        /// <summary>
        /// Shows the CREATE statement generated from the current in-memory table, named for this
        /// environment file, in a modal dialog.
        /// </summary>
        private void tsbSQL_Click(object sender, EventArgs e)
        {
            using (WelnetixDialogSql dlgSql = new WelnetixDialogSql())
            {
                dlgSql.Initialize(_odxTable.CreateDDL(_odxEnvironmentFile.Name), _odxEnvironmentFile.FullName);
                dlgSql.ShowDialog(this);
            }
        }

        /// <summary>
        /// The dialog starts in the folder of the first listed file, resolved with
        /// FormatFilename(…, false), and preselects it when only one is listed. Chosen files are
        /// formatted relative or absolute per the checkbox and joined with commas; the last comma
        /// is trimmed, e.g. "a,b," becomes "a,b".
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Title = "Browse Data File";
                openDialog.CheckFileExists = true;
                openDialog.Multiselect = true;
                openDialog.Filter = "All Files (*.*)|*.*";
                openDialog.AddExtension = false;
                openDialog.DefaultExt = null;
                openDialog.ShowHelp = true;
                if (!string.IsNullOrWhiteSpace(tbPhysical.Text))
                {
                    string[] files = tbPhysical.Text.Split(',');
                    FileInfo fi = new FileInfo(_odxEnvironmentFile.FormatFilename(files[0], false));
                    openDialog.InitialDirectory = fi.DirectoryName;
                    if (files.Length == 1)
                    {
                        openDialog.FileName = fi.Name;
                        openDialog.ValidateNames = true;
                    }
                }
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string file in openDialog.FileNames)
                    {
                        sb.Append(_odxEnvironmentFile.FormatFilename(file, cbRelative.Checked));
                        sb.Append(',');
                    }
                    sb.Length -= 1;
                    tbPhysical.Text = sb.ToString();
                }
            }
        }

        /// <summary>
        /// Reformats every comma-separated path to match the checkbox, e.g. two absolute paths both
        /// become relative when it is checked; an empty box is left alone.
        /// </summary>
        private void cbRelative_CheckedChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tbPhysical.Text))
                return;
            string[] files = tbPhysical.Text.Split(',');
            StringBuilder sb = new StringBuilder();
            foreach (string file in files)
            {
                sb.Append(_odxEnvironmentFile.FormatFilename(file, cbRelative.Checked));
                sb.Append(',');
            }
            sb.Length -= 1;
            tbPhysical.Text = sb.ToString();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            _controller.SaveFile();
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            _controller.CloseFile();
        }

        /// <summary>
        /// Acts only when the selected view differs from the file's recorded ViewMode. It records
        /// the new mode and this table as the one to update, and for any view other than Design
        /// moves the explorer to the environment node.
        /// </summary>
        private void toggleTabControl_ButtonClicked(object sender, EventArgs e)
        {
            if (_odxEnvironmentFile.ViewMode != toggleTabControl.SelectedIndex)
            {
                _odxEnvironmentFile.ViewMode = toggleTabControl.SelectedIndex;
                _odxEnvironmentFile.UpdateTable = _odxTable;
                if (toggleTabControl.SelectedIndex != 0)
                {
                    WelnetixTreeNodeEnvironment node = _tableNode.EnvironmentNode;
                    if (node != null)
                    {
                        _controller.Explorer.SelectedNode = node;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Upper-cases the box after validation so it shows what the Name setter stores; the Text
        /// is written only when it differs, avoiding a needless change.
        /// </summary>
        private void tbName_Validated(object sender, EventArgs e)
        {
            string name = tbName.Text.ToUpper();
            if (name != tbName.Text)
                tbName.Text = name;
        }
        #endregion
    }
}
