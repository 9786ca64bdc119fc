/*
 * Shows one environment file as a tree node whose children, tab page and right-hand panel follow
 * whether the file is opened. The constructor subscribes to the file's ModifiedChanged event, so
 * the node and tab text gain or lose a trailing asterisk as the file changes. It then builds child
 * nodes: none while the file is closed; otherwise a databases node in advanced mode, or a tables
 * node for the first database. Selecting the node shows the link panel when the file is closed.
 * When it is open, it shows the wizard panel if one was set, else the environment panel. Link and
 * environment panels are created lazily, and creating one disposes the other panels. Context menu
 * items are shown or hidden from flags gathered from the host node, the controller and the file.
 */
using Welnetix.Library;
using Welnetix.Metadata;
using Welnetix.Administrator.Panels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// ToolboxItem(false) keeps this node class out of the Windows Forms designer toolbox.
    /// </summary>
    [ToolboxItem(false)] 
    internal class WelnetixTreeNodeEnvironment : WelnetixTreeNode
    {
        private WelnetixTabPage _tabPage;
        private WelnetixPanelLink _linkPanel;
        private WelnetixPanelEnvironment _panelEnvironment;
        private WelnetixPanelWizard _panelWizard;
        /// <summary>
        /// Caches the last full name plus optional asterisk so SetNodeText can skip repeated
        /// updates; RefreshNode clears it to force a rewrite.
        /// </summary>
        private string _environmentName;

        private WelnetixEnvironmentFile _odxEnvironmentFile;

        public WelnetixEnvironmentFile OdxEnvironmentFile
        {
            get { return _odxEnvironmentFile; }
        }

        /// <summary>
        /// While the file is open and this is non-null, OnSelected shows this panel instead of the
        /// environment panel; creating the link or environment panel disposes it and sets it back
        /// to null.
        /// </summary>
        public WelnetixPanelWizard PanelWizard
        {
            set { _panelWizard = value; }
        }

        public WelnetixTabPage TabPage
        {
            get { return _tabPage; }
            set { _tabPage = value; }
        }

        /// <summary>
        /// Passes null text to the base because SetNodeText fills in the text just below.
        /// </summary>
        public WelnetixTreeNodeEnvironment(WelnetixController controller, WelnetixEnvironmentFile odxEnvironmentFile)
            : base(controller, null)
        {
            _odxEnvironmentFile = odxEnvironmentFile;
            // Every change to the file's modified state reruns SetNodeText and refreshes the
            // controller's menus through UpdateNodeText.
            _odxEnvironmentFile.ModifiedChanged += UpdateNodeText;
            SetNodeText();
            InitializeNodes();
        }

        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();

            // Items are built only on the first opening; later openings only change their
            // visibility from fresh flags.
            if (ContextMenuStrip.Items.Count == 0)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Open Environment", null, (s, a) =>
                {
                    // OpenEnvironment is false when the file was already open or opening failed,
                    // so the node is reselected only after a fresh successful open.
                    if (OpenEnvironment())
                    {
                        // Reselecting with doubleClick false makes OnSelected show the environment
                        // panel now that the file is open.
                        _controller.OnNodeSelected(this, false);
                    }
                }, "OpenEnv"));
                ContextMenuStrip.Items.Add(new ToolStripSeparator());

                AddCloseMenuItems();
                AddSaveMenuItems();
                AddQueryMenuitems(_odxEnvironmentFile, null, true);
                AddRemoveMenuItems();
                AddExpandCollapseMenuItems(true);
            }

            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            // Open Environment is visible only while the file is closed.
            ShowContextMenuItem("OpenEnv", !flags.IsOpened);
            UpdateCloseMenuUI(flags);
            UpdateSaveMenuUI(flags);
            UpdateExpandCollapseMenuUI(flags);
        }

        public void UpdateSaveCloseMenuFlags(MenuItemFlags flags)
        {
            flags.IsOpened = _odxEnvironmentFile.IsOpened;
            // The controller's totals are filled in first by UpdateMenuFlags; if they left
            // OpenCount at 0, it becomes 1 so this open file still enables Close.
            if (flags.IsOpened && flags.OpenCount == 0)
            {
                flags.OpenCount = 1;
            }
            flags.IsModified = _odxEnvironmentFile.IsModified;
            // Save As is allowed whenever the file is open, whether or not it is modified.
            flags.AllowSaveAs = _odxEnvironmentFile.IsOpened;
            if (flags.IsModified && flags.ModifyCount == 0)
            {
                flags.ModifyCount = 1;
            }
        }

        /// <summary>
        /// The order matters: host connection flags, then the controller's totals, then this file's
        /// flags, so UpdateSaveCloseMenuFlags can see and raise the counts the controller set.
        /// </summary>
        public override void UpdateMenuFlags(MenuItemFlags flags)
        {
            WelnetixTreeNodeHost nodeHost = HostNode;
            if (nodeHost != null)
            {
                nodeHost.UpdateConnectDisconnectMenuFlags(flags);
            }
            _controller.UpdateSaveCloseAllMenuFlags(flags);
            UpdateSaveCloseMenuFlags(flags);
            UpdateExpandCollapseMenuFlags(flags);
        }

        public override void OnSelected(bool doubleClick)
        {
            base.OnSelected(doubleClick);

            // A double click on a closed file tries to open it; the result is ignored because the
            // IsOpened test below decides which panel appears.
            if (doubleClick && !_odxEnvironmentFile.IsOpened)
            {
                _odxEnvironmentFile.OpenContent();
            }

            if (_odxEnvironmentFile.IsOpened)
            {
                if (_panelWizard != null)
                {
                    _controller.SetTabContent(this, _panelWizard);
                }
                else
                {
                    ShowPanelEnvironment();
                }
            }
            else
            {
                ShowPanelLink();
            }
        }

        /// <summary>
        /// Only a live environment panel is asked to finish editing; nothing happens when none
        /// exists or it was disposed.
        /// </summary>
        public override void EndEdit()
        {
            if (_panelEnvironment != null && !_panelEnvironment.IsDisposed)
            {
                _panelEnvironment.EndEdit();
            }
        }

        /// <summary>
        /// The tab page is reused until it is disposed. Tooltip and icon are set only when it is
        /// created, while the text is refreshed on every call.
        /// </summary>
        public override WelnetixTabPage GetTabPage()
        {
            if (_tabPage == null || _tabPage.IsDisposed)
            {
                _tabPage = new WelnetixTabPage();
                _tabPage.ToolTipText = _odxEnvironmentFile.ConnectionString;
                _tabPage.SetIcon("envicon", Administrator.Properties.Resources.envicon);
            }
            SetTabPageText(_tabPage);
            return _tabPage;
        }

        public bool OpenEnvironment()
        {
            // Short-circuit evaluation skips OpenContent when the file is already open, so true
            // means this call opened it.
            return !_odxEnvironmentFile.IsOpened && _odxEnvironmentFile.OpenContent();
        }

        public void SaveEnvironment(WelnetixDialogStatus dlg)
        {
            _odxEnvironmentFile.SaveContent(dlg, true, true);
        }

        public void RefreshNode()
        {
            // Clearing the cached name forces SetNodeText to rewrite the text even when name and
            // modified state are unchanged.
            _environmentName = null;
            SetNodeText();
            CleanupPanels(true, true, true);
            ShowPanelEnvironment();
        }

        /// <summary>
        /// After closing, OnSelected(false) finds the file closed and shows the link panel. If that
        /// panel is new, this disposes the other panels and clears the child nodes.
        /// </summary>
        public void CloseEnvironment()
        {
            _odxEnvironmentFile.CloseContent();
            OnSelected(false);
        }

        /// <summary>
        /// Matches databases by Name only and selects the first match through the explorer tree. If
        /// no databases child exists, it shows an error and returns.
        /// </summary>
        public void SelectDatabase(OdxDatabase db)
        {
            WelnetixTreeNode dbs = FindChildNode(typeof(WelnetixTreeNodeDatabases));
            if (dbs == null)
            {
                WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeDatabases)");
                return;
            }

            foreach (WelnetixTreeNodeDatabase node in dbs.Nodes)
            {
                if (node.OdxDatabase.Name == db.Name)
                {
                    _controller.Explorer.SelectedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the matching database node from its parent; when no node matches, nothing
        /// changes.
        /// </summary>
        public void DeleteDatabase(OdxDatabase db)
        {
            WelnetixTreeNode foundNode = FindDatabaseNode(db);
            if (foundNode != null)
            {
                foundNode.Parent.Nodes.Remove(foundNode);
            }
        }

        /// <summary>
        /// Returns null when no databases child exists, after FindDatabasesNode has shown its
        /// error.
        /// </summary>
        public WelnetixTreeNodeDatabase AddDatabase(OdxDatabase db)
        {
            WelnetixTreeNodeDatabase foundNode = null;
            WelnetixTreeNodeDatabases dbsNode = FindDatabasesNode();
            if (dbsNode != null)
            {
                foundNode = dbsNode.AddDatabase(db);
            }
            return foundNode;
        }

        public void AddNewDatabase()
        {
            _panelEnvironment.AddNewDatabase();
        }

        public void AddNewNode()
        {
            _panelEnvironment.AddNewNode();
        }

        /// <summary>
        /// Disposes all three panels before the base node is disposed.
        /// </summary>
        public override void Dispose()
        {
            CleanupPanels(false, false, false);
            base.Dispose();
        }

        public void SetAdvancedMode(bool advanced, WelnetixTreeNode currentNode)
        {
            // Unchanged mode is a no-op, so the tree is not rebuilt needlessly.
            if (_odxEnvironmentFile.AdvancedMode == advanced)
            {
                return;
            }

            _odxEnvironmentFile.AdvancedMode = advanced;

            foreach (WelnetixTreeNode node in Nodes)
            {
                node.Dispose();
            }
            // InitializeNodes only builds children into an empty collection, so the old nodes must
            // be cleared before rebuilding for the new mode.
            Nodes.Clear();

            InitializeNodes();

            // Clearing the selection first makes the assignment below a real change of selection
            // even when this node was already selected.
            TreeView.SelectedNode = null;

            // The exact type test sends subclasses of the table node to the else branch. A table
            // node is looked up again in the rebuilt tree, and if no match is found, nothing stays
            // selected.
            if (currentNode.GetType() == typeof(WelnetixTreeNodeTable))
            {
                SelectNode(Nodes, ((WelnetixTreeNodeTable)currentNode).OdxTable);
            }
            else
            {
                TreeView.SelectedNode = this;
            }
        }

        public void ExecuteUpdate(string task)
        {
            _panelEnvironment.ExecuteUpdate(task);
        }

        protected override void PerformToolUpdate(string task)
        {
            if (_panelEnvironment != null && !_panelEnvironment.IsDisposed)
            {
                _panelEnvironment.PerformToolUpdate(task);
            }
        }

        /// <summary>
        /// Depth-first search of the rebuilt nodes. Tables match by table name plus database name,
        /// because the nodes are new objects. Returns true as soon as one is selected, which stops
        /// every level of the recursion.
        /// </summary>
        private bool SelectNode(TreeNodeCollection nodes, OdxTable odxTable)
        {
            bool retVal = false;
            foreach (WelnetixTreeNode node in nodes)
            {
                if (node is WelnetixTreeNodeTable)
                {
                    OdxTable tableNode = ((WelnetixTreeNodeTable)node).OdxTable;
                    if (tableNode.Name == odxTable.Name && tableNode.Database.Name == odxTable.Database.Name)
                    {
                        node.TreeView.SelectedNode = node;
                        retVal = true;
                        break;
                    }
                }
                if (node.Nodes != null)
                {
                    retVal = SelectNode(node.Nodes, odxTable);
                    if (retVal)
                    {
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Shows an error box and returns null when the environment has no databases child.
        /// </summary>
        private WelnetixTreeNodeDatabases FindDatabasesNode()
        {
            WelnetixTreeNode tablesNode = FindChildNode(typeof(WelnetixTreeNodeDatabases));
            if (tablesNode == null)
            {
                WelnetixMessageBox.Error("Internal error (no WelnetixTreeNodeDatabases)");
            }
            return tablesNode as WelnetixTreeNodeDatabases;
        }

        private WelnetixTreeNode FindDatabaseNode(OdxDatabase db)
        {
            WelnetixTreeNodeDatabase foundNode = null;
            WelnetixTreeNode dbsNode = FindDatabasesNode();
            if (dbsNode != null)
            {
                foreach (WelnetixTreeNodeDatabase node in dbsNode.Nodes)
                {
                    if (node.OdxDatabase.Name == db.Name)
                    {
                        foundNode = node;
                        break;
                    }
                }
            }
            return foundNode;
        }

        /// <summary>
        /// Closed files get no children and the offline icon. Open files are built only when the
        /// collection is empty, so the repeated calls from ShowPanelLink and ShowPanelEnvironment
        /// add nothing twice.
        /// </summary>
        private void InitializeNodes()
        {
            // if not opened, the environment contains just the env file node
            if (!_odxEnvironmentFile.IsOpened)
            {
                Nodes.Clear();
                SetNodeIcon("envoffline", Administrator.Properties.Resources.envoffline);
                return;
            }

            if (Nodes.Count == 0)
            {
                // if there are no nodes yet, add the databases node or the tables node
                if (_odxEnvironmentFile.AdvancedMode)
                {
                    Nodes.Add(new WelnetixTreeNodeDatabases(_controller, _odxEnvironmentFile));
                }
                else
                {
                    // Simple mode shows only the first database's tables; when that database has
                    // no tables, the environment gets no child at all.
                    OdxDatabase odxDatabase = _odxEnvironmentFile.OdxEnvironment.Databases[0];
                    if (odxDatabase.Tables.Length > 0)
                    {
                        Nodes.Add(new WelnetixTreeNodeTables(_controller, _odxEnvironmentFile, odxDatabase));
                    }
                }

                SetNodeIcon("environment", WelnetixResources.environment);
                Expand();
            }
        }

        private void SetNodeText()
        {
            // For example, a modified file gives FullName plus an asterisk; if that equals the
            // cached value, the method returns without touching the UI.
            String tempEnvName = _odxEnvironmentFile.FullName;
            if (_odxEnvironmentFile.IsModified)
            {
                tempEnvName += "*";
            }

            if (_environmentName == tempEnvName)
            {
                return;
            }
            _environmentName = tempEnvName;

            // Layout is suspended only when the node is already in a tree; during construction
            // TreeView is null.
            if (TreeView != null)
            {
                TreeView.SuspendLayout();
            }
            // The node shows the full name trimmed to 64 characters, while the tooltip keeps it
            // untrimmed and the tab page uses the short Name.
            String fileName = OdxDL.TrimFileName(_odxEnvironmentFile.FullName, 64);
            Text = String.Format("{0}{1}", fileName, _odxEnvironmentFile.IsModified ? "*" : String.Empty);
            ToolTipText = String.Format("{0}", _odxEnvironmentFile.FullName);
            if (_tabPage != null)
            {
                SetTabPageText(_tabPage);
            }
            if (TreeView != null)
            {
                TreeView.ResumeLayout();
            }
        }

        private void SetTabPageText(WelnetixTabPage tabPage)
        {
            tabPage.SuspendLayout();
            tabPage.Text = String.Format("{0}{1}", _odxEnvironmentFile.Name, _odxEnvironmentFile.IsModified ? "*" : String.Empty);
            tabPage.ResumeLayout();
        }

        /// <summary>
        /// A true flag keeps that panel and a false flag disposes it and clears its field. For
        /// example, (true, false, false) keeps only the link panel, and (false, false, false)
        /// disposes all three.
        /// </summary>
        private void CleanupPanels(bool link, bool env, bool wizard)
        {
            if (!link && _linkPanel != null)
            {
                _linkPanel.Dispose();
                _linkPanel = null;
            }

            if (!env && _panelEnvironment != null)
            {
                _panelEnvironment.Dispose();
                _panelEnvironment = null;
            }

            if (!wizard && _panelWizard != null)
            {
                _panelWizard.Dispose();
                _panelWizard = null;
            }
        }

        /// <summary>
        /// The link panel is built once, with the connection state at that moment. Creating it
        /// disposes the environment and wizard panels and calls InitializeNodes, which clears the
        /// children of the closed file.
        /// </summary>
        private void ShowPanelLink()
        {
            if (_linkPanel == null)
            {
                _linkPanel = new WelnetixPanelLink(_controller);
                _linkPanel.InitializePanel(this, _odxEnvironmentFile.OdxConnection.IsConnected);
                CleanupPanels(true, false, false);
                InitializeNodes();
            }
            _controller.SetTabContent(this, _linkPanel);
        }

        /// <summary>
        /// On first creation this disposes the link and wizard panels and builds the child nodes.
        /// On every call the panel is updated before it is placed in the tab, and scrolling is
        /// refreshed only after it is placed.
        /// </summary>
        private void ShowPanelEnvironment()
        {
            if (_panelEnvironment == null)
            {
                _panelEnvironment = new WelnetixPanelEnvironment(_controller);
                _panelEnvironment.InitializePanel(this);
                CleanupPanels(false, true, false);
                InitializeNodes();
            }

            _panelEnvironment.UpdatePanel();
            _controller.SetTabContent(this, _panelEnvironment);
            _panelEnvironment.RefreshScroll();
        }

        /// <summary>
        /// Handler for the file's ModifiedChanged event; the node text is updated before the
        /// controller refreshes menus for this node.
        /// </summary>
        private void UpdateNodeText(object s, EventArgs e)
        {
            SetNodeText();
            _controller.UpdateMenuUI(this);
        }
    }
}
