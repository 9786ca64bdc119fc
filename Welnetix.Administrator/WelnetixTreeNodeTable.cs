/*
 * Represents one table of an environment file as a tree node and shows a table panel for it when
 * selected. The constructor subscribes to the file's ModifiedChanged event, and Dispose removes
 * that subscription. Menu flags are filled in layers: first the controller's totals, then the
 * owning environment node's state, then this node's fixed overrides. The panel is created on first
 * selection and reused until disposed.
 */
using Welnetix.Metadata;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)] 
    internal class WelnetixTreeNodeTable : WelnetixTreeNode
    {
        private WelnetixPanelTable _panel;
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private OdxTable _odxTable;

        public WelnetixEnvironmentFile OdxEnvironmentFile
        {
            get { return _odxEnvironmentFile; }
        }

        public OdxTable OdxTable
        {
            get { return _odxTable; }
            set { _odxTable = value; }
        }

        /// <summary>
        /// The node text starts as the table name. The file keeps a reference to this node through
        /// the subscription until Dispose runs.
        /// </summary>
        public WelnetixTreeNodeTable(WelnetixController controller, WelnetixEnvironmentFile envFile, OdxTable table)
            : base(controller, table.Name)
        {
            _odxEnvironmentFile = envFile;
            _odxTable = table;
            _odxEnvironmentFile.ModifiedChanged += UpdateNodeText;
            SetNodeIcon("table", Administrator.Properties.Resources.table);
        }

        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();

            // Items are built on the first opening only. Later openings just refresh their state
            // from the flags.
            if (ContextMenuStrip.Items.Count == 0)
            {
                AddCloseMenuItems();
                AddSaveMenuItems();
                AddQueryMenuitems(_odxEnvironmentFile, _odxTable.Name, false);
            }

            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            UpdateCloseMenuUI(flags);
            UpdateSaveMenuUI(flags);
        }

        public override void UpdateMenuFlags(MenuItemFlags flags)
        {
            // Table nodes exist only under an open environment, so they always report themselves
            // as connected.
            flags.IsConnected = true;

            // The controller's totals are filled in first, so the environment node's values can
            // override them. Without an environment node only the totals apply.
            _controller.UpdateSaveCloseAllMenuFlags(flags);
            WelnetixTreeNodeEnvironment nodeEnvironment = EnvironmentNode;
            if (nodeEnvironment != null)
            {
                nodeEnvironment.UpdateSaveCloseMenuFlags(flags);
            }
            // Table nodes have no children, so every expand and collapse action is disabled.
            flags.IsCollapsed = flags.IsExpanded = flags.IsExpandedAll = false;
        }

        public override void OnSelected(bool doubleClick)
        {
            base.OnSelected(doubleClick);

            // A disposed panel, for example after its tab was closed, is replaced. Otherwise the
            // existing panel is reused and refreshed.
            if (_panel == null || _panel.IsDisposed)
            {
                _panel = new WelnetixPanelTable(_controller);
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
            // Unsubscribes so that the environment file no longer refers to a disposed node.
            _odxEnvironmentFile.ModifiedChanged -= UpdateNodeText;
            if (_panel != null)
            {
                _panel.Dispose();
            }
            base.Dispose();
        }

        protected override void PerformToolUpdate(String task)
        {
            // This relies on the node having been selected at least once, since _panel is only
            // created in OnSelected.
            _panel.PerformToolUpdate(task);
        }

        private void UpdateNodeText(object sender, EventArgs e)
        {
            // Only removes a trailing "*" after a save. This handler never adds one.
            if (!_odxEnvironmentFile.IsModified && Text.EndsWith("*"))
            {
                // The text is reset from the current OdxTable, which the setter may have replaced
                // since construction.
                Text = _odxTable.Name;
            }
        }
    }
}
