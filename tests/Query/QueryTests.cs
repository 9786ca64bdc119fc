/*
 * Drives the query program's main window end to end through QueryUi. Each test calls Run with no
 * file, the example environment Env, or a query file saved earlier, then works menus, links, tree
 * nodes and tool bar items, and asserts on the window title, the current page's Data and the
 * visible controls. Every dialog a command opens must be queued with ui.Expect before that
 * command, because QueryUi answers open dialogs in queue order and fails the test on an unanswered
 * dialog or a leftover answer. Tests that write files delete them from the temp folder first, so a
 * later Run reopens only what the earlier Run saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;
using Welnetix.OmniSearch.Windows;
using Xunit;
using static Welnetix.Tests.Query.QueryUi;

namespace Welnetix.Tests.Query
{
    /// <summary>
    /// OdxQuery's jobs, from its main window through the real OmniSearch control, on the example
    /// environment examples/sales.xml served by the ODBC driver stand-in.
    /// </summary>
    public class QueryTests
    {
        /// <summary>
        /// Checks the window at start: with no file, a first unnamed query in one empty tab; with
        /// an environment file, a page already connected to it.
        /// </summary>
        [Fact]
        public void StartsWithNoFileOrAnEnvironmentFile()
        {
            Run(null, ui =>
            {
                Assert.Equal("Query1.xml - Welnetix Query", ui.Form.Text);
                Assert.True(ui.Search.ContainSingleEmptyTab);
            });
            Run(Env, ui =>
            {
                // Connected on the starter panel: the connection is the current one.
                ComboBox combo = Find<ComboBox>(ui.Search.CurrentPage, "cbConnection");
                // Only the end of the text is compared, so the check holds wherever WELNETIX_HOME
                // puts the examples folder.
                Assert.EndsWith("sales.xml", combo.Text);
                Assert.NotNull(ui.Search.CurrentPage.Data);
            });
        }

        [Fact]
        public void MoreThanOneArgumentEndsWithTheUsage()
        {
            // Runs the program as its own process so its exit code and standard error can be read.
            // Redirecting a stream requires UseShellExecute to be false. The working directory is
            // the test's base directory, where OdxQuery.exe is looked for.
            Process p = Process.Start(new ProcessStartInfo("mono", "OdxQuery.exe a b") { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            // Standard error is read to its end before WaitForExit, so the child cannot block on a
            // full pipe while the test waits for it to exit.
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.NotEqual(0, p.ExitCode);
            Assert.Contains("Usage: odxquery [query_file | environment_file]", err);
        }

        /// <summary>
        /// A second query takes the next default name, connects through the new-connection dialog,
        /// and switches to the SQL display.
        /// </summary>
        [Fact]
        public void NewQueryConnectsAndChoosesSql()
        {
            Run(null, ui =>
            {
                ui.Menu("New Query");
                Assert.Equal("Query2.xml - Welnetix Query", ui.Form.Text);
                // An empty file name keeps the dialog open.
                ui.Expect(Fill("tbFile", ""), Message("Enter the environment file."), Fill("tbFile", Env));
                Click(Find<LinkLabel>(ui.Search.CurrentPage, "llNewConnection"));
                ui.Wait();
                Click(Find<Button>(ui.Search.CurrentPage, "btnSql"));
                // The display id records which of the page's modes is active.
                Assert.Equal("sql", ui.Search.CurrentPage.Data.Display.displayID);
            });
        }

        /// <summary>
        /// Counts on one table and then on a joined table, pages through the rows in list and form
        /// view, and deletes tables. The second Run checks that deleting a saved query's only table
        /// marks it changed and saves.
        /// </summary>
        [Fact]
        public void ActiveCountCountsATableAndAJoinedTableAndShowsTheRows()
        {
            // Deleted first so that Save As below writes a new file and the final Run opens
            // exactly what this test saved.
            string query = Path.Combine(Path.GetTempPath(), "odxquery-count.xml");
            File.Delete(query);
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "ActiveCount");
                // Customers with no join, with its region column shown as a check box list.
                ui.Expect(AddTable("customers", null, "region", ControlType.CheckBoxList));
                Click(page, "Click here to add a table");
                ui.Wait();
                TreeView tree = Find<TreeView>(page);
                // The first child of the table node is the region criterion: four counts of 25
                // among the 100 customers.
                ClickNode(tree.Nodes[0].Nodes[0]);
                Assert.Equal(100, page.Data.RowCount);
                Assert.Equal(4, All(page).OfType<Label>().Count(l => l.Text == "25"));

                // The orders of the customers left selected, counted by quantity.
                ui.Expect(AddTable("orders", new[] { "id", "customer_id" }, "quantity", ControlType.CheckBoxList));
                // Node 1 opens the table dialog answered above, joining orders through id and
                // customer_id. Unticking East then leaves 300 joined rows, which the quantity
                // criterion splits into five counts of 60, since 5 × 60 = 300.
                ClickNode(tree.Nodes[1]);
                ui.Wait();
                ClickNode(tree.Nodes[0].Nodes[0]);
                Find<CheckBox>(page, c => c.Text == "East").Checked = false;
                Assert.Equal(300, page.Data.RowCount);
                ClickNode(tree.Nodes[1].Nodes[0]);
                Assert.Equal(5, All(page).OfType<Label>().Count(l => l.Text == "60"));

                Click(page, "View Rows");
                ui.Wait();
                // The first page of the joined rows, then the form view of its first row.
                DataGridView grid = All(page).OfType<DataGridView>().First(g => g.RowCount > 0);
                // Ten rows per page. The nine columns are the customers' four, as counted after
                // the join is deleted, plus the orders' five.
                Assert.Equal(10, grid.RowCount);
                Assert.Equal(9, grid.ColumnCount);
                // Joins the first row's cells with "|", so two pages can be compared as plain
                // strings.
                Func<string> firstRow = () => string.Join("|", Enumerable.Range(0, grid.ColumnCount).Select(c => grid[c, 0].Value));
                string pageOne = firstRow();
                Click(page, "Form");
                ui.Wait();
                Assert.Contains(All(page).OfType<TextBox>(), t => t.Visible && t.Text == "Customer 8");
                // In form view ">" moves to the next row, so the first row's name is no longer
                // shown.
                Click(page, ">");
                Assert.DoesNotContain(All(page).OfType<TextBox>(), t => t.Visible && t.Text == "Customer 8");

                // Back to the list, and its next page from the paging links.
                Click(page, "List");
                Click(page, ">");
                ui.Wait();
                // The same grid object is checked again, so the list is expected to reload its
                // rows into that grid rather than replace it.
                Assert.Equal(10, grid.RowCount);
                Assert.NotEqual(pageOne, firstRow());

                // Deleting the joined table shows the customers' rows, with their columns.
                ClickNode(tree.Nodes[1]);
                // Queued before the click, because deleting a node asks for confirmation.
                ui.Expect(Press("OK"));
                tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete Node").PerformClick();
                ui.Wait();
                Assert.Equal(4, grid.ColumnCount);
                Assert.Equal(10, grid.RowCount);

                // From the second page, a changed criterion and Reset each show the first.
                Click(page, ">");
                ClickNode(tree.Nodes[0].Nodes[0]);
                Find<CheckBox>(page, c => c.Text == "East").Checked = false;
                Assert.Equal("1", grid[0, 0].Value.ToString());
                Click(page, ">");
                Click(page, "Reset");
                Assert.Equal("1", grid[0, 0].Value.ToString());
            });

            // Deleting a saved query's only table is a change to save; saved so, the query opens again.
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "ActiveCount");
                ui.Expect(AddTable("customers", null, "region", ControlType.CheckBoxList));
                Click(page, "Click here to add a table");
                ui.Wait();
                // Queued before the menu click, because Menu waits until every queued answer has
                // been used.
                ui.Expect(FileName(query));
                ui.Menu("Save As...");
                TreeView tree = Find<TreeView>(page);
                ClickNode(tree.Nodes[0]);
                ui.Expect(Press("OK"));
                tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete Node").PerformClick();
                ui.Wait();
                // The "*" after the file name marks unsaved changes, so deleting the table counts
                // as an edit.
                Assert.Equal("odxquery-count.xml* - Welnetix Query", ui.Form.Text);
                ui.Menu("Save");
            });
            // The saved query reopens with an empty table tree.
            Run(query, ui => Assert.Empty(Find<TreeView>(ui.Search.CurrentPage).Nodes));
        }

        /// <summary>
        /// Check box list, drop-down, text box and range slider on one table, each filtering the
        /// rows the others count.
        /// </summary>
        [Fact]
        public void PowerSearchCombinesItsControlsInTheCount()
        {
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "PowerSearch");
                ui.Expect(AddTable("customers", null, "region", ControlType.CheckBoxList, "city", ControlType.DropDownList,
                    "name", ControlType.TextBox, "id", ControlType.RangeSlider));
                Click(page, "Click here to add a table");
                ui.Wait();
                // Each control narrows the count of the others: region, city, then the name typed.
                Find<CheckBox>(page, c => c.Text == "East").Checked = false;
                // Unticking East removes 25 of the 100 customers, leaving 75.
                Assert.Equal(75, page.Data.RowCount);
                Select(Find<ComboBox>(page), "Springfield");
                Assert.Equal(15, page.Data.RowCount);
                TextBox name = All(page).OfType<TextBox>().Last(t => t.Visible);
                name.Text = "Customer 15";
                // The name filter applies on Return. OnKeyDown is found by reflection, with the
                // argument's type as the parameter type.
                Invoke(name, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(1, page.Data.RowCount);

                // Reset undoes them all, the slider's range too.
                Click(page, "Reset");
                // The slider's "from" box is the control just before it in its parent's Controls,
                // and the "to" box the one just after.
                Control bar = All(page).First(c => c.GetType().Name == "SliderUserControl");
                TextBox from = (TextBox)bar.Parent.Controls[bar.Parent.Controls.GetChildIndex(bar) - 1];
                from.Text = "51";
                Invoke(from, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // A lower bound of 51 leaves 50 of the 100 rows.
                Assert.Equal(50, page.Data.RowCount);
                Click(page, "Reset");
                Assert.Equal(100, page.Data.RowCount);
                Assert.Equal("1", from.Text);
            });
        }

        /// <summary>
        /// Typed bounds move the thumbs, and a dragged thumb writes its value back into the box and
        /// into the count.
        /// </summary>
        [Fact]
        public void APowerSearchRangeSliderPutsItsThumbsOnTheValuesTypedAndTakesTheValuesDragged()
        {
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "PowerSearch");
                ui.Expect(AddTable("orders", null, "quantity", ControlType.RangeSlider));
                Click(page, "Click here to add a table");
                ui.Wait();
                // Quantities run from 1 to 5, each on 80 orders: from 3 is half way, to 4 three quarters.
                Control bar = All(page).First(c => c.GetType().Name == "SliderUserControl");
                // Reads the slider's public int thumb positions through reflection, by property
                // name.
                Func<string, int> thumb = name => (int)bar.GetType().GetProperty(name).GetValue(bar);
                int at = bar.Parent.Controls.GetChildIndex(bar);
                TextBox from = (TextBox)bar.Parent.Controls[at - 1], to = (TextBox)bar.Parent.Controls[at + 1];
                from.Text = "3";
                Invoke(from, "OnKeyDown", new KeyEventArgs(Keys.Return));
                to.Text = "4";
                Invoke(to, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // Quantities 3 and 4 at 80 orders each give 160 rows.
                Assert.Equal(160, page.Data.RowCount);
                Assert.Equal(50, thumb("StartValue"));
                Assert.Equal(75, thumb("StopValue"));

                // Once drawn, the first thumb dragged back a quarter of its 100 pixels starts the range at 2.
                bar.Refresh();
                int x = bar.Margin.Left + 55;
                // Presses on the first thumb, moves 25 pixels left and releases there. The thumb
                // goes from 50 to 25, a quarter of the range 1 to 5, so 1 + 0.25 × 4 = 2.
                // Quantities 2 to 4 give 3 × 80 = 240 rows.
                foreach (var m in new[] { Tuple.Create("OnMouseDown", x), Tuple.Create("OnMouseMove", x - 25), Tuple.Create("OnMouseUp", x - 25) })
                    Invoke(bar, m.Item1, new MouseEventArgs(MouseButtons.Left, 1, m.Item2, bar.Margin.Top + 8, 0));
                Assert.Equal("2", from.Text);
                Assert.Equal(240, page.Data.RowCount);
            });
        }

        /// <summary>
        /// Typing in a text box control offers matching names from the data, and a name with no
        /// rows empties the other control.
        /// </summary>
        [Fact]
        public void TypingInAPowerSearchTextBoxOffersTheKeywordsFromTheData()
        {
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "PowerSearch");
                ui.Expect(AddTable("customers", null, "name", ControlType.TextBox, "region", ControlType.CheckBoxList));
                Click(page, "Click here to add a table");
                ui.Wait();
                TextBox name = All(page).OfType<TextBox>().Last(t => t.Visible);
                name.Text = "Customer 1";
                ListBox list = null;
                // The suggestions drop down under the box, a tool strip that no form holds.
                List<WeakReference> strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // Waits until a visible drop-down holds a ListBox, whose items are the
                // suggestions.
                ui.Wait(() => (list = strips.ToList().Select(w => w.Target as ToolStripDropDown).Where(d => d != null && d.Visible)
                    .SelectMany(d => d.Items.OfType<ToolStripControlHost>()).Select(h => h.Control).OfType<ListBox>().FirstOrDefault()) != null);
                // Sorted by ordinal comparison, so the expected twelve names are "Customer 1",
                // "Customer 10", "Customer 100", then 11 to 19. Only the set is checked, not the
                // list's own order.
                Assert.Equal(new[] { "Customer 1", "Customer 10", "Customer 100" }.Concat(Enumerable.Range(11, 9).Select(n => "Customer " + n)),
                    list.Items.Cast<autoCompleteType.Keyword>().Select(k => k.Value).OrderBy(v => v, StringComparer.Ordinal));

                // It leaves the keyboard to the box: Mono's message loop would send what is typed next to a tool strip holding it.
                Assert.NotSame(list.Parent, typeof(Application).GetField("keyboard_capture", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));

                // A name that no row has empties the region list.
                name.Text = "Nobody";
                // Return applies the name, so the check box list is rebuilt from zero rows.
                Invoke(name, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(0, page.Data.RowCount);
                Assert.Null(Find<CheckBox>(page, c => c.Text == "North"));
            });
        }

        /// <summary>
        /// Paging the SQL results grid on scroll, traced on the orders table.
        /// </summary>
        [Fact]
        public void ScrollingTheGridToItsEndFetchesTheNextRows()
        {
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "SQL");
                Input(page).Text = "select * from orders";
                Tool(page, "Run Query");
                // The first 10 rows all lie within 10 rows of the end, so the next 10 come at once;
                // a wheel notch (3 rows) brings the end near again and fetches 10 more.
                DataGridView grid = null;
                ui.Wait(() => (grid = All(page).OfType<DataGridView>().FirstOrDefault(g => g.RowCount > 0)) != null && grid.RowCount == 20);
                // A wheel delta of -120 is one notch down.
                Invoke(grid, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                ui.Wait(() => grid.RowCount > 20);
                Assert.Equal(30, grid.RowCount);
            });
        }

        /// <summary>
        /// Runs several statements, formats them, reruns from the history, saves the history,
        /// replaces result tabs, cancels a long query, and keeps the scratch pad in the saved
        /// query.
        /// </summary>
        [Fact]
        public void SqlWindowRunsFormatsKeepsHistoryAndTheScratchPad()
        {
            // The history file is the query's path with a .sql extension.
            string query = Path.Combine(Path.GetTempPath(), "odxquery-sql.xml"), history = Path.ChangeExtension(query, ".sql");
            File.Delete(query);
            File.Delete(history);
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "SQL");
                RichTextBox pad = ScratchPad(page), input = Input(page);
                // Two statements give two result grids: the count as one row and one column, and
                // the three products with id below 4.
                input.Text = "select count(*) from customers; select name from products where id < 4;";
                Tool(page, "Run Query");
                // Waits for the three-row grid, since results arrive in the background.
                ui.Wait(() => All(page).OfType<DataGridView>().Count(g => g.RowCount == 3) == 1);
                Assert.Contains(All(page).OfType<DataGridView>(), g => g.RowCount == 1 && g.ColumnCount == 1);

                Tool(page, "Format Query");
                // Formatting breaks the statement over several lines.
                Assert.Contains("\n", input.Text);

                // The history lists both statements; the newest is run again from there.
                TabControl tabs = All(page).OfType<TabControl>().First(t => t.TabPages.Cast<TabPage>().Any(p => p.Text == "History"));
                tabs.SelectedIndex = tabs.TabPages.Cast<TabPage>().ToList().FindIndex(p => p.Text == "History");
                // The history grid is found by its type's name.
                DataGridView list = All(page).OfType<DataGridView>().Single(g => g.GetType().Name == "HistoryGridView");
                Assert.Equal(2, list.RowCount);
                list.Rows[0].Selected = true;
                Tool(page, "Run Selected Query");
                // Running from the history switches back to the first tab, so the History tab is
                // selected again to read the list.
                ui.Wait(() => tabs.SelectedIndex == 0);
                tabs.SelectedIndex = 1;
                tabs.SelectedIndex = tabs.TabPages.Cast<TabPage>().ToList().FindIndex(p => p.Text == "History");
                // The rerun adds a third entry, a duplicate, which Hide Duplicate Statements then
                // hides.
                Assert.Equal(3, list.RowCount);
                Tool(page, "Hide Duplicate Statements");
                Assert.Equal(2, list.Rows.Cast<DataGridViewRow>().Count(r => r.Visible));
                // A custom answer ticks chkRangeAll and fills the file name. The second answer
                // presses OK on the dialog that follows.
                ui.Expect(f => { Find<CheckBox>(f, "chkRangeAll").Checked = true; Fill("tbFile", history)(f); }, Press("OK"));
                Tool(page, "Save History/SQL Statements");
                Assert.Contains("FROM customers", File.ReadAllText(history));

                // Three results, then two: a tab each.
                input.Text = "select 1; select 2; select 3;";
                Tool(page, "Run Query");
                TabControl results = null;
                // The results tab control is the visible one whose first tab reads "Query 1".
                // Three statements give it three tabs.
                ui.Wait(() => (results = All(page).OfType<TabControl>().FirstOrDefault(t => t.Visible && t.TabPages.Count > 0 && t.TabPages[0].Text == "Query 1")) != null && results.TabPages.Count == 3);
                input.Text = "select 1; select 2;";
                Tool(page, "Run Query");
                // Running two statements leaves two tabs, so the third is removed.
                ui.Wait(() => results.TabPages.Count == 2);
                Assert.Equal(2, results.TabPages.Count);

                // A long statement is cancelled from the tool bar after the prompt.
                input.Text = "with recursive n(i) as (select 1 union all select i + 1 from n where i < 300000000) select count(*) from n";
                Tool(page, "Run Query");
                // Cancelled once it runs in the engine, as a user would.
                DateTime running = DateTime.Now.AddSeconds(1);
                // Pumps messages for one second before cancelling.
                ui.Wait(() => DateTime.Now > running);
                // Queued first, because Cancel Query prompts before cancelling.
                ui.Expect(Press("OK"));
                Tool(page, "Cancel Query");
                ui.Wait(() => All(page).OfType<Label>().Any(l => l.Text.Contains("interrupted")));
                Assert.Contains(All(page).OfType<Label>(), l => l.Text.Contains("interrupted"));

                pad.Text = "notes kept with the query";
                ui.Expect(FileName(query));
                ui.Menu("Save As...");
                // No "*" in the title, so Save As left nothing unsaved.
                Assert.Equal("odxquery-sql.xml - Welnetix Query", ui.Form.Text);
            });
            Run(query, ui =>
            {
                // The saved file counts as a query file and restores the scratch pad text.
                Assert.True(OmniSearch.Windows.OmniSearch.IsQueryFile(query));
                Assert.Contains(All(ui.Search.CurrentPage).OfType<RichTextBox>(), r => r.Text == "notes kept with the query");
            });
        }

        /// <summary>
        /// The SQL window's export writes a file from the server; the PowerSearch export writes its
        /// result set as CSV.
        /// </summary>
        [Fact]
        public void ExportsFromTheSqlWindowOnTheServerAndTheResultSetToCsv()
        {
            string tdf = Path.Combine(Path.GetTempPath(), "odxquery-export.txt"), csv = Path.ChangeExtension(tdf, ".csv");
            File.Delete(tdf);
            File.Delete(csv);
            Run(Env, ui =>
            {
                OmniSearchPage page = ui.Search.CurrentPage;
                Click(page, "SQL");
                Input(page).Text = "select name, price from products";
                // Without a file the dialog stays open and says so.
                ui.Expect(Fill("tbFile", ""), Message("Enter the export file."), Fill("tbFile", tdf));
                ui.Menu("Export...");
                // Waits for the file, which appears only after the export runs.
                ui.Wait(() => File.Exists(tdf));
                // The server export gives 20 lines.
                Assert.Equal(20, File.ReadAllLines(tdf).Length);

                ui.Menu("New Query");
                page = ui.Search.CurrentPage;
                Click(page, "PowerSearch");
                ui.Expect(AddTable("products", null, "category", ControlType.CheckBoxList));
                Click(page, "Click here to add a table");
                ui.Wait();
                // FileName names the CSV, and OK answers the dialog that follows it.
                ui.Expect(FileName(csv), Press("OK"));
                ui.Menu("Export...");
                // The CSV of the products has one line more than the server export's 20.
                Assert.Equal(21, File.ReadAllLines(csv).Length);
            });
        }

        /// <summary>
        /// Save, Save All and Save As name the files; closing a changed query prompts, and Cancel,
        /// No and Yes keep, discard or save it.
        /// </summary>
        [Fact]
        public void SavesSavesAllSavesAsAndClosesWithTheSavePrompt()
        {
            // Three temp paths, odxquery-q1.xml to odxquery-q3.xml.
            string[] q = Enumerable.Range(1, 3).Select(n => Path.Combine(Path.GetTempPath(), "odxquery-q" + n + ".xml")).ToArray();
            foreach (string f in q)
                File.Delete(f);
            Run(Env, ui =>
            {
                Click(ui.Search.CurrentPage, "SQL");
                Input(ui.Search.CurrentPage).Text = "select 1";
                ui.Expect(FileName(q[0]));
                ui.Menu("Save");
                Assert.Equal("odxquery-q1.xml - Welnetix Query", ui.Form.Text);

                // A second tab on the same connection, saved by Save All, then saved as a third file.
                ui.Menu("New Query");
                Click(ui.Search.CurrentPage, "SQL");
                Input(ui.Search.CurrentPage).Text = "select 2";
                ui.Expect(FileName(q[1]));
                // Save All asks a name for the second, unnamed tab.
                ui.Menu("Save All");
                Input(ui.Search.CurrentPage).Text = "select 3";
                ui.Expect(FileName(q[2]));
                // Save As moves that tab to the third file; the second keeps "select 2".
                ui.Menu("Save As...");

                Input(ui.Search.CurrentPage).Text = "select 4";
                ui.Expect(Press("Cancel"));
                ui.Menu("Close");
                // Cancel at the prompt keeps the tab open, still marked as changed.
                Assert.Equal("odxquery-q3.xml* - Welnetix Query", ui.Form.Text);
                // So does the close button on the query's tab.
                TabControl queries = All(ui.Search).OfType<TabControl>().First(t => t.GetType().Name == "TabbedPanel");
                System.Drawing.Rectangle tab = queries.GetTabRect(queries.SelectedIndex);
                ui.Expect(Press("Cancel"));
                foreach (string m in new[] { "OnMouseDown", "OnClick", "OnMouseClick", "OnMouseUp" })
                    Invoke(queries, m, new MouseEventArgs(MouseButtons.Left, 1, tab.Right - 12, tab.Height / 2, 0));
                Assert.Equal("odxquery-q3.xml* - Welnetix Query", ui.Form.Text);
                ui.Expect(Press("No"));
                ui.Menu("Close");
                // No discards "select 4" and closes the tab, leaving the first query, saved and
                // unchanged.
                Assert.Equal("odxquery-q1.xml - Welnetix Query", ui.Form.Text);

                Input(ui.Search.CurrentPage).Text = "select 5";
                ui.Expect(Press("Yes"));
                // Yes saves "select 5" into the first file, and Close All leaves one empty tab.
                ui.Menu("Close All");
                Assert.True(ui.Search.ContainSingleEmptyTab);
            });
            Assert.Contains("select 5", File.ReadAllText(q[0]));
            Assert.Contains("select 2", File.ReadAllText(q[1]));
            // An opened query, edited, is offered for saving at exit.
            Run(q[2], ui =>
            {
                Assert.Equal("select 3", Input(ui.Search.CurrentPage).Text);
                Input(ui.Search.CurrentPage).Text = "select 6";
                ui.Expect(Press("Yes"));
                ui.Menu("Exit");
            });
            Assert.Contains("select 6", File.ReadAllText(q[2]));
        }

        /// <summary>
        /// Debug settings in a query's global section make the program write its control dump to
        /// the file named there.
        /// </summary>
        [Fact]
        public void DebugOutputDumpsTheControlsToTheFileNamed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "odxquery-Debug"), query = Path.Combine(dir, "query.xml"), dump = Path.Combine(dir, "Tree.log");
            Directory.CreateDirectory(dir);
            File.Delete(dump);
            // Builds the query from the library's embedded template. The connection placeholder
            // becomes Env, and the empty global element becomes one with debug on and the dump
            // file named.
            using (StreamReader template = new StreamReader(typeof(OmniSearchData).Assembly.GetManifestResourceStream("Welnetix.OmniSearch.Configuration.OmniSearchTemplate.xml")))
                File.WriteAllText(query, template.ReadToEnd().Replace("#CONNECTION_STRING#", Env)
                    .Replace("<global />", "<global><debug>true</debug><debugFilename>" + dump + "</debugFilename><debugOutput>true</debugOutput></global>"));
            Run(query, ui => Assert.Contains("[Begin of output]", File.ReadAllText(dump)));
        }

        /// <summary>
        /// An environment file is not a query file, while this other XML file is. A name without an
        /// extension gets ".xml" and an existing extension is kept, both resolved from the current
        /// directory.
        /// </summary>
        [Fact]
        public void TellsQueryFilesFromEnvironmentFilesAndCompletesTheirNames()
        {
            string other = Path.GetTempFileName();
            File.WriteAllText(other, "<?xml version=\"1.0\"?>\n<other />\n");
            Assert.False(OmniSearch.Windows.OmniSearch.IsQueryFile(Env));
            Assert.True(OmniSearch.Windows.OmniSearch.IsQueryFile(other));
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "q1.xml"), OmniSearch.Windows.OmniSearch.GetFullName("q1"));
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "q1.bak"), OmniSearch.Windows.OmniSearch.GetFullName("q1.bak"));
        }

        /// <summary>
        /// Finds the visible control titled "Scratch Pad", goes up two parents and takes the single
        /// rich text box below them. Single throws if there are none or several.
        /// </summary>
        private static RichTextBox ScratchPad(Control page)
        {
            return All(Find<Control>(page, c => c.Text == "Scratch Pad").Parent.Parent).OfType<RichTextBox>().Single();
        }

        /// <summary>
        /// The SQL input is the first rich text box in control-tree order that is not the scratch
        /// pad. ScratchPad is searched again for each candidate.
        /// </summary>
        private static RichTextBox Input(Control page)
        {
            return All(page).OfType<RichTextBox>().First(r => r != ScratchPad(page));
        }
    }
}
