/*
 * Builds the main window, a split container with the explorer tree on the left and the tab control
 * on the right, plus a menu strip and a toolbar whose items only forward to a WelnetixController.
 * The controller gets the split, explorer and tabs in the constructor but is started only in
 * OnLoad, with a connection to the local machine on the default admin port. From then on it calls
 * UpdateMenuUI with the selected node's flags, which enables the menu items and then copies each
 * one's state onto its toolbar button. The public members near the end answer host and open-file
 * queries against the explorer's host nodes and the controller.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Main window of the Administrator: the explorer of hosts and environment files on the left,
    /// the tabs of the shown nodes and queries on the right, and in its menus and toolbar the
    /// controller's commands, shown and enabled from the selected node's menu flags.
    /// </summary>
    public class AdministratorForm : Form
    {
        /// <summary>
        /// Created at the end of the constructor, after the menu lambdas that use it; those lambdas
        /// capture this and read the field only when clicked, so they never see it unset.
        /// </summary>
        private WelnetixController _controller;
        private SplitContainer _split;
        private WelnetixTreeView _explorer;
        private WelnetixTabControl _tabs;
        /// <summary>
        /// Items whose Enabled state UpdateMenuUI sets. Items not kept in a field (Add Host, Exit
        /// and the Tools entries) stay enabled, and the Tools entries are switched only through
        /// their parent _tools.
        /// </summary>
        private ToolStripItem _new, _open, _save, _saveAs, _saveAll, _close, _closeAll, _export;
        private ToolStripItem _connect, _disconnect, _remove, _expand, _expandAll, _collapse, _collapseAll;
        private ToolStripMenuItem _tools;
        /// <summary>
        /// The toolbar buttons, each holding the menu item it mirrors in its Tag.
        /// </summary>
        private ToolStripItem[] _toolbar;

        public AdministratorForm()
        {
            Text = "Welnetix Administrator";
            Size = new Size(1000, 700);
            MinimumSize = new Size(400, 300);

            _explorer = new WelnetixTreeView { Dock = DockStyle.Fill, HideSelection = false };
            _tabs = new WelnetixTabControl { Dock = DockStyle.Fill };
            _split = new SplitContainer { Dock = DockStyle.Fill };
            _split.Panel1.Controls.Add(_explorer);
            _split.Panel2.Controls.Add(_tabs);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            ToolStripMenuItem newItem = new ToolStripMenuItem("&New");
            newItem.DropDownItems.Add("&Environment...", null, (s, a) => _controller.CreateNewEnvironmentFile());
            newItem.DropDownItems.Add("&Query...", null, (s, a) => _controller.CreateNewQueryFile());
            ToolStripMenuItem openItem = new ToolStripMenuItem("&Open");
            openItem.DropDownItems.Add("&Environment...", null, (s, a) => _controller.OpenEnvironmentFile());
            openItem.DropDownItems.Add("&Query...", null, (s, a) => _controller.OpenQueryFile());
            // New and Open are stored in fields inside the array initializer, so UpdateMenuUI can
            // enable them together.
            file.DropDownItems.AddRange(new ToolStripItem[] { _new = newItem, _open = openItem, new ToolStripSeparator() });
            _save = AddItem(file, "&Save", Keys.Control | Keys.S, () => _controller.SaveFile());
            _saveAs = AddItem(file, "Save &As...", Keys.None, () => _controller.SaveFileAs());
            _saveAll = AddItem(file, "Save A&ll", Keys.Control | Keys.Shift | Keys.S, () => _controller.SaveAllFiles());
            file.DropDownItems.Add(new ToolStripSeparator());
            _close = AddItem(file, "&Close", Keys.None, () => _controller.CloseFile());
            _closeAll = AddItem(file, "Clos&e All", Keys.None, () => _controller.CloseAllFiles());
            file.DropDownItems.Add(new ToolStripSeparator());
            _export = AddItem(file, "Ex&port Query...", Keys.None, () => _controller.ExportQuery());
            file.DropDownItems.Add(new ToolStripSeparator());
            // Exit calls Form.Close, which raises FormClosing and so reaches the controller's
            // OnFormClosing like any other close.
            AddItem(file, "E&xit", Keys.None, Close);

            ToolStripMenuItem host = new ToolStripMenuItem("&Host");
            AddItem(host, "&Add Host...", Keys.None, () => _controller.ConnectNewHost());
            // Connect goes through ConnectHost rather than straight to the controller, so that a
            // successful connect also refreshes the menus.
            _connect = AddItem(host, "&Connect", Keys.None, ConnectHost);
            _disconnect = AddItem(host, "&Disconnect", Keys.None, () => _controller.DisconnectHost());
            _remove = AddItem(host, "&Remove from Explorer", Keys.None, () => _controller.RemoveNode(_explorer.SelectedNode, true));

            ToolStripMenuItem view = new ToolStripMenuItem("&View");
            _expand = AddItem(view, "&Expand", Keys.None, () => _controller.ExpandNode(false));
            _expandAll = AddItem(view, "Expand &All", Keys.None, () => _controller.ExpandNode(true));
            _collapse = AddItem(view, "&Collapse", Keys.None, () => _controller.CollapseNode(false));
            _collapseAll = AddItem(view, "C&ollapse All", Keys.None, () => _controller.CollapseNode(true));

            _tools = new ToolStripMenuItem("&Tools");
            AddItem(_tools, "Build &Indexes", Keys.None, () => _controller.ExecuteToolUpdate(WelnetixTaskUpdate.TASK_UPDATE_INDEXES));
            AddItem(_tools, "Update &Statistics", Keys.None, () => _controller.ExecuteToolUpdate(WelnetixTaskUpdate.TASK_UPDATE_STATISTICS));
            AddItem(_tools, "Update &Rollups", Keys.None, () => _controller.ExecuteToolUpdate(WelnetixTaskUpdate.TASK_UPDATE_ROLLUPS));
            AddItem(_tools, "Update &PowerSearch", Keys.None, () => _controller.ExecuteToolUpdate(WelnetixTaskUpdate.TASK_UPDATE_POWERSEARCH));
            AddItem(_tools, "Update &Delimited", Keys.None, () => _controller.ExecuteToolUpdate(WelnetixTaskUpdate.TASK_UPDATE_DELIMITED));
            menu.Items.AddRange(new ToolStripItem[] { file, host, view, _tools });

            // The toolbar repeats the file commands; its buttons follow their menu items.
            ToolStrip toolbar = new ToolStrip();
            foreach (ToolStripItem item in new ToolStripItem[] { _save, _saveAll, _close, _closeAll })
            {
                // Each button's text is its menu text without the mnemonic ampersand, so "Save
                // A&ll" becomes "Save All". The foreach variable is fresh on each pass, so each
                // lambda clicks its own menu item.
                toolbar.Items.Add(item.Text.Replace("&", ""), null, (s, a) => item.PerformClick()).Tag = item;
            }
            // The four buttons are captured here, and UpdateMenuUI walks only this array.
            _toolbar = toolbar.Items.Cast<ToolStripItem>().ToArray();

            // Docked controls are laid out from the last added to the first. The menu therefore
            // takes the top edge, the toolbar sits under it, and the Fill split gets what remains.
            Controls.Add(_split);
            Controls.Add(toolbar);
            Controls.Add(menu);
            MainMenuStrip = menu;

            _controller = new WelnetixController();
            _controller.Container = _split;
            _controller.Explorer = _explorer;
            _controller.Tabs = _tabs;
            // The event args are passed on, so the controller sees this close's reason and its
            // Cancel flag.
            FormClosing += (s, a) => _controller.OnFormClosing(this, a);
        }

        // The controller is started once the window is Program.MainForm, since it updates the menus
        // through it.
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The explorer starts 250 pixels wide, set once the form has been created at its size.
            _split.SplitterDistance = 250;
            // Dns.GetHostName gives this machine's name, so the first connection the controller is
            // given is to the local host.
            _controller.Initialize(this, new WelnetixConnection(Dns.GetHostName(), WelnetixConnection.DEFAULT_ADMIN_PORT));
        }

        internal void UpdateMenuUI(WelnetixTreeNode.MenuItemFlags flags)
        {
            WelnetixTreeNode node = _explorer.SelectedNode;
            _connect.Enabled = !flags.IsConnected;
            _disconnect.Enabled = flags.IsConnected;
            // An environment node can always be removed. A host node can be removed only when it
            // is not the local one.
            _remove.Enabled = node is WelnetixTreeNodeEnvironment || (node is WelnetixTreeNodeHost && !flags.IsLocalNode);
            _new.Enabled = _open.Enabled = flags.IsConnected;
            _save.Enabled = flags.IsModified;
            _saveAs.Enabled = flags.AllowSaveAs;
            _saveAll.Enabled = flags.ModifyCount != 0;
            _close.Enabled = flags.IsOpened;
            _closeAll.Enabled = flags.OpenCount != 0;
            _export.Enabled = flags.AllowExport;
            _expand.Enabled = flags.IsCollapsed;
            // Expand All is offered when the node is collapsed, or when it is expanded with
            // something below still collapsed. For example, IsExpanded true and IsExpandedAll
            // false enables Expand All and disables Collapse All.
            _expandAll.Enabled = flags.IsCollapsed || (flags.IsExpanded && !flags.IsExpandedAll);
            _collapse.Enabled = flags.IsExpanded;
            _collapseAll.Enabled = flags.IsExpanded && flags.IsExpandedAll;
            _tools.Enabled = !flags.NoTools;
            // This runs after every menu item has been set, because each button copies the current
            // state of the item in its Tag.
            foreach (ToolStripItem button in _toolbar)
            { button.Enabled = ((ToolStripItem)button.Tag).Enabled; }
        }

        //
        // Members the 009 utilities call on the main window.
        //

        public string[] GetHostNames()
        {
            // Only the top-level nodes are searched, in explorer order, and only host nodes among
            // them.
            return _explorer.Nodes.OfType<WelnetixTreeNodeHost>().Select(n => n.Text).ToArray();
        }

        public AdministratorHost GetHost(string hostName)
        {
            // Builds a new AdministratorHost from the name alone on each call. It is not matched
            // against the explorer's hosts.
            return new AdministratorHost(hostName);
        }

        // True when the file is an environment file already opened in the explorer, unless the
        // dialog asking is New Query's, which uses it as it is.
        public bool CheckOpenFile(string hostName, string fileName, AdministratorHost.File.FileType fileType)
        {
            // A host that is not found or not connected leaves envFile null, so the result is
            // false.
            WelnetixConnection connection = FindConnection(hostName);
            WelnetixEnvironmentFile envFile = (connection == null || !connection.IsConnected) ? null : _controller.GetEnvironmentFileByName(connection, fileName);
            return fileType == AdministratorHost.File.FileType.Environment && envFile != null && envFile.IsOpened
                && !Application.OpenForms.OfType<WelnetixDialogOpen>().Any(d => d.UseOpenFile);
        }

        // An environment file read through the file dialog is opened and shown in the explorer,
        // unless it is open there already.
        public void OpenFile(AdministratorHost.File file)
        {
            if (file.GetFileType() != AdministratorHost.File.FileType.Environment) { return; }
            // The cast requires the file to be a WelnetixDialogOpen.HostFile; any other type
            // throws InvalidCastException.
            WelnetixEnvironmentFile envFile = ((WelnetixDialogOpen.HostFile)file).OdxEnvironmentFile;
            WelnetixEnvironmentFile open = _controller.GetEnvironmentFileByName(envFile.OdxConnection, envFile.FullName);
            if (open != null && open.IsOpened) { return; }
            // The content is read before the node is added to the explorer.
            envFile.OpenContent();
            _controller.AddEnvironmentNode(envFile);
        }

        private WelnetixConnection FindConnection(string hostName)
        {
            // Returns the first top-level host node whose connection's HostName equals the name
            // exactly (case-sensitive). Nodes without a connection are skipped, and no match gives
            // null.
            return _explorer.Nodes.OfType<WelnetixTreeNodeHost>().Select(n => n.OdxConnection).FirstOrDefault(c => c != null && c.HostName == hostName);
        }

        /// <summary>
        /// user32's SetForegroundWindow, which brings the window with the given handle to the front
        /// and returns whether it did.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        private void ConnectHost()
        {
            WelnetixTreeNode node = _explorer.SelectedNode;
            // Selection is re-run only when ConnectHost returns true, so the menu flags now show a
            // connected host. A failed connect leaves the menus as they were.
            if (_controller.ConnectHost(node)) { _controller.OnNodeSelected(node, false); }
        }

        private static ToolStripItem AddItem(ToolStripMenuItem menu, string text, Keys keys, Action action)
        {
            // Every item gets ShortcutKeys; Keys.None means it has no shortcut.
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, a) => action()) { ShortcutKeys = keys };
            menu.DropDownItems.Add(item);
            return item;
        }
    }
}
