/*
 * Exercises the environment editor from the main window: opening an environment into its panel,
 * saving the XML and its .sql file, the Save As and Close prompts, the database and table editors,
 * typing in grids, constraint and index edits, and index builds. Each test opens EnvPath through
 * Open, then inspects the tree nodes, the panels and the OdxEnvironment model behind them. Some
 * tests first rewrite the XML text to give the environment another shape. Dialogs are answered
 * through WithDialogs, with Answer choosing the buttons of the save-changes list and the .sql
 * prompts. Protected or private handlers are invoked through reflection to raise events as a user
 * would.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Administrator;
using Welnetix.Administrator.Panels;
using Welnetix.Metadata;
using Welnetix.OmniAccess;
using Xunit;

namespace Welnetix.Tests.Admin
{
    // The environment jobs from the main window (Xvfb), connected to the local host: a copy of
    // examples/sales.xml in a fresh folder is opened, edited in its panels, saved and closed.
    public class EnvironmentTests : AdminWindow
    {
        /// <summary>
        /// Binding flags for the non-public instance members these tests call through reflection.
        /// </summary>
        const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

        /// <summary>
        /// Joins the texts without separators; it is only searched with Contains.
        /// </summary>
        static string Text(Form f) { return string.Concat(All(f).Select(c => c.Text)); }
        /// <summary>
        /// The selected tab's content: the panel for the explorer's selected node.
        /// </summary>
        Control Content { get { return Find<WelnetixTabControl>(_form).SelectedTab.Content; } }

        /// <summary>
        /// Looks the path up among the items of the panel's first ToolStrip and clicks the match.
        /// </summary>
        void Tool(Control panel, string path) { Menu(path, Find<ToolStrip>(panel).Items).PerformClick(); }

        // Clicks a link of a table editor's section (its WelnetixCollapsiblePanel).
        static void Link(Control section, string text)
        {
            LinkLabel link = All(section).OfType<LinkLabel>().First(l => l.Text == text);
            // OnLinkClicked is protected, so it is invoked through reflection with the label's
            // first link, raising LinkClicked as a click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", Hidden).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        // Answers the save-changes list and the .sql file prompts.
        static Action<Form> Answer(string close, string sql = "OK")
        {
            // close names the button to click in the save-changes list, and sql the button for
            // message boxes whose title mentions SQL. Other windows are left alone, so close is
            // null only where no save-changes list comes up.
            return f =>
            {
                if (f is WelnetixDialogClose) { Click(f, close); }
                else if (f is WelnetixMessageBox && f.Text.Contains("SQL")) { Click(f, sql); }
            };
        }

        string ViewSql(Control panel)
        {
            string sql = null;
            // The View SQL window's first TextBox holds the generated DDL.
            WithDialogs(() => Tool(panel, "View SQL"), f => { sql = Find<TextBox>(f).Text; f.Close(); });
            return sql;
        }

        void Modify(WelnetixTreeNodeEnvironment node, string options)
        {
            // Editing the options box on the tables design page is enough to mark the file
            // modified and add an asterisk to the node's text.
            Find<TextBox>(Find<WelnetixPageTablesDesign>(Content), "tbOptions").Text = options;
            Assert.True(node.OdxEnvironmentFile.IsModified);
            Assert.EndsWith("*", node.Text);
        }

        // Selects a table; its editor shows (and upper-cases its name).
        WelnetixPanelTable Table(WelnetixTreeNodeEnvironment env, string name)
        {
            // Table names are compared upper-cased, so callers pass names such as ORDERS.
            Explorer.SelectedNode = env.Nodes[0].Nodes.Cast<WelnetixTreeNodeTable>().First(n => n.OdxTable.Name.ToUpper() == name);
            return (WelnetixPanelTable)Content;
        }

        [Fact]
        public void OpensAnEnvironmentFromTheLocalHostIntoItsPanel()
        {
            WelnetixTreeNodeEnvironment node = Open();
            Assert.True(node.OdxEnvironmentFile.IsOpened);
            Assert.Equal(EnvPath, node.OdxEnvironmentFile.FullName);
            var panel = Assert.IsType<WelnetixPanelEnvironment>(Content);
            DataGridView tables = Find<WelnetixDataGridView>(Find<WelnetixPageTablesDesign>(panel));
            // The example defines these three tables in this order.
            Assert.Equal(new[] { "customers", "products", "orders" }, tables.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // Toggle buttons 1 and 2 switch to the maintenance and activity pages.
            Find<WelnetixToggleTabControl>(panel).Buttons[1].Checked = true;
            Assert.Equal(3, Find<WelnetixDataGridView>(Find<WelnetixPageTablesMaint>(panel)).Rows.Count);
            Find<WelnetixToggleTabControl>(panel).Buttons[2].Checked = true;
            Assert.True(Find<WelnetixPageTablesActivity>(panel).Visible);
            // The stand-in grants no enterprise licence: the Basic/Advanced switch stays hidden.
            Assert.False(Find<WelnetixToggleBasicAdvanced>(panel).Visible);
        }

        [Fact]
        public void SaveWritesTheXmlAndTheSqlFile_SaveAllToo()
        {
            WelnetixTreeNodeEnvironment node = Open();
            Modify(node, "MAX_ROWS=10");
            bool prompted = false;
            // prompted is set when a message box reaches the handler on the UI thread
            // (InvokeRequired false). Answer(null) then clicks OK on the .sql prompt.
            WithDialogs(() => Menu("File/Save").PerformClick(), f => { prompted |= f is WelnetixMessageBox && !f.InvokeRequired; Answer(null)(f); });
            // The save's worker thread asks through the UI thread: under Mono, a window of its own
            // corrupts the font caches that both threads use.
            Assert.True(prompted);
            Assert.False(node.OdxEnvironmentFile.IsModified);
            // The save writes both the XML and a .sql file of the same name.
            Assert.Contains("MAX_ROWS=10", File.ReadAllText(EnvPath));
            Assert.Contains("create table", File.ReadAllText(Path.ChangeExtension(EnvPath, "sql")).ToLowerInvariant());
            Modify(node, "MAX_ROWS=11");
            // Save All still writes the XML when the .sql prompt is cancelled.
            WithDialogs(() => Menu("File/Save All").PerformClick(), Answer(null, "Cancel"));
            Assert.Contains("MAX_ROWS=11", File.ReadAllText(EnvPath));
        }

        [Fact]
        public void SaveAsMovesTheNodeToTheNewFile()
        {
            // The target is listed in the explorer (opened, then closed): the saved node takes its place.
            string copy = Path.Combine(_dir, "copy.xml");
            File.Copy(EnvPath, copy);
            // Opening copy.xml and then closing it leaves it listed in the explorer.
            WithDialogs(() => Menu("File/Open/Environment...").PerformClick(), f => { if (f is WelnetixDialogOpen) { Find<TextBox>(f, "textBoxFilename").Text = copy; Click(f, "OK"); } });
            Menu("File/Close").PerformClick();
            WelnetixTreeNodeEnvironment node = Open();
            Modify(node, "MAX_ROWS=20");
            // Save As targets the listed file; the .sql prompt is cancelled.
            WithDialogs(() => Menu("File/Save As...").PerformClick(), f =>
            {
                if (f is WelnetixDialogSave) { Find<TextBox>(f, "textBoxFilename").Text = copy; Click(f, "OK"); }
                else { Answer(null, "Cancel")(f); }
            });
            Assert.Equal(copy, node.OdxEnvironmentFile.FullName);
            // Exactly one node in the folder refers to copy.xml, so the listed entry was replaced,
            // not duplicated.
            Assert.Single(node.Parent.Nodes.Cast<TreeNode>(), n => ((WelnetixTreeNodeEnvironment)n).OdxEnvironmentFile.FullName == copy);
            Assert.False(node.OdxEnvironmentFile.IsModified);
            Assert.Contains("MAX_ROWS=20", File.ReadAllText(copy));
            // The original file keeps its unedited text.
            Assert.DoesNotContain("MAX_ROWS", File.ReadAllText(EnvPath));
        }

        [Fact]
        public void CloseAsksToSaveChanges_CancelKeepsNoDiscardsYesSaves()
        {
            WelnetixTreeNodeEnvironment node = Open();
            Modify(node, "MAX_ROWS=30");
            // Cancel in the save-changes list keeps the file open.
            WithDialogs(() => Menu("File/Close").PerformClick(), Answer("Cancel"));
            Assert.True(node.OdxEnvironmentFile.IsOpened);
            // No closes the file without writing it.
            WithDialogs(() => Menu("File/Close").PerformClick(), Answer("No"));
            Assert.False(node.OdxEnvironmentFile.IsOpened);
            Assert.DoesNotContain("MAX_ROWS", File.ReadAllText(EnvPath));
            // Reopening the file reuses the same tree node.
            Assert.Same(node, Open());
            Modify(node, "MAX_ROWS=40");
            // Close All with Yes saves the edit, even though the .sql prompt is cancelled.
            WithDialogs(() => Menu("File/Close All").PerformClick(), Answer("Yes", "Cancel"));
            Assert.False(node.OdxEnvironmentFile.IsOpened);
            Assert.Contains("MAX_ROWS=40", File.ReadAllText(EnvPath));
        }

        [Fact]
        public void DatabaseEditorSetsTheIndexDirectoryAndAddsTables()
        {
            WelnetixTreeNodeEnvironment env = Open();
            var design = Find<WelnetixPageTablesDesign>(Content);
            // The fourth TextBox on the database node page is the index directory; typing into it
            // updates the first node of the first database in the model.
            All(Find<WelnetixPageDatabaseNode>(design)).OfType<TextBox>().ElementAt(3).Text = _dir;
            Assert.Equal(_dir, env.OdxEnvironmentFile.OdxEnvironment.Databases[0].Nodes[0].IndexDirectory);
            Assert.True(env.OdxEnvironmentFile.IsModified);
            Assert.Contains("create table", ViewSql(design).ToLowerInvariant());
            Tool(design, "Add Table");
            Assert.IsType<WelnetixPanelTable>(Content);
            // Add Table creates a fourth table and shows its editor.
            Assert.Equal(4, env.OdxEnvironmentFile.OdxEnvironment.Databases[0].Tables.Length);
        }

        [Fact]
        public void AnAdvancedEnvironmentListsItsDatabasesAndOpensTheDatabaseEditor()
        {
            // A second database makes the environment an advanced one.
            string xml = File.ReadAllText(EnvPath);
            // The text from the first database element up to the closing databases tag is copied
            // as a second database. In the copy, every number="1" becomes 2 and only the first
            // name element, sales, is renamed archive.
            int start = xml.IndexOf("<database "), end = xml.IndexOf("</databases>");
            string second = new System.Text.RegularExpressions.Regex("<name>sales<").Replace(xml.Substring(start, end - start).Replace("number=\"1\"", "number=\"2\""), "<name>archive<", 1);
            // numDatabases is raised to 2, and the copy is inserted just before </databases>.
            File.WriteAllText(EnvPath, xml.Substring(0, end).Replace("<numDatabases>1", "<numDatabases>2") + second + xml.Substring(end));
            WelnetixTreeNodeEnvironment env = Open();
            var design = Find<WelnetixPageEnvironmentDesign>(Content);
            // With two databases, the environment design page shows a database grid.
            Assert.Equal(new[] { "sales", "archive" }, Find<WelnetixDataGridView>(design, "dgvDatabases").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Tool(design, "Add Database");
            Assert.Equal(3, env.OdxEnvironmentFile.OdxEnvironment.Databases.Length);
            // archive is the second child of the databases folder.
            Explorer.SelectedNode = (WelnetixTreeNode)env.Nodes[0].Nodes[1];
            Assert.Contains("archive", ViewSql(Assert.IsType<WelnetixPanelDatabase>(Content)));
        }

        // Node n1 holds sales; a second database, archive, is on no node yet.
        void MakeGrid()
        {
            // Makes three text edits. A nodes list holding n1 goes in before the
            // two-space-indented databases tag. The ODBC node loses its nodeNumber and gets
            // nodeName n1. An empty archive database follows every </database>.
            File.WriteAllText(EnvPath, File.ReadAllText(EnvPath).Replace("  <databases>", "  <nodes><node type=\"UNPARTITIONED\"><nodeName>n1</nodeName></node></nodes>\n  <databases>")
                .Replace("<node nodeNumber=\"1\" type=\"ODBC\">", "<node type=\"ODBC\"><nodeName>n1</nodeName>").Replace("</database>", "</database><database><name>archive</name></database>"));
        }

        [Fact]
        public void AGridEnvironmentsDatabasesShowTheirNodes()
        {
            MakeGrid();
            WelnetixTreeNodeEnvironment env = Open();
            Explorer.SelectedNode = (WelnetixTreeNode)env.Nodes[0].Nodes[0];
            // sales shows a single row in its node grid.
            Assert.Equal(1, Find<WelnetixDataGridView>(Content, "dgvNodes").DisplayedRowCount(false));
            Explorer.SelectedNode = (WelnetixTreeNode)env.Nodes[0].Nodes[1];
            Assert.Equal("archive", Find<TextBox>(Content, "tbName").Text);
            // archive's editor shows its name and one row in its node grid.
            Assert.Equal(1, Find<WelnetixDataGridView>(Content, "dgvNodes").Rows.Count);
        }

        [Fact]
        public void AListedGridEnvironmentOpensWithItsNodeName()
        {
            // Opened and closed, the file is listed in the explorer, as after a restart.
            MakeGrid();
            Open();
            // Close leaves the file listed in the explorer.
            Menu("File/Close").PerformClick();
            var messages = new List<string>();
            // Message boxes shown while the file reopens are collected; none are expected.
            WithDialogs(() => Menu("File/Open/Environment...").PerformClick(), f =>
            {
                if (f is WelnetixDialogOpen) { Find<TextBox>(f, "textBoxFilename").Text = EnvPath; Click(f, "OK"); }
                else if (f is WelnetixMessageBox) { messages.Add(Text(f)); f.Close(); }
            });
            _form.Activate();
            var nodes = Find<WelnetixDataGridView>(Content, "dgvNodes");
            // Mono's grid may hold the first cell in edit mode, in which case the value is read
            // from the editor.
            Assert.Equal("n1", nodes.IsCurrentCellInEditMode ? nodes.EditingControl.Text : nodes[0, 0].Value);
            Find<TextBox>(Content, "tbOptions").Text = "MAX_ROWS=10";
            // Other message boxes are collected, and the .sql prompt is cancelled.
            WithDialogs(() => Menu("File/Save").PerformClick(), f => { if (f is WelnetixMessageBox && !f.Text.Contains("SQL")) { messages.Add(Text(f)); f.Close(); } else Answer(null, "Cancel")(f); });
            Assert.Empty(messages);
            // n1 must still appear ahead of the databases section, in the environment's nodes
            // list.
            Assert.Contains("<nodeName>n1</nodeName>", File.ReadAllText(EnvPath).Substring(0, File.ReadAllText(EnvPath).IndexOf("<databases>")));
        }

        [Fact]
        public void TheTableEditorsGridsShowAtTheDefaultWindowSize()
        {
            WelnetixTreeNodeEnvironment env = Open();
            WelnetixPanelTable orders = Table(env, "ORDERS");
            // Two constraints are added so that the constraints grid has two rows.
            Tool(orders, "Add/Constraint");
            Tool(orders, "Add/Constraint");
            DataGridView columns = Find<WelnetixGridColumns>(orders), constraints = Find<WelnetixGridConstraints>(orders);
            // All five rows of orders' columns and both constraint rows are displayed without
            // scrolling inside the grids.
            Assert.Equal(5, columns.DisplayedRowCount(false));
            Assert.Equal(2, constraints.DisplayedRowCount(false));
            // Wider than the window, they scroll into view.
            Rectangle area = Find<TableLayoutPanel>(orders, "tlpData").DisplayRectangle;
            Assert.True(area.Contains(columns.Bounds) && area.Contains(constraints.Bounds));
            // The indexes section, with no rows, shows its link under its two-line title.
            var indexes = Find<WelnetixCollapsiblePanel>(orders, "labelIndexes");
            Assert.True(All(indexes).OfType<LinkLabel>().First(l => l.Text == "Add Index").Bottom <= indexes.Height);
        }

        // Types into a grid's cell as a user does: each character reaches the editor as WM_CHAR;
        // Enter goes through its key preprocessing.
        static void Type(DataGridView grid, int column, int row, string text)
        {
            // Selects the cell and starts editing with its text selected (BeginEdit(true)), so the
            // typed characters replace it.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            foreach (char c in text)
            {
                // WndProc is protected, so each character message is delivered to the editing
                // control through reflection.
                typeof(Control).GetMethod("WndProc", Hidden).Invoke(grid.EditingControl, new object[] { Message.Create(grid.EditingControl.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });
            }
            Message enter = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            // PreProcessMessage lets the grid handle Enter as it would for a real key press,
            // ending the edit.
            grid.EditingControl.PreProcessMessage(ref enter);
        }

        [Fact]
        public void NamesTypedInTheGridsAreKept()
        {
            WelnetixTreeNodeEnvironment env = Open();
            WelnetixPanelTable customers = Table(env, "CUSTOMERS");
            Link(Find<WelnetixCollapsiblePanel>(customers, "labelColumns"), "Add Column");
            Tool(customers, "Add/Constraint");
            Tool(customers, "Add/Index");
            var indexes = Find<WelnetixDataGridView>(customers, "dgvIndexes");
            // Row 0 is the new index; column 0 holds its name.
            Type(indexes, 0, 0, "ix_name");
            // Renaming its column refills the indexes grid: the added index stays there.
            Type(Find<WelnetixGridColumns>(customers), 1, 0, "cust_id");
            // Names are stored upper-cased; column 2 of the index row shows its column, now the
            // renamed CUST_ID.
            Assert.Equal(new object[] { "IX_NAME", "CUST_ID" }, new[] { indexes[0, 0].Value, indexes[2, 0].Value });
            Type(Find<WelnetixGridConstraints>(customers), 1, 0, "pk_id");
            // Row 4 is the column that Add Column added after the four existing ones.
            Type(Find<WelnetixGridColumns>(customers), 1, 4, "height_cm");
            Assert.Equal("HEIGHT_CM", Find<WelnetixGridColumns>(customers)[1, 4].Value);
            // The constraints grid, shown again, shows its name, in the editor that Mono's grid opens on its
            // first new row too.
            var constraints = Find<WelnetixGridConstraints>(customers);
            Assert.Equal("PK_ID", constraints.IsCurrentCellInEditMode ? constraints.EditingControl.Text : constraints[1, 0].Value);
            string ddl = ViewSql(customers);
            Assert.Contains("\"HEIGHT_CM\"", ddl);
            // The DDL quotes column and index names but not the constraint name.
            Assert.Contains("constraint PK_ID PRIMARY", ddl);
            Assert.Contains("index \"IX_NAME\" Subindex (\"CUST_ID\")", ddl);
        }

        [Fact]
        public void TableEditorAddsAForeignKeyAndItsDdlShowsTheEdits()
        {
            WelnetixTreeNodeEnvironment env = Open();
            Tool(Table(env, "CUSTOMERS"), "Add/Constraint");
            WelnetixPanelTable orders = Table(env, "ORDERS");
            Tool(orders, "Add/Constraint");
            Tool(orders, "Add/Constraint");
            OdxTable table = ((WelnetixTreeNodeTable)Explorer.SelectedNode).OdxTable;
            // Constraints[1] is the second of the two constraints just added to orders.
            OdxConstraint fk = table.Constraints[1];
            // The constraint page is built off-screen and bound directly to fk, so its edits go to
            // the model.
            var page = new WelnetixPageConstraint();
            page.InitializePage(fk, env.OdxEnvironmentFile);
            All(page).OfType<ComboBox>().First().SelectedItem = OdxConstraintType.FOREIGN;
            // Checking the second column and unchecking the first makes customer_id the key, as
            // the DDL below shows.
            Find<CheckedListBox>(page).SetItemChecked(1, true);
            Find<CheckedListBox>(page).SetItemChecked(0, false);
            All(page).OfType<ComboBox>().Last().SelectedItem = "CUSTOMERS";
            // Choosing CUSTOMERS links fk to that table's first constraint, the one added above.
            Assert.Same(env.OdxEnvironmentFile.OdxEnvironment.FindTable("CUSTOMERS").Constraints[0], fk.ReferenceConstraint);
            var datatype = new WelnetixDatatype();
            datatype.Initialize(table.Columns[4]);
            Assert.Contains("VARCHAR", Find<ComboBox>(datatype).Items.Cast<string>());
            // The datatype is set on the model directly, and the DDL reflects it.
            table.Columns[4].Datatype.SetDatatype(new OdxColumnDatatype("VARCHAR(12)"));
            string ddl = ViewSql(orders);
            Assert.Contains("constraint " + fk.Name + " FOREIGN (\"customer_id\") references \"CUSTOMERS\"", ddl);
            Assert.Contains("VARCHAR(12)", ddl.ToUpperInvariant());
        }

        [Fact]
        public void DeletesCheckReferencesFirst_AnUnnamedNewTableGoesWithoutADeleteConfirmation()
        {
            WelnetixTreeNodeEnvironment env = Open();
            WelnetixPanelTable customers = Table(env, "CUSTOMERS");
            Tool(customers, "Add/Constraint");
            Tool(Table(env, "ORDERS"), "Add/Constraint");
            OdxConstraint fk = ((WelnetixTreeNodeTable)Explorer.SelectedNode).OdxTable.Constraints[0];
            fk.Type = OdxConstraintType.FOREIGN;
            fk.SetReferenceConstraint(env.OdxEnvironmentFile.OdxEnvironment.FindTable("CUSTOMERS").Constraints[0]);
            customers = Table(env, "CUSTOMERS");
            var grid = Find<WelnetixGridConstraints>(customers);
            string error = null, warning = null, prompt = null;
            // OnCellContentClick is raised through reflection for column 8 of row 0, the delete
            // cell of the customers constraint that fk references.
            WithDialogs(() => typeof(WelnetixGridConstraints).GetMethod("OnCellContentClick", Hidden)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(8, 0) }), f => { error = Text(f); f.Close(); });
            Assert.Contains("Unable to delete constraint", error);
            // The referenced constraint is still there.
            Assert.Single(env.OdxEnvironmentFile.OdxEnvironment.FindTable("CUSTOMERS").Constraints);
            // Deleting a referenced table warns first; Cancel keeps the table.
            WithDialogs(() => Tool(customers, "Delete"), f => { warning = Text(f); Click(f, "Cancel"); });
            Assert.Contains("All constraints that reference this table", warning);
            Tool(customers, "Add/Table");
            // A new, unnamed table gets a remove prompt instead; OK removes it, leaving the
            // example's three tables.
            WithDialogs(() => Tool((WelnetixPanelTable)Content, "Delete"), f => { prompt = Text(f); Click(f, "OK"); });
            Assert.Contains("remove the new table", prompt);
            Assert.Equal(3, env.OdxEnvironmentFile.OdxEnvironment.Databases[0].Tables.Length);
        }

        [Fact]
        public void ResetOrderPutsAMovedConstraintBack()
        {
            WelnetixTreeNodeEnvironment env = Open();
            WelnetixPanelTable orders = Table(env, "ORDERS");
            Tool(orders, "Add/Constraint");
            Tool(orders, "Add/Constraint");
            OdxTable table = ((WelnetixTreeNodeTable)Explorer.SelectedNode).OdxTable;
            // Snapshot of the constraint order before the drag.
            OdxConstraint[] order = table.Constraints.ToArray();
            var grid = Find<WelnetixGridConstraints>(orders);
            // The second row is dragged onto the first.
            Rectangle from = grid.GetCellDisplayRectangle(1, 1, false), to = grid.GetCellDisplayRectangle(1, 0, false);
            // A mouse-down on the second row starts the drag. The drop point is converted to
            // screen coordinates, which is how DragEventArgs carries them.
            typeof(DataGridView).GetMethod("OnMouseDown", Hidden).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, from.X + 2, from.Y + 2, 0) });
            Point drop = grid.PointToScreen(new Point(to.X + 2, to.Y + 2));
            typeof(DataGridView).GetMethod("OnDragDrop", Hidden).Invoke(grid, new object[] { new DragEventArgs(new DataObject(grid.Rows[1]), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
            // With two constraints, moving the second onto the first reverses the list.
            Assert.Equal(order.Reverse(), table.Constraints);
            Assert.True(env.OdxEnvironmentFile.IsModified);
            var section = Find<WelnetixCollapsiblePanel>(orders, "labelConstraints");
            Func<bool> resetShown = () => All(section).OfType<LinkLabel>().Single(l => l.Text == "Reset Order").Visible;
            Assert.True(resetShown());
            Link(section, "Reset Order");
            Assert.Equal(order, table.Constraints);
            // Each grid row's Tag holds its constraint, so the row order can be compared with the
            // model's.
            Assert.Equal(order, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag));
            Assert.False(resetShown());
        }

        [Fact]
        public void AddIndexingIndexesEveryColumn_RemoveIndexingClearsThem()
        {
            WelnetixTreeNodeEnvironment env = Open();
            WelnetixPanelTable customers = Table(env, "CUSTOMERS");
            var section = Find<WelnetixCollapsiblePanel>(customers, "labelColumns");
            var grid = Find<WelnetixGridColumns>(customers);
            // The Index column's values joined with commas, one for each column row.
            Func<string> types = () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Index"].Value));
            Func<string, bool> enabled = text => All(section).OfType<LinkLabel>().Single(l => l.Text == text).Enabled;
            Link(section, "Add Indexing");
            // customers has four columns: id gets Key and the other three get Word.
            Assert.Equal("Key,Word,Word,Word", types());
            Assert.False(enabled("Add Indexing"));
            Assert.Contains("\"id\" INTEGER Key, \"name\" VARCHAR(40) Word", ViewSql(customers));
            WithDialogs(() => Menu("File/Save").PerformClick(), Answer(null, "Cancel"));
            // The saved XML holds four index elements of type Key or Word.
            Assert.Equal(4, new System.Text.RegularExpressions.Regex("<index type=\"(Key|Word)\">").Matches(File.ReadAllText(EnvPath)).Count);
            // Remove Indexing asks for confirmation first.
            WithDialogs(() => Link(section, "Remove Indexing"), f => Click(f, "OK"));
            Assert.Equal("NONE,NONE,NONE,NONE", types());
            Assert.True(enabled("Add Indexing") && !enabled("Remove Indexing"));
            Assert.DoesNotContain(" Word", ViewSql(customers));
        }

        [Fact]
        public void AFinishedBuildIsShownAgainFromTheHistoryList()
        {
            Open();
            // OK in the Build Indexes confirmation starts the build.
            WithDialogs(() => Menu("Tools/Build Indexes").PerformClick(), f => Click(f, "OK"));
            var maint = Find<WelnetixPageTablesMaint>(Content);
            ComboBox history = Find<ComboBox>(maint);
            // Waits until the finished build is the only history entry and the list is enabled.
            Until(() => history.Items.Count == 1 && history.Enabled);
            // Showing the view again lists the tables afresh; the build chosen in the list comes back.
            Find<WelnetixToggleTabControl>(Content).Buttons[0].Checked = true;
            Find<WelnetixToggleTabControl>(Content).Buttons[1].Checked = true;
            var rows = Find<WelnetixDataGridView>(maint).Rows.Cast<DataGridViewRow>();
            Assert.All(rows, r => Assert.Null(r.Cells["Status"].Value));
            history.SelectedIndex = 0;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so it is
            // raised through reflection as a user's choice would.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Hidden).Invoke(history, new object[] { EventArgs.Empty });
            Assert.All(rows, r => Assert.Equal("Updated", r.Cells["Status"].Value));
            // Row counts of the three example tables after the build.
            Assert.Equal(new[] { "100", "20", "400" }, rows.Select(r => r.Cells["Rows"].Value));
        }

        [Fact]
        public void CancelStopsARunningBuild()
        {
            // Two million customers make the build long enough to cancel.
            string data = Path.Combine(_dir, "big.db");
            // The SQLite3 ODBC driver creates big.db. A recursive common table expression
            // generates the rows in one statement, and i % 10 and i % 1000 give 10 regions and
            // 1000 cities.
            using (var cn = new OdbcConnection("DRIVER=SQLite3;Database=" + data))
            {
                cn.Open();
                new OdbcCommand("create table customers(id integer, name varchar(40), region varchar(10), city varchar(30))", cn).ExecuteNonQuery();
                new OdbcCommand("with recursive n(i) as (select 1 union all select i + 1 from n where i < 2000000) insert into customers select i, 'n' || i, 'r' || (i % 10), 'c' || (i % 1000) from n", cn).ExecuteNonQuery();
            }
            // The environment's DSN connection text is replaced with the database's path.
            File.WriteAllText(EnvPath, File.ReadAllText(EnvPath).Replace("DSN=welnetix_sales", data));
            Open();
            var maint = Find<WelnetixPageTablesMaint>(Content);
            WithDialogs(() => Menu("Tools/Build Indexes").PerformClick(), f => Click(f, "OK"));
            Button cancel = All(maint).OfType<Button>().Single(b => b.Text == "Cancel");
            // Cancel asks for confirmation, and OK confirms it.
            WithDialogs(() => cancel.PerformClick(), f => Click(f, "OK"));
            Until(() => !cancel.Enabled);
            // The first row, customers, shows Cancelled once the Cancel button is disabled.
            Assert.Equal("Cancelled", Find<WelnetixDataGridView>(maint).Rows[0].Cells["Status"].Value);
            File.Delete(data);
        }
    }
}
