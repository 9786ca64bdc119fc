/*
 * Holds the child rows of one tree row and keeps the grid's flat row list in step with that tree.
 * Add builds a row one level deeper than the owner, appends it here, inserts it into the grid just
 * after the owner's existing subtree, pads its tree cell and hides the owner's NoneRow
 * placeholder. Collapse hides every descendant, while Expand shows direct children and goes deeper
 * only under rows whose tree cell is expanded. The owner must already belong to a grid before Add
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    public class AdministratorDataGridViewRowCollection : List<AdministratorDataGridViewRow>
    {
        private AdministratorDataGridViewRow _owner;

        public AdministratorDataGridViewRowCollection(AdministratorDataGridViewRow owner)
        {
            _owner = owner;
        }

        public AdministratorDataGridViewRow Add(params object[] values)
        {
            AdministratorDataGridViewRow row = new AdministratorDataGridViewRow();
            row.Level = _owner.Level + 1;
            row.Owner = _owner;
            // Cells come from the owner's grid, so its columns set the cell types.
            row.CreateCells(_owner.DataGridView, values);

            base.Add(row);

            // Count is raised before the insert so the new row lands after every earlier child and
            // its descendants: an owner at index 4 with two childless children inserts its third at index 7.
            _owner.ChildrenCount++;

            // Counts rows below each child; the new row has no children, so it adds 0.
            int descendants = 0;
            foreach (AdministratorDataGridViewRow child in this)
                descendants += CountDescendants(child);

            _owner.DataGridView.Rows.Insert(_owner.Index + _owner.ChildrenCount + descendants, row);

            // The first column is expected to hold the tree cell, whose padding depends on Level.
            AdministratorDataGridViewTreeCell treeCell = row.Cells[0] as AdministratorDataGridViewTreeCell;
            if (treeCell != null)
            {
                treeCell.SetPadding();
            }

            // The placeholder row is hidden once a real child exists.
            if (_owner.NoneRow != null)
                _owner.NoneRow.Visible = false;

            return row;
        }

        private static int CountDescendants(AdministratorDataGridViewRow row)
        {
            // Counts every row below this one at any depth, not the row itself.
            int count = row.ChildrenCount;
            foreach (AdministratorDataGridViewRow child in row.Children)
                count += CountDescendants(child);
            return count;
        }

        public void Collapse()
        {
            foreach (AdministratorDataGridViewRow row in this)
            {
                row.Visible = false;
                row.Children.Collapse();
            }
        }

        public void Expand()
        {
            AdministratorDataGridViewTreeCell treeCell;
            foreach (AdministratorDataGridViewRow row in this)
            {
                row.Visible = true;
                treeCell = row.Cells[0] as AdministratorDataGridViewTreeCell;

                // Children under a collapsed row stay hidden even when an ancestor expands.
                if (treeCell != null)
                    if (treeCell.IsExpanded)
                        row.Children.Expand();
            }
        }
    }
}
