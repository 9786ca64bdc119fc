using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Welnetix.OmniSearch.OdxQuery;
using Xunit;
using SearchControl = Welnetix.OmniSearch.Windows.OmniSearch;

namespace Welnetix.Tests.Query
{
    /// <summary>
    /// Runs OdxQuery's main window on its own UI thread, as the program does, and answers the modal
    /// dialogs its commands open, in the order given by Expect. Any other dialog fails the test.
    /// </summary>
    internal class QueryUi
    {
        public static readonly string Examples = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples");
        public static readonly string Env = Path.Combine(Examples, "sales.xml");

        private readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();
        private readonly List<string> _unexpected = new List<string>();
        private Form _answered, _seen;
        private DateTime _seenAt;
        private bool _closing;

        public MainForm Form;
        public SearchControl Search;

        public static void Run(string file, Action<QueryUi> body)
        {
            Exception error = null;
            // Mono marshals every UI thread's background completions through one control, made on the
            // thread that first builds this context; made here, it outlives this test's UI thread
            // (the Administrator tests' status dialogs wait on it).
            new WindowsFormsSynchronizationContext();
            Thread thread = new Thread(() =>
            {
                QueryUi ui = new QueryUi();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
                timer.Tick += (s, e) => ui.AnswerNext();
                timer.Start();
                // Mono's libgdiplus now and then fails a background paint when several UI threads
                // (these tests' and the Administrator tests') share the process; that is not the program's.
                Application.ThreadException += (s, e) => { if (!e.Exception.Message.Contains("GDI+ status: GenericError")) ui._unexpected.Add(e.Exception.ToString()); };
                try
                {
                    ui.Form = new MainForm() { Filename = file };
                    ui.Search = ui.Form.Controls.OfType<SearchControl>().Single();
                    ui.Form.Show();
                    // That control's thread (the runner's) waits for this one; while the test runs,
                    // the completions go to this window instead, and back after.
                    FieldInfo invoke = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
                    object runners = invoke.GetValue(null);
                    invoke.SetValue(null, ui.Form);
                    try { body(ui); } finally { invoke.SetValue(null, runners); }
                    Assert.Empty(ui._unexpected);
                    Assert.Empty(ui._answers);
                }
                catch (Exception e)
                {
                    error = ui._unexpected.Count == 0 ? e : new Exception(string.Join("; ", ui._unexpected), e);
                }
                // Exits as the user does, not saving what is left.
                ui._closing = true;
                ui.Form.Close();
                timer.Stop();
                ui.Form.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The UI thread hangs.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Queues answers to the next dialogs.</summary>
        public void Expect(params Action<Form>[] answers)
        {
            foreach (Action<Form> a in answers)
                _answers.Enqueue(a);
        }

        /// <summary>Lets the window process its messages (and the dialogs be answered) until done holds.</summary>
        public void Wait(Func<bool> done = null)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            } while ((done == null ? _answers.Count > 0 : !done()) && DateTime.Now < end);
            Application.DoEvents();
        }

        public void Menu(string text)
        {
            ((ToolStripMenuItem)Form.MainMenuStrip.Items[0]).DropDownItems.OfType<ToolStripItem>().Single(i => i.Text.Replace("&", "") == text).PerformClick();
            Wait();
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            return All(parent).OfType<T>().FirstOrDefault(c => c.Visible && (match == null || match(c)));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return Find<T>(parent, c => c.Name == name);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>Raises what a left click on the control raises.</summary>
        public static void Click(Control c)
        {
            if (c is Button)
                ((Button)c).PerformClick();
            else if (c is LinkLabel && c.Name.StartsWith("ll"))
                Invoke(c, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(((LinkLabel)c).Links[0]));
            else
            {
                Invoke(c, "OnClick", EventArgs.Empty);
                Invoke(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        public static void Click(Control parent, string text)
        {
            Click(Find<Control>(parent, c => c.Text.Replace("&", "") == text));
        }

        /// <summary>Clicks the tool bar button with this tool tip.</summary>
        public static void Tool(Control parent, string toolTip)
        {
            All(parent).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).First(i => i.ToolTipText == toolTip).PerformClick();
        }

        /// <summary>Raises what a left click in the middle of a grid cell raises, in Mono's order.</summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle r = grid.GetCellDisplayRectangle(column, row, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string m in new[] { "OnMouseDown", "OnClick", "OnMouseClick", "OnMouseUp" })
                Invoke(grid, m, e);
        }

        public static void ClickNode(TreeNode node)
        {
            Invoke(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        public static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        /// <summary>An answer that presses the button with this text.</summary>
        public static Action<Form> Press(string text)
        {
            return f => Click(Find<Button>(f, b => b.Text.Replace("&", "") == text));
        }

        /// <summary>An answer to a message box: checks its text and presses OK.</summary>
        public static Action<Form> Message(string text)
        {
            return f =>
            {
                Assert.Equal(text, MessageText(f));
                Press("OK")(f);
            };
        }

        /// <summary>An answer that fills the named text boxes and presses OK.</summary>
        public static Action<Form> Fill(params string[] nameValues)
        {
            return f =>
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                    Find<TextBox>(f, nameValues[i]).Text = nameValues[i + 1];
                Press("OK")(f);
            };
        }

        /// <summary>
        /// An answer to the table dialog: picks the table, the join columns when a join is asked
        /// for, ticks the columns in the grid and chooses their control types in the cells'
        /// drop-downs ("region", ControlType.CheckBoxList, ...) and presses OK.
        /// </summary>
        public static Action<Form> AddTable(string table, string[] join, params object[] columnTypes)
        {
            return f =>
            {
                Select(Find<ComboBox>(f, "cbTableName"), table);
                if (join != null)
                {
                    Select(Find<ComboBox>(f, "cbFromColumn"), join[0]);
                    Select(Find<ComboBox>(f, "cbToColumn"), join[1]);
                }
                DataGridView g = Find<DataGridView>(f, "dgvColumns");
                for (int i = 0; i < columnTypes.Length; i += 2)
                {
                    int r = g.Rows.Cast<DataGridViewRow>().First(row => row.Cells[1].Value.ToString() == (string)columnTypes[i]).Index;
                    if (!(bool)g[0, r].Value)
                        ClickCell(g, 0, r);
                    ClickCell(g, 4, r);
                    ((ComboBox)g.EditingControl).SelectedItem = columnTypes[i + 1];
                }
                // A click on OK takes the focus from the grid first.
                Find<Button>(f, "buttonOK").Focus();
                Press("OK")(f);
            };
        }

        /// <summary>An answer to a file dialog: types the name and presses Save or Open.</summary>
        public static Action<Form> FileName(string file)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Click(Find<Button>(f, b => b.Text == "Save" || b.Text == "Open"));
            };
        }

        public static void Select(ComboBox combo, string item)
        {
            combo.SelectedItem = combo.Items.Cast<object>().First(o => o.ToString() == item);
        }

        /// <summary>The text a message box shows.</summary>
        public static string MessageText(Form f)
        {
            FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? f.Text : (string)field.GetValue(f);
        }

        private void AnswerNext()
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Name != "OmniSearchDlgStatus");
            if (dialog == null || dialog == _answered)
                return;
            // Mono's file dialog lists the folder on a thread of its own, which fails if the
            // dialog closes first, so it is left open for a second, as a user would.
            if (dialog != _seen)
            {
                _seen = dialog;
                _seenAt = DateTime.Now;
            }
            if (dialog.GetType().Name == "DialogForm" && DateTime.Now - _seenAt < TimeSpan.FromSeconds(1))
                return;
            _answered = dialog;
            if (_closing)
            {
                dialog.BeginInvoke(new Action(() => Press("No")(dialog)));
                return;
            }
            if (_answers.Count == 0)
            {
                _unexpected.Add(string.Format("unexpected dialog {0}: {1}", dialog.Text, MessageText(dialog)));
                dialog.BeginInvoke(new Action(dialog.Close));
                return;
            }
            Action<Form> answer = _answers.Dequeue();
            dialog.BeginInvoke(new Action(() =>
            {
                try
                {
                    answer(dialog);
                }
                catch (Exception e)
                {
                    _unexpected.Add(e.Message);
                    dialog.Close();
                }
            }));
        }
    }
}
