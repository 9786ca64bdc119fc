/*
 * Builds a modal dialog with a three-column table: a label, text box and browse button for the
 * file in row 0, then any rows a subclass adds through AddText and AddCheck, then an OK/Cancel row
 * appended when the form loads. Browse seeds the file dialog with the current trimmed text and
 * copies the picked name back only when that dialog returns OK. Clicking OK, or pressing Enter,
 * calls the virtual CheckInput. A non-null message is shown through OmniSearchDlgMessage.ShowError
 * and the dialog stays open; otherwise the result is set to OK and the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Base of the dialogs that ask for a file: a file row with a browse button, the rows the
    /// dialog adds, and OK/Cancel. OK closes only when CheckInput finds nothing wrong.
    /// </summary>
    public class OmniSearchDlgFile : Form
    {
        private TableLayoutPanel _layout;
        private TextBox _file;
        private FileDialog _fileDialog;

        public string FileName
        {
            // The getter trims spaces the user typed around the name; the setter stores the value
            // as given.
            get { return _file.Text.Trim(); }
            protected set { _file.Text = value; }
        }

        protected OmniSearchDlgFile(string title, string fileLabel, FileDialog fileDialog, string initialDirectory)
        {
            _fileDialog = fileDialog;
            _fileDialog.InitialDirectory = initialDirectory;

            Text = title;
            Font = SystemFonts.MessageBoxFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _layout = new TableLayoutPanel() { ColumnCount = 3, AutoSize = true, Padding = new Padding(10) };
            Controls.Add(_layout);

            // The file row is added first, so it gets row 0, the row where the browse button is
            // placed in column 2.
            _file = AddText(fileLabel, "tbFile");
            Button browse = new Button() { Text = "...", Width = 30 };
            browse.Click += OnBrowseClicked;
            _layout.Controls.Add(browse, 2, 0);
        }

        protected TextBox AddText(string label, string name)
        {
            // The post-increment returns the old count as this row's index and grows the table, so
            // the first call gets row 0 and leaves RowCount at 1.
            int row = _layout.RowCount++;
            _layout.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            TextBox text = new TextBox() { Name = name, Width = 320 };
            _layout.Controls.Add(text, 1, row);
            return text;
        }

        protected CheckBox AddCheck(string text, string name)
        {
            CheckBox check = new CheckBox() { Text = text, Name = name, AutoSize = true };
            // Check boxes go in column 1, under the text boxes, and leave column 0 empty.
            _layout.Controls.Add(check, 1, _layout.RowCount++);
            return check;
        }

        /// <summary>
        /// Returns what is wrong with the input, or null when it may be used.
        /// </summary>
        protected virtual string CheckInput()
        {
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Built in OnLoad, after every constructor has run, so the button row comes after all
            // rows a subclass added. With RightToLeft flow, Cancel is added first and ends up
            // rightmost, with OK to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so a click never closes the form by itself;
            // OnOkClicked decides.
            Button ok = new Button() { Name = "buttonOK", Text = "OK" };
            ok.Click += OnOkClicked;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            _layout.Controls.Add(buttons, 0, _layout.RowCount++);
            _layout.SetColumnSpan(buttons, 3);
            // Enter goes through the same OnOkClicked check, and Esc maps to Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            base.OnLoad(e);
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            string error = CheckInput();
            if (error != null)
            {
                OmniSearchDlgMessage.ShowError(Text, error);
                // Returning without setting DialogResult keeps the dialog open so the input can be
                // corrected.
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void OnBrowseClicked(object sender, EventArgs e)
        {
            _fileDialog.FileName = FileName;
            if (_fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                _file.Text = _fileDialog.FileName;
            }
        }
    }
}
