/*
 * Groups the environment nodes of one connection under an "Environments" folder. Its menu acts on
 * all environments: file-specific flags are cleared and the controller supplies the totals.
 * Selecting it first lets the host node above show its panel. Saving and collecting walk the
 * children, casting each one to an environment node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)] 
    internal class WelnetixTreeNodeEnvironments : WelnetixTreeNode
    {
        private WelnetixConnection _odxConnection;

        /// <summary>
        /// The folder is expanded as soon as it is created.
        /// </summary>
        public WelnetixTreeNodeEnvironments(WelnetixController controller, WelnetixConnection odxConnection)
            : base(controller, "Environments")
        {
            _odxConnection = odxConnection;
            SetFolderIcon();
            Expand();
        }

        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();

            if (ContextMenuStrip.Items.Count == 0)
            {
                AddConnectDisconnectMenuItems();
                AddNewOpenMenuItems();
                AddSaveCloseAllMenuItems();
                AddExpandCollapseMenuItems(true);
            }

            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            UpdateConnectDisconnectMenuUI(flags);
            UpdateNewOpenMenuUI(flags);
            UpdateSaveCloseAllMenuUI(flags);
            UpdateExpandCollapseMenuUI(flags);
        }

        public override void UpdateMenuFlags(MenuItemFlags flags)
        {
            WelnetixTreeNodeHost nodeHost = HostNode;
            if (nodeHost != null)
            {
                nodeHost.UpdateConnectDisconnectMenuFlags(flags);
            }
            // The folder itself stands for no single file, so these flags are cleared before the
            // controller adds its totals.
            flags.IsOpened = flags.IsModified = flags.AllowSaveAs = false;

            _controller.UpdateSaveCloseAllMenuFlags(flags);
            UpdateExpandCollapseMenuFlags(flags);
        }

        public override void OnSelected(bool doubleClick)
        {
            // The host node's selection runs first, so the host panel becomes the visible content;
            // HostNode may be null.
            WelnetixTreeNodeHost nodeHost = HostNode;
            if (nodeHost != null)
            {
                nodeHost.OnSelected(doubleClick);
            }
            base.OnSelected(doubleClick);
        }

        /// <summary>
        /// Saves only modified environments, in node order, all reporting to the same status
        /// dialog.
        /// </summary>
        public void SaveEnvironments(WelnetixDialogStatus dlg)
        {
            foreach (WelnetixTreeNodeEnvironment nodeEnvironment in Nodes)
            {
                if (nodeEnvironment.OdxEnvironmentFile.IsModified)
                {
                    nodeEnvironment.SaveEnvironment(dlg);
                }
            }
        }

        /// <summary>
        /// Appends open environments to the caller's list without clearing it first.
        /// </summary>
        public void GetOpenEnvironment(List<WelnetixTreeNodeEnvironment> list)
        {
            foreach (WelnetixTreeNodeEnvironment nodeEnvironment in Nodes)
            {
                if (nodeEnvironment.OdxEnvironmentFile.IsOpened)
                {
                    list.Add(nodeEnvironment);
                }
            }
        }
    }
}
