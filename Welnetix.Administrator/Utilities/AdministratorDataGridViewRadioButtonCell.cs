using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;


namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Provides radio button control support for data grid views.
    /// </summary>
    public class AdministratorDataGridViewRadioButtonCell : DataGridViewCheckBoxCell
    {
        #region Properties
        private bool _enabled = true;
        private bool _visible = true;

        /// <summary>
        /// Gets or sets whether the button is enabled or show-only.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    // A disabled cell is also made read-only, so the grid will not toggle it.
                    ReadOnly = !_enabled;
                    
                    if (DataGridView != null)
                    {
                        // The whole row is repainted, because the cell paints itself through
                        // PaintRadioButton.
                        DataGridView.InvalidateRow(OwningRow.Index);
                    }
                }
            }
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public AdministratorDataGridViewRadioButtonCell()
            : base()
        { }
        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Executed automagically when the cell is cloned by you or one of your colleagues.
        /// </summary>
        /// <returns>The cloned cell object.</returns>
        public override object Clone()
        {
            AdministratorDataGridViewRadioButtonCell newCell = (AdministratorDataGridViewRadioButtonCell)base.Clone();
            newCell.Enabled = Enabled;

            return newCell;
        }

        /// <summary>
        /// Set visibility of the cell value itself. If hidden, will not show the value nor forecolor
        /// background.
        /// </summary>
        /// <param name="visible">Whether or not to show this cell at all.</param>
        public void Show(bool visible)
        {
            if (_visible != visible)
            {
                _visible = visible;

                if (DataGridView != null)
                {
                    DataGridView.InvalidateRow(OwningRow.Index);
                }
            }
        }

        /// <summary>
        /// Ensure only type AdministratorDataGridViewRadioButtonCell is set to true to simulate
        /// an unintuitive-being-unsupported built-in "RadioButtonCell".
        /// </summary>
        /// <param name="rowIndex">Row index to act on.</param>
        /// <param name="value">The value being attempting to be set.</param>
        /// <returns>If the value was able to be set.</returns>
        protected override bool SetValue(int rowIndex, object value)
        {
            bool returnValue = base.SetValue(rowIndex, value);

            // Simulate radio-button
            if ((rowIndex >= 0) && (value != null) && ((bool)value == true))
            {
                UpdateRadioButtonState(rowIndex);
            }

            return returnValue;
        }

        /// <summary>
        /// Handles the content click event to ensure others radio buttons have their values
        /// unchecked to simulate radio buttons.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            // A click on a checked button does nothing, so a choice can be moved to another cell
            // but never cleared by clicking.
            if (Value != null && (bool)Value == true) return;
            // A read-only cell is not toggled by the grid, so its peers are left as they are.
            if (ReadOnly) return;

            base.OnContentClick(e);
            // The edit is committed before the peers are cleared, so this cell's new value is
            // already stored when the row is repainted.
            DataGridView.EndEdit();
            UpdateRadioButtonState(e.RowIndex);
        }

        private void UpdateRadioButtonState(int rowIndex)
        {
            foreach (DataGridViewCell cell in OwningRow.Cells)
            {
                // The type check is exact, so cells of a derived type are not treated as peers.
                if (cell != this && cell.GetType() == typeof(AdministratorDataGridViewRadioButtonCell))
                {
                    cell.Value = false;
                }
            }

            // Notify the GDI that we need and update because the row changed and we need repainted
            DataGridView.InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Internal functionality for radio button painting.
        /// </summary>
        /// <param name="e">Passed in paint args.</param>
        internal void PaintRadioButton(DataGridViewCellPaintingEventArgs e)
        {
            // Clear
            e.PaintBackground(e.ClipBounds, true);

            if (_visible)
            {
                // Using "14" because that is the standard Radio Button size in .NET
                Rectangle thePosition = new Rectangle(0, 0, 14, 14);

                // Use the center
                thePosition.X = e.CellBounds.X + ((e.CellBounds.Width - thePosition.Width) / 2);
                thePosition.Y = e.CellBounds.Y + ((e.CellBounds.Height - thePosition.Height) / 2);

                ButtonState theState = 0;

                // Update state
                theState = (_enabled ? 0 : ButtonState.Inactive);
                // FormattedValue is cast straight to bool, so the painted state depends on the
                // check box cell formatting its value as a bool.
                if ((bool)e.FormattedValue == true) theState |= ButtonState.Checked;

                // Draw the rendition
                ControlPaint.DrawRadioButton(e.Graphics, thePosition, theState);
            }

            // Marking the event as handled stops the grid from drawing the default check box over
            // the radio button, even when the cell is hidden.
            e.Handled = true;
        }

        /// <summary>
        /// Will look for supplied border style and detect a change that is to be applied.
        /// In this case, what we are looking for is when a check box is to be displayed immediately
        /// adjacent to another one. By default, they are displayed "left" of each other. We want them
        /// next to each other, not on top of each other.
        /// </summary>
        /// <param name="dataGridViewAdvancedBorderStyleInput">Input of the original border style to be checked.</param>
        /// <param name="dataGridViewAdvancedBorderStylePlaceholder">Placeholder.</param>
        /// <param name="singleVerticalBorderAdded">Single vertical border flag.</param>
        /// <param name="singleHorizontalBorderAdded">Single horizontal border flag.</param>
        /// <param name="isFirstDisplayedColumn">First displayed column flag.</param>
        /// <param name="isFirstDisplayedRow">First displayed row flag.</param>
        /// <returns>The updated border style for this check box.</returns>
        public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(
            DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput,
            DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder,
            bool singleVerticalBorderAdded,
            bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn,
            bool isFirstDisplayedRow)
        {
            // This finds this cell's position within a run of adjacent radio cells. Offset counts
            // radio cells and resets at each non-radio cell. Example: for cells text, R, R, the
            // second R gets index 1. If a non-radio cell follows the run and this cell is not the
            // run's last, index falls back to -1.
            int index = -1;
            int offset = -1;

            foreach (DataGridViewCell cell in OwningRow.Cells)
            {
                if (cell.GetType() == typeof(AdministratorDataGridViewRadioButtonCell))
                {
                    offset++;

                    if (this != cell)
                    {
                        continue;
                    }

                    index = offset;

                    if (index == 0)
                    {
                        break;
                    }
                }
                else if (index != -1)
                {
                    if (index == offset)
                    {
                        break;
                    }

                    index = -1;

                    break;
                }
                else
                {
                    offset = -1;
                }
            }

            // The first cell of a run keeps its left border and drops the right one. Later cells
            // drop the left border and keep the right one, so the run draws as a single box.
            if (index == 0)
            {
                dataGridViewAdvancedBorderStylePlaceholder.Left = dataGridViewAdvancedBorderStyleInput.Left;
                dataGridViewAdvancedBorderStylePlaceholder.Right = DataGridViewAdvancedCellBorderStyle.None;
            }
            else if (index > -1)
            {
                dataGridViewAdvancedBorderStylePlaceholder.Left = DataGridViewAdvancedCellBorderStyle.None;
                dataGridViewAdvancedBorderStylePlaceholder.Right = dataGridViewAdvancedBorderStyleInput.Right;
            }
            else
            {
                // A cell not placed in a run is boxed on both sides.
                dataGridViewAdvancedBorderStylePlaceholder.Right = dataGridViewAdvancedBorderStylePlaceholder.Left = 
                    DataGridViewAdvancedCellBorderStyle.Single;
            }

            dataGridViewAdvancedBorderStylePlaceholder.Top = dataGridViewAdvancedBorderStyleInput.Top;
            dataGridViewAdvancedBorderStylePlaceholder.Bottom = dataGridViewAdvancedBorderStyleInput.Bottom;

            return dataGridViewAdvancedBorderStylePlaceholder;
        }
        #endregion Overrides
    }
}
