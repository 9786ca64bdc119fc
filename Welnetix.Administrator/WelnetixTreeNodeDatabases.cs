/*
 * Explorer folder node listing an environment's databases; it creates one database child per
 * database at construction and can add more later. Its menu offers Add Node and Add Database,
 * which are handed to the environment ancestor, plus close, save, query and expand items toggled
 * the same way as on the database node. Selecting the folder forwards the selection to the
 * environment ancestor.
 */
using Welnetix.Metadata;
using Welnetix.OmniSearch.Windows;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItemAttribute(false)]
    class WelnetixTreeNodeDatabases : WelnetixTreeNode
    {
        private WelnetixEnvironmentFile _odxEnvironmentFile;


        public WelnetixEnvironmentFile OdxEnvironmentFile
        {
            get
            {
                return _odxEnvironmentFile;
            }
        }
        public WelnetixTreeNodeDatabases(WelnetixController controller, WelnetixEnvironmentFile envFile) : base(controller, "Databases")
        {
            _odxEnvironmentFile = envFile;

            SetFolderIcon();

            // Children follow the order of the environment's Databases collection.
            foreach (OdxDatabase database in _odxEnvironmentFile.OdxEnvironment.Databases)
            {
                AddDatabase(database);
            }
            // Marks the folder expanded, so its databases are shown once it is in the tree.
            this.Expand(); 
        }


        // Behaviors
        /// <summary>
        /// ContextMenuStrip Opening event.
        /// Add or update menu items.
        /// </summary>
        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();
            if (ContextMenuStrip.Items.Count == 0)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Add Node", null, (s, a) =>
                {
                    // The ancestor is looked up at click time; without one, the item does nothing.
                    WelnetixTreeNodeEnvironment envNode = EnvironmentNode;
                    if (envNode != null)
                    {
                        envNode.AddNewNode();
                    }
                }, "AddNode"));
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Add Database", null, (s, a) =>
                {
                    WelnetixTreeNodeEnvironment envNode = EnvironmentNode;
                    if (envNode != null)
                    {
                        envNode.AddNewDatabase();
                    }
                }, "AddDatabase"));
                ContextMenuStrip.Items.Add(new ToolStripSeparator());
                this.AddCloseMenuItems();
                this.AddSaveMenuItems();
                this.AddQueryMenuitems(_odxEnvironmentFile);
                this.AddExpandCollapseMenuItems();
            }
            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            this.UpdateCloseMenuUI(flags);
            this.UpdateSaveMenuUI(flags);
            this.UpdateExpandCollapseMenuUI(flags);
        }
        public override void UpdateMenuFlags(WelnetixTreeNode.MenuItemFlags flags)
        {
            flags.IsConnected = true;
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
            // Does not call base.OnSelected; the environment ancestor's selection handling runs
            // instead, and nothing happens without one.
            WelnetixTreeNodeEnvironment envNode = EnvironmentNode;
            if (envNode != null)
            {
                envNode.OnSelected(doubleClick);
            }
        }


        // Operations
        public WelnetixTreeNodeDatabase AddDatabase(OdxDatabase db)    // returns WelnetixTreeNodeDatabase
        {
             // The new node shares this folder's environment file and hooks that file's
             // ModifiedChanged event.
             WelnetixTreeNodeDatabase dbNode = new WelnetixTreeNodeDatabase(_controller, _odxEnvironmentFile, db);
             this.Nodes.Add(dbNode);
             return dbNode;
        }
    }
}
