/*
 * Shows a database's tables under a "Tables" folder, adding one table node per table when
 * constructed. Its menu adds Add Table, which marks the environment file modified when the
 * controller returns a new node. Menu flags force IsConnected, then take the controller's totals
 * and the owning environment's save and close flags. Selection is passed on to the database node
 * above if there is one, else to the environment node, so the folder never shows a panel of its
 * own.
 */
using Welnetix.Metadata;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)] 
    internal class WelnetixTreeNodeTables : WelnetixTreeNode
    {
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private OdxDatabase _odxDatabase;

        public WelnetixEnvironmentFile OdxEnvironmentFile
        {
            get { return _odxEnvironmentFile; }
        }

        public OdxDatabase OdxDatabase
        {
            get { return _odxDatabase; }
        }

        public WelnetixTreeNodeTables(WelnetixController controller, WelnetixEnvironmentFile envFile, OdxDatabase database)
            : base(controller, "Tables")
        {
            _odxEnvironmentFile = envFile;
            _odxDatabase = database;
            SetFolderIcon();

            foreach (OdxTable odxTable in database.Tables)
            {
                AddTreeNodeTable(odxTable);
            }
        }

        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();

            if (ContextMenuStrip.Items.Count == 0)
            {
                ContextMenuStrip.Items.Add(new ToolStripMenuItem("Add Table", null, (s, a) =>
                {
                    WelnetixTreeNodeTable tableNode = _controller.AddTable(this, _odxDatabase);
                    if (tableNode != null)
                    {
                        _odxEnvironmentFile.SetModifiedFlag(true);
                    }
                }, "AddTable"));
                ContextMenuStrip.Items.Add(new ToolStripSeparator());

                AddCloseMenuItems();
                AddSaveMenuItems();
                AddQueryMenuitems(_odxEnvironmentFile, null, true);
                // False is passed here while the environment and host nodes pass true.
                AddExpandCollapseMenuItems(false);
            }

            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            UpdateCloseMenuUI(flags);
            UpdateSaveMenuUI(flags);
            UpdateExpandCollapseMenuUI(flags);
        }

        public override void UpdateMenuFlags(MenuItemFlags flags)
        {
            // IsConnected is set without asking the host connection.
            flags.IsConnected = true;

            _controller.UpdateSaveCloseAllMenuFlags(flags);
            WelnetixTreeNodeEnvironment nodeEnvironment = EnvironmentNode;
            if (nodeEnvironment != null)
            {
                nodeEnvironment.UpdateSaveCloseMenuFlags(flags);
            }
            UpdateExpandCollapseMenuFlags(flags);
        }

        public override void OnSelected(bool doubleClick)
        {
            WelnetixTreeNodeDatabase nodeDatabase = DatabaseNode;
            if (nodeDatabase != null)
            {
                nodeDatabase.OnSelected(doubleClick);
            }
            else
            {
                WelnetixTreeNodeEnvironment nodeEnvironment = EnvironmentNode;
                if (nodeEnvironment != null)
                {
                    nodeEnvironment.OnSelected(doubleClick);
                }
            }
        }

        /// <summary>
        /// Appends the new table node after existing children and returns it.
        /// </summary>
        public WelnetixTreeNodeTable AddTreeNodeTable(OdxTable odxTable)
        {
            WelnetixTreeNodeTable tableNode = new WelnetixTreeNodeTable(_controller, _odxEnvironmentFile, odxTable);
            Nodes.Add(tableNode);
            return tableNode;
        }
    }
}
