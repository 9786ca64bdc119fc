/*
 * A DataGridView check box cell that can be disabled or hidden, and that draws itself when
 * PaintCheckBox is called from a cell-painting handler. Enabled also sets ReadOnly and repaints
 * the row, while Show flips a private visibility flag and repaints only the cell. PaintCheckBox
 * always paints the background first, then either stops for a hidden cell or draws a flat 14-pixel
 * box, and marks the event handled so the grid's default check box is not drawn over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace Welnetix.Administrator.Utilities
{
    public class AdministratorDataGridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
        public AdministratorDataGridViewCheckBoxCell()
            : base()
        {
        }

        private bool _enabled = true;
        public bool Enabled
        {
            get
            {
                return (_enabled);
            }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;

                    // A disabled cell is made read-only so the user cannot toggle it.
                    this.ReadOnly = !_enabled;

                    // The grid is null while the cell is not yet in one, so the repaint is skipped
                    // then.
                    if (this.DataGridView != null)
                        this.DataGridView.InvalidateRow(this.OwningRow.Index);
                }
            }
        }

        public override object Clone()
        {
            AdministratorDataGridViewCheckBoxCell cell = (AdministratorDataGridViewCheckBoxCell)base.Clone();
            // Enabled is reapplied through its setter, so a disabled copy also becomes ReadOnly.
            cell.Enabled = this.Enabled;
            return cell;
        }

        private bool _visible = true;
        public void Show(bool visible)
        {
            if (_visible != visible)
            {
                _visible = visible;
                if (this.DataGridView != null)
                    this.DataGridView.InvalidateCell(this);
            }
        }

        internal void PaintCheckBox(DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);

            if (!_visible)
            {
                e.Handled = true;
                return;
            }

            Rectangle checkBoxRect = new Rectangle();
            checkBoxRect.Width = 14;
            checkBoxRect.Height = 14;
            // Centers the box: in a cell at X 10 and 100 wide, X is 10 + (100 - 14) / 2 = 53.
            checkBoxRect.X = e.CellBounds.X + (e.CellBounds.Width - checkBoxRect.Width) / 2;
            checkBoxRect.Y = e.CellBounds.Y + (e.CellBounds.Height - checkBoxRect.Height) / 2;

            ButtonState state = ButtonState.Flat;
            if((bool)e.FormattedValue)
            {
                state |= ButtonState.Checked;
            }
            if(this.Enabled)
            {
                state &= ~ButtonState.Inactive;
            }
            else
            {
                state |= ButtonState.Inactive;
            }

            ControlPaint.DrawCheckBox(e.Graphics, checkBoxRect, state);

            // Set on both paths so the grid never paints its own check box.
            e.Handled = true;
        }
    }
}
