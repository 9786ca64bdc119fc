/*
 * Explorer node for one database of an environment file. It adds a tables folder beneath itself,
 * re-checks its text whenever the file reports a modification, and on selection shows a lazily
 * created database panel through the controller. Its context menu is built on the first opening
 * and then toggled from flags gathered from the controller, the environment ancestor and its own
 * expansion state. Tool updates and edit completion are passed on to the panel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Welnetix.Metadata;
using Welnetix.OmniSearch.Windows;

namespace Welnetix.Administrator
{
    [ToolboxItemAttribute(false)]
    class WelnetixTreeNodeDatabase : WelnetixTreeNode
    {
        // Fields
        WelnetixPanelDatabase _panel;
        WelnetixEnvironmentFile _odxEnvironmentFile;
        OdxDatabase _odxDatabase;

        // Attributes
        public WelnetixEnvironmentFile OdxEnvironmentFile
        {
            get
            {
                return _odxEnvironmentFile;
            }
        }
        public OdxDatabase OdxDatabase
        {
            get
            {
                return _odxDatabase;
            }
        }

        // Constructors
        public WelnetixTreeNodeDatabase(WelnetixController controller, WelnetixEnvironmentFile envFile, OdxDatabase database) : base (controller, database.Name)
        {
            _odxDatabase = database;
            _odxEnvironmentFile = envFile;
            // Subscribed here and removed in Dispose; while subscribed, the file holds a reference
            // to this node.
            _odxEnvironmentFile.ModifiedChanged += new EventHandler(UpdateNodeText);

            // TreeView is still null at this point, so only the image and its key are stored.
            SetNodeIcon("database", Administrator.Properties.Resources.database);

            // Gives FindTablesNode a direct child to find, so table lookups started from this node
            // can succeed.
            Nodes.Add(new WelnetixTreeNodeTables(controller, envFile, database));
        }


        // Behaviors
        /// <summary>
        /// ContextMenuStrip Opening event.
        /// Add or update menu items.
        /// </summary>
        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();
            // Items are built once, on the first opening; later openings only re-toggle them.
            if (ContextMenuStrip.Items.Count == 0)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Add Table", null, (s, a) =>
                {
                    _panel.AddTable();

                }, "AddTable"));
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Add Index Group", null, (s, a) =>
                {
                    _panel.AddIndexGroup();

                }, "AddIndexGroup"));
                ContextMenuStrip.Items.Add(new ToolStripSeparator());
                this.AddCloseMenuItems();
                this.AddSaveMenuItems();
                this.AddQueryMenuitems(_odxEnvironmentFile);
                this.AddExpandCollapseMenuItems();
            }
            // New flags are computed on every opening, so visibility follows the current state.
            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            this.UpdateCloseMenuUI(flags);
            this.UpdateSaveMenuUI(flags);
            this.UpdateExpandCollapseMenuUI(flags);
        }
        public override void UpdateMenuFlags(WelnetixTreeNode.MenuItemFlags flags)
        {
            // Set unconditionally for database nodes.
            flags.IsConnected = true;
            // Order: the controller fills the global counts, the environment ancestor fills its
            // save and close flags, and this node then adds the expansion flags.
            _controller.UpdateSaveCloseAllMenuFlags(flags);
            var envNode = this.EnvironmentNode;
            if (envNode != null)
            {
                envNode.UpdateSaveCloseMenuFlags(flags);
            }
            this.UpdateExpandCollapseMenuFlags(flags);
        }
        public override void OnSelected(bool doubleClick)
        {
            base.OnSelected(doubleClick);

            // The panel is created on the first selection and again after it has been disposed; it
            // is refreshed on every selection.
            if (_panel == null || _panel.IsDisposed)
            {
                _panel = new WelnetixPanelDatabase(_controller);
                _panel.InitializePanel(this);
            }
            _panel.UpdatePanel();

            _controller.SetTabContent(this, _panel);
            _panel.RefreshScroll();
        }
        public override void EndEdit()
        {
            if (_panel != null && !_panel.IsDisposed)
            {
                _panel.EndEdit();
            }
        }
        public override void Dispose()
        {
            // Unhooks before disposing, so later ModifiedChanged events no longer reach this node.
            _odxEnvironmentFile.ModifiedChanged -= UpdateNodeText;
            if (_panel != null)
            {
                _panel.Dispose();
            }
            base.Dispose();
        }


        // Operations
        protected override void PerformToolUpdate(string task)
        {
            // Uses the panel made in OnSelected, so it expects the node to have been selected at
            // least once.
            _panel.PerformToolUpdate(task);
        }


        private void UpdateNodeText(object sender, EventArgs e)
        {
            // Runs on any modification of the file, but rewrites the text only when the database
            // name differs from it.
            if (this.Text != _odxDatabase.Name)
            {
                TreeView.SuspendLayout();
                this.Text = _odxDatabase.Name;
                TreeView.ResumeLayout();
            }
        }
    }
}
