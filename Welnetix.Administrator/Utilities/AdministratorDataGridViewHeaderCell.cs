using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Text box cell that drops the vertical borders between the cells of a row, so only the row's
    /// outer left and right edges keep the grid's style.
    /// </summary>
    public class AdministratorDataGridViewHeaderCell : DataGridViewTextBoxCell
    {
        public AdministratorDataGridViewHeaderCell() : base() { }

        /// <summary>
        /// Modifies the default AdvancedBorderStyle property of standard DataGridViewCells to get rid of unwanted borders.
        /// </summary>
        /// <param name="dataGridViewAdvancedBorderStyleInput">The current DataGridViewAdvanceBorderStyle.</param>
        /// <param name="dataGridViewAdvancedBorderStylePlaceholder">An instance of DataGridViewAdvancedBorderStyle to be used for temporary storage.</param>
        /// <param name="singleVerticalBorderAdded">Not used.</param>
        /// <param name="singleHorizontalBorderAdded">Not used.</param>
        /// <param name="isFirstDisplayedColumn">Not used.</param>
        /// <param name="isFirstDisplayedRow">Not used.</param>
        /// <returns>A customized DataGridViewAdvancedBorderStyle structure.</returns>
        public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput, DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // Needs the cell to belong to a row, because OwningRow is null otherwise. In a
            // one-cell row this branch is taken, so that cell loses its right border.
            if (this.OwningRow.Cells[0] == this)
            {
                dataGridViewAdvancedBorderStylePlaceholder.Left = dataGridViewAdvancedBorderStyleInput.Left;
                dataGridViewAdvancedBorderStylePlaceholder.Right = DataGridViewAdvancedCellBorderStyle.None;
            }
            else if (this.OwningRow.Cells[this.OwningRow.Cells.Count - 1] == this)
            {
                // The last cell keeps only its outer right border.
                dataGridViewAdvancedBorderStylePlaceholder.Left = DataGridViewAdvancedCellBorderStyle.None;
                dataGridViewAdvancedBorderStylePlaceholder.Right = dataGridViewAdvancedBorderStyleInput.Right;
            }
            else
            {
                // Middle cells lose both side borders.
                dataGridViewAdvancedBorderStylePlaceholder.Left = dataGridViewAdvancedBorderStylePlaceholder.Right = DataGridViewAdvancedCellBorderStyle.None;
            }
            // Top and bottom pass through unchanged, so the lines between rows stay.
            dataGridViewAdvancedBorderStylePlaceholder.Top = dataGridViewAdvancedBorderStyleInput.Top;
            dataGridViewAdvancedBorderStylePlaceholder.Bottom = dataGridViewAdvancedBorderStyleInput.Bottom;

            // The result is built in the placeholder, and the input is left unchanged.
            return dataGridViewAdvancedBorderStylePlaceholder;
        } 	
    }
}
