/*
 * Extends the WinForms DataGridView into a flat, full-row-select grid with optional helper
 * columns: a hidden order column that records insertion order, a choice check box column with a
 * check box over its header, a delete image column shown on the hovered row, and a tree column
 * whose cells hold a RowTreeNodeType in their Tag to group parent and child rows. Rows added
 * through AddRow or InsertRow keep their full value array in Row.Tag. OnRowsAdded then numbers the
 * order column and turns the tree cell's first value into a Tag plus a plus or minus image. Mouse
 * moves drive the hover highlight, and a row dragged and dropped raises RowMoved. Header clicks go
 * through ascending, descending, then back to the last column. The header check box and tree
 * picture are placed only in OnResize, so columns should be added before the grid is sized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Each Add*Column call styles the new column with SetColumnHeaderColor and appends it, so
    /// column indices follow the order of the calls; the private fields below remember which of
    /// them are the helper columns.
    /// </summary>
    [ToolboxItem(false)]
    class WelnetixDataGridView : DataGridView
    {
        #region Events

        /// <summary>
        /// Raised once after a click on the header check box has written its state into every row.
        /// </summary>
        public event EventHandler HeaderCheckedChanged;
        /// <summary>
        /// Raised once per row when the header check box is clicked, and once for the cell when a
        /// single choice cell is clicked.
        /// </summary>
        public event DataGridViewCellEventHandler CheckedChanged;
        /// <summary>
        /// Drag tracking in OnMouseDown and reordering in OnDragDrop happen only while a handler is
        /// attached here.
        /// </summary>
        public event EventHandler RowMoved; 
        
        /// <summary>
        /// Row stays null when the event comes from the tree header picture, since TreeClicked sets
        /// only Expanded.
        /// </summary>
        internal class RowExpandedEventArgs : EventArgs
        {
            public DataGridViewRow Row { get; set; }
            public bool Expanded { get; set; }
        }

        /// <summary>
        /// Kept boxed in the Tag of a row's tree cell; OnRowsAdded and ReplaceValues take it from
        /// the first element of the row's values.
        /// </summary>
        internal enum RowTreeNodeType
        {
            SINGLE = 0,
            GRID_PARENT = 1,
            GRID_CHILD = 2
        }

        /// <summary>
        /// OnCellContentClick and TreeClicked expand or collapse nothing unless a handler is
        /// attached here.
        /// </summary>
        public event EventHandler<RowExpandedEventArgs> RowExpanded;

        #endregion
        #region Private Variables

        /// <summary>
        /// The current cell saved by OnLeave while HideSelection is set; OnEnter puts it back and
        /// clears this field.
        /// </summary>
        DataGridViewCell _hilitCell = null;
        /// <summary>
        /// The row currently painted with hover colors, or null; ClearHoverHighlight resets it.
        /// </summary>
        DataGridViewRow _hilitRow = null;

        /// <summary>
        /// These helper columns stay null until their Add method runs, and every feature using one
        /// checks for null first.
        /// </summary>
        DataGridViewImageColumn _deleteColumn = null;
        DataGridViewTextBoxColumn _orderColumn = null;
        DataGridViewCheckBoxColumn _choiceColumn = null;
        DataGridViewImageColumn _treeColumn = null;
        /// <summary>
        /// The pair of columns whose headers OnPaint draws as one; only one pair can be merged at a
        /// time.
        /// </summary>
        DataGridViewColumn _merged1Column = null, _merged2Column = null;

        /// <summary>
        /// Child control drawn over the choice column header; created once by AddChoiceColumn.
        /// </summary>
        CheckBox _cbChoice = null;
        /// <summary>
        /// Header picture of the tree column; its image is the expand-all state, plus meaning
        /// collapsed.
        /// </summary>
        PictureBox _pbTree = null;

        /// <summary>
        /// Rows given a fixed highlight by HighlightRow; hover highlighting skips them and leaves
        /// their colors alone.
        /// </summary>
        List<DataGridViewRow> _hilitRows = null;

        /// <summary>
        /// True only while the mouse is inside the grid and hover highlighting was enabled when it
        /// entered.
        /// </summary>
        bool _inside = false;
        bool _hilit = false;
        bool _hide = false;

        /// <summary>
        /// Caps the row count AdjustHeight sizes for; 0 means no cap.
        /// </summary>
        int _maximumRow;
        /// <summary>
        /// Column index at or beyond which current-cell moves wrap to column 0 of the next row; 0
        /// turns the wrap off.
        /// </summary>
        int _maximumColumn;
        /// <summary>
        /// The delete column is visible only while the grid has more rows than this.
        /// </summary>
        int _deleteRow;
        /// <summary>
        /// Row under the mouse press and a drag-size box around the press point; an empty box means
        /// no drag can start or be dropped as a move.
        /// </summary>
        int _dragRowIndex;
        Rectangle _dragBox = Rectangle.Empty;
        /// <summary>
        /// Next value for the order column; it only ever grows, so later rows always sort after
        /// earlier ones.
        /// </summary>
        int _rowCounter = 0;

        string _mergedHeader;

        /// <summary>
        /// When false, unchecked choice cells are painted empty unless their row is hovered.
        /// </summary>
        bool _showChoiceColumn = false;
        /// <summary>
        /// One-shot: the next SelectNextCell commits the edit without moving and resets this.
        /// </summary>
        bool _disableCellMove = false;

        /// <summary>
        /// One shared animated image; _animateCount counts the cells showing it so the animation
        /// starts with the first and stops with the last.
        /// </summary>
        Image _animateImage = Properties.Resources.progress;
        int _animateCount = 0;

        /// <summary>
        /// True only while ReplaceValues is writing cells.
        /// </summary>
        bool _replacingValues = false;
        /// <summary>
        /// Set by a key press in the editing control and consumed by OnCellValueChanged.
        /// </summary>
        bool _typed = false;

        #endregion
        #region Public Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCell CurrentCell
        {
            // While OnLeave has cleared the base current cell, the saved cell is still reported,
            // so code run after focus leaves still sees the cell the user was on.
            get
            {
                if (base.CurrentCell == null && _hilitCell != null)
                {
                    return _hilitCell;
                }
                else
                {
                    return base.CurrentCell;
                }
            }
            // Writes go straight to the base, leaving any saved cell in place for OnEnter.
            set { base.CurrentCell = value; }
        }

        /// <summary>
        /// The switches below are write-only; their values are read by the mouse, painting, sizing
        /// and navigation overrides.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HighlightOnHover { set { _hilit = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HideSelection { set { _hide = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisableCellMove { set { _disableCellMove = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumRow { set { _maximumRow = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataGridViewRow> HighlightedRows
        {
            // Created on first read, so callers never get null.
            get { return _hilitRows ?? (_hilitRows = new List<DataGridViewRow>()); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowChoiceColumn { set { _showChoiceColumn = value; } }
        /// <summary>
        /// Exposes the base class's protected DoubleBuffered as a public setter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool DoubleBuffered { set { base.DoubleBuffered = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumColumn { set { _maximumColumn = value; } }
        /* These properties can only be read after all of the columns are added
         * 
         * */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckBox HeaderCheckBox
        {
            get
            {
                // Null until AddChoiceColumn has run.
                return _cbChoice;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VisibleRowCount
        {
            // Walks every row on each read, so the cost grows with the row count; AdjustHeight,
            // AdjustSize and ExpandRows call it.
            get
            {
                int count = 0;
                foreach (DataGridViewRow row in Rows)
                {
                    if (row.Visible)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        #endregion
        #region Constructors

        public WelnetixDataGridView()
        {
            // Set before the design-time check so the designer preview is double-buffered too.
            DoubleBuffered = true;

            // Nothing below runs in the designer, so the designer shows a stock grid.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) // Don't Initialize if design mode
            {
                return;
            }

            // Needed for OnDragOver and OnDragDrop to receive row drags.
            this.AllowDrop = true;

            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            
            // Without this, the header colors from SetColumnHeaderColor would be replaced by the
            // visual style.
            EnableHeadersVisualStyles = false;
            MultiSelect = false;
            
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            EditMode = DataGridViewEditMode.EditOnEnter;

            ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            ColumnHeadersHeight = 23;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            ColumnHeadersDefaultCellStyle.Font = new Font(ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

            RowHeadersVisible = false;
            RowTemplate.DefaultCellStyle.Padding = new Padding(3, 0, 5, 0);
            // Selected cells look the same as unselected ones; visible highlighting comes from
            // hover and HighlightRow instead. OnSelectionChanged and SetHoverHighlight test
            // whether a caller has changed this.
            DefaultCellStyle.SelectionBackColor = DefaultCellStyle.BackColor;
            DefaultCellStyle.SelectionForeColor = DefaultCellStyle.ForeColor;
            DefaultCellStyle.WrapMode = DataGridViewTriState.False;             // This is very important for performance. Make it do NOT wrap

            // Any handler stops the grid from showing its default error dialog, so bad values are
            // dropped without a message.
            DataError += delegate(object s, DataGridViewDataErrorEventArgs a)
            {

            };

            // Hover highlighting is on unless a caller turns it off through HighlightOnHover.
            _hilit = true;
            _dragBox = Rectangle.Empty;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// A width of 0 leaves the column in the grid's Fill sizing; any other width fixes it. The
        /// alignment is applied to both the cells and the header.
        /// </summary>
        public DataGridViewTextBoxColumn AddColumn(string columnName, string headerText, int width = 0, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.NotSet)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

            col.Name = columnName;
            col.HeaderText = headerText;

            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            if (width != 0)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.Width = width;
            }
            if (alignment != DataGridViewContentAlignment.NotSet)
            {
                col.DefaultCellStyle.Alignment = alignment;
                col.HeaderCell.Style.Alignment = alignment;
            }

            SetColumnHeaderColor(col);
            Columns.Add(col);

            return col;
        }

        /// <summary>
        /// Always fixed-size; a width of 0 keeps the default column width. DisplayStyle Nothing
        /// hides the drop-down button until the cell is edited, and null items adds none.
        /// </summary>
        public DataGridViewComboBoxColumn AddComboBoxColumn(string columnName, string headerText, int width, string[] items)
        {
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();

            col.Name = columnName;
            col.HeaderText = headerText;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            if (width != 0)
            {
                col.Width = width;
            }
            if (items != null)
            {
                col.Items.AddRange(items);
            }

            SetColumnHeaderColor(col);
            Columns.Add(col);

            return col;
        }

        public DataGridViewCheckBoxColumn AddCheckBoxColumn(string columnName, string headerText)
        {
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();

            col.Name = columnName;
            col.HeaderText = headerText;

            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            SetColumnHeaderColor(col);
            Columns.Add(col);

            return col;
        }

        /// <summary>
        /// Fixed at 26 pixels. With NullValue null, a cell holding null draws nothing instead of
        /// the grid's placeholder image, which lets the delete and tree cells look empty.
        /// </summary>
        public DataGridViewImageColumn AddImageColumn(string columnName, string headerText = "", Bitmap image = null)
        {
            DataGridViewImageColumn col = new DataGridViewImageColumn();
            col.Name = columnName;
            col.HeaderText = headerText;

            col.Width = 26;
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            col.Image = image;
            col.DefaultCellStyle.NullValue = null;

            SetColumnHeaderColor(col);
            Columns.Add(col);

            return col;
        }

        /// <summary>
        /// Built on AddColumn, which has already added the column to the grid. "N0" is applied only
        /// for right-aligned columns that are not blank-when-zero, so 12345 shows with group
        /// separators and no decimals; the column is made read-only.
        /// </summary>
        public DataGridViewTextBoxColumn AddNumericColumn(string columnName, string headerText, int width = 100,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleRight, bool blankWhenZero = false)
        {
            DataGridViewTextBoxColumn col = AddColumn(columnName, headerText, width, alignment);

            if (alignment == DataGridViewContentAlignment.MiddleRight && !blankWhenZero)
            {
                col.DefaultCellStyle.Format = "N0";
            }

            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ReadOnly = true;

            SetColumnHeaderColor(col);

            // Each call subscribes handlers for the life of the grid. They read col.Index when the
            // event fires. New rows are cleaned at once, but later changes only when ReplaceValues
            // wrote them.
            if (blankWhenZero)
            {
                RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs a)
                {
                    for (int i = 0; i < a.RowCount; i++)
                    {
                        FormatCellBlankWhenZero(col.Index, a.RowIndex + i);
                    }
                };
                CellValueChanged += delegate(object s, DataGridViewCellEventArgs a)
                {
                    if (_replacingValues && a.ColumnIndex == col.Index)
                    {
                        FormatCellBlankWhenZero(col.Index, a.RowIndex);
                    }
                };
            }

            return col;
        }

        /// <summary>
        /// Width is fixed at 130. The same two-handler pattern as blank-when-zero passes each new
        /// or replaced value through FormatCellDate with the given utc flag.
        /// </summary>
        public DataGridViewTextBoxColumn AddDateColumn(string columnName, string headerText, bool utc)
        {
            DataGridViewTextBoxColumn col = AddColumn(columnName, headerText, 130);

            RowsAdded += delegate(object s, DataGridViewRowsAddedEventArgs a)
            {
                for (int i = 0; i < a.RowCount; i++)
                {
                    FormatCellDate(col.Index, a.RowIndex + i, utc);
                }
            };

            CellValueChanged += delegate(object s, DataGridViewCellEventArgs a)
            {
                if (_replacingValues && a.ColumnIndex == col.Index)
                {
                    FormatCellDate(col.Index, a.RowIndex, utc);
                }
            };

            return col;
        }

        /// <summary>
        /// A width of 0 sizes the column to its contents.
        /// </summary>
        public DataGridViewLinkColumn AddLinkColumn(string columnName, string headerText, int width = 0)
        {
            DataGridViewLinkColumn col = new DataGridViewLinkColumn();

            col.Name = columnName;
            col.HeaderText = headerText;

            if (width == 0)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            else
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.Width = width;
            }

            col.SortMode = DataGridViewColumnSortMode.NotSortable;

            SetColumnHeaderColor(col);
            Columns.Add(col);

            // Mono's setter needs the column in a grid.
            col.TrackVisitedState = false;

            return col;
        }

        /// <summary>
        /// With the default of 1, the delete column shows only once there are at least two rows.
        /// Its image is set only on the hovered row by SetHoverHighlight.
        /// </summary>
        public DataGridViewColumn AddDeleteColumn(int deleteRow = 1)
        {
            _deleteRow = deleteRow;

            return _deleteColumn = AddImageColumn("Delete");
        }

        /// <summary>
        /// OnRowsAdded and ReplaceValues read column 0 as the tree cell, so this is expected to be
        /// the first column added. Clicking the header picture toggles all rows through
        /// TreeClicked.
        /// </summary>
        public DataGridViewColumn AddTreeColumn()
        {
            _treeColumn = AddImageColumn("Tree");

            _pbTree = new PictureBox();
            _pbTree.Image = WelnetixResources.plus;
            _pbTree.Size = new Size(16, 16);
            _pbTree.BackColor = Color.Transparent;
            _pbTree.Padding = new Padding(0);
            _pbTree.Margin = new Padding(0);
            _pbTree.Click += delegate(object s, EventArgs a)
            {
                TreeClicked();
            };

            this.Controls.Add(_pbTree);

            return _treeColumn;
        }

        /// <summary>
        /// Unnamed and hidden. OnRowsAdded fills it with _rowCounter, so ResetOrder and the third
        /// header click can return rows to insertion order.
        /// </summary>
        public DataGridViewColumn AddOrderColumn()
        {
            _orderColumn = AddColumn(null, null);
            _orderColumn.Visible = false;
            _orderColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

            return _orderColumn;
        }

        /// <summary>
        /// Calling this again creates another check box column, but the header check box is made
        /// only once.
        /// </summary>
        public DataGridViewColumn AddChoiceColumn()
        {
            _choiceColumn = AddCheckBoxColumn(null, null);

            if (_cbChoice == null)
            {
                _cbChoice = new CheckBox();
                _cbChoice.Size = new Size(16, 16);
                _cbChoice.BackColor = Color.Transparent;
                _cbChoice.Padding = new Padding(0);
                _cbChoice.Margin = new Padding(0);
                _cbChoice.Text = "";

                // Writes the header's new state into every row as a bool, raising CheckedChanged
                // per row and HeaderCheckedChanged at the end. Layout is suspended while rows
                // change.
                _cbChoice.Click += delegate(object s, EventArgs a)
                {
                    this.SuspendLayout();

                    foreach (DataGridViewRow row in Rows)
                    {
                        row.Cells[_choiceColumn.Index].Value = _cbChoice.Checked;
                        if (CheckedChanged != null)
                        {
                            CheckedChanged(this, new DataGridViewCellEventArgs(_choiceColumn.Index, row.Index));
                        }
                    }

                    if (HeaderCheckedChanged != null)
                    {
                        HeaderCheckedChanged(this, EventArgs.Empty);
                    }

                    this.ResumeLayout();
                };

                this.Controls.Add(_cbChoice);
            }

            return _choiceColumn;
        }

        /// <summary>
        /// OnPaint widens the anchor's header by col's width, so col should sit directly right of
        /// anchor. Without headerText the anchor's own header text is used.
        /// </summary>
        public void MergeColumnHeader(DataGridViewColumn anchor, DataGridViewColumn col, string headerText = null)
        {
            _merged1Column = anchor;
            _merged2Column = col;
            _mergedHeader = headerText ?? anchor.HeaderText;
        }

        public void ResetMergeColumns()
        {
            _merged1Column = _merged2Column = null;
            _mergedHeader = null;
        }

        /// <summary>
        /// With no rows and no minimum, the grid is hidden. Otherwise the height fits the visible
        /// rows, capped by MaximumRow. Example: 3 visible rows, template height 22, headers shown
        /// at 23 gives 3*22+2+23 = 91. The delete column is then shown or hidden for the new row
        /// count.
        /// </summary>
        public void AdjustHeight(int minCount = 0)
        {
            if (Rows.Count == 0 && minCount == 0)
            {
                Visible = false;
                return;
            }
            
            Visible = true;
            
            int rowCount = Math.Max(minCount, VisibleRowCount);

            if (_maximumRow != 0 && rowCount > _maximumRow)
            {
                rowCount = _maximumRow;
            }

            Height = rowCount * RowTemplate.Height + 2 + (ColumnHeadersVisible ? ColumnHeadersHeight : Margin.Vertical);

            AdjustDeleteColumn();
        }

        /// <summary>
        /// Sums the visible columns' widths and adds a vertical scroll bar's width, so the columns
        /// still fit if a scroll bar appears.
        /// </summary>
        public void AdjustWidth()
        {
            int width = 0;

            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible)
                {
                    width += col.Width;
                }
            }

            Width = width + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// With a null parent the default position is never used, as the overload skips the parent
        /// work.
        /// </summary>
        public void AdjustSize(TableLayoutPanel parent)
        {
            TableLayoutPanelCellPosition pos = new TableLayoutPanelCellPosition();

            if (parent != null)
            {
                pos = parent.GetCellPosition(this);
            }

            AdjustSize(parent, pos);
        }

        /// <summary>
        /// The parent needs a row style at pos.Row + 1. The grid's row is first stretched so
        /// AdjustHeight sees its full space. If every visible row is then displayed, the grid's row
        /// shrinks to AutoSize and the row below takes the stretch; otherwise the grid keeps the
        /// stretch and scrolls.
        /// </summary>
        public void AdjustSize(TableLayoutPanel parent, TableLayoutPanelCellPosition pos)
        {
            if (parent != null) // Assuming the row below is a grid and set to be stretched when initialized by Designer
            {
                parent.RowStyles[pos.Row + 1].SizeType = SizeType.Absolute;
                parent.RowStyles[pos.Row + 1].Height = 0;

                parent.RowStyles[pos.Row].SizeType = SizeType.Percent;
                parent.RowStyles[pos.Row].Height = 100;
            }

            AdjustHeight();

            if (parent != null && DisplayedRowCount(false) == VisibleRowCount)
            {
                parent.RowStyles[pos.Row].SizeType = SizeType.AutoSize;
                parent.RowStyles[pos.Row].Height = 0;

                parent.RowStyles[pos.Row + 1].SizeType = SizeType.Percent;
                parent.RowStyles[pos.Row + 1].Height = 100;
            }
        }

        /// <summary>
        /// Delete icons are only useful when there is more than the protected minimum of rows; see
        /// AddDeleteColumn.
        /// </summary>
        public void AdjustDeleteColumn()
        {
            if (_deleteColumn != null)
            {
                _deleteColumn.Visible = Rows.Count > _deleteRow;
            }
        }

        public bool IsDeleteColumn(int colIndex)
        {
            return _deleteColumn != null && _deleteColumn.Index == colIndex;
        }

        /// <summary>
        /// Hides the base EndEdit and does nothing unless a cell is being edited. After the commit,
        /// the current cell is cleared and set back so the grid moves off and onto the same cell.
        /// If either step throws, the previous cell is restored and selected.
        /// </summary>
        public new void EndEdit()
        {
            if (IsCurrentCellInEditMode == false)
            {
                return;
            }

            DataGridViewCell prevCell = CurrentCell;

            try
            {
                base.EndEdit();

                CurrentCell = null;
                CurrentCell = prevCell;
            }
            catch (Exception)
            {
                CurrentCell = prevCell;
                CurrentCell.Selected = true;
            }
        }

        /// <summary>
        /// Order values grow as rows are added, so an ascending sort on them puts rows back in
        /// insertion order. Without an order column this does nothing.
        /// </summary>
        public void ResetOrder()
        {
            if (_orderColumn != null)
            {
                Sort(_orderColumn, ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Reference-counted: the first start begins animating the shared image, and the stop that
        /// brings the count back to 0 ends it. Example: two cells start (count 2), one stops (count
        /// 1), and the remaining cell keeps animating.
        /// </summary>
        public void AnimateImage(DataGridViewCell cell, bool start)
        {
            if (start) // Start Animation
            {
                cell.Value = _animateImage;
                if (_animateCount == 0)
                {
                    ImageAnimator.Animate(_animateImage, OnFrameChanged);
                }
                _animateCount++;
            }
            else // End Animation
            {
                cell.Value = null;

                _animateCount--;

                if (_animateCount == 0)
                {
                    ImageAnimator.StopAnimate(_animateImage, OnFrameChanged);
                }
            }
        }

        /// <summary>
        /// Stops the shared animation whatever the count, but cells already holding the image keep
        /// it as their value.
        /// </summary>
        public void ClearAnimation()
        {
            if (_animateCount != 0)
            {
                ImageAnimator.StopAnimate(_animateImage, OnFrameChanged);

                _animateCount = 0;
            }
        }

        /// <summary>
        /// A row above the first displayed one becomes the first. Otherwise visible rows from the
        /// first displayed row up to the target are counted against the fully displayed count.
        /// Example: 5 displayed from index 10 and target 16 gives 5-6 = -1, so it scrolls; target
        /// 13 gives 2, so it does not.
        /// </summary>
        public void ScrollRowIntoView(DataGridViewRow row)
        {
            if (FirstDisplayedScrollingRowIndex > row.Index)
            {
                FirstDisplayedScrollingRowIndex = row.Index;
                return;
            }

            int remaining = DisplayedRowCount(false);

            if (remaining == 0)
            {
                return;
            }

            for (int i = FirstDisplayedScrollingRowIndex; i < Rows.Count; i++)
            {
                if (Rows[i].Visible)
                {
                    if (Rows[i].Index == row.Index)
                    {
                        break;
                    }

                    remaining--;
                }
            }

            if (remaining <= 0)
            {
                FirstDisplayedScrollingRowIndex = row.Index;
            }
        }

        /// <summary>
        /// Both normal and selection colors are set so the row looks highlighted whether or not it
        /// is selected. The same row can be added more than once.
        /// </summary>
        public void HighlightRow(DataGridViewRow row)
        {
            row.DefaultCellStyle.SelectionBackColor = row.DefaultCellStyle.BackColor = SystemColors.Highlight;
            row.DefaultCellStyle.SelectionForeColor = row.DefaultCellStyle.ForeColor = SystemColors.HighlightText;

            if (_hilitRows == null)
            {
                _hilitRows = new List<DataGridViewRow>();
            }

            _hilitRows.Add(row);
        }

        /// <summary>
        /// Color.Empty hands the colors back to the inherited styles.
        /// </summary>
        public void ClearHighlightRows()
        {
            if (_hilitRows != null)
            {
                foreach (DataGridViewRow row in _hilitRows)
                {
                    row.DefaultCellStyle.SelectionBackColor = row.DefaultCellStyle.BackColor = Color.Empty;
                    row.DefaultCellStyle.SelectionForeColor = row.DefaultCellStyle.ForeColor = Color.Empty;
                }

                _hilitRows.Clear();
            }
        }

        /// <summary>
        /// Every row's tree cell Tag is cast directly, so each must have been set through
        /// OnRowsAdded. Parents get the matching image, children are shown or hidden, single rows
        /// are untouched, and the header picture follows.
        /// </summary>
        public void ExpandAllRows(bool expanded)
        {
            if (_treeColumn == null)
            {
                return;
            }

            DataGridViewCell cell;
            foreach (DataGridViewRow row in Rows)
            {
                cell = row.Cells[_treeColumn.Index];

                switch ((RowTreeNodeType)cell.Tag)
                {
                    case RowTreeNodeType.GRID_PARENT:
                        cell.Value = expanded ? WelnetixResources.minus : WelnetixResources.plus;
                        break;
                    case RowTreeNodeType.GRID_CHILD:
                        cell.OwningRow.Visible = expanded;
                        break;
                }
            }

            _pbTree.Image = expanded ? WelnetixResources.minus : WelnetixResources.plus;
        }

        /// <summary>
        /// A tree cell without an image is not an expandable parent, so nothing changes. The
        /// parent's image is swapped, then the GRID_CHILD rows right below it are shown or hidden
        /// until the first row of another type.
        /// </summary>
        public void ExpandRows(RowExpandedEventArgs e)
        {
            if (_treeColumn == null)
            {
                return;
            }

            DataGridViewCell cell = e.Row.Cells[_treeColumn.Index];

            if (cell.Value == null)
            {
                return;
            }

            cell.Value = e.Expanded ? WelnetixResources.minus : WelnetixResources.plus;

            for (int i = e.Row.Index + 1; i < Rows.Count; i++)
            {
                cell = this[_treeColumn.Index, i];
                if ((RowTreeNodeType)cell.Tag != RowTreeNodeType.GRID_CHILD)
                {
                    break;
                }

                cell.OwningRow.Visible = e.Expanded;
            }

            // Keeps the header picture in step: plus becomes minus once every row is visible, and
            // minus becomes plus as soon as any row is hidden.
            if (_pbTree.Image == WelnetixResources.plus)
            {
                if (Rows.Count == VisibleRowCount)
                {
                    _pbTree.Image = WelnetixResources.minus;
                }
            }
            else if (Rows.Count != VisibleRowCount)
            {
                _pbTree.Image = WelnetixResources.plus;
            }
        }

        /// <summary>
        /// Rows without a tree column or without a Tag count as SINGLE.
        /// </summary>
        public RowTreeNodeType GetRowTreeNodeType(DataGridViewRow row)
        {
            if (_treeColumn == null || row.Cells[_treeColumn.Index].Tag == null)
            {
                return RowTreeNodeType.SINGLE;
            }

            return (RowTreeNodeType)row.Cells[_treeColumn.Index].Tag;
        }

        /// <summary>
        /// Non-child rows are their own parent. A child walks upward to the nearest row that is not
        /// a child; null is returned if there is none above it.
        /// </summary>
        public DataGridViewRow FindParentRow(DataGridViewRow childRow)
        {
            if (_treeColumn == null || childRow.Cells[_treeColumn.Index].Tag == null)
            {
                return null;
            }

            RowTreeNodeType treeNodeType = (RowTreeNodeType)childRow.Cells[_treeColumn.Index].Tag;

            if (treeNodeType != RowTreeNodeType.GRID_CHILD)
            {
                return childRow;
            }

            DataGridViewRow parentRow = null;
            DataGridViewCell cell;

            for (int i = childRow.Index - 1; i >= 0; i--)
            {
                cell = childRow.DataGridView.Rows[i].Cells[_treeColumn.Index];

                if ((RowTreeNodeType)cell.Tag != RowTreeNodeType.GRID_CHILD)
                {
                    parentRow = childRow.DataGridView.Rows[i];
                    break;
                }
            }

            return parentRow;
        }
        /// <summary>
        /// Only the first values up to the smaller of count and the column count go into cells, but
        /// Row.Tag keeps the whole array. Example: 8 values, 5 columns and count 10 fill 5 cells.
        /// </summary>
        public void InsertRow(int insertAt, object[] values, int count)
        {
            count = Math.Min(Math.Min(count, values.Length), Columns.Count);

            if (count == values.Length)
            {
                Rows.Insert(insertAt, values);
            }
            else
            {
                object[] newValues = new Object[count];
                for (int i = 0; i < count; i++)
                {
                    newValues[i] = values[i];
                }

                Rows.Insert(insertAt, newValues);
            }

            Rows[insertAt].Tag = values;
        }

        // Mono's Rows.Add(values) fills the cells only after RowsAdded, where the tree column reads
        // them; a row made with its cells first has them there.
        private int AddFilledRow(object[] values)
        {
            DataGridViewRow row = (DataGridViewRow)RowTemplate.Clone();
            row.CreateCells(this, values);
            return Rows.Add(row);
        }

        /// <summary>
        /// Same trimming as InsertRow; returns the new row's index and stores the full value array
        /// in its Tag.
        /// </summary>
        public int AddRow(object[] values, int count)
        {
            int rowIndex = -1;

            count = Math.Min(Math.Min(count, values.Length), Columns.Count);
        
            if (count == values.Length)
            {
                rowIndex = AddFilledRow(values);
            }
            else
            {
                object[] newValues = new Object[count];
                for (int i = 0; i < count; i++)
                {
                    newValues[i] = values[i];
                }

                rowIndex = AddFilledRow(newValues);
            }

            Rows[rowIndex].Tag = values;

            return rowIndex;
        }

        public void ReplaceValues(DataGridViewRow row, object[] values, int count)
        {
            // This flag lets the date and blank-when-zero columns' CellValueChanged handlers reformat only
            // values written here. Edits made by the user are left as typed.
            _replacingValues = true;

            // Clipped to the row's own cell count, like the add methods.
            count = Math.Min(Math.Min(count, values.Length), row.Cells.Count);

            int firstValue = 0;

            // With a tree column, values[0] is the node type, not a cell value. A row becoming a
            // parent takes the header picture's image so it matches the expand-all state. A row
            // that stops being a parent loses its image. Child visibility is not recalculated
            // here.
            if (_treeColumn != null && count > 0)
            {
                firstValue = 1;

                if ((RowTreeNodeType) values[0] == RowTreeNodeType.GRID_PARENT && row.Cells[0].Value == null)
                {
                    row.Cells[0].Value = _pbTree.Image;
                }
                else if (row.Cells[0].Value != null && (RowTreeNodeType) values[0] != RowTreeNodeType.GRID_PARENT)
                {
                    row.Cells[0].Value = null;
                }

                row.Cells[0].Tag = values[0];
            }

            // Starts at 1 with a tree column, so the tree cell keeps its image instead of the raw
            // node type.
            for (int i = firstValue; i < count; i++)
            {
                row.Cells[i].Value = values[i];
            }

            // Keeps Row.Tag in step with the full array, as AddRow and InsertRow do.
            row.Tag = values;

            _replacingValues = false;
        }

        /// <summary>
        /// A null cell reads as 0; other values go through Convert.ToInt32.
        /// </summary>
        public int GetIntegerValue(int column, int row)
        {
            if (this[column, row].Value != null)
            {
                return Convert.ToInt32(this[column, row].Value);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Each choice value is cast to bool, so every row must hold one. An empty grid counts as
        /// all checked. Setting Checked does not raise the check box's Click, so no grid events
        /// fire.
        /// </summary>
        public bool UpdateChoiceHeaderUI()
        {
            if (_cbChoice == null)
            {
                return false;
            }

            bool allChecked = true;

            foreach (DataGridViewRow row in Rows)
            {
                if ((bool)row.Cells[_choiceColumn.Index].Value == false)
                {
                    allChecked = false;
                    break;
                }
            }

            _cbChoice.Checked = allChecked;

            return allChecked;
        }

        /// <summary>
        /// Needs AddChoiceColumn first. Neither CheckedChanged nor HeaderCheckedChanged is raised,
        /// since the header handler listens to Click.
        /// </summary>
        public void SelectAll(bool selected)
        {
            foreach (DataGridViewRow row in Rows)
            {
                row.Cells[_choiceColumn.Index].Value = selected;
            }

            _cbChoice.Checked = selected;
        }
        /// <summary>
        /// Moves right, wrapping to column 0 of the next row and from the last row to the first.
        /// Example: 4 columns and current (3,2) gives (0,3). The setter can be redirected further
        /// by SetCurrentCellAddressCore's MaximumColumn wrap.
        /// </summary>
        public void SelectNextCell()
        {
            int rowIndex = CurrentCell.RowIndex;
            int colIndex = CurrentCell.ColumnIndex + 1;

            if (colIndex >= Columns.Count)
            {
                colIndex = 0;

                rowIndex++;
                if (rowIndex >= Rows.Count)
                {
                    rowIndex = 0;
                }
            }

            EndEdit();

            if (_disableCellMove == false)
            {
                CurrentCell = this[colIndex, rowIndex];
            }
            else
            {
                _disableCellMove = false;
            }
        }

        /// <summary>
        /// Goes to the first column of the next row, wrapping to row 0 after the last.
        /// </summary>
        public void SelectNextRow()
        {
            int rowIndex = CurrentCell.RowIndex + 1;
            if (rowIndex >= Rows.Count)
            {
                rowIndex = 0;
            }

            EndEdit();

            CurrentCell = this[0, rowIndex];
        }
        #endregion
        #region Public Static Methods

        /// <summary>
        /// Static, so it can be used on columns of other grids as well. The fixed colors show only
        /// because the constructor turns off header visual styles.
        /// </summary>
        public static void SetColumnHeaderColor(DataGridViewColumn col)
        {
            col.HeaderCell.Style.WrapMode = DataGridViewTriState.False;	// This is very important, if it doesn't set false, it flickers when AdjustSize is called
            col.HeaderCell.Style.ForeColor = ColorTranslator.FromHtml("#FFF");
            col.HeaderCell.Style.BackColor = ColorTranslator.FromHtml("#0E95A7");
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// After the normal paint, one rectangle is filled over both merged headers in the anchor's
        /// header back color, and the merged text is drawn left-aligned. Example: anchor at X 100
        /// with width 80 and a right column of width 60 fills from X 101 with width 138.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_merged1Column != null)
            {
                // If either column is hidden, both headers keep their own painting.
                if (_merged1Column.Visible == false || _merged2Column.Visible == false)
                {
                    return;
                }

                Rectangle mergeRect = GetCellDisplayRectangle(_merged1Column.Index, -1, true);
                Rectangle rightRect = GetCellDisplayRectangle(_merged2Column.Index, -1, true);

                mergeRect.X += 1;
                mergeRect.Width += rightRect.Width - 2;
                mergeRect.Y += 1;
                mergeRect.Height -= 2;

                using (SolidBrush sb = new SolidBrush(_merged1Column.HeaderCell.Style.BackColor))
                {
                    e.Graphics.FillRectangle(sb, mergeRect);
                }
                using (SolidBrush sb = new SolidBrush(_merged1Column.HeaderCell.Style.ForeColor))
                {
                    StringFormat sf = new StringFormat()
                    {
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Near
                    };
                    mergeRect.X += 3;
                    mergeRect.Width -= 3;

                    e.Graphics.DrawString(_mergedHeader, ColumnHeadersDefaultCellStyle.Font, sb, mergeRect, sf);
                }
            }
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            int i;

            // Mono's new rows share their template's style: each gets a copy, as on .NET, so that
            // a style set on one row (struck through, hovered) stays on that row.
            for (i = 0; i < e.RowCount; i++)
            {
                Rows[e.RowIndex + i].DefaultCellStyle = new DataGridViewCellStyle(RowTemplate.DefaultCellStyle);
            }

            base.OnRowsAdded(e);

            // The first cell of each new row gets an empty tooltip.
            for (i = 0; i < e.RowCount; i++)
            {
                this[0, e.RowIndex + i].ToolTipText = "";
            }

            // Only empty order cells are numbered, so a row inserted with its own order value
            // keeps it.
            if (_orderColumn != null)
            {
                for (i = 0; i < e.RowCount; i++)
                {
                    if (this[_orderColumn.Index, e.RowIndex + i].Value == null)
                    {
                        this[_orderColumn.Index, e.RowIndex + i].Value = _rowCounter++;
                    }
                }
            }

            DataGridViewCell cell;
            DataGridViewRow row;

            // Column 0 first holds the node type supplied as the row's first value. It is moved
            // into Tag and replaced by an image for parents, taken from the header picture so new
            // parents match the expand-all state.
            if (_treeColumn != null)
            {
                for (i = 0; i < e.RowCount; i++)
                {
                    cell = this[0, e.RowIndex + i];

                    cell.Tag = cell.Value;
                    cell.Value = null;

                    switch ((RowTreeNodeType)cell.Tag)
                    {
                        case RowTreeNodeType.GRID_PARENT:
                            cell.Value = _pbTree.Image;
                            break;
                        // A child copies visibility from the row above: hidden if that row is
                        // hidden, visible only under a minus image if that row is a parent,
                        // visible otherwise. Example: a child under a plus parent is hidden, and
                        // so is the next child under it. A child at index 0 is left as it is.
                        case RowTreeNodeType.GRID_CHILD:
                            if (e.RowIndex + i > 0)
                            {
                                row = Rows[e.RowIndex + i - 1];
                                if (row.Visible)
                                {
                                    if (row.Cells[0].Value == null)
                                    {
                                        cell.OwningRow.Visible = row.Visible;
                                    }
                                    else
                                    {
                                        cell.OwningRow.Visible = Equals(row.Cells[0].Value, WelnetixResources.minus);
                                    }
                                }
                                else
                                {
                                    cell.OwningRow.Visible = false;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The header check box and tree picture are centered over their header cells here only. A
        /// header scrolled out of view returns an empty rectangle and leaves them where they are.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (_cbChoice != null)
            {
                Rectangle rect = GetCellDisplayRectangle(_choiceColumn.Index, -1, true);
                if (rect.IsEmpty == false)
                {
                    _cbChoice.Location = new Point(rect.Location.X + (rect.Width - _cbChoice.Width) / 2 + 1, rect.Location.Y + (rect.Height - _cbChoice.Height) / 2 + 1);
                }
            }

            if (_pbTree != null)
            {
                Rectangle rect = GetCellDisplayRectangle(_treeColumn.Index, -1, true);
                if (rect.IsEmpty == false)
                {
                    _pbTree.Location = new Point(rect.Location.X + (rect.Width - _pbTree.Width) / 2, rect.Location.Y + (rect.Height - _pbTree.Height) / 2 + 1);
                }
            }
        }

        /// <summary>
        /// With HideSelection set, leaving the grid clears the current cell so no selection shows.
        /// It is kept in _hilitCell, where CurrentCell's getter still finds it.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            if (_hide)
            {
                _hilitCell = base.CurrentCell;
                CurrentCell = null;
            }
        }

        /// <summary>
        /// Restores the saved cell only if nothing became current in the meantime; the saved cell
        /// is dropped either way.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            if (_hilitCell != null)
            {
                if (base.CurrentCell == null)
                {
                    base.CurrentCell = _hilitCell;
                }

                _hilitCell = null;
            }
        }
        
        // This handles clicks on the choice and tree columns
        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                base.OnCellContentClick(e);
                return;
            }

            // Tree cells without an image belong to children or single rows and do nothing.
            // Expanded is true when the cell shows plus, meaning collapsed. Rows are expanded
            // before RowExpanded fires, so handlers see the new visibility.
            if (_treeColumn != null && e.ColumnIndex == _treeColumn.Index)
            {
                if (this[e.ColumnIndex, e.RowIndex].Value == null)
                {
                    return;
                }
                
                if (RowExpanded != null)
                {
                    RowExpandedEventArgs eventArgs = new RowExpandedEventArgs();

                    eventArgs.Expanded = ReferenceEquals(this[e.ColumnIndex, e.RowIndex].Value, WelnetixResources.plus);
                    eventArgs.Row = Rows[e.RowIndex];
                    
                    ExpandRows(eventArgs);
                    RowExpanded(this, eventArgs);
                }
            }
            else if (_choiceColumn != null && e.ColumnIndex == _choiceColumn.Index)
            {
                // The cell is toggled here rather than through the grid's own check box editing.
                // The header state is then recalculated from all rows.
                DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];

                cell.Value = !(bool)cell.Value;

                if (CheckedChanged != null)
                {
                    CheckedChanged(this, e);
                }

                UpdateChoiceHeaderUI();
            }

            // Runs last, so CellContentClick subscribers see the toggled value and changed
            // visibility.
            base.OnCellContentClick(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);

            // In hidden-choice mode, a cell's Tag is true while SetHoverHighlight has its row
            // hovered. An unchecked cell that is not hovered paints only background and border, so
            // the check box appears only when checked or hovered.
            if (_choiceColumn != null && !_showChoiceColumn && e.ColumnIndex == _choiceColumn.Index
                && e.RowIndex != -1)
            {
                DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];

                if (cell.Tag == null)
                {
                    cell.Tag = false;
                }
                if ((bool)cell.Value == false && (bool)cell.Tag == false)
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);

                    e.Handled = true;
                }
            }
            /*
             * TREE VIEW BEGIN ***************************************************************************
             */
            else if (_treeColumn != null && e.RowIndex > 0)
            {
                // Applies to every column of rows after the first, so the separator lines run
                // across the whole row. The cell is painted normally, then the lines are drawn on
                // top.
                e.Paint(e.ClipBounds, e.PaintParts);

                e.Handled = true;

                DataGridViewCell cell = this[_treeColumn.Index, e.RowIndex];

                bool drawTop = false, drawBottom = false;

                // Lines frame each group: a top line above singles and parents, and a bottom line
                // under singles, collapsed parents and a visible child in the last row.
                switch ((RowTreeNodeType)cell.Tag)
                {
                    case RowTreeNodeType.SINGLE:
                        drawTop = drawBottom = true;
                        break;
                    case RowTreeNodeType.GRID_PARENT:
                        drawTop = true;
                        drawBottom = ReferenceEquals(cell.Value, WelnetixResources.plus);
                        break;
                    case RowTreeNodeType.GRID_CHILD:
                        drawBottom = cell.OwningRow.Visible && e.RowIndex == Rows.Count - 1;
                        break;
                }

                if (drawTop)
                {
                    Point p1 = new Point(e.CellBounds.X, e.CellBounds.Y);
                    Point p2 = new Point(e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y);
                    e.Graphics.DrawLine(Pens.LightGray, p1, p2);
                }
                if (drawBottom)
                {
                    Point p1 = new Point(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height);
                    Point p2 = new Point(e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y + e.CellBounds.Height);
                    e.Graphics.DrawLine(Pens.LightGray, p1, p2);
                }
            }
            /*
             * TREE VIEW END *****************************************************************************
             */
        }

        /// <summary>
        /// Automatic sorting is turned off so header clicks reach OnColumnHeaderMouseClick, which
        /// sorts through the order column logic.
        /// </summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (e.Column.SortMode == DataGridViewColumnSortMode.Automatic)
            {
                e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            base.OnColumnAdded(e);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);

            // A click on the tree column's header acts as a click on its picture and never sorts.
            if (_pbTree != null && e.RowIndex == -1 && e.ColumnIndex == _treeColumn.Index)
            {
                TreeClicked();
                return;
            }

            if (Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.NotSortable)
            {
                return;
            }

            // The first sort adds the order column and numbers rows in their current order, so
            // returning to it restores the order shown before any sort.
            if (_orderColumn == null)
            {
                AddOrderColumn();

                for (int i = 0; i < Rows.Count; i++)
                {
                    Rows[i].Cells[_orderColumn.Index].Value = _rowCounter++;
                }
            }

            DataGridViewColumn sortCol = SortedColumn;
            ListSortDirection dir = ListSortDirection.Ascending;

            // A new column sorts ascending and clears the old column's glyph. A second click on it
            // sorts descending. A third click clears its glyph and sorts by the last column, which
            // is the order column when it was the last one added.
            if (sortCol == null || sortCol != Columns[e.ColumnIndex])
            {
                if (sortCol != null)
                {
                    sortCol.HeaderCell.SortGlyphDirection = SortOrder.None;
                }

                sortCol = Columns[e.ColumnIndex];
            }
            else
            {
                if (SortOrder == SortOrder.Ascending)
                {
                    dir = ListSortDirection.Descending;
                }
                else
                {
                    sortCol.HeaderCell.SortGlyphDirection = SortOrder.None;
                    sortCol = Columns[Columns.Count - 1];
                }
            }

            Sort(sortCol, dir);

            sortCol.HeaderCell.SortGlyphDirection = (dir == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending);
        }

        /// <summary>
        /// Example: with MaximumColumn 3, a move to column 3 of row 4 lands on column 0 of row 5,
        /// and past the last row it goes to row 0. The delete column is exempt so its cells can
        /// still be clicked.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (_maximumColumn != 0 && columnIndex >= _maximumColumn && 
                (_deleteColumn == null || columnIndex != _deleteColumn.Index))
            {
                columnIndex = 0;

                rowIndex++;
                if (rowIndex >= Rows.Count)
                {
                    rowIndex = 0;
                }
            }

            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// Applies the same wrap as SetCurrentCellAddressCore so selection and current cell land on
        /// the same cell.
        /// </summary>
        protected override void SetSelectedCellCore(int columnIndex, int rowIndex, bool selected)
        {
            if (_maximumColumn != 0 && columnIndex >= _maximumColumn &&
                (_deleteColumn == null || columnIndex != _deleteColumn.Index))
            {
                columnIndex = 0;

                rowIndex++;
                if (rowIndex >= Rows.Count)
                {
                    rowIndex = 0;
                }
            }

            base.SetSelectedCellCore(columnIndex, rowIndex, selected);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Records the pressed row and a box of the system drag size centered on the press. A
            // press outside any row clears the box so no drag starts.
            if (RowMoved != null)
            {
                _dragRowIndex = HitTest(e.X, e.Y).RowIndex;
                if (_dragRowIndex != -1)
                {
                    Size dragSize = SystemInformation.DragSize;
                    _dragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                }
                else
                {
                    _dragBox = Rectangle.Empty;   
                }
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            // Only a drag started by a press on a row is shown as a move.
            if (_dragBox == Rectangle.Empty)
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // With hover highlighting off, _inside stays false and OnMouseMove does no
            // highlighting.
            if (_hilit)
            {
                _inside = true;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (_inside)
            {
                _inside = false;
                ClearHoverHighlight();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Check mouse in/out
            if (_inside)
            {
                SetHoverHighlight(HitTest(e.X, e.Y).RowIndex);
            }

            // A drag starts once the left button is held and the pointer leaves the drag box.
            // DoDragDrop returns only after the drop or cancel.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && _dragBox != Rectangle.Empty && !_dragBox.Contains(e.X, e.Y))
            {
                DoDragDrop(Rows[_dragRowIndex], DragDropEffects.Move);
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            if (RowMoved != null)
            {
                // The drop index is found before the dragged row is removed. Example with rows A B
                // C D: dragging A onto C gives B C A D, and dragging D onto B gives A D B C.
                Point p = PointToClient(new Point(drgevent.X, drgevent.Y));

                int index = HitTest(p.X, p.Y).RowIndex;

                if (drgevent.Effect == DragDropEffects.Move)
                {
                    if (_dragRowIndex != index)
                    {
                        DataGridViewRow draggedItem = drgevent.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;

                        // The dragged row is taken out and put back at the drop index. Dropping
                        // below the last row gives index -1 from HitTest, which places the row
                        // at the end.
                        Rows.RemoveAt(_dragRowIndex);
                        if (index == -1)
                        {
                            index = Rows.Count;
                        }
                        Rows.Insert(index, draggedItem);

                        RowMoved(this, EventArgs.Empty);
                    }

                    // The drag box is cleared only after a move-effect drop.
                    _dragBox = Rectangle.Empty;
                }
            }
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // The editing control gets the window background. The KeyPress handler is removed
            // before being added because the grid can reuse the same editing control for later
            // edits.
            e.CellStyle.BackColor = SystemColors.Window;
            e.Control.KeyPress -= OnTyped;
            e.Control.KeyPress += OnTyped;

            base.OnEditingControlShowing(e);
        }

        void OnTyped(object sender, KeyPressEventArgs e)
        {
            _typed = true;
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Only key presses made during this edit can mark the value as typed.
            _typed = false;
            base.OnCellBeginEdit(e);
        }

        // Mono raises no dirty-state event: a value typed in a cell's editor raises it once the
        // editor commits it.
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (_typed)
            {
                _typed = false;
                OnCurrentCellDirtyStateChanged(e);
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter moves to the next cell through SelectNextCell instead of the grid's own Enter
            // handling.
            if (keyData == Keys.Return && CurrentCell != null)
            {
                SelectNextCell();
                return true;
            } 

            return base.ProcessDialogKey(keyData);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            // Applies only when a caller has given selection a visible style. The hover colors are
            // removed so the selected row shows its selection colors.
            if (_hilitRow != null && DefaultCellStyle.SelectionForeColor == SystemColors.HighlightText)
            {
                ClearHoverHighlight();
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Only DateTime and string values are reformatted with WelnetixMethod.FormatDate; other
        /// types stay as they are.
        /// </summary>
        private void FormatCellDate(int columnIndex, int rowIndex, bool utc)
        {
            object value = this[columnIndex, rowIndex].Value;
            if (value != null)
            {
                if (value.GetType() == typeof(DateTime))
                {
                    this[columnIndex, rowIndex].Value = WelnetixMethod.FormatDate((DateTime)value, utc);
                }
                else if (value.GetType() == typeof(string))
                {
                    this[columnIndex, rowIndex].Value = WelnetixMethod.FormatDate((string)value, utc);
                }
            }
        }

        /// <summary>
        /// Only a boxed int equal to 0 is cleared; zeros of other numeric types stay.
        /// </summary>
        private void FormatCellBlankWhenZero(int columnIndex, int rowIndex)
        {
            object value = this[columnIndex, rowIndex].Value;
            if (value != null && value.GetType() == typeof(int) && (int)value == 0)
            {
                this[columnIndex, rowIndex].Value = null;
            }
        }

        /// <summary>
        /// Expanded is true when the header picture shows plus. All rows are changed before
        /// RowExpanded fires, with Row left null.
        /// </summary>
        private void TreeClicked()
        {
            if (RowExpanded != null)
            {
                RowExpandedEventArgs eventArgs = new RowExpandedEventArgs();

                eventArgs.Expanded = ReferenceEquals(_pbTree.Image, WelnetixResources.plus);

                ExpandAllRows(eventArgs.Expanded);

                RowExpanded(this, eventArgs);
            }
        }

        /// <summary>
        /// ImageAnimator calls this as frames change. Frames are advanced and the whole grid is
        /// repainted so every cell showing the image moves; nothing happens once the count is 0.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            if (_animateCount != 0)
            {
                ImageAnimator.UpdateFrames();

                Invalidate();
            }
        }

        private void ClearHoverHighlight()
        {
            if (_hilitRow != null)
            {
                // The delete icon and the choice hover flag are cleared first, so OnCellPainting
                // hides an unchecked box again.
                if (_deleteColumn != null)
                {
                    _hilitRow.Cells[_deleteColumn.Index].Value = null;
                }
                if (_choiceColumn != null)
                {
                    _hilitRow.Cells[_choiceColumn.Index].Tag = false;
                }

                // A row whose index lies past the end of the grid is no longer painted, so only
                // the reference is dropped.
                if (_hilitRow.Index > RowCount - 1)
                {
                    _hilitRow = null;
                    return;
                }

                // Rows kept by HighlightRow keep their highlight colors.
                if (_hilitRows == null || !_hilitRows.Contains(_hilitRow))
                {
                    _hilitRow.DefaultCellStyle.BackColor = Color.Empty;
                    _hilitRow.DefaultCellStyle.SelectionBackColor = Color.Empty;
                }

                _hilitRow = null;
            }
        }   // ClearHoverHighlight


        /// <summary>
        /// A negative index means the pointer is over the header or empty space, so any hover is
        /// cleared. Moving within the same row does nothing.
        /// </summary>
        private void SetHoverHighlight(int rowIndex)
        {
            if (rowIndex < 0)
            {
                ClearHoverHighlight();
                return;
            }

            if (_hilitRow == null || _hilitRow.Index != rowIndex)
            {
                ClearHoverHighlight();

                DataGridViewRow row = Rows[rowIndex];
                // Visibly selected rows and rows kept by HighlightRow are skipped. Other rows get
                // the control color, the delete icon and the choice hover flag read by
                // OnCellPainting.
                if (DefaultCellStyle.SelectionForeColor != SystemColors.HighlightText || !row.Selected)
                {
                    if (_hilitRows == null || !_hilitRows.Contains(row))
                    {
                        _hilitRow = row;

                        _hilitRow.DefaultCellStyle.BackColor = SystemColors.Control;
                        _hilitRow.DefaultCellStyle.SelectionBackColor = SystemColors.Control;

                        if (_deleteColumn != null)
                        {
                            _hilitRow.Cells[_deleteColumn.Index].Value = Properties.Resources.delete;
                        }
                        if (_choiceColumn != null)
                        {
                            _hilitRow.Cells[_choiceColumn.Index].Tag = true;
                        }
                    }
                }
            }
        }   // SetHoverHighlight

        #endregion

    }
}
