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

        protected void OnDataChanged()
        {
            if (DataChanged != null) { DataChanged(this, EventArgs.Empty); }
        }

        public void Show(DataGridViewCell cell)
        {
            DataGridView grid = cell.DataGridView;
            Rectangle bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            WelnetixDropDownWindow window = new WelnetixDropDownWindow();
            window.Content = this;
            window.OwnerItem = grid;
            window.Closing += (s, a) => { if (Closing != null) { Closing(this, a); } };
            window.Show(grid, new Point(bounds.Left, bounds.Bottom));
        }
    }
}
