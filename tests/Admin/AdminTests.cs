/*
 * Drives the Administrator's main window through its menus, explorer tree and dialogs. It checks
 * host handling, settings persistence, the error box, the status dialog and the tray that runs the
 * server. Each instance points XDG_CONFIG_HOME at a new temporary folder, so settings written by
 * WriteSettings or by the form never mix between tests. Dispose closes the form and shuts down any
 * server still listening on the default port. Modal dialogs are answered through WithDialogs,
 * whose timer polls the open forms while the action that opened them blocks. Menu, Find and All
 * locate controls by text, type or tree walk.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Welnetix.Administrator;
using Welnetix.Administrator.Utilities;
using Welnetix.OmniAccess;
using Xunit;

namespace Welnetix.Tests.Admin
{
    // The Administrator from its main window (Xvfb), with the server stand-in on the local host's
    // default port. Settings go to a fresh folder per test.
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// This machine's name; the explorer's first node carries it, as
        /// ExplorerRestoredFromSettingsAndSavedOnClose asserts.
        /// </summary>
        static readonly string Host = Dns.GetHostName();
        const int Port = WelnetixConnection.DEFAULT_ADMIN_PORT;
        AdministratorForm _form;

        public AdminTests()
        {
            // A GUID in the folder name makes it unique per instance, so no test reads a settings
            // file that another wrote.
            string config = Path.Combine(Path.GetTempPath(), "admin-tests-" + Guid.NewGuid().ToString("N"));
            // Set in the constructor, before any test builds the form with Start.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        public void Dispose()
        {
            // _form stays null in tests that never call Start.
            if (_form != null) { _form.Dispose(); }
            // Stops the server that connecting to the local host started.
            if (OdxNS.IsOdxNetRunning(Host, Port))
            {
                // Runs the server executable under WELNETIX_HOME with -shutdown for the same port
                // and waits for it to exit, so the next test begins with no server running there.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Environment.GetEnvironmentVariable("WELNETIX_HOME") + "/bin/welnetix.exe",
                    "-port=" + Port + " -shutdown") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            }
        }

        static string SettingsFile { get { return AdministratorHost.File.GetFullPath("WelnetixAdministrator.xml"); } }

        AdministratorForm Start()
        {
            // Program.MainForm is set as well as _form. DoEvents handles the messages queued by
            // Show before the test reads any control.
            Program.MainForm = _form = new AdministratorForm();
            _form.Show();
            Application.DoEvents();
            return _form;
        }

        static T Find<T>(Control root) where T : Control
        {
            // Depth-first search that returns root itself when it is a T, otherwise the first
            // match in child order, or null when there is none.
            return root is T ? (T)root : root.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        ToolStripMenuItem Menu(string path)
        {
            ToolStripItemCollection items = _form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            // "Host/Connect" finds the top-level Host item, then its Connect child. Ampersands are
            // stripped because menu texts carry mnemonic markers. First throws if a level has no
            // match.
            foreach (string text in path.Split('/'))
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>
        /// Both search the whole form each time they are read.
        /// </summary>
        WelnetixTreeView Explorer { get { return Find<WelnetixTreeView>(_form); } }
        WelnetixTabControl Tabs { get { return Find<WelnetixTabControl>(_form); } }

        // Runs an action that opens modal windows; each window is handed to the handler once (which
        // closes it).
        static void WithDialogs(Action action, Action<Form> handler)
        {
            // seen keeps a form from reaching the handler twice while it stays open across several
            // ticks.
            var seen = new System.Collections.Generic.HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, inside the modal loop of the dialog
            // the action opened, so the handler can act on that dialog before action() returns.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, a) =>
            {
                // The forms are copied to an array first because the handler may close forms,
                // which would change OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.Modal && f.Visible && seen.Add(f)) { handler(f); }
                }
            };
            timer.Start();
            // The timer is stopped in finally, so an action that throws leaves no timer behind to
            // answer a later test's dialogs.
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
        }

        static string Text(Form f)
        {
            // Joins the texts of the form and every control in it with newlines, so assertions can
            // find a message anywhere in the window.
            return string.Join("\n", All(f).Select(c => c.Text));
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Pre-order walk: the control itself, then each child's subtree in turn.
            return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
        }

        static void Click(Form f, string button)
        {
            // Matches the exact button text; First throws if the window has no such button.
            All(f).OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        static void WriteSettings(string host, int port, string files = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // host and files are inserted as raw XML text; files goes inside the Host element,
            // after Port.
            File.WriteAllText(SettingsFile, "<AdministratorSettings><Hosts><Host><Name>" + host + "</Name><Port>" + port + "</Port>"
                + files + "</Host></Hosts></AdministratorSettings>");
        }

        /// <summary>
        /// The first explorer node is the local host's, ahead of any host listed in the settings.
        /// </summary>
        WelnetixTreeNodeHost LocalHost { get { return (WelnetixTreeNodeHost)Explorer.Nodes[0]; } }

        void ConnectLocal()
        {
            // Connect acts on the selected node, so the local host is selected first.
            Explorer.SelectedNode = LocalHost;
            Menu("Host/Connect").PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void ExplorerRestoredFromSettingsAndSavedOnClose()
        {
            // The settings list otherhost on port 7600 with one environment file. The explorer
            // should show the local host first, then otherhost, with the file under otherhost's
            // first child folder.
            WriteSettings("otherhost", 7600, "<WelnetixEnvironments><File><Name>7</Name><Location>/data/sales.env</Location></File></WelnetixEnvironments>");
            Start();
            Assert.Equal(new[] { Host, "otherhost" }, Explorer.Nodes.Cast<TreeNode>().Select(n => n.Text));
            var other = (WelnetixTreeNodeHost)Explorer.Nodes[1];
            Assert.Equal(7600, other.OdxConnection.Port);
            Assert.Equal("/data/sales.env", other.Nodes[0].Nodes[0].Text);
            // Closing the main window saves the settings; reading them back shows the file entry
            // survived.
            _form.Close();
            AdministratorSettings saved = AdministratorSettings.Read("WelnetixAdministrator.xml");
            Assert.Equal("/data/sales.env", saved.Hosts.Single(h => h.Name == "otherhost").WelnetixEnvironments[0].Location);
        }

        [Fact]
        public void ConnectsToTheLocalHostAndFailsCleanlyWhereNoServerListens()
        {
            // The settings add localhost on port 7999, where no server listens, as the second
            // explorer node.
            WriteSettings("localhost", 7999);
            Start();
            ConnectLocal();
            Assert.True(LocalHost.OdxConnection.IsConnected);
            Assert.Equal("host", LocalHost.ImageKey);
            Assert.Contains(LocalHost.OdxConnection.Versions, v => v.Tag == "LIC_TYPE");

            // localhost counts as another host: nothing is started there.
            Explorer.SelectedNode = (WelnetixTreeNode)Explorer.Nodes[1];
            string error = null;
            // The connect failure appears in a modal box; its text is captured and the box closed
            // so that Connect can return.
            WithDialogs(() => Menu("Host/Connect").PerformClick(), f => { error = Text(f); f.Close(); });
            Assert.Contains("not running on localhost port 7999", error);
            Assert.Equal("hostoffline", ((WelnetixTreeNode)Explorer.Nodes[1]).ImageKey);
        }

        [Fact]
        public void AddsAHost()
        {
            Start();
            ConnectLocal();
            WithDialogs(() => Menu("Host/Add Host...").PerformClick(), f =>
            {
                // Only the connect dialog is filled in; the handler ignores any other window.
                if (!(f is WelnetixDialogConnect)) { return; }
                Find<ComboBox>(f).Text = "localhost";
                // The first TextBox in the dialog receives the port.
                Find<TextBox>(f).Text = Port.ToString();
                Click(f, "OK");
            });
            // The added host becomes the selected node; its host image shows it is connected.
            var added = (WelnetixTreeNodeHost)Explorer.SelectedNode;
            Assert.Equal("localhost", added.Text);
            Assert.Equal("host", added.ImageKey);
            Assert.Contains(AdministratorSettings.Read("WelnetixAdministrator.xml").Hosts, h => h.Name == "localhost");
        }

        [Fact]
        public void HostViewThenDisconnect()
        {
            Start();
            ConnectLocal();
            // The host view's first ListView lists the server's version tags.
            ListView info = Find<ListView>(Tabs.SelectedTab);
            Assert.Contains(info.Items.Cast<ListViewItem>(), i => i.Text == "LIC_TYPE");
            // Below it the host's activity: this program's own connection and the statement it runs.
            var grids = All(Tabs.SelectedTab).OfType<WelnetixDataGridView>().ToArray();
            // grids[0] holds the connections and grids[1] the statements, in the order the panel
            // contains them.
            Assert.Contains(grids[0].Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Transport"].Value == "ODBC");
            Assert.Contains(grids[1].Rows.Cast<DataGridViewRow>(), r => ((string)r.Cells["Statement"].Value).Contains("C1.$ROLE"));
            // Picks the fastest refresh, so any refresh left running after the disconnect would
            // show up within the wait below.
            All(Tabs.SelectedTab).OfType<ComboBox>().Single(c => c.Items.Contains("Fast speed")).SelectedItem = "Fast speed";
            WithDialogs(() => Menu("Host/Disconnect").PerformClick(), f => Click(f, "OK"));
            Assert.False(LocalHost.OdxConnection.IsConnected);
            // The activity taken out of the window refreshes no more, so nothing connects again.
            Form error = null;
            // About three seconds (30 × 100 ms) of message pumping; any modal window that appears
            // meanwhile, such as a connect error, is recorded and closed.
            WithDialogs(() => { for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(100); } }, f => { error = f; f.Close(); });
            Assert.Null(error);
            Assert.False(LocalHost.OdxConnection.IsConnected);
            Assert.Equal("hostoffline", LocalHost.ImageKey);
            // Once the host is offline, the tab shows a link panel instead.
            Assert.IsType<WelnetixPanelLink>(Tabs.SelectedTab.Content);
            Assert.True(Menu("Host/Connect").Enabled);
        }

        [Fact]
        public void RemovesAHostButNotTheLocalOne()
        {
            WriteSettings("otherhost", 7600, "<WelnetixEnvironments><File><Name>7</Name><Location>/data/sales.env</Location></File></WelnetixEnvironments>");
            Start();
            Explorer.SelectedNode = LocalHost;
            // Remove is disabled while the local host is selected.
            Assert.False(Menu("Host/Remove from Explorer").Enabled);
            // An environment file (a node below the host's Environments folder) goes first.
            TreeNode files = Explorer.Nodes[1].Nodes[0];
            Explorer.SelectedNode = (WelnetixTreeNode)files.Nodes[0];
            WithDialogs(() => Menu("Host/Remove from Explorer").PerformClick(), f => Click(f, "OK"));
            Assert.Empty(files.Nodes);
            // The settings file is rewritten when the entry is removed, not only when the window
            // closes.
            Assert.Empty(AdministratorSettings.Read("WelnetixAdministrator.xml").Hosts.Single(h => h.Name == "otherhost").WelnetixEnvironments);
            Explorer.SelectedNode = (WelnetixTreeNode)Explorer.Nodes[1];
            WithDialogs(() => Menu("Host/Remove from Explorer").PerformClick(), f => Click(f, "OK"));
            Assert.Equal(1, Explorer.Nodes.Count);
            Assert.DoesNotContain(AdministratorSettings.Read("WelnetixAdministrator.xml").Hosts, h => h.Name == "otherhost");
        }

        [Fact]
        public void ExpandAndCollapseFollowTheMenuFlags()
        {
            Start();
            Explorer.SelectedNode = LocalHost;
            // Collapse on the expanded local host flips the enabled states of Expand and Collapse.
            Menu("View/Collapse").PerformClick();
            Assert.False(LocalHost.IsExpanded);
            Assert.True(Menu("View/Expand").Enabled);
            Assert.False(Menu("View/Collapse").Enabled);
            // Expand All expands the node again and enables Collapse All.
            Menu("View/Expand All").PerformClick();
            Assert.True(LocalHost.IsExpanded);
            Assert.True(Menu("View/Collapse All").Enabled);
        }

        [Fact]
        public void ErrorBoxShowsTheExceptionChainAndTheLogItNames()
        {
            // A temporary log file whose name is embedded in the inner message as "see file ...
            // for details". The details view is expected to quote its lines indented by three
            // spaces.
            string log = Path.GetTempFileName();
            File.WriteAllText(log, "engine said no\n");
            string details = null;
            WithDialogs(() => WelnetixMessageBox.Error(new Exception("Save failed", new Exception("Disk full (see file " + log + " for details)"))), f =>
            {
                // The details link handler is private, so it is called through reflection with a
                // null sender and null arguments.
                f.GetType().GetMethod("llDetail_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null });
                details = string.Join("\n", All(f).OfType<RichTextBox>().Select(r => r.Text));
                f.Close();
            });
            Assert.Contains("Save failed", details);
            Assert.Contains("Disk full", details);
            Assert.Contains("   engine said no", details);
        }

        [Fact]
        public void StatusDialogCancelStopsTheTask()
        {
            // The task sleeps for 60 seconds, so finishing in under 30 shows the dialog returned
            // on Cancel before the task ended.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Exception e = null;
            WithDialogs(() =>
            {
                using (var dlg = new WelnetixDialogStatus("job"))
                { e = Record.Exception(() => dlg.ShowDialog(() => Thread.Sleep(60000))); }
            }, f => Click(f, "Cancel"));
            Assert.Equal("User cancelled", e.Message);
            Assert.True(watch.Elapsed.TotalSeconds < 30);
        }

        [Fact]
        public void TrayStartsTheServerShowsItsOutputAndTerminates()
        {
            // A port apart from the default one that Dispose checks; this test stops its own
            // server.
            const int port = 7611;
            var app = new WelnetixApp(port);
            Assert.True(app.Start());
            // Reads the app's private fields by name through reflection.
            Func<string, object> field = name => typeof(WelnetixApp).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
            // Polls up to 50 times at 100 ms (about five seconds) until the tray icon exists and
            // the server answers on the port.
            for (int i = 0; i < 50 && (field("_trayIcon") == null || !OdxNS.IsOdxNetRunning(Host, port)); i++) { Thread.Sleep(100); }
            Assert.True(OdxNS.IsOdxNetRunning(Host, port));
            TextBox log = Find<TextBox>((Form)field("_form"));
            // The log window's text box fills asynchronously, so it is polled for the listening
            // line.
            for (int i = 0; i < 50 && !log.Text.Contains("port " + port); i++) { Thread.Sleep(100); }
            Assert.Contains("Listening on 127.0.0.1 port " + port, log.Text);
            ((NotifyIcon)field("_trayIcon")).ContextMenu.MenuItems[2].PerformClick();
            for (int i = 0; i < 50 && OdxNS.IsOdxNetRunning(Host, port); i++) { Thread.Sleep(100); }
            Assert.False(OdxNS.IsOdxNetRunning(Host, port));
        }

        /// <summary>
        /// The local host node's private _app field holds the tray app behind the server that
        /// connecting started.
        /// </summary>
        WelnetixApp Tray { get { return (WelnetixApp)typeof(WelnetixTreeNodeHost).GetField("_app", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LocalHost); } }

        // The tray's Show opens the server's log window (modal); the handler gets its text and closes it.
        string ShowLog()
        {
            string log = null;
            var tray = (NotifyIcon)typeof(WelnetixApp).GetField("_trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tray);
            // The tray menu's first item opens the log window.
            WithDialogs(() => tray.ContextMenu.MenuItems[0].PerformClick(), f => { log = Find<TextBox>(f).Text; f.Close(); });
            return log;
        }

        [Fact]
        public void TrayLogWindowClosedStillTakesTheServersLines()
        {
            Start();
            ConnectLocal();
            string before = ShowLog();
            // Disconnecting closes the session: the server writes a line while the window is closed.
            WithDialogs(() => Menu("Host/Disconnect").PerformClick(), f => Click(f, "OK"));
            // About a second of pumping, so that the server's new line can reach the tray's log.
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(50); }
            string after = ShowLog();
            // The log reopened later must begin with the earlier text, so lines are appended, not
            // replaced, while the window is closed.
            Assert.StartsWith(before, after);
            Assert.Contains("Session closed", after.Substring(before.Length));
        }

        [Fact]
        public void ExitTakesTheTrayWithTheMainWindowAndLeavesTheServer()
        {
            Start();
            ConnectLocal();
            WelnetixApp tray = Tray;
            Menu("File/Exit").PerformClick();
            Assert.True(_form.IsDisposed);
            Assert.True(tray.IsDisposed);
            // The server keeps running after Exit; Dispose shuts it down afterwards.
            Assert.True(OdxNS.IsOdxNetRunning(Host, Port));
        }

        // File > Open > Environment... (or New > Query...) with the name typed and OK; what else comes
        // up modal (but the progress of the open and of the search control) is handed to the
        // handler. True when the dialog stayed open after OK (it is then cancelled).
        bool ChooseEnvironment(string menu, string file, Action<Form> other)
        {
            bool stays = false;
            WithDialogs(() => Menu(menu).PerformClick(), f =>
            {
                if (f is WelnetixDialogOpen)
                {
                    // The file name box is found by its control name, textBoxFilename.
                    All(f).OfType<TextBox>().Single(t => t.Name == "textBoxFilename").Text = file;
                    // Clicked after this tick, so that the timer sees the windows OK opens.
                    f.BeginInvoke((MethodInvoker)(() =>
                    {
                        try { Click(f, "OK"); }
                        finally { if (stays = f.Visible) { Click(f, "Cancel"); } }
                    }));
                }
                else if (!(f is AdministratorBackgroundWorker) && !(f is WelnetixDialogStatus) && f.Name != "OmniSearchDlgStatus") { other(f); }
            });
            // The main window is activated again once the dialogs close, so later menu clicks act
            // on it.
            _form.Activate();
            return stays;
        }

        [Fact]
        public void OpenShowsWhyAFileCannotBeOpenedAndTheDialogStays()
        {
            Start();
            ConnectLocal();
            Form box = null;
            // A path that does not exist keeps the open dialog up; the message box names both the
            // file and the host.
            Assert.True(ChooseEnvironment("File/Open/Environment...", "/nonexistent/sales.xml", f => { box = f; f.Close(); }));
            Assert.IsType<WelnetixMessageBox>(box);
            Assert.Contains("Cannot find /nonexistent/sales.xml on " + Host, Text(box));
        }

        [Fact]
        public void NewQueryOnAnEnvironmentAlreadyOpenUsesIt()
        {
            Start();
            ConnectLocal();
            // Copies examples/sales.xml from the folder beside WELNETIX_HOME into a fresh folder,
            // so edits never reach the example itself.
            string env = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "admin-tests-" + Guid.NewGuid().ToString("N"))).FullName, "sales.xml");
            File.Copy(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples", "sales.xml"), env);
            ChooseEnvironment("File/Open/Environment...", env, f => f.Close());
            var node = (WelnetixTreeNodeEnvironment)Explorer.SelectedNode;
            // Editing the options marks the opened file modified before the new query is made.
            All(Tabs.SelectedTab).OfType<TextBox>().First(t => t.Name == "tbOptions").Text = "MAX_ROWS=10";
            Assert.True(node.OdxEnvironmentFile.IsModified);
            Form other = null;
            // Any other modal window, recorded in other, would mean the new query did more than
            // reuse the open file.
            ChooseEnvironment("File/New/Query...", env, f => { other = f; f.Close(); });
            Assert.Null(other);
            Assert.Contains(env, Tabs.SelectedTab.OmniSearch.ConnectionString);
            // The environment stays open as it was, changes unsaved, in one node.
            Assert.True(node.OdxEnvironmentFile.IsModified);
            Assert.Single(node.Parent.Nodes);
        }

        [Fact]
        public void MenuFlagsOfEachNodeType()
        {
            WriteSettings("otherhost", 7600, "<WelnetixEnvironments><File><Name>7</Name><Location>/data/sales.env</Location></File></WelnetixEnvironments>");
            Start();
            var other = (WelnetixTreeNode)Explorer.Nodes[1];
            // Fills a fresh flag set from a node, the same way the menus are updated.
            Func<WelnetixTreeNode, WelnetixTreeNode.MenuItemFlags> flags = n => { var f = new WelnetixTreeNode.MenuItemFlags(); n.UpdateMenuFlags(f); return f; };
            var local = flags(LocalHost);
            // Before connecting, the local host has no tools and is neither connected nor opened.
            Assert.True(local.IsLocalNode && local.NoTools && !local.IsConnected && !local.IsOpened);
            var env = flags((WelnetixTreeNode)other.Nodes[0].Nodes[0]);
            Assert.False(env.IsLocalNode || env.IsOpened || env.IsModified || env.AllowSaveAs || env.NoTools);
            Explorer.SelectedNode = (WelnetixTreeNode)other.Nodes[0].Nodes[0];
            Assert.True(Menu("Host/Remove from Explorer").Enabled);
            // An environment file that is not opened cannot be saved or closed, while Tools stays
            // enabled.
            Assert.False(Menu("File/Save").Enabled || Menu("File/Close").Enabled);
            Assert.True(Menu("Tools").Enabled);
        }
    }
}
