/*
 * Shows a drop-down of keyword suggestions under a text box as the user types. A text change
 * starts a background fetch of keywords for the box's current text. When the fetch completes, the
 * popup and list are built on first use, refilled, widened to fit the longest entry, and hidden
 * again if the result is empty. While a fetch is pending, `_worker` is set and further text
 * changes start nothing. The `_inList` flag marks when the list, not the user, is writing to the
 * text box, so that `TextChanged` and `Leave` neither refetch nor close the popup. `HideListBox`
 * aborts a pending fetch and disposes the popup, and the next fetch builds it again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Configuration = Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchAutoComplete
    {
        Configuration.OmniSearchData _compositeData;
        Configuration.controlsTypeControl _control;
        Configuration.textboxType _data;
        ListBox _list;
        ToolStripDropDown _popup;
        TextBox _textBox;

        /// <summary>
        /// Only rows drawn in `OnDrawItem` use these brushes. `_valueBrush` is made lazily from the
        /// first drawn item's fore colour, `_hilitBrush` (white) is used for the selected row, and
        /// `_countBrush` (red) is used for counts on other rows.
        /// </summary>
        Brush _valueBrush;
        Brush _countBrush;
        Brush _hilitBrush;
        private StringFormat _countFormat;

        /// <summary>
        /// True while a list selection, click or Down key is driving the text box; `OnTextChanged`
        /// returns early and `OnTextBoxLeave` keeps the popup open while it is set.
        /// </summary>
        bool _inList;
        string _originalText;

        /// <summary>
        /// The pending fetch, or null when none is running; `ShowListBox` checks it as a guard, and
        /// both the completed handler and `HideListBox` clear it.
        /// </summary>
        OmniSearchEvent.BackgroundTask _worker;

        public OmniSearchAutoComplete(Configuration.OmniSearchData compositeData, Configuration.controlsTypeControl control, Configuration.textboxType textbox, TextBox tbCtl)
        {
            _compositeData = compositeData;
            _control = control;
            _data = textbox;
            _textBox = tbCtl;
            _textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _textBox.TextChanged += new EventHandler(OnTextChanged);
            _textBox.Leave += new EventHandler(OnTextBoxLeave);

            _countFormat = new StringFormat();
            _countFormat.Alignment = StringAlignment.Far;

            _hilitBrush = new SolidBrush(Color.White);
            _countBrush = new SolidBrush(Color.Red);
        }

        private void ShowListBox()
        {
            // Only one fetch runs at a time, so a text change made while one is pending does not
            // start another.
            if (_worker != null)
                return;

            Configuration.autoCompleteType.KeywordList kwdList = null;
            string text = _textBox.Text;
            // Kept in a local as well as in `_worker` so the completed handler can tell whether it
            // is still the current fetch after `HideListBox` has cleared `_worker`.
            OmniSearchEvent.BackgroundTask worker = new OmniSearchEvent.BackgroundTask();
            _worker = worker;
            _worker.DoWork += new System.ComponentModel.DoWorkEventHandler(
              delegate(object s, DoWorkEventArgs e)
              {
                  // Runs off the UI thread and only uses the box text read before it started; all
                  // control work waits for the completed handler.
                  kwdList = _data.GetAutoCompleteKeywords(_compositeData, _control, text);
              }
              );
            _worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
              delegate(object s, RunWorkerCompletedEventArgs e)
              {
                  // A cancelled fetch leaves the list untouched, and it clears `_worker` only if
                  // no newer fetch has taken its place.
                  if (worker.IsCancelled)
                  {
                      if (_worker == worker)
                          _worker = null;
                      return;
                  }

                  // The popup and list are built on the first result and reused until
                  // `HideListBox` disposes them.
                  if (_popup == null)
                  {
                      _list = new ListBox();
                      _list.Margin = Padding.Empty;
                      _list.FormattingEnabled = true;
                      _list.Location = new System.Drawing.Point(0, 0);

                      // The height is `RowPerPage` rows of 13 pixels each; for example, 8 rows
                      // gives 104.
                      _list.Size = new System.Drawing.Size(_textBox.Width, _data.autoComplete.RowPerPage * 13);

                      _list.DrawMode = DrawMode.OwnerDrawFixed;
                      _list.DrawItem += new DrawItemEventHandler(OnDrawItem);
                      _list.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
                      _list.KeyDown += new KeyEventHandler(OnListKeyDown);
                      _list.DoubleClick += new EventHandler(OnDoubleClick);
                      _list.Click += new EventHandler(OnClick);

                      _popup = new ToolStripDropDown();
                      // With `AutoClose` off, the drop-down does not close itself when focus
                      // moves, so closing is left to `HideListBox` and `OnFormDeactivate`.
                      _popup.AutoClose = false;
                      _popup.AutoSize = false;
                      _popup.Margin = Padding.Empty;
                      _popup.Padding = Padding.Empty;

                      ToolStripControlHost hst = new ToolStripControlHost(_list);
                      hst.Margin = Padding.Empty;
                      hst.Padding = Padding.Empty;
                      hst.AutoSize = false;

                      _popup.Items.Add(hst);
                      // Shown as a window rather than with Show, which under Mono hands the
                      // keyboard to the drop-down and loses what is typed after the first letter.
                      _popup.Location = _textBox.Parent.PointToScreen(new Point(_textBox.Left, _textBox.Bottom));
                      _popup.Visible = true;
                      // With AutoClose off, the form's deactivation closes it while the list has the keys.
                      _textBox.FindForm().Deactivate += new EventHandler(OnFormDeactivate);
                  }

                  _popup.SuspendLayout();
                  _list.SuspendLayout();

                  // The list is refilled from scratch on each result; a null keyword list leaves
                  // it empty, which hides the popup further down.
                  _list.Items.Clear();
                  if (kwdList != null)
                      foreach (Configuration.autoCompleteType.Keyword kwd in kwdList)
                          _list.Items.Add(kwd);

                  // Now adjust the width to fit the contents
                  int width = _textBox.Width;
                  using (Graphics g = _list.CreateGraphics())
                  {
                      for (int i = 0; i < _list.Items.Count; i++)
                      {
                          // Each entry's text width plus a scroll bar's width is measured, and the
                          // largest wins, never narrower than the text box. For example, a
                          // 120‑pixel box with a widest string of 150 and a 17‑pixel scroll bar
                          // gives 167, so the list becomes 183.
                          int strWidth = Convert.ToInt32(g.MeasureString(Convert.ToString(_list.Items[i]), _list.Font).Width)
                                       + SystemInformation.VerticalScrollBarWidth;
                          width = Math.Max(width, strWidth);
                      }
                  }
                  _list.Width = width + 16;
                  // The host item and the drop-down are sized to the list by hand because
                  // `AutoSize` is off on both.
                  _popup.Items[0].Size = _list.Size;
                  _popup.Size = _list.Size;

                  // Focus goes back to the text box so typing continues there rather than in the
                  // list.
                  _textBox.Focus();
                  _list.ResumeLayout();
                  _popup.ResumeLayout();

                  // An empty result closes the popup; the next non-empty result builds a new one.
                  if (_list.Items.Count == 0)
                      HideListBox();
                  // Clearing `_worker` lets the next text change start a new fetch.
                  _worker = null;
              }
              );
            _worker.RunWorkerAsync();

        }

        void OnClick(object sender, EventArgs e)
        {
            // `_inList` is set around the assignment so the `TextChanged` it raises does not start
            // a new fetch.
            _inList = true;
            Configuration.autoCompleteType.Keyword kwd = _list.SelectedItem as Configuration.autoCompleteType.Keyword;
            if (kwd != null)
                _textBox.Text = kwd.Value;
            _inList = false;
            _textBox.Focus();
        }
        void OnDoubleClick(object sender, EventArgs e)
        {
            _inList = true;
            Configuration.autoCompleteType.Keyword kwd = _list.SelectedItem as Configuration.autoCompleteType.Keyword;
            if (kwd != null)
                _textBox.Text = kwd.Value;
            _inList = false;
            _textBox.Focus();
            // After copying the value, End and Enter are sent to the focused text box, moving the
            // caret to the end and pressing Return, which `OnTextBoxKeyDown` handles by hiding the
            // list.
            SendKeys.Send("{END}{ENTER}");
        }
        void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // All rows are redrawn because row colours depend on `SelectedIndex`.
            _list.Refresh();
            // The selection is only copied while in list mode, such as when arrowing through rows
            // after pressing Down.
            if (_inList)
            {
                Configuration.autoCompleteType.Keyword kwd = _list.SelectedItem as Configuration.autoCompleteType.Keyword;
                if (kwd != null)
                    _textBox.Text = kwd.Value;
            }
        }
        void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // The index is -1 when the list has no items, so only the background is drawn.
            if (e.Index < 0)
                return;

            Configuration.autoCompleteType.Keyword kwd = _list.Items[e.Index] as Configuration.autoCompleteType.Keyword;
            if (kwd == null)
                return;

            if (_valueBrush == null)
                _valueBrush = new SolidBrush(e.ForeColor);

            if (e.Index == _list.SelectedIndex)
                e.Graphics.DrawString(kwd.Value, e.Font, _hilitBrush, e.Bounds);
            else
                e.Graphics.DrawString(kwd.Value, e.Font, _valueBrush, e.Bounds);

            // A count of zero shows no number; other counts are right-aligned 5 pixels in from the
            // row's edge, and "N0" adds group separators, so 12345 shows as "12,345" under an
            // English culture.
            if (kwd.Count != 0)
            {
                Rectangle cntrect = e.Bounds;
                cntrect.Width -= 5;
                if (e.Index == _list.SelectedIndex)
                    e.Graphics.DrawString(kwd.Count.ToString("N0"), e.Font, _hilitBrush, cntrect, _countFormat);
                else
                    e.Graphics.DrawString(kwd.Count.ToString("N0"), e.Font, _countBrush, cntrect, _countFormat);
            }
        }

        private void HideListBox()
        {
            if (_worker != null)
                _worker.Abort();
            if (_popup != null)
            {
                // The `Deactivate` handler is detached by passing a new delegate, which works
                // because delegates to the same method on the same instance compare equal.
                Form form = _textBox.FindForm();
                if (form != null)
                    form.Deactivate -= new EventHandler(OnFormDeactivate);
                _popup.Close();
                _popup.Dispose();
                _popup = null;
                // With `_list` null, the Down key in the text box does nothing until a new popup
                // exists.
                _list = null;
            }
            _worker = null;
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            if (_inList)
                return;
            if (!_compositeData.SearchOptions.AutoComplete)
                return;
            // The popup is hidden for empty text or text shorter than `minKeystrokes`, and a
            // `minKeystrokes` of 0 means any non-empty text fetches. For example, with 3, "ab"
            // hides and "abc" fetches.
            if (_textBox.Text.Length == 0 ||
                (_data.autoComplete.minKeystrokes != 0 && _textBox.Text.Length < _data.autoComplete.minKeystrokes))
            {
                HideListBox();
                return;
            }

            ShowListBox();
        }

        void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    HideListBox();
                    break;
                // Down moves focus into the list and copies the current selection at once; the
                // handler is called directly because a focus change alone does not raise
                // `SelectedIndexChanged`.
                case Keys.Down:
                    if (_list != null)
                    {
                        _inList = true;
                        _originalText = _textBox.Text;
                        _list.Focus();
                        OnSelectedIndexChanged(_list, EventArgs.Empty);
                    }
                    break;
            }
        }

        void OnListKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Return in the list leaves list mode and replays End and Enter on the text box,
                // where Return hides the popup.
                case Keys.Return:
                    _inList = false;
                    _textBox.Focus();
                    SendKeys.Send("{END}{ENTER}");
                    break;
                case Keys.Up:
                    // Up on the first row hands focus back to the text box with the caret at the
                    // end; on other rows the list moves the selection itself.
                    if (_list.SelectedIndex == 0)
                    {
                        _inList = false;
                        _textBox.Focus();
                        SendKeys.Send("{END}");
                    }
                    break;
            }
        }
        void OnFormTabPressed(object sender, EventArgs e)
        {
            // List mode is left first, and then Tab is replayed from the text box so focus moves
            // on from it.
            _inList = false;
            _textBox.Focus();
            SendKeys.Send("{TAB}");
        }
        void OnFormDeactivate(object sender, EventArgs e)
        {
            // The popup is only closed here when the list had the keyboard; otherwise
            // `OnTextBoxLeave` closes it when the text box loses focus.
            if (_inList)
            {
                _inList = false;
                HideListBox();
            }
        }
        void OnTextBoxLeave(object sender, EventArgs e)
        {
            // Pressing Down sets `_inList` before moving focus to the list, so the popup stays
            // open during that move.
            if (!_inList)
                HideListBox();
        }
    }
}
