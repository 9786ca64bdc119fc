/*
 * Extends the WinForms ListView with two features: an optional drop-down combo box laid over the
 * second column of the first selected item, and three-state column sorting with arrows in the
 * header. Selection changes, width changes to column 1 and vertical scrolling move or hide the
 * combo box, and a choice made in it is written back into that subitem. Clicking a header cycles
 * the private comparer through ascending, descending and none. The none state restores the order
 * captured on the first header click, and the arrow is drawn through Win32 header messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Provides additional functionality to the Windows .NET ListView class.
    /// </summary>
    [ToolboxItem(false)]
    public class AdministratorListView : ListView
    {
        #region Class Members

        /// <summary>
        /// Stays null until the ComboBox getter is first read, and every handler checks for null,
        /// so the list works with no combo box at all.
        /// </summary>
        private ComboBox _comboBox;
        /// <summary>
        /// Created the first time sorting is enabled and kept when it is disabled, so the column,
        /// order and captured snapshot carry over if sorting is turned back on.
        /// </summary>
        private ListViewColumnSorter _sorter;
        #endregion Class Members

        #region Unmanaged Code

        /// <summary>
        /// Mirrors the Win32 header item structure, so sequential layout keeps the field order for
        /// marshalling; this class reads and writes only mask and fmt.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HDITEM
        {
            public Int32 mask;
            public Int32 cxy;
            [MarshalAs(UnmanagedType.LPTStr)] public String pszText;
            public IntPtr hbm;
            public Int32 cchTextMax;
            public Int32 fmt;
            public Int32 lParam;
            public Int32 iImage;
            public Int32 iOrder;
        };

        /// <summary>
        /// Putting HDI_FORMAT in mask limits HDM_GETITEM and HDM_SETITEM to the fmt field, where
        /// the sort-arrow bits live.
        /// </summary>
        const Int32 HDI_FORMAT = 0x0004;
        const Int32 HDF_LEFT = 0;
        const Int32 HDF_STRING = 0x4000;
        const Int32 HDF_SORTUP = 0x0400;
        const Int32 HDF_SORTDOWN = 0x0200;

        /// <summary>
        /// LVM_GETHEADER returns the handle of the list's header control; the two HDM messages then
        /// read or write one column's HDITEM.
        /// </summary>
        const UInt32 LVM_GETHEADER = 0x1000 + 31;
        const Int32 HDM_GETITEM = 0x1200 + 11;
        const Int32 HDM_SETITEM = 0x1200 + 12;

        const int WM_VSCROLL = 0x115;

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A second import of the same entry point that passes HDITEM by reference, so the header
        /// can fill the struct in and read it back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageItem(IntPtr Handle, Int32 msg, IntPtr wParam, ref HDITEM lParam);

        #endregion Unmanaged Code

        /// <summary>
        /// Gets a combo box for use with this list view.
        /// </summary>
        public ComboBox ComboBox
        {
            get
            {
                if (_comboBox == null)
                {
                    // Adding the combo box to the list's own Controls puts it in the list's client
                    // coordinates, which lets it take a subitem's Bounds directly.
                    Controls.Add(_comboBox = new ComboBox());
                    _comboBox.SelectedIndexChanged += AdministratorListView_ComboBoxItemChanged;
                    _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    _comboBox.Visible = false;
                }

                return _comboBox;
            }
        }

        #region List View Sorting

        /// <summary>
        /// List view sort modifier class.
        /// </summary>
        private class ListViewColumnSorter : System.Collections.IComparer
        {
            /// <summary>
            /// Items in the order they had at the first header click; this is the order restored
            /// when SortOrder is None.
            /// </summary>
            private List<ListViewItem> _unsortedEntries;
            private int _sortColumn;
            private SortOrder _sortOrder;

            /// <summary>
            /// List of all originally unsorted entries for the sorter.
            /// </summary>
            public List<ListViewItem> UnsortedEntries
            {
                get { return _unsortedEntries; }
                set { _unsortedEntries = value; }
            }

            /// <summary>
            /// Sort column for the sorter.
            /// </summary>
            public int SortColumn
            {
                get { return _sortColumn; }
                set { _sortColumn = value; }
            }

            /// <summary>
            /// Sorting mode for the sorter.
            /// </summary>
            public SortOrder SortOrder
            {
                get { return _sortOrder; }
                set { _sortOrder = value; }
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public ListViewColumnSorter()
            {
                _sortColumn = 0;
                _sortOrder = SortOrder.None;
            }

            /// <summary>
            /// Comparator for two list view items.
            /// </summary>
            /// <param name="x">Item one.</param>
            /// <param name="y">Item two.</param>
            /// <returns>Values less than zero indicate X is less than Y, zero indicates
            /// X is equal to Y, and values greater than zero indicate X is greater than Y.</returns>
            public int Compare(object x, object y)
            {
                ListViewItem itemX = (ListViewItem)x;
                ListViewItem itemY = (ListViewItem)y;

                if (_sortOrder == SortOrder.Ascending)
                {
                    // Items with no subitem at the sort column count as smaller, so they come
                    // first when ascending and last when descending; two such items compare equal.
                    if (itemX.SubItems.Count > _sortColumn && itemY.SubItems.Count > _sortColumn)
                        return String.Compare(itemX.SubItems[_sortColumn].Text, itemY.SubItems[_sortColumn].Text);

                    else if (itemX.SubItems.Count > _sortColumn)
                        return 1;

                    else if (itemY.SubItems.Count > _sortColumn)
                        return -1;

                    else
                        return 0;
                }
                else if (_sortOrder == SortOrder.Descending)
                {
                    if (itemX.SubItems.Count > _sortColumn && itemY.SubItems.Count > _sortColumn)
                        return -String.Compare(itemX.SubItems[_sortColumn].Text, itemY.SubItems[_sortColumn].Text);

                    else if (itemX.SubItems.Count > _sortColumn)
                        return -1;

                    else if (itemY.SubItems.Count > _sortColumn)
                        return 1;

                    else
                        return 0;
                }
                else
                {
                    // With no snapshot yet, every pair compares equal, so Sort leaves the order
                    // unchanged.
                    if (_unsortedEntries == null)
                        return 0;

                    int index = 0;
                    int xIndex = 0;
                    int yIndex = 0;

                    // Positions are matched by item Text rather than by reference. With duplicate
                    // texts the last match wins, and an item absent from the snapshot keeps index
                    // 0. Example: snapshot "b","a","c" with x "c" and y "b" gives 2 - 0 = 2, so
                    // "c" sorts after "b".
                    foreach (ListViewItem item in _unsortedEntries)
                    {
                        if (item.Text == itemX.Text)
                            xIndex = index;

                        if (item.Text == itemY.Text)
                            yIndex = index;

                        index++;
                    }

                    return xIndex - yIndex;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ListView class.
        /// </summary>
        public AdministratorListView()
        {
            // Prevent flickering.
            DoubleBuffered = true;

            // Control the column height as needed
            ImageList imageList = new ImageList();
            // The small image list's image height sets the row height in details view, so this
            // gives 20-pixel rows; the 1-pixel width keeps the icon space narrow.
            imageList.ImageSize = new System.Drawing.Size(1, 20);
            SmallImageList = imageList;

            ColumnWidthChanged += AdministratorListView_ColumnWidthChanged;
            ColumnWidthChanging += AdministratorListView_ColumnWidthChanging;
            SelectedIndexChanged += AdministratorListView_SelectedIndexChanged;
        }
        #endregion Constructors

        #region Event Handlers

        private void AdministratorListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, there is no cell to cover, so the combo box is hidden.
            if (SelectedItems.Count == 0)
            {
                if (_comboBox != null)
                {
                    _comboBox.Visible = false;
                }
            }
            else
            {
                if (_comboBox != null)
                {
                    // The combo box covers subitem 1, so an item without a second subitem cannot
                    // show it.
                    if (SelectedItems[0].SubItems.Count < 2)
                    {
                        _comboBox.Visible = false;
                        return;
                    }

                    ListViewItem.ListViewSubItem subItem = SelectedItems[0].SubItems[1];
                    
                    // Moving the combo box onto the subitem's bounds and copying its text makes it
                    // appear to edit that cell in place.
                    _comboBox.Bounds = subItem.Bounds;
                    _comboBox.Text = subItem.Text;
                    _comboBox.Visible = true;
                }
            }
        }

        private void AdministratorListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Only column 1 holds the combo box. Both the changing and changed events resize it,
            // so it follows the drag as well as its final width.
            if (e.ColumnIndex == 1)
            {
                ResizeComboBox();
            }
        }

        private void AdministratorListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                ResizeComboBox();
            }
        }

        private void AdministratorListView_ComboBoxItemChanged(object sender, EventArgs e)
        {
            if (_comboBox != null)
            {
                // Writes the choice into the same cell the combo box was placed over, the second
                // subitem of the first selected item.
                SelectedItems[0].SubItems[1].Text = _comboBox.Text;
            }
        }

        #endregion Event Handlers

        #region Property Methods

        /// <summary>
        /// Gets or sets whether column sorting is enabled or disabled.
        /// </summary>
        [Category("Behavior"), DefaultValue(false)]
        public bool EnableColumnSorting
        {
            // Counts as enabled whenever any ListViewItemSorter is set, but OnColumnClick also
            // needs this class's own comparer before it sorts.
            get { return (ListViewItemSorter == null) ? false : true; }
            set
            {
                if (value)
                {
                    if (_sorter == null)
                        _sorter = new ListViewColumnSorter();

                    ListViewItemSorter = _sorter;
                    // Clickable headers are required for ColumnClick to fire, and that event
                    // drives the sort cycle.
                    HeaderStyle = ColumnHeaderStyle.Clickable;
                }
                else
                {
                    ListViewItemSorter = null;
                }
            }
        }

        #endregion Property Methods

        #region Private Methods

        private void ResizeComboBox()
        {
            // Same guard as the selection handler: a selected item with a second subitem must
            // exist before its bounds can be used.
            if (SelectedItems.Count != 0 && SelectedItems[0].SubItems.Count > 1)
            {
                ListViewItem.ListViewSubItem subItem = SelectedItems[0].SubItems[1];

                if (_comboBox != null)
                {
                    _comboBox.Bounds = subItem.Bounds;
                }
            }
        }
        #endregion Private Methods

        #region Overrides

        /// <summary>
        /// Raises the ColumnClick event.
        /// <para>Additionally handles sorting.</para>
        /// </summary>
        /// <param name="e">Column click event args.</param>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);

            // The ColumnClick event is still raised for subscribers even when this class does no
            // sorting.
            if (ListViewItemSorter == null || _sorter == null)
                return;

            // The snapshot is taken once, on the first header click, so items added later are not
            // in it.
            if (_sorter.UnsortedEntries == null)
            {
                List<ListViewItem> unsorted = new List<ListViewItem>();

                foreach (ListViewItem item in Items)
                {
                    unsorted.Add(item);
                }

                _sorter.UnsortedEntries = unsorted;
            }

            // Remove the icon from our previous column
            SetHeaderIcon(_sorter.SortColumn, SortOrder.None);

            // Set the new sort order appropriately
            if (e.Column == _sorter.SortColumn)
            {
                // Repeated clicks on one column cycle Ascending, Descending, None, then Ascending
                // again. The comparer starts at column 0 with None, so a first click on column 0
                // gives Ascending, and clicking any other column always starts at Ascending.
                if (_sorter.SortOrder == SortOrder.Ascending)
                {
                    _sorter.SortOrder = SortOrder.Descending;
                }
                else if (_sorter.SortOrder == SortOrder.Descending)
                {
                    _sorter.SortOrder = SortOrder.None;
                }
                else
                {
                    _sorter.SortOrder = SortOrder.Ascending;
                }
            }
            else
            {
                _sorter.SortColumn = e.Column;
                _sorter.SortOrder = SortOrder.Ascending;
            }

            // Apply the new icon for the new column and sort order
            SetHeaderIcon(_sorter.SortColumn, _sorter.SortOrder);
            // Re-sorts the items with the comparer's updated column and order.
            Sort();
        }

        /// <summary>
        /// Reads the column's current fmt first, so only the sort-arrow bits change and the other
        /// format flags are written back as they were.
        /// </summary>
        private void SetHeaderIcon(int column, SortOrder order)
        {
            HDITEM hditem;
            IntPtr hView, hHeader, wParam;

            hView = SendMessage(Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

            wParam = new IntPtr(column);
            hditem = new HDITEM();
            hditem.mask = HDI_FORMAT;

            SendMessageItem(hView, HDM_GETITEM, wParam, ref hditem);

            if (order == SortOrder.Ascending)
            {
                // Clearing the opposite flag ensures a column never shows both arrows at once.
                hditem.fmt &= ~HDF_SORTDOWN;
                hditem.fmt |= HDF_SORTUP;
            }
            else if (order == SortOrder.Descending)
            {
                hditem.fmt &= ~HDF_SORTUP;
                hditem.fmt |= HDF_SORTDOWN;
            }
            else
            {
                hditem.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
            }

            SendMessageItem(hView, HDM_SETITEM, wParam, ref hditem);
        }
        #endregion Overrides

        protected override void WndProc(ref Message m)
        {
            // The combo box does not move with the rows, so a vertical scroll hides it until the
            // next selection change places it again.
            if (m.Msg == WM_VSCROLL && _comboBox != null && _comboBox.Visible)
            {
                _comboBox.Visible = false;
            }

            base.WndProc(ref m);
        }
    }
}
