using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The datatype editor that the columns grid drops down under a datatype cell: a list of the
    /// datatypes, or a typed one such as VARCHAR(60). Choosing one or pressing Enter raises
    /// ValueChanged with the choice in Text.
    /// </summary>
    internal class WelnetixDatatype : WelnetixUserControl
    {
        public event EventHandler ValueChanged;

        public ComboBox List { get; } = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };

        public override string Text
        {
            get { return List.Text; }
            set { List.Text = value; }
        }

        public WelnetixDatatype()
        {
            List.Items.AddRange(WelnetixEnum.GetEnumStringValues(typeof(OdxColumnDatatypeType))
                .Where(n => new OdxColumnDatatype(n).Type != OdxColumnDatatypeType.NONE).ToArray());
            Controls.Add(List);
            Size = new Size(200, List.PreferredHeight);
            List.SelectionChangeCommitted += (s, a) => { List.Text = (string)List.SelectedItem; OnValueChanged(); };
            List.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) { OnValueChanged(); } };
        }

        public void Initialize(OdxColumn column)
        {
            Text = column.Datatype.ToString();
        }

        public void Show(DataGridView grid, int column, int row)
        {
            Rectangle bounds = grid.GetCellDisplayRectangle(column, row, false);
            Width = Math.Max(bounds.Width, Width);
            WelnetixDropDownWindow window = new WelnetixDropDownWindow();
            window.Content = this;
            window.OwnerItem = grid;
            window.Show(grid, new Point(bounds.Left, bounds.Bottom));
            List.Focus();
        }

        private void OnValueChanged()
        {
            if (ValueChanged != null) { ValueChanged(this, EventArgs.Empty); }
        }
    }
}
