/*
 * Shows one host connection, or, with no connection, the "All Hosts" node. A host with a
 * connection gets an Environments child node and an online or offline icon that follows its
 * connection state. Connecting to a local host whose server is not running starts it through
 * WelnetixApp, then polls until the server answers or about five seconds pass. Selection shows a
 * lazily created host panel, except on the All Hosts node.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Welnetix.OmniAccess;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)] 
    internal class WelnetixTreeNodeHost : WelnetixTreeNode
    {
        private WelnetixPanelHost _panel;
        private WelnetixTabPage _page;
        private WelnetixTreeNodeEnvironments _environmentsNode;
        private WelnetixConnection _odxConnection;
        private int _viewHost;
        /// <summary>
        /// Holds the app started by ConnectHost for a local server.
        /// </summary>
        private WelnetixApp _app;

        public WelnetixConnection OdxConnection
        {
            get { return _odxConnection; }
        }

        public int ViewHost 
        {
            get { return _viewHost; }
            set { _viewHost = value; }
        }

        public WelnetixTreeNodeHost(WelnetixController controller)
            : this(controller, "All Hosts", null)
        {
        }

        public WelnetixTreeNodeHost(WelnetixController controller, WelnetixConnection odxConnection)
            : this(controller, odxConnection.HostName, odxConnection)
        {
        }

        /// <summary>
        /// The All Hosts node gets the plain host icon and no Environments child; a real host gets
        /// its icon from the connection state.
        /// </summary>
        public WelnetixTreeNodeHost(WelnetixController controller, String text, WelnetixConnection odxConnection)
            : base(controller, text)
        {
            _odxConnection = odxConnection;

            if (_odxConnection == null)
            {
                SetNodeIcon("host", Administrator.Properties.Resources.host);
            }
            else
            {
                UpdateNodeIcon();

                _environmentsNode = new WelnetixTreeNodeEnvironments(_controller, _odxConnection);
                Nodes.Add(_environmentsNode);
            }
            Expand();
        }

        /// <summary>
        /// An empty Environments folder is removed from the tree; ShowEnvironmentNodes puts it back
        /// at the top.
        /// </summary>
        public void ExpandEnvironmentNodes()
        {
            if (_environmentsNode.Nodes.Count == 0)
            {
                Nodes.Remove(_environmentsNode);
            }
            else
            {
                ExpandAll();
            }
        }

        protected override void OnOpeningContextMenuStrip()
        {
            base.OnOpeningContextMenuStrip();

            if (ContextMenuStrip.Items.Count == 0)
            {
                AddConnectDisconnectMenuItems();
                AddNewOpenMenuItems();
                AddSaveCloseAllMenuItems();
                AddRemoveMenuItems();
                AddExpandCollapseMenuItems(true);
            }

            MenuItemFlags flags = new MenuItemFlags();
            UpdateMenuFlags(flags);

            UpdateConnectDisconnectMenuUI(flags);
            UpdateNewOpenMenuUI(flags);
            UpdateSaveCloseAllMenuUI(flags);
            // Remove is hidden on the local host node.
            ShowContextMenuItem("Remove", !flags.IsLocalNode);
            UpdateExpandCollapseMenuUI(flags);
        }

        /// <summary>
        /// Needs a connection; UpdateMenuFlags skips this call for the All Hosts node.
        /// </summary>
        public void UpdateConnectDisconnectMenuFlags(MenuItemFlags flags)
        {
            flags.IsConnected = _odxConnection.IsConnected;
            flags.IsLocalNode = _odxConnection.IsLocal;
        }

        public override void UpdateMenuFlags(MenuItemFlags flags)
        {
            if (_odxConnection != null)
            {
                UpdateConnectDisconnectMenuFlags(flags);
            }
            flags.IsOpened = flags.IsModified = flags.AllowSaveAs = false;
            // NoTools is set for every host node, with or without a connection.
            flags.NoTools = true;

            _controller.UpdateSaveCloseAllMenuFlags(flags);
            UpdateExpandCollapseMenuFlags(flags);
        }

        public override void OnSelected(bool doubleClick)
        {
            base.OnSelected(doubleClick);

            // The All Hosts node has no panel to show.
            if (_odxConnection == null)
            {
                return;
            }

            if (_panel == null || _panel.IsDisposed)
            {
                _panel = new WelnetixPanelHost(_controller);
                _panel.InitializePanel(this);
            }

            _panel.UpdatePanel();
            _controller.SetTabContent(this, _panel);
        }

        /// <summary>
        /// The page is reused until disposed; text, tooltip and icon are refreshed on each call.
        /// </summary>
        public override WelnetixTabPage GetTabPage()
        {
            if (_page == null || _page.IsDisposed)
            {
                _page = new WelnetixTabPage();
            }
            _page.Text = Text;
            _page.ToolTipText = Text;
            _page.SetIcon("hosticon", Administrator.Properties.Resources.hosticon);
            return _page;
        }

        public override void Dispose()
        {
            if (_panel != null)
            {
                _panel.Dispose();
            }
            base.Dispose();
        }

        public void ShowEnvironmentNodes()
        {
            // Inserting at index 0 keeps the Environments folder first among the host's children.
            if (!Nodes.Contains(_environmentsNode))
            {
                Nodes.Insert(0, _environmentsNode);
            }
        }

        /// <summary>
        /// Already connected hosts skip straight to the result. Otherwise the server may be
        /// started, then the connection is attempted whether or not the server came up, and the
        /// return value reports the final connection state.
        /// </summary>
        public bool ConnectHost()
        {
            if (!_odxConnection.IsConnected)
            {
                // The local server is started in the tray when it isn't running, and is waited for.
                if (_odxConnection.IsLocal && !OdxNS.IsOdxNetRunning(_odxConnection.HostName, _odxConnection.Port)
                    && (_app = new WelnetixApp(_odxConnection.Port)).Start())
                {
                    // The tray goes with the main window; the server goes on running.
                    WelnetixApp app = _app;
                    // A local copy is captured so the handler disposes this exact app when the
                    // main form closes, even if the field is replaced later.
                    TreeView.FindForm().FormClosed += (s, a) => app.Dispose();
                    // Polls at most 50 times with 100 ms pauses, about 5 seconds, and stops early
                    // once the server answers.
                    for (int i = 0; i < 50 && !OdxNS.IsOdxNetRunning(_odxConnection.HostName, _odxConnection.Port); i++) { Thread.Sleep(100); }
                }
                _odxConnection.Connect(false);
                UpdateNodeIcon();
            }
            return _odxConnection.IsConnected;
        }

        public void DisconnectHost()
        {
            _odxConnection.Disconnect();
            UpdateNodeIcon();
        }

        /// <summary>
        /// Returns null on the All Hosts node, which has no Environments folder.
        /// </summary>
        public WelnetixTreeNodeEnvironment AddEnvironmentNode(WelnetixEnvironmentFile odxEnvironmentFile)
        {
            WelnetixTreeNodeEnvironment node = null;
            if (_environmentsNode != null)
            {
                node = new WelnetixTreeNodeEnvironment(_controller, odxEnvironmentFile);
                _environmentsNode.Nodes.Add(node);
            }
            return node;
        }

        /// <summary>
        /// Files are compared with IsSameFile rather than by reference; returns null when none
        /// matches.
        /// </summary>
        public WelnetixTreeNodeEnvironment FindEnvironmentNode(WelnetixEnvironmentFile odxEnvironmentFile)
        {
            WelnetixTreeNodeEnvironment foundNode = null;
            foreach (WelnetixTreeNodeEnvironment node in _environmentsNode.Nodes)
            {
                if (node.OdxEnvironmentFile.IsSameFile(odxEnvironmentFile))
                {
                    foundNode = node;
                    break;
                }
            }
            return foundNode;
        }

        public void UpdateNodeIcon()
        {
            if (_odxConnection.IsConnected)
            {
                SetNodeIcon("host", Administrator.Properties.Resources.host);
            }
            else
            {
                SetNodeIcon("hostoffline", Administrator.Properties.Resources.hostoffline);
            }
        }
    }
}
