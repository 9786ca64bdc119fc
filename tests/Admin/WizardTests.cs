/*
 * Drives the Administrator's main window as a user would: each test either opens a copy of the
 * sample environment or runs the new-environment wizard, then clicks menus and buttons and checks
 * grids, tree nodes, the model and the saved XML. The constructor builds and shows the form,
 * selects the first explorer node and connects, so every test starts connected. A timer polls
 * every 200 ms for modal windows and hands each new one to the current _answer callback, or
 * records its text in _dialogs and closes it; tests end by asserting that nothing was recorded.
 * Dispose closes any popups, disposes the form and stops the server if one still answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Welnetix.Administrator;
using Welnetix.Administrator.Panels;
using Welnetix.Metadata;
using Welnetix.OmniAccess;
using Xunit;

namespace Welnetix.Tests.Admin
{
    // The new-environment wizard, index builds and activity from the Administrator's main window
    // (Xvfb), connected to the local host; files go to a fresh folder.
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Name of this machine; Dispose uses it with the admin port to check whether a server is
        /// still running.
        /// </summary>
        static readonly string Host = Dns.GetHostName();
        const int Port = WelnetixConnection.DEFAULT_ADMIN_PORT;
        /// <summary>
        /// Unique for each test instance (the "N" format gives 32 hex digits with no hyphens), so
        /// repeated or parallel runs never share files; the config folder is placed inside it too.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "admin-wiz-" + Guid.NewGuid().ToString("N"));
        AdministratorForm _form;
        // Texts of the modal windows that came up; a guard closes each so that no test hangs.
        readonly List<string> _dialogs = new List<string>();
        /// <summary>
        /// While set, each newly seen modal form goes to this callback instead of being recorded
        /// and closed; tests set it just before an action that raises a dialog they expect.
        /// </summary>
        Action<Form> _answer;
        /// <summary>
        /// HashSet.Add returns false for a form already handled, so a dialog that stays open over
        /// several ticks is passed on only once.
        /// </summary>
        readonly HashSet<Form> _seen = new HashSet<Form>();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread whenever messages are pumped,
        /// including inside a dialog's own modal loop; that is how a dialog raised by a clicked
        /// menu item can be answered before PerformClick returns.
        /// </summary>
        readonly Timer _guard = new Timer { Interval = 200 };
        /// <summary>
        /// Binding flags for the protected On... event raisers that tests invoke by reflection.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Presses the dialog's OK button; if the dialog has no such button, Find returns null and
        /// this call throws.
        /// </summary>
        static readonly Action<Form> Ok = f => Find<Button>(f, b => b.Text == "OK").PerformClick();

        public WizardTests()
        {
            _guard.Tick += (s, a) =>
            {
                // Status windows are passed over, so progress displays are left alone. ToArray
                // takes a snapshot because closing a form changes Application.OpenForms while it
                // is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is WelnetixDialogStatus) && _seen.Add(f)).ToArray())
                {
                    // With a callback set, the form is neither recorded nor closed here; the
                    // callback decides what happens to it.
                    if (_answer != null) { _answer(f); continue; }
                    // Every control's text in the dialog, one per line, so a failing Assert.Empty
                    // shows the message that came up.
                    _dialogs.Add(string.Join("\n", All(f).Select(c => c.Text)));
                    f.Close();
                }
            };
            _guard.Start();
            Directory.CreateDirectory(_dir);
            // Any per-user configuration resolved through XDG_CONFIG_HOME lands in the fresh
            // folder rather than the real one.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            Program.MainForm = _form = new AdministratorForm();
            _form.Show();
            // Lets the form finish creating its handles and tree before a node is selected.
            Application.DoEvents();
            // Connect acts on the selected node, so the first root node is selected before the
            // menu item is clicked.
            Explorer.SelectedNode = (WelnetixTreeNode)Explorer.Nodes[0];
            // Connect applies to the node just selected, which is the local host that every later
            // test works against.
            Menu("Host/Connect").PerformClick();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Stops the guard first so no dialog is answered or closed while the form is being
            // torn down.
            _guard.Dispose();
            // A popup left open is closed as Escape closes it: the message loop hands keys to the popup
            // that holds the keyboard, which otherwise would hold it once disposed.
            foreach (WelnetixDropDownWindow popup in Popups())
            {
                // A key-down message for Escape addressed to the popup's own handle, passed
                // through PreProcessMessage just as the message loop would pass it.
                Message escape = Message.Create(popup.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                popup.PreProcessMessage(ref escape);
                Application.DoEvents();
            }
            // Popups that Escape did not close are disposed directly.
            foreach (WelnetixDropDownWindow popup in Popups()) { popup.Dispose(); }
            _form.Dispose();
            // When a server still answers on the admin port, the shutdown command is run and the
            // test waits for that command to exit.
            if (OdxNS.IsOdxNetRunning(Host, Port))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Environment.GetEnvironmentVariable("WELNETIX_HOME") + "/bin/welnetix.exe",
                    "-port=" + Port + " -shutdown") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            }
        }

        static IEnumerable<Control> All(Control c)
        {
            // Pre-order walk: the control itself, then each child's subtree in Controls order, so
            // Find returns the outermost, earliest match.
            return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));
        }

        static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            // With no predicate, this is the first control of type T; returns null when nothing
            // matches.
            return All(root).OfType<T>().FirstOrDefault(c => match == null || match(c));
        }

        ToolStripMenuItem Menu(string path)
        {
            // Follows a slash-separated path: the first segment is looked up in the main menu
            // strip and each later one in the previous item's drop-down items, with ampersands
            // stripped so mnemonic markers don't matter. "File/New/Environment..." goes File, then
            // New, then Environment...; First throws if a segment is missing.
            return path.Split('/').Aggregate((ToolStripMenuItem)null, (item, text) => (item == null ? _form.MainMenuStrip.Items : item.DropDownItems)
                .OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text));
        }

        WelnetixTreeView Explorer { get { return Find<WelnetixTreeView>(_form); } }
        /// <summary>
        /// The page in the main tab control's selected tab; it is read again after each navigation,
        /// because selecting a node or a menu item replaces it.
        /// </summary>
        Control Content { get { return Find<WelnetixTabControl>(_form).SelectedTab.Content; } }

        // Pumps the message loop until the condition holds (background work reports through Invoke).
        static void Until(Func<bool> done)
        {
            // At most 300 rounds of a 50 ms sleep, about 15 seconds; the final Assert makes a
            // timeout fail the test instead of returning quietly.
            for (int i = 0; i < 300 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.True(done());
        }

        static void Click(Control root, string text)
        {
            // Background steps enable the buttons when they complete.
            Func<Button> button = () => Find<Button>(root, b => b.Text.Trim() == text && b.Visible && b.Enabled);
            // Text is trimmed only at its ends, so a label such as "Build  Indexes" has to be
            // passed with its inner double space.
            Until(() => button() != null);
            button().PerformClick();
            // Lets work queued by the click run before the caller looks at the result.
            Application.DoEvents();
        }

        // Steps 1 and 2: the file name on the local host, then the data source.
        Control StartWizard(string file, string source)
        {
            Menu("File/New/Environment...").PerformClick();
            Control wizard = Content;
            // Fails at once if the menu did not put the wizard panel in the tab.
            Assert.IsType<WelnetixPanelWizard>(wizard);
            Click(wizard, "Next");
            // Confirms that the first Next reached the environment-file step before typing into
            // that page's text box.
            Assert.Equal("Enter the environment file name.", Find<Label>(wizard, l => l.Name == "labelStatus").Text);
            Find<TextBox>(Find<WelnetixPageWizardEnvironment>(wizard)).Text = file;
            Click(wizard, "Next");
            var db = Find<WelnetixPageDatabaseNode>(wizard);
            // A non-null source is typed as the connection string; null instead picks the
            // custom-file database type, which leads on to the table editor that the file tests
            // use.
            if (source != null) { Find<TextBox>(db).Text = source; }
            else { Find<ComboBox>(db).SelectedItem = OdxDatabaseType.CustomFile; }
            Click(wizard, "Next");
            return wizard;
        }

        // Raises a grid's cell event as a click would (On<name>), then finds the popup it shows: a
        // drop-down window, which Mono keeps in ToolStripManager's list.
        static T Popup<T>(DataGridView grid, string handler, int column, int row) where T : Control
        {
            // Looks up the protected raiser, for example OnCellDoubleClick, on DataGridView and
            // invokes it on the grid, so an override in the grid's own class still runs.
            typeof(DataGridView).GetMethod(handler, Hidden)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
            Application.DoEvents();
            // Last picks the most recently listed popup that holds a T; it throws if none does.
            return Popups().Select(c => Find<T>(c)).Last(d => d != null);
        }

        static IEnumerable<WelnetixDropDownWindow> Popups()
        {
            // The list holds weak references, so targets can be collected or be other strip types;
            // only live, undisposed drop-down windows are kept, and ToArray fixes the set before
            // Dispose starts closing them.
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return strips.Select(w => w.Target as WelnetixDropDownWindow).Where(c => c != null && !c.IsDisposed).ToArray();
        }

        // File > Open > Environment... of a copy of examples/sales.xml on the local host.
        Control Open()
        {
            string env = Path.Combine(_dir, "sales.xml");
            // The sample sits in the examples folder next to the WELNETIX_HOME directory; saving
            // in a test changes only this copy.
            File.Copy(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples", "sales.xml"), env);
            // The open dialog comes up modally inside PerformClick; the guard, running in that
            // dialog's loop, fills in the path and presses OK. Modal forms of any other type are
            // left alone.
            _answer = f =>
            {
                if (!(f is WelnetixDialogOpen)) { return; }
                Find<TextBox>(f, t => t.Name == "textBoxFilename").Text = env;
                Ok(f);
            };
            Menu("File/Open/Environment...").PerformClick();
            // Cleared once the menu call returns, so later dialogs are recorded again.
            _answer = null;
            // Gives the main window back the activation after the dialog closes.
            _form.Activate();
            Application.DoEvents();
            return Content;
        }

        [Fact]
        public void BuildIndexesFromTheToolsMenuShowsProgressRows()
        {
            Control panel = Open();
            // No table is checked: the update asks to take them all.
            _answer = Ok;
            Menu("Tools/Build Indexes").PerformClick();
            var rows = Find<WelnetixDataGridView>(Find<WelnetixPageTablesMaint>(panel)).Rows.Cast<DataGridViewRow>();
            // The sample has three tables; the wait ends once all three rows report Updated.
            Until(() => rows.Count() == 3 && rows.All(r => "Updated".Equals(r.Cells["Status"].Value)));
            // Row counts in the grid's order, read as integers whatever type the cells hold.
            Assert.Equal(new[] { 100, 20, 400 }, rows.Select(r => Convert.ToInt32(r.Cells["Rows"].Value)));
            Assert.Empty(_dialogs);
        }

        [Fact]
        public void ActivityListsThisProgramsConnectionAndStatement()
        {
            Control panel = Open();
            WelnetixEnvironmentFile envFile = ((WelnetixTreeNodeEnvironment)Explorer.SelectedNode).OdxEnvironmentFile;
            // The environment's own ODBC connection, kept open with a live reader, so that the
            // server has a connection and a statement from this program to list.
            using (OdbcConnection cn = envFile.OdbcConnection)
            using (new OdbcCommand("select * from customers", cn).ExecuteReader())
            {
                // The third toggle button shows the activity page, whose grids are searched next.
                Find<WelnetixToggleTabControl>(panel).Buttons[2].Checked = true;
                DataGridView[] grids = All(Find<Welnetix.Administrator.Panels.WelnetixPageTablesActivity>(panel)).OfType<DataGridView>().ToArray();
                // row(g, text) is the first row of grid g that has any cell equal to text, or
                // null. Grid 0 is searched for the environment's file name and grid 1 for the
                // statement.
                Func<int, string, DataGridViewRow> row = (g, text) => grids[g].Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells.Cast<DataGridViewCell>().Any(c => text.Equals(c.Value)));
                // Both the connection row and the statement row must appear before the detail
                // popup is opened.
                Until(() => row(0, envFile.FullName) != null && row(1, "select * from customers") != null);
                // A double click shows the statement with its connection.
                var detail = Popup<WelnetixPageActivityDetail>(grids[1], "OnCellDoubleClick", 2, row(1, "select * from customers").Index);
                // The detail lists the environment's file name, which ties the statement to this
                // program's connection.
                Assert.Contains(All(detail).OfType<TextBox>(), t => t.Text == envFile.FullName);
                Assert.Empty(_dialogs);
            }
        }

        IEnumerable<TreeNode> Nodes()
        {
            Func<TreeNode, IEnumerable<TreeNode>> walk = null;
            // walk is declared as null first so the lambda can call itself for each child.
            walk = n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>().SelectMany(walk));
            // Every node in the tree, parents before their children; ToArray takes a snapshot.
            return Explorer.Nodes.Cast<TreeNode>().SelectMany(walk).ToArray();
        }

        // Whether a control lies within the height of each of its containers, so that it shows.
        static bool Shown(Control c)
        {
            // Only Bottom is compared against each parent's client height, up to the top-level
            // control, whose null Parent ends the recursion.
            return c.Parent == null || (c.Bottom <= c.Parent.ClientSize.Height && Shown(c.Parent));
        }

        [Fact]
        public void AddATableThenCancelIt()
        {
            Open();
            var tables = Nodes().OfType<WelnetixTreeNodeTables>().First();
            // The context menu's items are built when it opens, so the opening handler is invoked
            // to fill them without showing the menu.
            typeof(WelnetixTreeNode).GetMethod("OnOpeningContextMenuStrip", Hidden).Invoke(tables, null);
            tables.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Add Table").PerformClick();
            Application.DoEvents();
            // A fourth node for the new table appears at once; after Cancel the tree and the model
            // are back to three.
            Assert.Equal(4, tables.Nodes.Count);
            var page = Find<WelnetixPageWizardTable>(Content);
            // The format radio button fits within every container, so it is visible without
            // scrolling.
            Assert.True(Shown(Find<RadioButton>(page, r => r.Name == "rbFormatOther")));
            Click(page, "Next");
            // Next with an empty name is refused with this message.
            Assert.Contains("Blank table name", All(page).Select(c => c.Text));
            Find<TextBox>(page, t => t.Name == "tbName").Text = "customers";
            Click(page, "Next");
            // A name already used by another table is refused as well.
            Assert.Contains("Duplicate table name", All(page).Select(c => c.Text));
            // Answers the prompt that Cancel raises with OK.
            _answer = Ok;
            Click(page, "Cancel");
            Assert.Equal(new[] { "customers", "products", "orders" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The model in memory loses the new table as well, not only the tree.
            Assert.Equal(new[] { "customers", "products", "orders" }, tables.OdxEnvironmentFile.OdxEnvironment.Databases[0].Tables.Select(t => t.Name));
            Assert.Empty(_dialogs);
        }

        [Fact]
        public void SuggestIndexingForATable()
        {
            Open();
            var node = Nodes().OfType<WelnetixTreeNodeTable>().First(n => n.OdxTable.Name == "customers");
            Explorer.SelectedNode = node;
            Application.DoEvents();
            // Leaving the name box upper-cases the name; the engine's names are not case-sensitive.
            Find<TextBox>(Content, t => t.Name == "tbOptions").Focus();
            Application.DoEvents();
            // The model's table name changes, not only the text in the box.
            Assert.Equal("CUSTOMERS", node.OdxTable.Name);
            LinkLabel link = Find<LinkLabel>(Content, l => l.Text == "Suggest Indexing");
            _answer = Ok;
            // Raises LinkClicked for the first link as a mouse click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", Hidden)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            // The editor shows the table with its suggested indexes; the first column's name shows too, in
            // the editor that Mono's grid opens on its first new row.
            var columns = Find<WelnetixGridColumns>(Content);
            // Looked up on every call, so the checks see whichever table object the environment
            // holds once the suggestion is done.
            Func<OdxTable> table = () => node.OdxEnvironmentFile.OdxEnvironment.FindTable("CUSTOMERS");
            // Waits for four indexes and for the grid's first row to be bound to the table's own
            // first column object.
            Until(() => table().Indexes.Length == 4 && columns.GetOdxColumn(0) == table().Columns[0]);
            Assert.Equal("id", columns.IsCurrentCellInEditMode ? columns.EditingControl.Text : columns[1, 0].Value);
            // The tree node now refers to that same table object.
            Assert.Same(table(), node.OdxTable);
            // A name typed then names the suggested table.
            Find<TextBox>(Content, t => t.Name == "tbName").Text = "clients";
            // The model takes the typed name upper-cased right away, without the box losing focus.
            Assert.Equal("CLIENTS", node.OdxEnvironmentFile.OdxEnvironment.Databases[0].Tables[0].Name);
            Assert.Empty(_dialogs);
            // The temporary environment is dropped again.
            Assert.Equal(new[] { "sales.xml" }, Directory.GetFiles(_dir).Select(Path.GetFileName));
        }

        // A user's mouse and keys through the X server (xdotool), taken meanwhile by a message loop
        // such as the program's own (keys reach an open popup through its PreProcessMessage).
        static void User(string args)
        {
            // xdotool runs as a separate process; while it runs, Application.Run on a fresh
            // context dispatches the X events it produces.
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            using (var loop = new ApplicationContext())
            using (var poll = new Timer { Interval = 100 })
            {
                int after = 0;
                // Ends the nested loop on the third tick after xdotool has exited, 200 to 300 ms
                // later, so events it sent last are dispatched as well.
                poll.Tick += (s, a) => { if (p.HasExited && ++after == 3) { loop.ExitThread(); } };
                poll.Start();
                // Blocks until ExitThread is called from the tick above.
                Application.Run(loop);
            }
        }

        [Fact]
        public void ADatatypeIsTypedInItsPopup()
        {
            Open();
            var node = Nodes().OfType<WelnetixTreeNodeTable>().First(n => n.OdxTable.Name == "customers");
            Explorer.SelectedNode = node;
            Application.DoEvents();
            var grid = Find<WelnetixGridColumns>(Content);
            // Screen rectangle of column 2, row 1, which xdotool needs because it works in screen
            // coordinates.
            System.Drawing.Rectangle cell = grid.RectangleToScreen(grid.GetCellDisplayRectangle(2, 1, false));
            // A click opens the popup under the cell; the pointer then rests on it while the user types.
            User("mousemove " + (cell.X + 5) + " " + (cell.Y + 5) + " click 1 sleep 0.3 mousemove_relative 0 " + (cell.Height + 5));
            // Single: exactly one drop-down window must be open.
            WelnetixDropDownWindow popup = Popups().Single();
            ComboBox box = Find<ComboBox>(popup);
            Assert.Equal("VARCHAR(40)", box.Text);
            // End then four Backspaces remove "(40)", and "(60)" is typed in its place.
            User("key End BackSpace BackSpace BackSpace BackSpace type (60)");
            User("key Return");
            // Return commits the text to both the model's column and the grid cell.
            Assert.Equal("VARCHAR(60)", node.OdxTable.Columns[1].Datatype.ToString());
            Assert.Equal("VARCHAR(60)", grid[2, 1].Value);
            // A text that is no datatype puts the current one back.
            User("key ctrl+a type VARCHOR(20)");
            User("key Return");
            // A text that parses as no datatype is rejected and the box goes back to the committed
            // value.
            Assert.Equal("VARCHAR(60)", box.Text);
            User("key Escape");
            Until(() => popup.IsDisposed);
            // Any dialog that Save raises is answered with Cancel; the next check still reads
            // VARCHAR with length 60 from the saved file.
            _answer = f => Click(f, "Cancel");
            Menu("File/Save").PerformClick();
            Assert.Matches(@"<name>name</name>\s*<datatype>VARCHAR</datatype>\s*<length>60</length>", File.ReadAllText(Path.Combine(_dir, "sales.xml")));
            Assert.Empty(_dialogs);
        }

        [Fact]
        public void NewEnvironmentOverARelationalSource()
        {
            string file = Path.Combine(_dir, "new.xml");
            Control wizard = StartWizard(file, "DSN=welnetix_sales");
            var tables = Find<WelnetixDataGridView>(wizard, g => g.Name == "dgvTables");
            // The scan runs in the background; the grid shows once it has filled three rows.
            Until(() => tables.Visible && tables.Rows.Count == 3);
            // The scan counts each table's rows; orders is left out, and only its row is struck through.
            Assert.Equal(new[] { 100, 20, 400 }, tables.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["Rows"].Value)));
            // A content click on column 0 of row 2 toggles whether orders is included.
            typeof(DataGridView).GetMethod("OnCellContentClick", Hidden).Invoke(tables, new object[] { new DataGridViewCellEventArgs(0, 2) });
            Assert.Equal(new[] { false, false, true }, tables.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Rows"].InheritedStyle.Font.Strikeout));
            Click(wizard, "Next");
            Click(wizard, "Suggest Indexing");
            // Waits until column 3 of every row has something other than Not specified.
            Until(() => tables.Rows.Cast<DataGridViewRow>().All(r => r.Cells[3].Value as string != "Not specified"));
            // A table's own indexing: removing a column's index makes it custom, left out of later suggestions.
            Find<CheckBox>(Popup<WelnetixPageWizardTableDetail>(tables, "OnCellContentClick", 1, 0), c => c.Checked).Checked = false;
            // Row 0's first cell and its indexing column both change after that box is cleared.
            Assert.Equal(new object[] { false, "Custom indexing" }, new[] { tables[0, 0].Value, tables[3, 0].Value });
            Click(wizard, "Next");
            // The button label has two inner spaces; Click trims only its ends.
            Click(wizard, "Build  Indexes");
            // The file is written by the build step, before Finish is pressed.
            Until(() => File.Exists(file) && tables.Rows.Cast<DataGridViewRow>().All(r => "Updated".Equals(r.Cells["Status"].Value)));
            Click(wizard, "Next");
            Click(wizard, "Finish");
            Assert.Empty(_dialogs);
            var node = (WelnetixTreeNodeEnvironment)Explorer.SelectedNode;
            Assert.Equal(file, node.OdxEnvironmentFile.FullName);
            Assert.Contains("<index", File.ReadAllText(file));
            // The table excluded at the scan step is absent from the written file.
            Assert.DoesNotContain("orders", File.ReadAllText(file));
            // A table's editor shows the rows the scan counted, and suggests its indexes again though the
            // wizard's database has no name.
            Explorer.SelectedNode = Nodes().OfType<WelnetixTreeNodeTable>().First(n => n.OdxTable.Name == "customers");
            // The row count field shows the 100 rows the scan counted for customers.
            Assert.Equal("100", Find<TextBox>(Content, t => t.Name == "tbRows").Text);
            LinkLabel link = Find<LinkLabel>(Content, l => l.Text == "Suggest Indexing");
            _answer = Ok;
            link.Focus();   // a click takes the focus from the name box first, which upper-cases the name
            Application.DoEvents();
            typeof(LinkLabel).GetMethod("OnLinkClicked", Hidden).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            // Waits for the first table of the environment to get four suggested indexes.
            Until(() => node.OdxEnvironmentFile.OdxEnvironment.Databases[0].Tables[0].Indexes.Length == 4);
        }
    
        // Step 3 of a file database: a new table's editor with its name.
        WelnetixPageWizardTable AddTable(Control wizard, string name)
        {
            // Waits for Add Table to be enabled before clicking it, then finds the new table's
            // editor.
            Click(wizard, "Add Table");
            var editor = Find<WelnetixPageWizardTable>(wizard);
            Find<TextBox>(editor, t => t.Name == "tbName").Text = name;
            return editor;
        }

        // The table's data file, typed, then left.
        static void DataFile(Control editor, string data)
        {
            TextBox physical = Find<TextBox>(editor, t => t.Name == "tbPhysical");
            physical.Text = data;
            // OnLeave is raised directly, so the file is read without moving the focus; the checks
            // after this call show the format and columns picked from it.
            typeof(Control).GetMethod("OnLeave", Hidden).Invoke(physical, new object[] { EventArgs.Empty });
        }

        // The table joins the list; then the indexing step, and (no index) straight on to save.
        string Finish(Control wizard, string file)
        {
            Click(wizard, "Next");
            Click(wizard, "Next");
            Click(wizard, "Next");
            Click(wizard, "Finish");
            Assert.Empty(_dialogs);
            // Returns the saved environment XML for the caller's assertions.
            return File.ReadAllText(file);
        }

        static object[] Cells(DataGridView grid, int column)
        {
            // One column's values across every row, including the trailing placeholder row.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray();
        }

        [Fact]
        public void NewEnvironmentOverADelimitedFile()
        {
            string file = Path.Combine(_dir, "file.xml"), data = Path.Combine(_dir, "people.csv");
            // A header line and two records, two comma-separated fields each.
            File.WriteAllText(data, "id,name\n1,Ann\n2,Bob\n");
            Control wizard = StartWizard(file, null);
            var editor = AddTable(wizard, "people");
            Click(wizard, "Next");
            // Next is refused while the table has no columns.
            Assert.Equal("No column defined", Find<Label>(wizard, l => l.Name == "labelStatus").Text);
            DataFile(editor, data);
            Assert.True(Find<RadioButton>(editor, r => r.Name == "rbFormatComma").Checked);
            Find<CheckBox>(editor, c => c.Name == "cbHeader").Checked = true;
            DataGridView columns = Find<DataGridView>(editor, g => g.Name == "dgvColumns");
            // Header names are upper-cased, the type of id is inferred as INTEGER, and column 2
            // holds the first record's value "1".
            Assert.Equal(new object[] { "ID", "INTEGER", "1", "NAME" }, new[] { columns[0, 0].Value, columns[1, 0].Value, columns[2, 0].Value, columns[0, 1].Value });
            // The last column's name typed in its cell adds no column.
            columns.CurrentCell = columns[0, 1];
            columns.BeginEdit(true);
            columns.EditingControl.Text = "person";
            columns.EndEdit();
            // Still two rows: renaming the last column adds no new one.
            Assert.Equal(2, columns.Rows.Count);
            string xml = Finish(wizard, file);
            Assert.Contains("<name>people</name>", xml);
            // The column name is saved upper-cased, while the table name keeps the case it was
            // typed in.
            Assert.Contains("<name>PERSON</name>", xml);
        }

        [Fact]
        public void FixedLengthColumnsAreSelectedInTheSampleBytes()
        {
            string file = Path.Combine(_dir, "fixed.xml"), data = Path.Combine(_dir, "people.dat");
            // Records of 9 characters: a 4-digit id, then a name padded with spaces to 5.
            File.WriteAllText(data, "0001Ann  \n0002Bob  \n");
            Control wizard = StartWizard(file, null);
            var editor = AddTable(wizard, "people");
            DataFile(editor, data);
            // The fixed-length format is the one chosen for this sample.
            Assert.True(Find<RadioButton>(editor, r => r.Name == "rbFormatFixed").Checked);
            var bytes = Find<WelnetixFixedLength>(editor);
            DataGridView columns = Find<DataGridView>(editor, g => g.Name == "dgvColumns");
            // A column: its name typed, its bytes dragged over in the sample, Enter on to the next row.
            float width = TextRenderer.MeasureText("0000000000", bytes.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width / 10f;
            columns.CurrentCell = columns[0, 0];
            // Each tuple holds the column name and the character positions where the drag starts
            // and ends: 0 to 4 for id, 4 to 9 for name.
            foreach (var column in new[] { Tuple.Create("id", 0, 4), Tuple.Create("name", 4, 9) })
            {
                columns.BeginEdit(true);
                columns.EditingControl.Text = column.Item1;
                foreach (var mouse in new[] { Tuple.Create("OnMouseDown", column.Item2), Tuple.Create("OnMouseUp", column.Item3) })
                {
                    // x is the character index times the width plus 1, so with a width of 8
                    // position 4 becomes 33, one pixel inside that character.
                    typeof(Control).GetMethod(mouse.Item1, Hidden).Invoke(bytes, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)(mouse.Item2 * width) + 1, 2, 0) });
                }
                // Return moves editing on to the next row.
                typeof(Control).GetMethod("OnKeyDown", Hidden).Invoke(bytes, new object[] { new KeyEventArgs(Keys.Return) });
            }
            Assert.Equal(new object[] { "ID", "NAME", "Enter Column Name" }, Cells(columns, 0));
            // Lengths follow from the dragged spans: 4 − 0 = 4 and 9 − 4 = 5.
            Assert.Equal(new object[] { "CHARACTER(4)", "CHARACTER(5)", "Enter Datatype" }, Cells(columns, 1));
            // Columns 2 and 3 hold the sample values of the first and second record.
            Assert.Equal(new object[] { "0001", "Ann  ", null }, Cells(columns, 2));
            Assert.Equal(new object[] { "0002", "Bob  ", null }, Cells(columns, 3));
            // The last column's bytes are coloured in each record.
            using (var image = new System.Drawing.Bitmap(bytes.Width, bytes.Height))
            {
                bytes.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
                // Every distinct colour in the rendered control.
                var colors = new HashSet<int>(from x in Enumerable.Range(0, image.Width) from y in Enumerable.Range(0, image.Height) select image.GetPixel(x, y).ToArgb());
                Assert.Contains(bytes.Row2Color.ToArgb(), colors);
            }
            string xml = Finish(wizard, file);
            Assert.Contains("<name>NAME</name>", xml);
            // No third column is written: the placeholder row is not saved.
            Assert.DoesNotContain("<column number=\"3\"", xml);
        }

        [Fact]
        public void ImportLayoutTakesAPastedCreateStatement()
        {
            string file = Path.Combine(_dir, "import.xml"), data = Path.Combine(_dir, "people.dat");
            File.WriteAllText(data, "0001Ann  \n0002Bob  \n");
            Control wizard = StartWizard(file, null);
            var editor = AddTable(wizard, "people");
            DataFile(editor, data);
            // Switches the editor to importing a layout.
            Click(wizard, "Import Layout");
            // Without IN, the statement's last column stays.
            Find<TextBox>(editor, t => t.Name == "tbImportData").Text = "create table t (id char(4), name char(5))";
            // Next applies the pasted statement to the table's columns.
            Click(wizard, "Next");
            DataGridView columns = Find<DataGridView>(editor, g => g.Name == "dgvColumns");
            // Both columns come from the statement, with their names upper-cased, and the sample
            // values are cut at the offsets that follow from char(4) and char(5).
            Assert.Equal(new object[] { "ID", "NAME", "Enter Column Name" }, Cells(columns, 0));
            Assert.Equal(new object[] { "0001", "Ann  ", null }, Cells(columns, 2));
            Assert.Empty(_dialogs);
        }
    }
}
