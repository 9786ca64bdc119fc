using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// A row of a tree grid: its depth, the row it hangs under, its child rows (kept in the grid
    /// right below it) and an optional placeholder row shown while it has no children.
    /// </summary>
    public class AdministratorDataGridViewRow : DataGridViewRow
    {
        private AdministratorDataGridViewRowCollection _children;

        public int Level { get; set; }
        public AdministratorDataGridViewRow Owner { get; set; }
        public int ChildrenCount { get; set; }
        public DataGridViewRow NoneRow { get; set; }

        public AdministratorDataGridViewRowCollection Children
        {
            get { return _children ?? (_children = new AdministratorDataGridViewRowCollection(this)); }
        }
    }

    /// <summary>
    /// The first cell of a tree-grid row: its text is indented by the row's level.
    /// </summary>
    public class AdministratorDataGridViewTreeCell : DataGridViewTextBoxCell
    {
        private const int INDENT = 16;

        public bool IsExpanded { get; set; } = true;

        public void SetPadding()
        {
            AdministratorDataGridViewRow row = OwningRow as AdministratorDataGridViewRow;
            Style.Padding = new Padding(row == null ? 0 : row.Level * INDENT, 0, 0, 0);
        }
    }
}
