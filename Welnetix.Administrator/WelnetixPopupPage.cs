using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Base of the popup editors that a grid cell opens: the page is shown in a drop-down window
    /// under the cell and reports its edits through DataChanged.
    /// </summary>
    internal class WelnetixPopupPage : WelnetixUserControl
    {
        public event EventHandler DataChanged;
        public event System.ComponentModel.CancelEventHandler Closing;

        private TableLayoutPanel _fields;

        protected void OnDataChanged()
        {
            if (DataChanged != null) { DataChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Adds a row of two controls (a caption and its field); the page takes the size of its
        /// rows. ClearFields empties the page before it is filled again.
        /// </summary>
        protected void AddRow(Control left, Control right)
        {
            if (_fields == null)
            {
                _fields = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(6), BackColor = SystemColors.Window };
                Controls.Add(_fields);
            }
            if (left != null) { _fields.Controls.Add(left, 0, _fields.RowCount); }
            if (right != null) { right.Width = Math.Max(right.Width, 220); _fields.Controls.Add(right, 1, _fields.RowCount); }
            _fields.RowCount++;
            Size = _fields.GetPreferredSize(Size.Empty);
        }

        protected T AddField<T>(string caption, T field) where T : Control
        {
            AddRow(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, field);
            return field;
        }

        protected TextBox AddText(string caption, string value, Action<string> set)
        {
            TextBox tb = AddField(caption, new TextBox { Text = value ?? string.Empty });
            tb.TextChanged += (s, a) => { set(tb.Text); OnDataChanged(); };
            return tb;
        }

        protected ComboBox AddList(string caption, object[] items, object value, Action<object> set)
        {
            ComboBox cb = AddField(caption, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cb.Items.AddRange(items);
            cb.SelectedItem = value;
            cb.SelectedIndexChanged += (s, a) => { set(cb.SelectedItem); OnDataChanged(); };
            return cb;
        }

        internal CheckBox AddCheck(string caption, bool value, Action<bool> set)
        {
            CheckBox cb = new CheckBox { Text = caption, Checked = value, AutoSize = true };
            AddRow(null, cb);
            if (set != null) { cb.CheckedChanged += (s, a) => { set(cb.Checked); OnDataChanged(); }; }
            return cb;
        }

        protected void ClearFields()
        {
            if (_fields != null) { _fields.Dispose(); _fields = null; }
        }

        public void Show(DataGridViewCell cell)
        {
            DataGridView grid = cell.DataGridView;
            Rectangle bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            // The page takes the grid's font and is sized to its rows in that font.
            Font = grid.Font;
            if (_fields != null) { Size = _fields.GetPreferredSize(Size.Empty); }
            WelnetixDropDownWindow window = new WelnetixDropDownWindow();
            window.Content = this;
            window.OwnerItem = grid;
            window.Closing += (s, a) => { if (Closing != null) { Closing(this, a); } };
            window.Show(grid, new Point(bounds.Left, bounds.Bottom));
        }
    }
}
