using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Welnetix.Administrator;
using Welnetix.OmniAccess;
using Welnetix.OmniSearch.Windows;
using Xunit;

namespace Welnetix.Tests.Admin
{
    // Queries from the main window (Xvfb) on a copy of examples/sales.xml opened from the local
    // host: each kind opens as a tab holding the search control, runs, is saved and reopened.
    public class QueryTests : AdminWindow
    {
        RichTextBox Input { get { return All(Search).OfType<RichTextBox>().Except(All(All(Search).First(c => c.Text == "Scratch Pad").Parent.Parent).OfType<RichTextBox>()).First(); } }
        OmniSearch.Windows.OmniSearch Search { get { return Assert.IsType<OmniSearch.Windows.OmniSearch>(Find<WelnetixTabControl>(_form).SelectedTab.Content); } }

        // Types the name into a file dialog and presses Save or Open.
        static Action<Form> FileName(string file)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        // Answers the column dialog of a count query: region ticked and shown as a check box list, through the grid.
        static void Columns(Form f)
        {
            DataGridView g = Find<DataGridView>(f, "dgvColumns");
            int r = g.Rows.Cast<DataGridViewRow>().First(row => row.Cells[1].Value.ToString() == "region").Index;
            Query.QueryUi.ClickCell(g, 0, r);
            Query.QueryUi.ClickCell(g, 4, r);
            ((ComboBox)g.EditingControl).SelectedItem = Welnetix.OmniSearch.Configuration.ControlType.CheckBoxList;
            Find<Button>(f, "buttonOK").Focus();
            Click(f, "OK");
        }

        void NewQuery(WelnetixTreeNode node, string kind)
        {
            Explorer.SelectedNode = node;
            typeof(ContextMenuStrip).GetMethod("OnOpening", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(node.ContextMenuStrip, new object[] { new System.ComponentModel.CancelEventArgs() });
            WithDialogs(() => Menu("New Query/" + kind, node.ContextMenuStrip.Items).PerformClick(), Columns);
        }

        // Saves the query under a new name, closes it and opens the file again.
        void SaveCloseReopen(string file)
        {
            WithDialogs(() => Menu("File/Save As...").PerformClick(), FileName(file));
            Assert.False(Search.IsModified);
            Menu("File/Close").PerformClick();
            WithDialogs(() => Menu("File/Open/Query...").PerformClick(), FileName(file));
            Assert.Equal(file, Search.FileName);
        }

        [Theory]
        [InlineData("ActiveCount")]
        [InlineData("PowerSearch")]
        public void CountQueryOnATable(string kind)
        {
            WelnetixTreeNodeEnvironment env = Open();
            NewQuery(env.Nodes[0].Nodes.Cast<WelnetixTreeNode>().First(n => n.Text == "customers"), kind);
            Func<bool> counted = () =>
            {
                // ActiveCount shows the counts of the criteria tree node clicked.
                TreeView tree = Find<TreeView>(Search);
                if (tree != null && tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0)
                {
                    typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.Nodes[0].Nodes[0], MouseButtons.Left, 1, 0, 0) });
                }
                return All(Search).OfType<Label>().Count(l => l.Text == "25") == 4;
            };
            Until(counted);
            SaveCloseReopen(Path.Combine(_dir, kind + ".xml"));
            Until(counted);
        }

        [Fact]
        public void SqlWindowOnTheEnvironmentRuns()
        {
            NewQuery(Open(), "SQL Window");
            RichTextBox input = Input;
            input.Text = "select name from products where id < 4";
            All(Search).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.ToolTipText == "Run Query").PerformClick();
            Until(() => All(Search).OfType<DataGridView>().Any(g => g.RowCount == 3));
            // Close, cancelled at the save prompt, keeps the query and its text.
            WithDialogs(() => Menu("File/Close").PerformClick(), f => Click(f, "Cancel"));
            Assert.Equal("select name from products where id < 4", Input.Text);
            SaveCloseReopen(Path.Combine(_dir, "sql.xml"));
            Assert.Equal("select name from products where id < 4", Input.Text);
        }

        [Fact]
        public void NewQueryAfterChoosingTheEnvironmentExports()
        {
            WithDialogs(() => Menu("File/New/Query...").PerformClick(), f =>
            {
                if (f is WelnetixDialogOpen) { Find<TextBox>(f, "textBoxFilename").Text = EnvPath; Click(f, "OK"); }
            });
            Assert.Contains(EnvPath, Search.ConnectionString);
            // The new query asks for its kind; the SQL window exports on the server.
            All(Search).OfType<Button>().First(b => b.Text == "&SQL").PerformClick();
            Input.Text = "select name, price from products";
            string tdf = Path.Combine(_dir, "export.txt");
            WithDialogs(() => Menu("File/Export Query...").PerformClick(), f => { if (f is OmniSearchDlgExport) { Find<TextBox>(f, "tbFile").Text = tdf; } Click(f, "OK"); });
            Until(() => File.Exists(tdf) && File.ReadAllLines(tdf).Length == 20);
        }
    }
}
