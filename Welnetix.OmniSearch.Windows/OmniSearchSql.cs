/*
 * Builds a SQL editor pane: a rich text box for statements above a scrolling message panel,
 * wrapped with a toolbar and a scratch pad, and runs the editor text through a bound result-set
 * object. CreateRuntimeControl must run first because it creates the editor and message panel and
 * binds the result set; AddToolbarAndNotepad then creates the toolbar buttons and scratch pad that
 * UpdateUI, ExecuteQuery and the clipboard handlers dereference. Queries and exports go through
 * ExecuteTask, which disables the UI, runs the work on a thread-pool task and marshals every
 * message back through Invoke on the UI thread. Cancelling sets a shared flag before asking the
 * connection to cancel, so the failure that follows is reported as a cancel.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Welnetix.Library;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    public class OmniSearchSql : IOmniSearchSql
    {
        /// <summary>
        /// Table holding one message label per row, each label normally spanning all three columns.
        /// While a timer is shown, the last row's label shrinks to column 0 so the progress image
        /// and the elapsed-time label can occupy columns 1 and 2 of that same row.
        /// </summary>
        public class MessagePanel : TableLayoutPanel
        {
            private Label TimerLabel { get; set; }
            private PictureBox Progress { get; set; }
            private bool InProgress { get; set; }
            /// <summary>
            /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, which
            /// is why OnTimerElapsed checks InvokeRequired before touching the label.
            /// </summary>
            private System.Timers.Timer Timer { get; set; }
            /// <summary>
            /// Set when the timer is shown; both the ticking label and the final elapsed string
            /// returned by DisplayTimer(false) measure from it.
            /// </summary>
            private DateTime StartTime { get; set; }

            public MessagePanel()
            {
                Dock = DockStyle.Top;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.AutoScroll = false;
                Margin = Padding.Empty;
                Padding = Padding.Empty;
                BackColor = Color.WhiteSmoke;
                CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                Font = new Font(FontFamily.GenericMonospace, 8.5f);
                AllowDrop = false;
                BorderStyle = BorderStyle.None;

                // Columns 0 and 1 size to their content and column 2 takes all remaining width, so
                // the timer label fills the space to the right of the progress image.
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

                // Created once and reused; it is only placed in Controls while DisplayTimer(true)
                // is in effect.
                Progress = new PictureBox();
                Progress.BackColor = Color.Transparent;
                Progress.Image = Properties.Resources.progress;
                Progress.Size = new Size(16, 16);
                Progress.SizeMode = PictureBoxSizeMode.AutoSize;
                Progress.TabStop = false;
                InProgress = false;

                TimerLabel = new Label();
                TimerLabel.Dock = DockStyle.Fill;
                TimerLabel.TextAlign = ContentAlignment.MiddleLeft;
                // Ticks every 1000 ms once started, so the elapsed label updates about once a
                // second.
                Timer = new System.Timers.Timer();
                Timer.Interval = 1000;
                Timer.Elapsed += (s, a) => OnTimerElapsed();
            }

            /// <summary>
            /// Only ever grows the table, never shrinks it. Each pass adds an auto-size row and a
            /// fill label at column 0 of the newly added row. Example: with 1 row, SetRowCount(3)
            /// adds labels at rows 1 and 2; a count at or below the current row count does nothing.
            /// </summary>
            public void SetRowCount(int count)
            {
                while (count > RowStyles.Count)
                {
                    RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    Label label = new Label();
                    label.Dock = DockStyle.Fill;
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.AutoSize = true;
                    label.Margin = Padding.Empty;
                    Controls.Add(label, 0, RowStyles.Count - 1);
                    SetColumnSpan(label, 3);
                }
            }

            /// <summary>
            /// Removing every control also drops the progress image and timer label; restoring one
            /// empty row keeps SetText(msg, append) and DisplayTimer working, since both address
            /// the last row.
            /// </summary>
            public void Clear()
            {
                Controls.Clear();
                RowStyles.Clear();
                SetRowCount(1);
            }

            /// <summary>
            /// Writes to the label in column 0 of the last row; if no label is there, nothing
            /// happens. The cast of Parent to Panel requires this panel to be hosted in a Panel,
            /// which CreateRuntimeControl arranges.
            /// </summary>
            public void SetText(string msg, bool append)
            {
                Label label = GetControlFromPosition(0, RowStyles.Count - 1) as Label;

                if (label != null)
                {
                    label.Text = append ? label.Text + msg : msg;
                    ((Panel)this.Parent).ScrollControlIntoView(label);
                }
            }

            public void SetText(int index, string msg, bool append)
            {
                // Grows the table first so the requested row always exists: index 2 on a one-row
                // table adds rows 1 and 2 before writing.
                SetRowCount(index + 1);

                Label label = GetControlFromPosition(0, index) as Label;
                
                if (label != null)
                {
                    label.Text = append ? label.Text + msg : msg;
                    ((Panel)this.Parent).ScrollControlIntoView(label);
                }
                    
            }

            /// <summary>
            /// Returns an empty string when no label sits at that row, for example an index past
            /// the last row, so callers can search the result without a null check.
            /// </summary>
            public string GetText(int index)
            {
                Label label = GetControlFromPosition(0, index) as Label;

                if (label == null)
                    return string.Empty;

                return label.Text;
            }

            /// <summary>
            /// Showing records the start time, starts the timer and moves the image and timer label
            /// into the last row; hiding stops the timer, removes them, restores the full label
            /// span and returns the formatted elapsed time. Showing always returns an empty string.
            /// </summary>
            public string  DisplayTimer(bool visible)
            {
                string elapsed = string.Empty;
                Label label = GetControlFromPosition(0, RowStyles.Count - 1) as Label;
                
                if (visible)
                {
                    StartTime = DateTime.Now;
                    Timer.Start();
                    // Draws the zero time immediately rather than leaving the label blank until
                    // the first tick a second later.
                    OnTimerElapsed();

                    if (label != null)
                        SetColumnSpan(label, 1);

                    Controls.Add(Progress, 1, RowStyles.Count - 1);
                    Controls.Add(TimerLabel, 2, RowStyles.Count - 1);
                }
                else
                { 
                    Timer.Stop();
                    elapsed = OmniSearchClock.FormatElapsed(DateTime.Now.Subtract(StartTime));
                    Controls.Remove(Progress);
                    Controls.Remove(TimerLabel);

                    if (label != null)
                        SetColumnSpan(label, 3);
                }

                return elapsed;
            }

            /// <summary>
            /// TimeSpan.ToString yields hours, minutes and seconds, with a fractional part after a
            /// final dot when there is one; cutting at the last dot drops that fraction. Example:
            /// 00:01:05.4321000 becomes 00:01:05; an exact 00:01:05 has no dot and is kept as is.
            /// </summary>
            private void OnTimerElapsed()
            {
                TimeSpan elapsed = DateTime.Now.Subtract(StartTime);
                string s = elapsed.ToString();
                int pos = s.LastIndexOf('.');

                if (pos > 0)
                    s = s.Substring(0, pos);

                // Called from the timer's pool thread on each tick but from the UI thread when the
                // timer is first shown, so both paths are handled.
                if (TimerLabel.InvokeRequired)
                {
                    TimerLabel.Invoke(new MethodInvoker(() =>
                    {
                        TimerLabel.Text = s;
                    }));
                }
                else
                {
                    TimerLabel.Text = s;
                }
            }
        }

        /// <summary>
        /// The statement object this editor edits; UpdateStatement copies the editor text into its
        /// stmt on every change.
        /// </summary>
        private sqlType _data;
        private RichTextBox _input;
        private MessagePanel _message;

        private OmniSearchData _compositeData;
        /// <summary>
        /// Null if the composite view is not an OmniSearch; save, modified-state and task
        /// notifications all go through it.
        /// </summary>
        private OmniSearch _parent;
        private RichTextBox _notepad;
        /// <summary>
        /// Result set bound by SetupDataResultSet; stays null when no result panel or control is
        /// configured, and ExecuteQuery then does nothing.
        /// </summary>
        private dataResultSetType _rsData;
        /// <summary>
        /// Statement text as loaded or as of the last SaveInput; compared with the editor text to
        /// decide the parent's modified state.
        /// </summary>
        private string _origSql;

        private ToolStrip _toolStrip;
        private ToolStripButton _toolStripSaveQuery;
        private ToolStripButton _toolStripExportResult;
        private ToolStripSeparator _toolStripSeparator1;
        private ToolStripButton _toolStripRunQuery;
        private ToolStripButton _toolStripCancelQuery;
        private ToolStripSeparator _toolStripSeparator2;
        private ToolStripButton _toolStripResetQuery;
        private ToolStripSeparator _toolStripSeparator3;
        private ToolStripButton _toolStripSelectAll;
        private ToolStripSeparator _toolStripSeparator4;
        private ToolStripButton _toolStripCopyText;
        private ToolStripButton _toolStripCutText;
        private ToolStripSeparator _toolStripSeparator5;
        private ToolStripButton _toolStripPasteText;
        private ToolStripSeparator _toolStripSeparator6;
        private ToolStripButton _toolStripFormatQuery;
        private ToolStripSeparator _toolStripSeparator7;
        private ToolStripButton _toolStripErrorContinue;

        /// <summary>
        /// Set by CancelQuery and cleared by ExecuteTask; the task's catch blocks read it to show a
        /// cancel message instead of the ODBC error text.
        /// </summary>
        private bool _cancelled;

        private const int TASK_QUERY = 1;
        private const int TASK_EXPORT = 2;
        /// <summary>
        /// Kind of work last started; UpdateUI and CancelQuery use it to choose the task event and
        /// captions. Its initial value of 0 is treated the same as a query by both.
        /// </summary>
        private int _task;

        /// <summary>
        /// Only settable from outside; ExecuteQuery, ResetQuery and UpdateUI dereference it, so it
        /// must be assigned before any of them runs.
        /// </summary>
        public OmniSearchPanel.TabbedPanel ResultTabs { private get; set; }

        public OmniSearchSql(sqlType sql)
        {
            _data = sql;
            // Keeps the loaded text so later edits can be compared against it for the modified
            // flag.
            _origSql = sql.stmt;
        }

        /// <summary>
        /// Builds the editor over a scrolling output area inside a horizontal split and binds the
        /// result set.
        /// </summary>
        public object CreateRuntimeControl(OmniSearchData compositeData,panelsTypePanel panel,controlsTypeControl control)
        {
            _compositeData = compositeData;

            // Sql is an output control so assign the parent
            _parent = compositeData.View as OmniSearch;

            // Text is assigned before TextChanged is subscribed, so loading the statement does not
            // run UpdateStatement or mark the parent modified.
            _input = CreateTextBox();
            _input.Text = _data.stmt;
            _input.TextChanged += OnTextChanged;

            _message = new MessagePanel();
            // Guarantees a last row exists so messages written without an index have a label to
            // land in.
            _message.SetRowCount(1);
            
            // Scroll for query results
            Panel panelOutput = new Panel();
            panelOutput.Dock = DockStyle.Fill;
            panelOutput.AutoScroll = true;
            panelOutput.AutoSize = false;
            panelOutput.Controls.Add(_message);
            
            SetupDataResultSet(compositeData);

            OmniSearchSplitContainer sc = new OmniSearchSplitContainer();
            sc.Dock = DockStyle.Fill;
            sc.Orientation = Orientation.Horizontal;
            sc.BorderStyle = BorderStyle.None;
            sc.SplitterWidth = 3;
            sc.BackColor = Color.Gray;
            sc.Margin = Padding.Empty;
            sc.Panel1.Controls.Add(_input);
            sc.Panel1.Padding = new Padding(6);
            sc.Panel1.BackColor = Color.White;
            sc.Panel2.Controls.Add(panelOutput);
            sc.Panel2.Padding = new Padding(6);
            sc.Panel2.BackColor = Color.WhiteSmoke;
            // Places the splitter at 90% of the parent's height once a parent exists: a 500 px
            // parent gives the editor 450 px. A null parent, as on removal, is skipped.
            sc.ParentChanged += (s, e) => { if (sc.Parent != null) sc.SplitterDistance = sc.Parent.Height * 90 / 100; };

            // Single-cell table wrapping the split container, with a single-line cell border drawn
            // around it.
            return new TableLayoutPanel()
            {
                Dock = DockStyle.Fill,
                AutoSize = true,
                CellBorderStyle = TableLayoutPanelCellBorderStyle.Single,
                ColumnCount = 1,
                RowCount = 1,
                Controls = { { sc, 0, 0 } },
                Margin = new Padding(0)
            };
        }

        /// <summary>
        /// Rewrites the row message for the grid currently shown, running on the UI thread by
        /// re-invoking itself when called from another thread. While data is still downloading it
        /// only shows the downloading notice and returns.
        /// </summary>
        public void UpdateResultView()
        {
            if (_message.InvokeRequired)
            {
                _message.Invoke(new MethodInvoker(() =>
                {
                    UpdateResultView();
                }));
                return;
            }

            OmniSearchDataResultSet resultView = _rsData.View as OmniSearchDataResultSet;

            if (_rsData.Downloading)
            {
                resultView.DisplayDownloadingMessage(true);
                return;
            }

            resultView.DisplayDownloadingMessage(false);
            
            // The grid index is also the message row index, so each grid's status line is the
            // same-numbered label in the message panel.
            int index = resultView.GetCurrentDataGridViewIndex();
            int count = _rsData.GridResults[index].GridData.Rows.Count;
            string msg = _message.GetText(index);
            // Only the text from "First" onward is rebuilt and everything before it is kept.
            // Example: a message ending "First 500 rows returned." on a grid now holding 620 rows
            // with no more to fetch ends "620 rows returned."; a message without "First" is
            // written back unchanged.
            int pos = msg.IndexOf("First");

            if (pos != -1)
            {
                if (_rsData.GridResults[index].MoreRows)
                    msg = msg.Substring(0, pos) + string.Format("First {0} rows returned.", count);
                else
                    msg = msg.Substring(0, pos) + string.Format("{0} rows returned.", count);
            }

            DisplayProgress(index, msg, false);
        }

        public void UnloadControl()
        {
        }

        /// <summary>
        /// Writes a message to a specific row; from a worker thread it re-enters itself through
        /// Invoke so the label is always touched on the UI thread.
        /// </summary>
        public void DisplayProgress(int index, string msg, bool append)
        {
            if (_message.InvokeRequired)
            {
                _message.Invoke(new MethodInvoker(() =>
                {
                    DisplayProgress(index, msg, append);
                }));
            }
            else
            {
                _message.SetText(index, msg, append);
            }
        }

        /// <summary>
        /// Invoke blocks until the delegate has run, so the elapsed string captured inside it is
        /// set before it is returned.
        /// </summary>
        public string DisplayTimer(bool visible)
        {
            string elapsed = null;
                
            if (_message.InvokeRequired)
            {
                _message.Invoke(new MethodInvoker(() =>
                {
                    elapsed = _message.DisplayTimer(visible);
                }));
            }
            else
            {
                elapsed = _message.DisplayTimer(visible);
            }

            return elapsed;
        }

        /// <summary>
        /// Same marshalling as DisplayProgress but always targets the last row of the message
        /// panel.
        /// </summary>
        private void DisplayMessage(string msg, bool append)
        {
            if (_message.InvokeRequired)
            {
                _message.Invoke(new MethodInvoker(() =>
                {
                    DisplayMessage(msg, append);
                }));
            }
            else
            {
                _message.SetText(msg, append);
            }
        }

        /// <summary>
        /// Blank or whitespace input leaves the current text in place; any other text replaces it
        /// and, through TextChanged, updates the statement and modified flag.
        /// </summary>
        internal void InitializeFromOdxAdmin(string initialSql = null)
        {
            if (!string.IsNullOrWhiteSpace(initialSql))
                _input.Text = initialSql;

            _input.Focus();
        }

        /// <summary>
        /// Puts the given SQL panel on the left of a split with a scratch pad on the right, adds
        /// the toolbar above both, and loads the scratch pad and saved history from the global
        /// configuration.
        /// </summary>
        public TableLayoutPanel AddToolbarAndNotepad(OmniSearchPanel panelSql)
        {
            // Notepad for whatever
            _notepad = CreateTextBox();
            _notepad.Margin = new Padding(0);
            // Scratch pad text is restored from configuration here and written back in SaveInput.
            _notepad.Text = _compositeData.Configuration.global.scratchPad;

            Panel panelNotepad = new Panel();
            panelNotepad.Dock = DockStyle.Fill;
            panelNotepad.Margin = new Padding(1);
            panelNotepad.Padding = new Padding(5);
            panelNotepad.BackColor = _notepad.BackColor;
            panelNotepad.Controls.Add(_notepad);

            OmniSearchPanel panelPad = new OmniSearchPanel(null);
            panelPad.Margin = new Padding(3);
            panelPad.Padding = new Padding(5);
            panelPad.Dock = DockStyle.Fill;
            panelPad.Border = true;
            panelPad.AddTitle("Scratch Pad");
            panelPad.AddContent(panelNotepad);

            // Sections, split container divider does not appear if border style is set so use a dummy panel
            OmniSearchSplitContainer sc = new OmniSearchSplitContainer();
            sc.Dock = DockStyle.Fill;
            sc.BorderStyle = BorderStyle.None;
            sc.SplitterWidth = 3;
            sc.Margin = Padding.Empty;
            sc.Panel1.Controls.Add(panelSql);
            sc.Panel2.Controls.Add(panelPad);
            // Width is set before the two 200 px minimum sizes so both minimums fit in the
            // container.
            sc.Width = 600;
            sc.Panel1MinSize = 200;
            sc.Panel2MinSize = 200;
            // Splitter sits at 70% of the container width when its parent changes: at the 600 px
            // set here that is 420 px for the SQL panel.
            sc.ParentChanged += (s, e) => sc.SplitterDistance = sc.Width * 70 / 100;

            // Layout
            TableLayoutPanel layoutPanel = new TableLayoutPanel();
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Margin = new Padding(0);
            // Two rows: the toolbar in row 0 and the split container in row 1.
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.ColumnStyles.Add(new ColumnStyle());

            ToolStrip toolStrip = CreateToolStrip();
            layoutPanel.Controls.Add(toolStrip, 0, 0);
            layoutPanel.Controls.Add(sc, 0, 1);
            
            // Reload the global sql history so that it is available for auto completion
            if (_compositeData.Configuration.global.history != null)
            {
                // Each call appends every saved history line to the trace's cumulative list;
                // SaveInput later writes that list back.
                foreach(globalTypeLine line in _compositeData.Configuration.global.history)
                {
                    _compositeData.Trace.CumulativeSql.Add(new OmniSearchTraceData.History(line.timestamp, line.elapsed, line.sql));
                }
            }

            return layoutPanel;
        }

        /// <summary>
        /// Setting the text raises TextChanged, so the statement and modified flag are updated
        /// before the query runs.
        /// </summary>
        public void RunQuery(string sql)
        {
            _input.Text = sql;
            ExecuteQuery();
        }

        /// <summary>
        /// Persists the scratch pad, rewrites the configuration history when any trace entries
        /// exist, and makes the current statement the new baseline for modified checks.
        /// </summary>
        public void SaveInput()
        {
            _compositeData.Configuration.global.scratchPad = _notepad.Text;

            // With no entries in either list, the previously saved history is left untouched
            // rather than cleared.
            if (_compositeData.Trace.CurrentSql.Count + _compositeData.Trace.CumulativeSql.Count > 0)
            {
                var history = new System.Collections.Generic.List<globalTypeLine>();

                // Cumulative entries, including those reloaded from configuration, go first so the
                // saved history stays oldest-first, followed by this session's statements.
                for (int i = 0; i < _compositeData.Trace.CumulativeSql.Count; i++)
                {
                    OmniSearchTraceData.History entry = _compositeData.Trace.CumulativeSql[i];
                    globalTypeLine line = new globalTypeLine();
                    line.timestamp = entry.TimeStamp;
                    line.elapsed = entry.Elapsed;
                    line.sql = entry.Sql;
                    history.Add(line);
                }

                for (int i = 0; i < _compositeData.Trace.CurrentSql.Count; i++)
                {
                    OmniSearchTraceData.History entry = _compositeData.Trace.CurrentSql[i];
                    globalTypeLine line = new globalTypeLine();
                    line.timestamp = entry.TimeStamp;
                    line.elapsed = entry.Elapsed;
                    line.sql = entry.Sql;
                    history.Add(line);
                }
                
                _compositeData.Configuration.global.history = history.ToArray();
            }

            // Later edits are compared against the saved statement; the parent's modified flag
            // itself is not reset here.
            _origSql = _data.stmt;
        }

        /// <summary>
        /// Builds a monospace rich text box with its own context menu. Both Ctrl+V and the Paste
        /// item insert Clipboard.GetText, so only plain text is pasted, never rich formatting.
        /// </summary>
        private RichTextBox CreateTextBox()
        {
            // These hold the positions returned by MenuItems.Add; separators also take positions,
            // so the Popup handler needs the stored indices to find each item.
            int undoIndex = 0;
            int cutIndex = 0;
            int copyIndex = 0;
            int pasteIndex = 0;
            int deleteIndex = 0;
            int selectIndex = 0;
    
            RichTextBox rtb = new RichTextBox();
            rtb.Dock = DockStyle.Fill;
            rtb.Multiline = true;
            rtb.AcceptsTab = true;
            rtb.BorderStyle = BorderStyle.None;
            rtb.Font = new Font(FontFamily.GenericMonospace, 8.5f);
            rtb.ContextMenu = new ContextMenu();
            rtb.KeyDown += (s, e) => 
            {
                // Marking the key handled stops the box's default paste from also running.
                if (e.Control && e.KeyCode == Keys.V)
                {
                    rtb.SelectedText = Clipboard.GetText();
                    e.Handled = true;
                }
            };

            undoIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Undo", delegate { rtb.Undo(); }));
            rtb.ContextMenu.MenuItems.Add("-");
            cutIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Cut", delegate { rtb.Cut(); }));
            copyIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Copy", delegate { rtb.Copy(); }));
            pasteIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Paste", delegate { rtb.SelectedText = Clipboard.GetText(); }));
            deleteIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Delete", delegate { rtb.SelectedText = ""; }));
            rtb.ContextMenu.MenuItems.Add("-");
            selectIndex = rtb.ContextMenu.MenuItems.Add(new MenuItem("Select All", delegate { rtb.SelectAll(); }));
            // Each time the menu opens it focuses the box and enables items from current state:
            // Undo when CanUndo, Cut, Copy and Delete only with a non-empty selection, Paste when
            // the clipboard holds text, Select All when there is any text.
            rtb.ContextMenu.Popup += (s, e) =>
            {
                rtb.Focus();
                rtb.ContextMenu.MenuItems[undoIndex].Enabled = rtb.CanUndo;
                MenuItem menuCut = rtb.ContextMenu.MenuItems[cutIndex];
                bool enabled;
                // Chained assignment: Delete, Copy and the local flag all receive the selection
                // test, and the flag then drives Cut.
                rtb.ContextMenu.MenuItems[copyIndex].Enabled = enabled = rtb.ContextMenu.MenuItems[deleteIndex].Enabled = !string.IsNullOrEmpty(rtb.SelectedText);
                menuCut.Enabled = enabled;
                rtb.ContextMenu.MenuItems[pasteIndex].Enabled = Clipboard.ContainsText();
                rtb.ContextMenu.MenuItems[selectIndex].Enabled = !string.IsNullOrEmpty(rtb.Text);
            };

            return rtb;
        }

        /// <summary>
        /// Creates every toolbar button, stores each in a field so UpdateUI can toggle it, and
        /// wires each Click to its handler. The display order puts Export after Cancel, which
        /// differs from the field order.
        /// </summary>
        private ToolStrip CreateToolStrip()
        {
            _toolStrip = new ToolStrip();
            _toolStripSaveQuery = new ToolStripButton();
            _toolStripExportResult = new ToolStripButton();
            _toolStripSeparator1 = new ToolStripSeparator();
            _toolStripRunQuery = new ToolStripButton();
            _toolStripCancelQuery = new ToolStripButton();
            _toolStripSeparator2 = new ToolStripSeparator();
            _toolStripResetQuery = new ToolStripButton();
            _toolStripSeparator3 = new ToolStripSeparator();
            _toolStripSelectAll = new ToolStripButton();
            _toolStripSeparator4 = new ToolStripSeparator();
            _toolStripCopyText = new ToolStripButton();
            _toolStripCutText = new ToolStripButton();
            _toolStripSeparator5 = new ToolStripSeparator();
            _toolStripPasteText = new ToolStripButton();
            _toolStripSeparator6 = new ToolStripSeparator();
            _toolStripFormatQuery = new ToolStripButton();
            _toolStripSeparator7 = new ToolStripSeparator();
            _toolStripErrorContinue = new ToolStripButton();

            _toolStrip.BackColor = Color.Transparent;
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.AddRange(new ToolStripItem[] 
            {
                _toolStripSaveQuery,
                _toolStripSeparator1,
                _toolStripRunQuery,
                _toolStripCancelQuery,
                _toolStripExportResult,
                _toolStripSeparator2,
                _toolStripResetQuery,
                _toolStripSeparator3,
                _toolStripSelectAll,
                _toolStripSeparator4,
                _toolStripCopyText,
                _toolStripCutText,
                _toolStripSeparator5,
                _toolStripPasteText,
                _toolStripSeparator6,
                _toolStripFormatQuery,
                _toolStripSeparator7,
                _toolStripErrorContinue
            });
            _toolStrip.Margin = new Padding(6,0,0,0);
            _toolStrip.Renderer = new OmniSearchToolStripRenderer();
            
            _toolStripSaveQuery.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripSaveQuery.Image = Properties.Resources.save;
            _toolStripSaveQuery.ImageTransparentColor = Color.Magenta;
            _toolStripSaveQuery.Size = new Size(23, 22);
            _toolStripSaveQuery.ToolTipText = "Save Query";
            // Saving is delegated to the parent view.
            _toolStripSaveQuery.Click += (s, e) => _parent.SaveQuery(false);

            _toolStripExportResult.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripExportResult.Image = Properties.Resources.export;
            _toolStripExportResult.ImageTransparentColor = Color.White;
            _toolStripExportResult.Size = new Size(23, 22);
            _toolStripExportResult.ToolTipText = "Export Result";
            _toolStripExportResult.Click += (s, e) => ExportQuery();

            _toolStripRunQuery.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripRunQuery.Image = Properties.Resources.run;
            _toolStripRunQuery.ImageTransparentColor = Color.Magenta;
            _toolStripRunQuery.Size = new Size(23, 22);
            _toolStripRunQuery.ToolTipText = "Run Query";
            _toolStripRunQuery.Click += (s, e) => ExecuteQuery();

            _toolStripCancelQuery.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripCancelQuery.Image = Properties.Resources.stop;
            _toolStripCancelQuery.ImageTransparentColor = Color.White;
            _toolStripCancelQuery.Size = new Size(23, 22);
            _toolStripCancelQuery.ToolTipText = "Cancel Query";
            _toolStripCancelQuery.Click += (s, e) => CancelQuery();

            _toolStripResetQuery.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripResetQuery.Image = Properties.Resources.reset;
            _toolStripResetQuery.ImageTransparentColor = Color.Magenta;
            _toolStripResetQuery.Size = new Size(23, 22);
            _toolStripResetQuery.ToolTipText = "Clear Query";
            _toolStripResetQuery.Click += (s, e) => ResetQuery();

            _toolStripSelectAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripSelectAll.Image = Properties.Resources.selectAll;
            _toolStripSelectAll.ImageTransparentColor = Color.Magenta;
            _toolStripSelectAll.Size = new Size(23, 22);
            _toolStripSelectAll.ToolTipText = "Select All";
            _toolStripSelectAll.Click += (s, e) => SelectText();

            _toolStripCopyText.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripCopyText.Image = Properties.Resources.copy;
            _toolStripCopyText.ImageTransparentColor = Color.Magenta;
            _toolStripCopyText.Size = new Size(23, 22);
            _toolStripCopyText.ToolTipText = "Copy Text";
            _toolStripCopyText.Click += (s, e) => CopyText();

            _toolStripCutText.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripCutText.Image = Properties.Resources.cut;
            _toolStripCutText.ImageTransparentColor = Color.Magenta;
            _toolStripCutText.Size = new Size(23, 22);
            _toolStripCutText.ToolTipText = "Cut Text";
            _toolStripCutText.Click += (s, e) => CutText();

            _toolStripPasteText.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripPasteText.Image = Properties.Resources.paste;
            _toolStripPasteText.ImageTransparentColor = Color.Magenta;
            _toolStripPasteText.Size = new Size(23, 22);
            _toolStripPasteText.ToolTipText = "Paste Text";
            _toolStripPasteText.Click += (s, e) => PasteText();

            _toolStripFormatQuery.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripFormatQuery.Image = Properties.Resources.format;
            _toolStripFormatQuery.ImageTransparentColor = Color.White;
            _toolStripFormatQuery.Size = new Size(23, 22);
            _toolStripFormatQuery.ToolTipText = "Format Query";
            _toolStripFormatQuery.Click += (s, e) => FormatQuery();

            // CheckOnClick toggles Checked before Click is raised, so SetErrorFlag reads the new
            // state; unchecked, the default, means stop on errors.
            _toolStripErrorContinue.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripErrorContinue.Image = Properties.Resources.errorStop;
            _toolStripErrorContinue.ImageTransparentColor = Color.White;
            _toolStripErrorContinue.Size = new Size(23, 22);
            _toolStripErrorContinue.ToolTipText = "On Errors Stop Processing SQL Statements";
            _toolStripErrorContinue.CheckOnClick = true;
            _toolStripErrorContinue.Checked = false;
            _toolStripErrorContinue.Click += (s, e) => SetErrorFlag();

            return _toolStrip;
        }

        /// <summary>
        /// If the panel or its result-set control is missing, the method returns early and _rsData
        /// stays null, which disables query execution.
        /// </summary>
        private void SetupDataResultSet(OmniSearchData compositeData)
        {
            // Currently each sql window can only have one result set; there's no tabs defined or output as such
            // so the result set panel is looped and the first resultSet control found is bound to this sql, 
            panelsTypePanel panel = compositeData.Configuration.FindPanel("sql_result");
            
            if (panel == null)
                return;

            // Cause resultSet panel to initialize its controls as the default behavior is 
            // to do so only when a runtime control is created for each panel
            panel.InitializeControls(compositeData.Configuration, false);

            // Locate the resultSet control needed for display
            controlsTypeControl resultSetControl = panel.FindControl(ItemChoiceType2.dataResultSet);

            if (resultSetControl == null)
                return;

            // The cast yields null when the control's item is not a result set, leaving the
            // binding unset.
            _rsData = resultSetControl.Item as dataResultSetType;

            // Set the sql parent control so that this sql can be located
            if (_rsData != null)
                _rsData.SqlWindowObject = _data;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            UpdateStatement();
        }

        /// <summary>
        /// Null and empty text are treated alike: with no original statement and an empty editor
        /// the parent is not modified, whereas a plain inequality would report null versus empty as
        /// a change. Any other difference marks it modified.
        /// </summary>
        private void UpdateStatement()
        {
            if (string.IsNullOrEmpty(_origSql) && string.IsNullOrEmpty(_input.Text))
                _parent.IsModified = false;
            else
                _parent.IsModified = (_origSql != _input.Text);
            
            _data.stmt = _input.Text;
        }

        /// <summary>
        /// Exports a single SELECT statement's result through the default ODBC connection into a
        /// file chosen in a dialog, running the export on a background task with the timer shown.
        /// </summary>
        public void ExportQuery()
        {
            string sql = _input.Text.Trim();
            
            // TrimEnd removes every trailing semicolon: "select * from t;;" becomes "select * from
            // t".
            if (sql.EndsWith(";"))
                sql = sql.TrimEnd(';');
            
            // Newlines become spaces so a statement written as SELECT followed by a line break
            // still passes the "SELECT " prefix check below.
            sql = sql.Replace('\n', ' ');

            // Any semicolon left after trimming means more than one statement, which is refused
            // with a message.
            if (sql.Split(';').Length > 1)
            {
                DisplayMessage("Unable to export multiple queries.", false);
                return;
            }

            if (!sql.ToUpper().StartsWith("SELECT "))
            {
                DisplayMessage("Unable to export a non-select statement.", false);
                return;
            }

            OmniSearchOdbc odbc = _compositeData.DefaultConnection.Odbc;
            // The parent fills the event's buffer with the last export directory, which seeds the
            // dialog; the chosen file name is then sent back with SetExportDirectory.
            OmniSearch.TaskEventArgs taskArgs = new OmniSearch.TaskEventArgs(OmniSearch.Task.GetExportDirectory);
            _parent.OnTaskRunning(taskArgs);

            OmniSearchDlgExport dlg = new OmniSearchDlgExport("Export Query Result", odbc, taskArgs.Buffer);

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            taskArgs.SetDirectoryName(OmniSearch.Task.SetExportDirectory, dlg.FileName);
            _parent.OnTaskRunning(taskArgs);

            // Builds the export command: "select * from t" with file out.csv becomes export select
            // * from t to "out.csv" followed by the dialog's options.
            StringBuilder sb = new StringBuilder();
            sb.Append("export ");
            sb.Append(sql);
            sb.Append(" to ");
            sb.Append(string.Format("\"{0}\" ", dlg.FileName));
            sb.Append(dlg.Options);

            _task = TASK_EXPORT;
            DisplayMessage(string.Format("Exporting result to {0}", dlg.FileName), false);
            DisplayTimer(true);
            _toolStripCancelQuery.ToolTipText = "Cancel Export";
            
            ExecuteTask(() =>
            {
                try
                {
                    int result = odbc.ExecuteNonQuery(sb.ToString());

                    _input.Invoke(new MethodInvoker(() =>
                    {
                        // Row count uses group separators and a singular form: 1 gives "1 row",
                        // 1234 gives "1,234 rows" under a culture that groups with commas.
                        DisplayMessage(string.Format("{0:N0} row{1} exported to {2}", result, result == 1 ? "" : "s", dlg.FileName), false);
                    }));
                }
                catch (Exception ex)
                {
                    // The connection is cancelled by CancelQuery, so a failure after _cancelled is
                    // set is reported as a cancel rather than as the ODBC error.
                    string error = _cancelled ? "Export cancelled" : OmniSearchOdbc.GetOdxOdbcMessage(ex);
                    DisplayMessage(error, false);
                    return;
                }
                finally
                {
                    // Runs after success or failure, hiding the timer and restoring the cancel
                    // button's tooltip on the UI thread.
                    _input.Invoke(new MethodInvoker(() =>
                    {
                        DisplayTimer(false);
						_toolStripCancelQuery.ToolTipText = "Cancel Query";
                    }));
                }
            });
        }

        /// <summary>
        /// Does nothing without a bound result set. It clears the search filter and result grid,
        /// copies the editor text and the error toggle into the model, then starts a background
        /// query only when there is text; empty text just leaves a cleared grid.
        /// </summary>
        private void ExecuteQuery()
        {
            if (_rsData == null)
                return;

            try
            {
                // Reset the search control so each time the query is run no filter is defined                
                _rsData.ResetSearch();

                // First create a clean result grid as the next result window may
                // be displayed prior to the Execute being called which would leave the
                // prior result in display and invalidate the use of that grid
                _rsData.CreateResultView(_compositeData, false);
                // Shows the first result tab so the freshly cleared grid is the one in view.
                ResultTabs.SelectedIndex = 0;

                _rsData.sql = _input.Text;

                // Allow the error continue setting to be changed post configuration load
                _compositeData.ErrorContinue = _toolStripErrorContinue.Checked;

                // Execute the query
                if (!string.IsNullOrEmpty(_input.Text))
                {
                    _task = TASK_QUERY;
                    DisplayMessage("Executing query", false);
                    ExecuteTask(() =>
                    {
                        try
                        {
                            // Fetching runs on the worker thread; only rebuilding the result view
                            // is marshalled back through Invoke.
                            _rsData.GetResultData(_compositeData);

                            _input.Invoke(new MethodInvoker(() =>
                            {
                                // Update the result window
                                _rsData.CreateResultView(_compositeData, false);
                            }));
                        }
                        catch (Exception e)
                        {
                            string error = _cancelled ? "Query cancelled" : OmniSearchOdbc.GetOdxOdbcMessage(e);
                            DisplayMessage(error, false);
                            // On failure the timer is hidden here; DisplayTimer marshals itself to
                            // the UI thread.
                            DisplayTimer(false);
                        }
                    });
                }
            }
            catch (Exception e)
            {
                OmniSearchDlgMessage.ShowError(null, e);
            }
            finally
            {
                // Finish any events since the sql events run in a different thread and are otherwise ignored
                _compositeData.PerformEventCompleted(false);
            }
        }

        /// <summary>
        /// Must be called on the UI thread, since UI updates run directly before the task starts.
        /// The task is not awaited, so the caller returns at once; afterwards the UI is re-enabled
        /// through Invoke whether the work succeeded or not.
        /// </summary>
        private void ExecuteTask(Action task)
        {
            UpdateUI(false);
            
            // Cleared before starting so a cancel from an earlier run does not relabel this run's
            // errors as cancels.
            _cancelled = false;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    task();
                }
                catch (Exception e)
                {
                    DisplayMessage(OmniSearchOdbc.GetOdxOdbcMessage(e), false);
                }

                _message.Invoke(new MethodInvoker(() =>
                {
                    UpdateUI(true);
                }));
                
            });
        }

        /// <summary>
        /// Toggles every toolbar button except Cancel, which is always left enabled, undoing the
        /// disable done in CancelQuery. The editor and scratch pad become read-only while work
        /// runs, and the parent is told which kind of task is running and whether it is still
        /// active.
        /// </summary>
        private void UpdateUI(bool enabled)
        {
            ResultTabs.Enabled = enabled;
            _toolStripSaveQuery.Enabled = _toolStripExportResult.Enabled = _toolStripRunQuery.Enabled = _toolStripResetQuery.Enabled = _toolStripSelectAll.Enabled =
                _toolStripCopyText.Enabled = _toolStripCutText.Enabled = _toolStripPasteText.Enabled = _toolStripFormatQuery.Enabled = _toolStripErrorContinue.Enabled = enabled;
            _input.ReadOnly = _notepad.ReadOnly = enabled == false;
            _toolStripCancelQuery.Enabled = true;

            if (_task == TASK_EXPORT)
                _parent.OnTaskRunning(new OmniSearch.TaskEventArgs(OmniSearch.Task.ExportQuery, !enabled));
            else
                _parent.OnTaskRunning(new OmniSearch.TaskEventArgs(OmniSearch.Task.RunQuery, !enabled));
        }

        /// <summary>
        /// Asks for confirmation, then disables the cancel button and sets _cancelled before
        /// cancelling the connection, so the exception the running call raises is already reported
        /// as a cancel.
        /// </summary>
        private void CancelQuery()
        {
            string caption = _task == TASK_EXPORT ? "Cancel Export" : "Cancel Query";
            string message = _task == TASK_EXPORT ? "Do you want to cancel the export?" : "Do you want to cancel the query?";
            
            if (!OmniSearchDlgMessage.Confirm(caption, message))
                return;

            DisplayMessage("Cancelling", false);
            _toolStripCancelQuery.Enabled = false;
            _cancelled = true;
            _compositeData.DefaultConnection.Cancel(0);
        }

        /// <summary>
        /// Clearing the text and running ExecuteQuery with an empty editor empties the result grid
        /// without starting any task; UpdateStatement then syncs the statement and modified flag to
        /// the empty text.
        /// </summary>
        private void ResetQuery()
        {
            _input.Text = null;
            _message.Clear();
            ExecuteQuery();
            UpdateStatement();
            ResultTabs.SelectedIndex = 0;
            _input.Focus();
        }

        /// <summary>
        /// Splits the formatted text on ';', drops blank pieces and ends each remaining piece with
        /// ";\n", so the last statement always gets a terminator. Example: "A; B" becomes "A;\n
        /// B;\n". Empty text is left as is.
        /// </summary>
        private void FormatQuery()
        {
            if (!string.IsNullOrEmpty(_input.Text))
            {
                string result = OdxDL.FormatSql(_input.Text);
                string[] statements = result.Split(';');
                StringBuilder sb = new StringBuilder();
                
                foreach(string stmt in statements)
                    if (!string.IsNullOrWhiteSpace(stmt))
                    {
                        sb.Append(stmt);
                        sb.Append(";\n");
                    }

                _input.Text = sb.ToString();
            }

            _input.Focus();
        }

        /// <summary>
        /// Only the icon and tooltip change here; ExecuteQuery reads the checked state into
        /// ErrorContinue when a query starts. Checked means continue on errors.
        /// </summary>
        private void SetErrorFlag()
        {
            if (_toolStripErrorContinue.Checked)
            {
                _toolStripErrorContinue.Image = Welnetix.OmniSearch.Windows.Properties.Resources.errorContinue;
                _toolStripErrorContinue.ToolTipText = "On Errors Continue Processing SQL Statements";
            }
            else
            {
                _toolStripErrorContinue.Image = Welnetix.OmniSearch.Windows.Properties.Resources.errorStop;
                _toolStripErrorContinue.ToolTipText = "On Errors Stop Processing SQL Statements";
            }
        }

        /// <summary>
        /// Selects the scratch pad only when it has focus and non-blank text; otherwise focus moves
        /// to the editor and all its text is selected.
        /// </summary>
        private void SelectText()
        {
            if (_notepad.Focused && !string.IsNullOrWhiteSpace(_notepad.Text))
            {
                _notepad.SelectAll();
            }
            else
            {
                _input.Focus();
                _input.SelectAll();
            }
        }

        /// <summary>
        /// Acts on whichever box has focus; when neither has focus nothing happens.
        /// </summary>
        private void CopyText()
        {
            if (_input.Focused)
                _input.Copy();
            else if (_notepad.Focused)
                _notepad.Copy();
        }

        private void CutText()
        {
            if (_input.Focused)
                _input.Cut();
            else if (_notepad.Focused)
                _notepad.Cut();
        }

        /// <summary>
        /// Inserts plain clipboard text into the focused box, matching the paste behaviour set up
        /// in CreateTextBox.
        /// </summary>
        private void PasteText()
        {
            if (_input.Focused)
                _input.SelectedText = System.Windows.Forms.Clipboard.GetText();
            else if (_notepad.Focused)
                _notepad.SelectedText = System.Windows.Forms.Clipboard.GetText();
        }
    }
}
