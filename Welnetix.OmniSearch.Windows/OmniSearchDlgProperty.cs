/*
 * Runs a modal dialog that edits one TableProperty: the table, a description, which of its columns
 * are included and in what order, each column's text and control type, and optional join columns
 * to another configured table. The grid keeps each row's ColumnProperty object in its name cell,
 * and RowValidated or CellEndEdit copy edits back onto that object. The caller sets
 * DefaultControlType, then calls an Initialize overload (or none, for a new table);
 * Initialize(tables) reveals the join group and creates the combo pair list. UpdateUI runs after
 * most changes and decides whether OK is enabled. buttonOK_Click then builds or updates
 * _selectedTable from the grid order and the join combos, and the caller reads it through
 * SelectedTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Welnetix.Metadata;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    public class OmniSearchDlgProperty : Form
    {
        /// <summary>
        /// Null until an Initialize overload that takes a TableProperty sets it, or until OK
        /// creates one. OK writes all results into this object.
        /// </summary>
        private TableProperty _selectedTable;
        /// <summary>
        /// Decides which fresh columns start checked, and whether a checked DropDownList column
        /// blocks OK. If it is never set, it holds the enum's default value.
        /// </summary>
        private ControlType _defaultControlType;
        /// <summary>
        /// One entry per join row. Entry 0 wraps the designer's combos; AddColumnJoin appends the
        /// rest. It stays null while the join group has never been shown.
        /// </summary>
        private List<ComboJoin> _comboJoins;

        private IContainer components;
        private TableLayoutPanel tlpMain;
        private Label lblName;
        private Label label2;
        private ComboBox cbTableName;
        private TextBox tbName;
        private GroupBox gbColumns;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Button buttonCancel;
        private Button buttonOK;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel linkSelect;
        private LinkLabel linkClear;
        private GroupBox gbJoin;
        private TableLayoutPanel tlpJoin;
        private Label label1;
        private Label lblFromColumn;
        private ComboBox cbFromColumn;
        private Label label4;
        private Label label5;
        private ComboBox cbToColumn;
        private TextBox tbToTable;
        private DataGridView dgvColumns;
        private ComboBox cbFromTable;
        private LinkLabel llAddJoin;
        private TableLayoutPanel tableLayoutPanel1;
        private Button buttonUp;
        private Button buttonDown;
        private CheckBox chkShow;
        private DataGridViewCheckBoxColumn ColumnCheck;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnIndex;
        private DataGridViewTextBoxColumn ColumnText;
        private DataGridViewComboBoxColumn ColumnType;

        /// <summary>
        /// Read after the dialog closes with OK. For a new table that was cancelled it is still
        /// null.
        /// </summary>
        public TableProperty SelectedTable
        {
            get { return _selectedTable; }
        }

        /// <summary>
        /// Write-only. It must be set before a table is picked, because
        /// cbTableName_SelectedIndexChanged reads it to pre-check columns.
        /// </summary>
        public ControlType DefaultControlType
        {
            set { _defaultControlType = value; }
        }

        public OmniSearchDlgProperty()
        {
            DoubleBuffered = true;

            InitializeComponent();
            Font = SystemFonts.MessageBoxFont;

            // Only direct children are set; nested controls inherit the font unless they set their
            // own.
            foreach (Control ctl in Controls)
            {
                ctl.Font = SystemFonts.MessageBoxFont;
            }

            // Set transparent images
            Bitmap bmp;
            // Works on a copy, so the resource bitmap itself is not changed by MakeTransparent.
            bmp = (Bitmap)Properties.Resources.upArrow.Clone();
            // Makes the white pixels of the copy transparent, so the arrow sits on the button face
            // without a white box.
            bmp.MakeTransparent(Color.White);
            buttonUp.Image = bmp;

            bmp = (Bitmap)Properties.Resources.downArrow.Clone();
            bmp.MakeTransparent(Color.White);
            buttonDown.Image = bmp;

            // Shows no drop-down button until the cell is edited. Its items are the control types
            // listed by ColumnProperty.
            ColumnType.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            ColumnType.DataSource = ColumnProperty.ControlTypes;

            // Handled so the grid does not show its default error dialog for bad cell values.
            dgvColumns.DataError += delegate { /*do not handle the error*/ };

            // A new dialog offers no join until Initialize(tables) is called.
            gbJoin.Visible = false;
            // Collapses the join row to zero height. Initialize(tables) restores AutoSize when the
            // join is needed.
            HideRow(gbJoin);
            // No table is chosen yet, so this disables OK and the Columns group.
            UpdateUI(true);
        }

        /// <summary>
        /// Lists every table of every database in the view's environment. If the view is not an
        /// OmniSearch, the list stays empty.
        /// </summary>
        public OmniSearchDlgProperty(OmniSearchData compositeData)
            : this()
        {
            OmniSearch odxView = compositeData.View as OmniSearch;
            if (odxView != null)
            {
                foreach (OdxDatabase database in odxView.Environment.Databases)
                {
                    foreach (OdxTable table in database.Tables)
                    {
                        // Items are OdxTable objects, and the combo shows their ToString text.
                        // cbTableName.Text is therefore that text wherever it is read.
                        cbTableName.Items.Add(table);
                    }
                }
            }
        }

        public void Initialize(List<TableProperty> tables)
        {
            // Runs once. _comboJoins stays null unless the join group has been shown, and
            // buttonOK_Click treats null as "no join".
            if (!gbJoin.Visible)
            {
                gbJoin.Visible = true;
                // Reverses HideRow for the join group's row in tlpMain, so the group takes its
                // natural height again.
                tlpMain.RowStyles[tlpMain.GetCellPosition(gbJoin).Row].SizeType = SizeType.AutoSize;
                // Both stay disabled until a target table exists.
                // cbTableName_SelectedIndexChanged, or the edit overload, enables them once the To
                // combos are filled.
                cbToColumn.Enabled = false;
                llAddJoin.Enabled = false;

                _comboJoins = new List<ComboJoin>();
                // The first pair wraps the designer's combos, so the first join row needs no
                // dynamic controls.
                _comboJoins.Add(new ComboJoin(cbFromColumn, cbToColumn));
            }

            foreach (TableProperty table in tables)
            {
                // The table being edited is never offered as its own source.
                if (table != _selectedTable)
                {
                    // Items are TableProperty objects, compared here by reference, so an equal
                    // copy of the edited table would still be listed.
                    cbFromTable.Items.Add(table);
                }
            }

            // Picks the last table. On an empty list this is -1, which means no selection. A
            // change of selection fills the From combos.
            cbFromTable.SelectedIndex = cbFromTable.Items.Count - 1;
        }

        /// <summary>
        /// Sets up an existing table with its table choice locked. tables are the other configured
        /// tables offered as a join source, and selectedNode picks which grid row starts current.
        /// </summary>
        public void Initialize(List<TableProperty> tables, TableProperty tableProp, nodesTypeNode selectedNode)
        {
            // Must be set before Initialize(tables) below, so that the edited table is left out of
            // the From Table list.
            _selectedTable = tableProp;

            // Disabled before the item is selected, so cbTableName_SelectedIndexChanged returns
            // early and the saved columns are not replaced by fresh defaults from the table.
            cbTableName.Enabled = false;
            // Only the edited table is listed, so the table cannot be switched in this mode.
            cbTableName.Items.Add(tableProp.Table);
            cbTableName.SelectedIndex = 0;

            tbName.Text = tableProp.Text;
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                // Falls back to the proper-cased table name when no description was saved.
                tbName.Text = ColumnProperty.ProperCase(cbTableName.Text);
            }

            int selectedIndex = 0;
            dgvColumns.Rows.Clear();
            foreach (ColumnProperty col in tableProp.Columns)
            {
                // The cell order matches the grid columns: check, the ColumnProperty itself (shown
                // through its ToString), index, text and control type.
                dgvColumns.Rows.Add(new object[]{
                    col.Selected,
                    col,
                    col.Index,
                    col.Text,
                    col.ControlType
                });

                // Tags are compared by reference, and the last matching row wins. selectedNode
                // must be non-null whenever any column has a tagged node.
                if (col.Node != null && col.Node.Tag != null && col.Node.Tag == selectedNode.Tag)
                {
                    // If five columns are added and only the third one's node tag matches,
                    // selectedIndex ends at 2 and row 2 becomes current.
                    selectedIndex = dgvColumns.Rows.Count - 1;
                }
            }

            // Requires at least one column row; dgvColumns[0, 0] throws on an empty grid.
            dgvColumns.CurrentCell = dgvColumns[0, selectedIndex];

            // Scrolls the grid so a current row further down is brought into view.
            if (!dgvColumns.CurrentRow.Displayed)
            {
                dgvColumns.FirstDisplayedCell = dgvColumns.CurrentCell;
            }

            // A saved FromTable means the table is joined. ColumnJoins must then hold at least one
            // entry, because index 0 is read without a check.
            if (tableProp.FromTable != null)
            {
                Initialize(tables);
                // Selecting the From table runs cbFromTable_SelectedIndexChanged, which fills the
                // From combo of the single pair. Only after that can the saved From column name
                // match an item.
                cbFromTable.SelectedItem = tableProp.FromTable;
                cbFromColumn.SelectedItem = tableProp.ColumnJoins[0].From;

                // The read-only To table box shows the edited table's name.
                tbToTable.Text = tableProp.Table.Name;
                cbToColumn.Enabled = true;
                // The To combos are filled before the saved To column is selected; otherwise the
                // selection has nothing to match.
                FillColumns(tableProp.Table, _comboJoins, true);
                cbToColumn.SelectedItem = tableProp.ColumnJoins[0].To;

                // Only the first join uses the designer's combos; each extra saved join needs a
                // new row built by AddColumnJoin.
                if (tableProp.ColumnJoins.Length > 1)
                {
                    // Grows the dialog by one label height for each join beyond the first. With a
                    // 27-pixel label and three joins, that is 54 pixels taller.
                    Size = new Size(Width, Height + lblFromColumn.Height * (tableProp.ColumnJoins.Length - 1));
                    // Starts at 1 because join 0 already fills the designer row. Each
                    // AddColumnJoin call selects the saved From and To names in its new combos.
                    for (int i = 1; i < tableProp.ColumnJoins.Length; i++)
                    {
                        AddColumnJoin(tableProp.ColumnJoins[i]);
                    }
                }

                // Enabled only when a join exists, since the To side is now filled.
                llAddJoin.Enabled = true;
            }

            // Recomputes OK from the loaded description, checked columns and join selections.
            UpdateUI(true);

            ActiveControl = dgvColumns;
        }

        /// <summary>
        /// Unlike the overload above, leaves cbTableName enabled so the table can still be changed,
        /// and does not touch the join group. The table must already be among cbTableName's items
        /// for the selection to take.
        /// </summary>
        public void Initialize(TableProperty tableProp)
        {
            _selectedTable = tableProp;

            // Setting SelectedItem runs cbTableName_SelectedIndexChanged, which rebuilds the rows
            // with defaults and sets tbName from the table name. The rows are then replaced with
            // the saved columns below, and tbName with the saved text when there is one.
            cbTableName.SelectedItem = tableProp.Table;
            if (!string.IsNullOrWhiteSpace(tableProp.Text))
            {
                tbName.Text = tableProp.Text;
            }
            dgvColumns.Rows.Clear();
            foreach (ColumnProperty col in tableProp.Columns)
            {
                dgvColumns.Rows.Add(new object[]{
                    col.Selected,
                    col,
                    col.Index,
                    col.Text,
                    col.ControlType
                });
            }

            // Requires at least one saved column; on an empty grid dgvColumns[0, 0] throws.
            dgvColumns.CurrentCell = dgvColumns[0, 0];

            UpdateUI(true);

            ActiveControl = dgvColumns;
        }

        /// <summary>
        /// With the description hidden, UpdateUI no longer requires it to be filled before enabling
        /// OK.
        /// </summary>
        public void HideNodeText()
        {
            lblName.Visible = false;
            tbName.Visible = false;
        }

        protected override void OnShown(EventArgs e)
        {
            //used instead of centertoscreen because of computer with two display adapters
            base.OnShown(e);
            CenterToParent();
        }

        /// <summary>
        /// Adds one extra join row. A null colJoin leaves both combos unselected. The pair is
        /// registered so UpdateUI and OK see it.
        /// </summary>
        private void AddColumnJoin(ColumnJoin colJoin)
        {
            Label fromLabel = new Label();
            fromLabel.Dock = DockStyle.Fill;
            fromLabel.AutoSize = true;
            fromLabel.Text = "Column";
            fromLabel.TextAlign = ContentAlignment.MiddleLeft;

            Label toLabel = new Label();
            toLabel.Dock = DockStyle.Fill;
            toLabel.AutoSize = true;
            toLabel.Text = "Column";
            toLabel.TextAlign = ContentAlignment.MiddleLeft;

            // These locals hide the designer fields of the same names. They are new combos for the
            // added row, not the first row's.
            ComboBox cbFromColumn = new ComboBox();
            cbFromColumn.Dock = DockStyle.Fill;
            cbFromColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            // Choosing a column in either new combo reruns UpdateUI, so OK tracks whether this
            // pair is complete.
            cbFromColumn.SelectedIndexChanged += OnColumnSelectedIndexChanged;

            // With no From table selected, the combo stays empty. A later cbFromTable change fills
            // it along with every other pair.
            TableProperty fromTable = cbFromTable.SelectedItem as TableProperty;
            if (fromTable != null)
            {
                FillColumns(fromTable.Table, cbFromColumn);
                if (colJoin != null)
                {
                    cbFromColumn.SelectedItem = colJoin.From;
                }
            }

            ComboBox cbToColumn = new ComboBox();
            cbToColumn.Dock = DockStyle.Fill;
            cbToColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            cbToColumn.SelectedIndexChanged += OnColumnSelectedIndexChanged;

            // The To side lists the columns of the table chosen at the top of the dialog.
            OdxTable table = cbTableName.SelectedItem as OdxTable;
            if (table != null)
            {
                FillColumns(table, cbToColumn);
                if (colJoin != null)
                {
                    cbToColumn.SelectedItem = colJoin.To;
                }
            }

            // Registered before the layout changes, so UpdateUI and OK include the pair even if
            // layout fails.
            _comboJoins.Add(new ComboJoin(cbFromColumn, cbToColumn));

            LinkLabel ll = new LinkLabel();
            ll.Text = "X";
            ll.Dock = DockStyle.Bottom;
            ll.Margin = new Padding(3, 3, 3, 5);
            ll.AutoSize = true;
            // OnDeleteJoinClick finds the row to remove from this link's position in tlpJoin.
            ll.Click += OnDeleteJoinClick;

            // The grid grows by one row, the add link moves to the new last row, and the new pair
            // takes the row the link left (RowCount - 2). From the designer's 3 rows, the first
            // call gives 4 rows, with the link at row 3 and the pair at row 2.
            tlpJoin.RowCount++;

            // llAddJoin spans four columns (set in the designer) and now sits alone in the last
            // row.
            tlpJoin.SetCellPosition(llAddJoin, new TableLayoutPanelCellPosition(0, tlpJoin.RowCount - 1));

            tlpJoin.Controls.Add(fromLabel, 0, tlpJoin.RowCount - 2);
            tlpJoin.Controls.Add(cbFromColumn, 1, tlpJoin.RowCount - 2);

            tlpJoin.Controls.Add(toLabel, 2, tlpJoin.RowCount - 2);
            tlpJoin.Controls.Add(cbToColumn, 3, tlpJoin.RowCount - 2);

            // The delete link goes in the fifth column, which the designer fixes at 21 pixels.
            tlpJoin.Controls.Add(ll, 4, tlpJoin.RowCount - 2);
        }

        /// <summary>
        /// Collapses the row that holds ctl to zero height. The control itself stays in the panel.
        /// </summary>
        private void HideRow(Control ctl)
        {
            int row = tlpMain.GetCellPosition(ctl).Row;
            tlpMain.RowStyles[row].SizeType = SizeType.Absolute;
            tlpMain.RowStyles[row].Height = 0;
        }

        /// <summary>
        /// OK is enabled only when all of these hold: a table is chosen; the description is filled
        /// in, unless it is hidden; at least one column is checked (when checkColumns is true); and
        /// every join pair has both columns chosen. Check cells always hold a bool, because rows
        /// are added with col.Selected.
        /// </summary>
        private void UpdateUI(bool checkColumns)
        {
            // Column editing is possible only once a table name is shown.
            gbColumns.Enabled = !string.IsNullOrEmpty(cbTableName.Text);
            buttonOK.Enabled = (!tbName.Visible || !string.IsNullOrEmpty(tbName.Text)) &&
                !string.IsNullOrEmpty(cbTableName.Text);
            if (buttonOK.Enabled && checkColumns)
            {
                //check that at least one column is selected
                int columnsSelected = 0;
                for (int i = 0; i < dgvColumns.Rows.Count; i++)
                {
                    // Counts only Value. A check box click not yet committed is not seen here,
                    // which is why the click handler passes false.
                    if ((bool)dgvColumns[ColumnCheck.Index, i].Value)
                    {
                        columnsSelected++;
                    }
                }
                // Zero checked columns disables OK even when everything else is filled in.
                buttonOK.Enabled = columnsSelected != 0;
            }

            // gbJoin.Visible is the marker that this table is joined.
            if (buttonOK.Enabled && gbJoin.Visible)
            {
                //check all joins are selected
                foreach (ComboJoin cbJoin in _comboJoins)
                {
                    // The combos are drop-down lists, so empty Text means nothing is chosen in
                    // that combo.
                    if (string.IsNullOrEmpty(cbJoin.From.Text) || string.IsNullOrEmpty(cbJoin.To.Text))
                    {
                        buttonOK.Enabled = false;
                        // Returns at the first incomplete pair; OK stays disabled.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// toColumn chooses the To combo of every pair; otherwise the From combo. Each refill
        /// clears that combo's earlier selection.
        /// </summary>
        private void FillColumns(OdxTable table, List<ComboJoin> joins, bool toColumn)
        {
            foreach (ComboJoin cbJoin in joins)
            {
                FillColumns(table, toColumn ? cbJoin.To : cbJoin.From);
            }
        }

        /// <summary>
        /// Items are column names, so ColumnJoin.From and To select by name and buttonOK_Click
        /// saves the combo text. Clearing also drops the current selection.
        /// </summary>
        private void FillColumns(OdxTable table, ComboBox cb)
        {
            cb.Items.Clear();
            foreach (OdxColumn col in table.Columns)
            {
                cb.Items.Add(col.Name);
            }
        }

        /// <summary>
        /// With Show All on, the bounds are the ends of the grid. Otherwise they are the first and
        /// last checked rows, since unchecked rows are hidden.
        /// </summary>
        private void UpdateMoveButtons()
        {
            DataGridViewRow row = GetSelectedRow();
            if (row == null || !row.Visible)
            {
                // No selected row, or a hidden one, disables both buttons.
                buttonUp.Enabled = buttonDown.Enabled = false;
                return;
            }
            if (chkShow.Checked)
            {
                // With every row shown, only the grid's first and last rows block a move.
                buttonUp.Enabled = row.Index != 0;
                buttonDown.Enabled = row.Index != dgvColumns.Rows.Count - 1;
            }
            else
            {
                DataGridViewRow firstVisibleRow = GetFirstVisibleRow();
                DataGridViewRow lastVisibleRow = GetLastVisibleRow();
                // Null bounds mean no row is checked, so neither move is allowed.
                if (firstVisibleRow != null && lastVisibleRow != null)
                {
                    buttonUp.Enabled = row.Index != firstVisibleRow.Index;
                    buttonDown.Enabled = row.Index != lastVisibleRow.Index;
                }
                else
                {
                    buttonUp.Enabled = buttonDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// moveCount 0 inserts before the target (up) and 1 inserts after it (down). The target's
        /// index is read after the source row is removed. For example, moving row 2 down past row
        /// 3: after removal the target is at 2, so the source goes back in at 3. With Show All off,
        /// moving row 5 up to checked row 2 inserts it at 2, and hidden rows 3 and 4 end up after
        /// it.
        /// </summary>
        private void MoveRow(DataGridViewRow sourceRow, DataGridViewRow targetRow, int moveCount)
        {
            // Moves the current cell off the source row before that row is removed.
            this.dgvColumns.CurrentCell = targetRow.Cells[0];
            // Removal shifts every later row up by one, which is why targetRow.Index is read only
            // after this.
            this.dgvColumns.Rows.Remove(sourceRow);

            this.dgvColumns.Rows.Insert(targetRow.Index + moveCount, sourceRow);
            // Makes the moved row current again, which also reruns UpdateMoveButtons through
            // CurrentCellChanged.
            this.dgvColumns.CurrentCell = sourceRow.Cells[0];
        }

        private DataGridViewRow GetSelectedRow()
        {
            // FullRowSelect with MultiSelect off leaves at most one selected row, so index 0 is
            // the only candidate.
            return dgvColumns.SelectedRows.Count != 0 ? dgvColumns.SelectedRows[0] : null;
        }

        /// <summary>
        /// "Visible" here means checked. That matches what is shown only while Show All is off.
        /// </summary>
        private DataGridViewRow GetNextVisibleRow(DataGridViewRow row)
        {
            DataGridViewRow visibleRow = null;
            // Scans down from the row after the given one and stops at the first checked row, or
            // returns null at the end of the grid.
            for (int i = row.Index + 1; i < dgvColumns.Rows.Count; i++)
            {
                if ((bool)dgvColumns[ColumnCheck.Index, i].Value)
                {
                    visibleRow = dgvColumns.Rows[i];
                    break;
                }
            }
            return visibleRow;
        }

        private DataGridViewRow GetPrevVisibleRow(DataGridViewRow row)
        {
            DataGridViewRow visibleRow = null;
            // Same scan as GetNextVisibleRow, but upward from the row before the given one.
            for (int i = row.Index - 1; i >= 0; i--)
            {
                if ((bool)dgvColumns[ColumnCheck.Index, i].Value)
                {
                    visibleRow = dgvColumns.Rows[i];
                    break;
                }
            }
            return visibleRow;
        }

        private DataGridViewRow GetFirstVisibleRow()
        {
            DataGridViewRow visibleRow = null;
            // Returns the topmost checked row, or null when none is checked.
            for (int i = 0; i < dgvColumns.Rows.Count; i++)
            {
                if ((bool)dgvColumns[ColumnCheck.Index, i].Value)
                {
                    visibleRow = dgvColumns.Rows[i];
                    break;
                }
            }
            return visibleRow;
        }

        private DataGridViewRow GetLastVisibleRow()
        {
            DataGridViewRow visibleRow = null;
            // Returns the bottommost checked row, or null when none is checked.
            for (int i = dgvColumns.Rows.Count - 1; i >= 0; i--)
            {
                if ((bool)dgvColumns[ColumnCheck.Index, i].Value)
                {
                    visibleRow = dgvColumns.Rows[i];
                    break;
                }
            }
            return visibleRow;
        }

        /// <summary>
        /// When the default control type is CheckBoxList, any selected column of DropDownList type
        /// stops the dialog from closing.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_defaultControlType == ControlType.CheckBoxList)
            {
                for (int row = 0; row < dgvColumns.Rows.Count; row++)
                {
                    // Reads Selected and ControlType from the ColumnProperty object, which
                    // RowValidated, CellEndEdit and the Select/Clear links keep in step with the
                    // cells.
                    ColumnProperty col = (ColumnProperty)dgvColumns[ColumnName.Index, row].Value;
                    if (col.Selected && col.ControlType == ControlType.DropDownList)
                    {
                        OmniSearchDlgMessage.ShowError(null, "CheckBoxList control is not allowed");
                        return;
                    }
                }
            }

            OdxTable table = cbTableName.SelectedItem as OdxTable;
            // Without a table the handler returns and the dialog stays open.
            if (table == null) return;

            // An existing table keeps its Columns array unless the table changed. That array is
            // then overwritten in grid order, so the up/down reordering is what gets saved.
            if (_selectedTable == null)
            {
                // A new table gets a Columns array sized to the grid, filled by the loop below.
                _selectedTable = new TableProperty(table, new ColumnProperty[dgvColumns.Rows.Count]);
            }
            else if (!_selectedTable.Table.Equals(table))
            {
                // A changed table replaces the columns with an array of the new row count.
                _selectedTable.Initialize(table, new ColumnProperty[dgvColumns.Rows.Count]);
            }

            for (int i = 0; i < dgvColumns.Rows.Count; i++)
            {
                _selectedTable.Columns[i] = (ColumnProperty)dgvColumns[ColumnName.Index, i].Value;
                // Each column gets a back-reference to the table object that now owns it.
                _selectedTable.Columns[i].TableProperty = _selectedTable;
            }

            _selectedTable.Text = tbName.Text;

            // Clears any earlier join when the join group was never shown.
            if (_comboJoins == null)
            {
                _selectedTable.FromTable = null;
                _selectedTable.ColumnJoins = null;
            }
            else
            {
                // May be null when no From table was chosen; the pairs are saved anyway.
                _selectedTable.FromTable = cbFromTable.SelectedItem as TableProperty;
                _selectedTable.ColumnJoins = new ColumnJoin[_comboJoins.Count];
                for (int i = 0; i < _comboJoins.Count; i++)
                {
                    // Saves the column names shown in each pair, in list order, so the first pair
                    // becomes ColumnJoins[0].
                    _selectedTable.ColumnJoins[i] = new ColumnJoin(_comboJoins[i].From.Text, _comboJoins[i].To.Text);
                }
            }

            // Setting DialogResult to OK is what tells the caller the edits should be applied.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            // Runs for typing and for programmatic changes to the text, so the description
            // requirement is rechecked each time.
            UpdateUI(true);
        }

        private void cbTableName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disabled while an existing table is being edited. Programmatic selection then leaves
            // its saved rows alone.
            if (!cbTableName.Enabled) return;

            // SelectedIndex is -1 when the selection is cleared; the rows are then left as they
            // are and only UpdateUI runs.
            if (cbTableName.SelectedIndex != -1)
            {
                // Overwrites any typed description with the new table's proper-cased name.
                tbName.Text = ColumnProperty.ProperCase(cbTableName.Text);
                dgvColumns.Rows.Clear();

                OdxTable table = cbTableName.SelectedItem as OdxTable;
                // A non-OdxTable item leaves the grid empty. The early return also skips UpdateUI
                // and UpdateMoveButtons.
                if (table == null) return;

                foreach (OdxColumn column in table.Columns)
                {
                    ColumnProperty col = new ColumnProperty(column);
                    // A fresh column starts checked only when its own control type equals the
                    // dialog default.
                    col.Selected = col.ControlType == _defaultControlType;

                    dgvColumns.Rows.Add(new object[]{
                        col.Selected,
                        col,
                        col.Index,
                        col.Text,
                        col.ControlType
                    });
                }

                // The join group is visible only after Initialize(tables), so _comboJoins is not
                // null here.
                if (gbJoin.Visible)
                {
                    // Refilling the To combos drops selections made against the previous table.
                    tbToTable.Text = cbTableName.Text;
                    FillColumns(table, _comboJoins, true);
                    cbToColumn.Enabled = true;
                    llAddJoin.Enabled = true;
                }
            }
            UpdateUI(true);
            // The rows were rebuilt, so the up and down buttons must be reset for the new current
            // row.
            UpdateMoveButtons();
        }

        /// <summary>
        /// Sets both the property and the cell, because RowValidated (or CellEndEdit) copies cell
        /// to property only for a row that gets validated.
        /// </summary>
        private void linkSelect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Checks every row, including rows hidden by Show All being off; they stay hidden
            // until Show All is toggled.
            for (int i = 0; i < dgvColumns.Rows.Count; i++)
            {
                ColumnProperty colProp = dgvColumns[ColumnName.Index, i].Value as ColumnProperty;
                if (colProp != null)
                {
                    colProp.Selected = true;
                }
                dgvColumns[ColumnCheck.Index, i].Value = true;
            }
            UpdateUI(true);
        }

        private void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clearing all rows leaves no checked column, so the UpdateUI call below disables OK.
            for (int i = 0; i < dgvColumns.Rows.Count; i++)
            {
                ColumnProperty colProp = dgvColumns[ColumnName.Index, i].Value as ColumnProperty;
                if (colProp != null)
                {
                    colProp.Selected = false;
                }
                dgvColumns[ColumnCheck.Index, i].Value = false;
            }
            UpdateUI(true);
        }

        private void OnColumnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by every From and To combo, designer-made or added, so any pick rechecks join
            // completeness.
            UpdateUI(true);
        }

        /// <summary>
        /// Refills the From combo of every pair from the newly chosen table. Earlier From
        /// selections are dropped, and the pairs count as incomplete until chosen again.
        /// </summary>
        private void cbFromTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            TableProperty tblProp = cbFromTable.SelectedItem as TableProperty;
            if (tblProp != null)
            {
                FillColumns(tblProp.Table, _comboJoins, false);
            }
        }

        /// <summary>
        /// A click on the check box raises this before the cell commits its new value, so the
        /// clicked row's Value still holds the old state. That row is counted from
        /// EditedFormattedValue instead, and UpdateUI(false) skips its own count, which reads only
        /// Value.
        /// </summary>
        private void dgvColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the check box column changes the count; clicks on other columns are ignored.
            if (e.ColumnIndex != ColumnCheck.Index) return;

            //detect where did the change take place
            UpdateUI(false); //disable OK button if no columns are selected

            // If OK is already off for another reason, the column count cannot turn it back on.
            if (!buttonOK.Enabled) return;

            int selectedCount = 0;
            for (int i = 0; i < dgvColumns.Rows.Count; i++)
            {
                if (e.RowIndex == i)
                {
                    // EditedFormattedValue holds the state the click is about to commit, so this
                    // counts the row as it will be.
                    if ((bool)dgvColumns[e.ColumnIndex, i].EditedFormattedValue)
                    {
                        selectedCount++;
                    }
                }
                else if ((bool)dgvColumns[e.ColumnIndex, i].Value)
                {
                    selectedCount++;
                }
            }

            buttonOK.Enabled = selectedCount != 0;
        }

        /// <summary>
        /// Copies the row's edits back onto its ColumnProperty. The control type is parsed by name
        /// from ToString, so the cell may hold either the enum or its text. Mono's grid never
        /// raises RowValidated, so this also runs when a cell ends its edit.
        /// </summary>
        private void dgvColumns_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // NewRowIndex is -1 when the grid has no new-row placeholder, as here with
            // AllowUserToAddRows off, so every real row passes.
            if (e.RowIndex == dgvColumns.NewRowIndex) return;

            ColumnProperty colProp = (ColumnProperty)dgvColumns[ColumnName.Index, e.RowIndex].Value;
            // The cast assumes every check cell holds a bool, which holds because rows are always
            // added with col.Selected.
            colProp.Selected = (bool)dgvColumns[ColumnCheck.Index, e.RowIndex].Value;
            colProp.Text = (string)dgvColumns[ColumnText.Index, e.RowIndex].Value;
            // A ControlType cell that is null would throw at ToString; rows are always added with
            // col.ControlType.
            colProp.ControlType = (ControlType)Enum.Parse(typeof(ControlType), dgvColumns[ColumnType.Index, e.RowIndex].Value.ToString());
        }

        private void llAddJoin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Suspends layout so the row count change, the link move and the five new controls are
            // placed in one pass.
            tlpJoin.SuspendLayout();

            // The dialog has a fixed border, so it is grown first to make room for the new row.
            Size = new Size(Width, Height + lblFromColumn.Height);
            // Passing null leaves the new pair unselected, so UpdateUI below disables OK until
            // both combos are chosen.
            AddColumnJoin(null);

            tlpJoin.ResumeLayout();
            UpdateUI(true);
        }

        /// <summary>
        /// Removes every control in the clicked link's row and drops the matching pair. The dialog
        /// shrinks by the same height llAddJoin_LinkClicked added.
        /// </summary>
        private void OnDeleteJoinClick(object sender, EventArgs e)
        {
            Control ctl = sender as Control;
            if (ctl == null) return;

            // GetRow returns -1 when the link is not in tlpJoin, so the handler does nothing.
            int row = tlpJoin.GetRow(ctl);
            if (row == -1) return;

            tlpJoin.SuspendLayout();

            ComboJoin cbJoin = null;
            // Visits every column of the row, including the X link itself, and removes each
            // control found.
            for (int i = 0; i < tlpJoin.ColumnCount; i++)
            {
                Control c = tlpJoin.GetControlFromPosition(i, row);
                if (c != null)
                {
                    tlpJoin.Controls.Remove(c);
                    // Scanning columns left to right, the first combo met is the From combo, which
                    // is the key stored in ComboJoin.
                    if (cbJoin == null)
                    {
                        ComboBox cb = c as ComboBox;
                        if (cb != null)
                        {
                            foreach (OmniSearchDlgProperty.ComboJoin cj in _comboJoins)
                            {
                                // Matched by reference, so only the exact combo stored in a pair
                                // is found.
                                if (cj.From == cb)
                                {
                                    cbJoin = cj;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (cbJoin != null)
            {
                // If no pair matched, the controls are still removed but _comboJoins keeps its
                // entries.
                _comboJoins.Remove(cbJoin);
            }

            // Shrinks by lblFromColumn's height, the same amount llAddJoin_LinkClicked grew it.
            Size = new Size(Width, Height - lblFromColumn.Height);

            tlpJoin.ResumeLayout();
            // Dropping an incomplete pair may enable OK again.
            UpdateUI(true);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            DataGridViewRow selectedRow = GetSelectedRow();
            if (selectedRow == null) return;
            if (chkShow.Checked)
            {
                // UpdateMoveButtons keeps this disabled on row 0, so Index - 1 stays in range.
                MoveRow(selectedRow, dgvColumns.Rows[selectedRow.Index - 1], 0);
            }
            else
            {
                // With Show All off, the move skips hidden rows; a null result means the row is
                // already the first checked row.
                DataGridViewRow prevVisibleRow = GetPrevVisibleRow(selectedRow);
                if (prevVisibleRow != null)
                {
                    MoveRow(selectedRow, prevVisibleRow, 0);
                }
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            DataGridViewRow selectedRow = GetSelectedRow();
            if (selectedRow == null) return;

            if (chkShow.Checked)
            {
                // UpdateMoveButtons keeps this disabled on the last row, so Index + 1 stays in
                // range.
                MoveRow(selectedRow, dgvColumns.Rows[selectedRow.Index + 1], 1);
            }
            else
            {
                // A null result means no checked row lies below, so nothing moves.
                DataGridViewRow nextVisibleRow = GetNextVisibleRow(selectedRow);
                if (nextVisibleRow != null)
                {
                    MoveRow(selectedRow, nextVisibleRow, 1);
                }
            }
        }

        private void dgvColumns_CurrentCellChanged(object sender, EventArgs e)
        {
            // Each change of current row, by click or by code, resets the up and down buttons.
            UpdateMoveButtons();
        }

        private void chkShow_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShow.Checked)
            {
                foreach (DataGridViewRow row in dgvColumns.Rows)
                {
                    // Shows unchecked rows again; their order is whatever the moves left.
                    row.Visible = true;
                }
            }
            else
            {
                // Moves the current cell to the next checked row, or else the previous one, so it
                // is not left on a row about to be hidden.
                DataGridViewRow selectedRow = null;

                DataGridViewRow row = GetSelectedRow();
                if (row != null && !(bool)row.Cells[ColumnCheck.Index].Value)
                {
                    selectedRow = GetNextVisibleRow(row);
                    if (selectedRow == null)
                    {
                        selectedRow = GetPrevVisibleRow(row);
                    }

                    if (selectedRow != null)
                    {
                        dgvColumns.CurrentCell = selectedRow.Cells[0];
                    }
                }

                foreach (DataGridViewRow r in dgvColumns.Rows)
                {
                    // Unchecked rows are hidden; checked rows keep whatever visibility they had.
                    if (!(bool)r.Cells[ColumnCheck.Index].Value)
                    {
                        r.Visible = false;
                    }
                }
            }

            // The bounds now differ, since they switch between the grid ends and the checked rows.
            UpdateMoveButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-owned components; it is disposed only on an explicit
            // Dispose, not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. tlpMain has five rows: table name, description, the Columns group
        /// (which takes all spare height), the join group and the OK/Cancel row. tlpJoin starts
        /// with three rows across five columns: From Table and Join Table, one Column pair, and the
        /// add link. The grid columns are added as check, name, index, text and type, the order the
        /// rows are built in. CellEndEdit is wired to the same handler as RowValidated. chkShow
        /// starts checked, so every row shows at first, and the fixed dialog border is why join
        /// rows resize the form explicitly.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.gbColumns = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.chkShow = new CheckBox();
            this.linkSelect = new LinkLabel();
            this.linkClear = new LinkLabel();
            this.dgvColumns = new DataGridView();
            this.ColumnCheck = new DataGridViewCheckBoxColumn();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnIndex = new DataGridViewTextBoxColumn();
            this.ColumnText = new DataGridViewTextBoxColumn();
            this.ColumnType = new DataGridViewComboBoxColumn();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.buttonUp = new Button();
            this.buttonDown = new Button();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.label2 = new Label();
            this.lblName = new Label();
            this.cbTableName = new ComboBox();
            this.tbName = new TextBox();
            this.gbJoin = new GroupBox();
            this.tlpJoin = new TableLayoutPanel();
            this.label1 = new Label();
            this.label5 = new Label();
            this.cbToColumn = new ComboBox();
            this.cbFromTable = new ComboBox();
            this.tbToTable = new TextBox();
            this.cbFromColumn = new ComboBox();
            this.label4 = new Label();
            this.lblFromColumn = new Label();
            this.llAddJoin = new LinkLabel();
            this.tlpMain.SuspendLayout();
            this.gbColumns.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvColumns)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbJoin.SuspendLayout();
            this.tlpJoin.SuspendLayout();
            this.SuspendLayout();
            //
            // tlpMain
            //
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.gbColumns, 0, 2);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 1, 4);
            this.tlpMain.Controls.Add(this.label2, 0, 0);
            this.tlpMain.Controls.Add(this.lblName, 0, 1);
            this.tlpMain.Controls.Add(this.cbTableName, 1, 0);
            this.tlpMain.Controls.Add(this.tbName, 1, 1);
            this.tlpMain.Controls.Add(this.gbJoin, 0, 3);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(10, 10);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.Size = new Size(483, 406);
            this.tlpMain.TabIndex = 0;
            //
            // gbColumns
            //
            this.tlpMain.SetColumnSpan(this.gbColumns, 2);
            this.gbColumns.Controls.Add(this.tableLayoutPanel2);
            this.gbColumns.Dock = DockStyle.Fill;
            this.gbColumns.Location = new Point(3, 56);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.Size = new Size(477, 214);
            this.gbColumns.TabIndex = 4;
            this.gbColumns.TabStop = false;
            this.gbColumns.Text = "Columns";
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.dgvColumns, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(471, 195);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.chkShow);
            this.flowLayoutPanel1.Controls.Add(this.linkSelect);
            this.flowLayoutPanel1.Controls.Add(this.linkClear);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(3, 169);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(430, 23);
            this.flowLayoutPanel1.TabIndex = 2;
            //
            // chkShow
            //
            this.chkShow.AutoSize = true;
            this.chkShow.Checked = true;
            this.chkShow.CheckState = CheckState.Checked;
            this.chkShow.Location = new Point(3, 3);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new Size(67, 17);
            this.chkShow.TabIndex = 2;
            this.chkShow.Text = "Show All";
            this.chkShow.UseVisualStyleBackColor = true;
            this.chkShow.CheckedChanged += new EventHandler(this.chkShow_CheckedChanged);
            //
            // linkSelect
            //
            this.linkSelect.AutoSize = true;
            this.linkSelect.Dock = DockStyle.Fill;
            this.linkSelect.Location = new Point(76, 0);
            this.linkSelect.Name = "linkSelect";
            this.linkSelect.Size = new Size(51, 23);
            this.linkSelect.TabIndex = 0;
            this.linkSelect.TabStop = true;
            this.linkSelect.Text = "Select All";
            this.linkSelect.TextAlign = ContentAlignment.MiddleLeft;
            this.linkSelect.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkSelect_LinkClicked);
            //
            // linkClear
            //
            this.linkClear.AutoSize = true;
            this.linkClear.Dock = DockStyle.Fill;
            this.linkClear.Location = new Point(133, 0);
            this.linkClear.Name = "linkClear";
            this.linkClear.Size = new Size(45, 23);
            this.linkClear.TabIndex = 1;
            this.linkClear.TabStop = true;
            this.linkClear.Text = "Clear All";
            this.linkClear.TextAlign = ContentAlignment.MiddleLeft;
            this.linkClear.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            //
            // dgvColumns
            //
            this.dgvColumns.AllowUserToAddRows = false;
            this.dgvColumns.AllowUserToDeleteRows = false;
            this.dgvColumns.AllowUserToResizeRows = false;
            this.dgvColumns.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvColumns.BackgroundColor = Color.White;
            this.dgvColumns.BorderStyle = BorderStyle.Fixed3D;
            this.dgvColumns.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgvColumns.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColumns.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnCheck,
                this.ColumnName,
                this.ColumnIndex,
                this.ColumnText,
                this.ColumnType});
            this.dgvColumns.Dock = DockStyle.Fill;
            this.dgvColumns.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvColumns.Location = new Point(3, 3);
            this.dgvColumns.MultiSelect = false;
            this.dgvColumns.Name = "dgvColumns";
            this.dgvColumns.RowHeadersVisible = false;
            this.dgvColumns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvColumns.Size = new Size(430, 160);
            this.dgvColumns.TabIndex = 3;
            this.dgvColumns.CellContentClick += new DataGridViewCellEventHandler(this.dgvColumns_CellContentClick);
            this.dgvColumns.CurrentCellChanged += new EventHandler(this.dgvColumns_CurrentCellChanged);
            this.dgvColumns.RowValidated += new DataGridViewCellEventHandler(this.dgvColumns_RowValidated);
            this.dgvColumns.CellEndEdit += new DataGridViewCellEventHandler(this.dgvColumns_RowValidated);
            //
            // ColumnCheck
            //
            this.ColumnCheck.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnCheck.HeaderText = "";
            this.ColumnCheck.Name = "ColumnCheck";
            this.ColumnCheck.Width = 5;
            //
            // ColumnName
            //
            this.ColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.HeaderText = "Column Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            //
            // ColumnIndex
            //
            this.ColumnIndex.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnIndex.HeaderText = "Index";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            this.ColumnIndex.Width = 56;
            //
            // ColumnText
            //
            this.ColumnText.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnText.HeaderText = "Text";
            this.ColumnText.Name = "ColumnText";
            //
            // ColumnType
            //
            this.ColumnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnType.HeaderText = "Control Type";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.Width = 71;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.Anchor = AnchorStyles.None;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.buttonUp, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonDown, 0, 1);
            this.tableLayoutPanel1.Location = new Point(439, 51);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel2.SetRowSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(29, 92);
            this.tableLayoutPanel1.TabIndex = 4;
            //
            // buttonUp
            //
            this.buttonUp.Location = new Point(3, 3);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new Size(23, 40);
            this.buttonUp.TabIndex = 0;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
            //
            // buttonDown
            //
            this.buttonDown.Location = new Point(3, 49);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new Size(23, 40);
            this.buttonDown.TabIndex = 1;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.buttonCancel, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonOK, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(74, 374);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new Size(406, 29);
            this.tableLayoutPanel3.TabIndex = 6;
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(328, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(247, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 27);
            this.label2.TabIndex = 0;
            this.label2.Text = "Table Name";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblName
            //
            this.lblName.AutoSize = true;
            this.lblName.Dock = DockStyle.Fill;
            this.lblName.Location = new Point(3, 27);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(65, 26);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Description";
            this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // cbTableName
            //
            this.cbTableName.Dock = DockStyle.Fill;
            this.cbTableName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTableName.FormattingEnabled = true;
            this.cbTableName.Location = new Point(74, 3);
            this.cbTableName.Name = "cbTableName";
            this.cbTableName.Size = new Size(406, 21);
            this.cbTableName.TabIndex = 1;
            this.cbTableName.SelectedIndexChanged += new EventHandler(this.cbTableName_SelectedIndexChanged);
            //
            // tbName
            //
            this.tbName.Dock = DockStyle.Fill;
            this.tbName.Location = new Point(74, 30);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(406, 20);
            this.tbName.TabIndex = 3;
            this.tbName.TextChanged += new EventHandler(this.tbName_TextChanged);
            //
            // gbJoin
            //
            this.gbJoin.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.gbJoin, 2);
            this.gbJoin.Controls.Add(this.tlpJoin);
            this.gbJoin.Dock = DockStyle.Fill;
            this.gbJoin.Location = new Point(3, 276);
            this.gbJoin.Name = "gbJoin";
            this.gbJoin.Size = new Size(477, 92);
            this.gbJoin.TabIndex = 5;
            this.gbJoin.TabStop = false;
            this.gbJoin.Text = "Table Join";
            //
            // tlpJoin
            //
            this.tlpJoin.AutoSize = true;
            this.tlpJoin.ColumnCount = 5;
            this.tlpJoin.ColumnStyles.Add(new ColumnStyle());
            this.tlpJoin.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpJoin.ColumnStyles.Add(new ColumnStyle());
            this.tlpJoin.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpJoin.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            this.tlpJoin.Controls.Add(this.label1, 0, 0);
            this.tlpJoin.Controls.Add(this.label5, 2, 1);
            this.tlpJoin.Controls.Add(this.cbToColumn, 3, 1);
            this.tlpJoin.Controls.Add(this.cbFromTable, 1, 0);
            this.tlpJoin.Controls.Add(this.tbToTable, 3, 0);
            this.tlpJoin.Controls.Add(this.cbFromColumn, 1, 1);
            this.tlpJoin.Controls.Add(this.label4, 2, 0);
            this.tlpJoin.Controls.Add(this.lblFromColumn, 0, 1);
            this.tlpJoin.Controls.Add(this.llAddJoin, 0, 2);
            this.tlpJoin.Dock = DockStyle.Fill;
            this.tlpJoin.Location = new Point(3, 16);
            this.tlpJoin.Name = "tlpJoin";
            this.tlpJoin.RowCount = 3;
            this.tlpJoin.RowStyles.Add(new RowStyle());
            this.tlpJoin.RowStyles.Add(new RowStyle());
            this.tlpJoin.RowStyles.Add(new RowStyle());
            this.tlpJoin.Size = new Size(471, 73);
            this.tlpJoin.TabIndex = 0;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "From Table";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new Point(230, 27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 27);
            this.label5.TabIndex = 6;
            this.label5.Text = "Column";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            //
            // cbToColumn
            //
            this.cbToColumn.Dock = DockStyle.Fill;
            this.cbToColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbToColumn.FormattingEnabled = true;
            this.cbToColumn.Location = new Point(292, 30);
            this.cbToColumn.Name = "cbToColumn";
            this.cbToColumn.Size = new Size(155, 21);
            this.cbToColumn.TabIndex = 7;
            this.cbToColumn.SelectedIndexChanged += new EventHandler(this.OnColumnSelectedIndexChanged);
            //
            // cbFromTable
            //
            this.cbFromTable.Dock = DockStyle.Fill;
            this.cbFromTable.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFromTable.FormattingEnabled = true;
            this.cbFromTable.Location = new Point(69, 3);
            this.cbFromTable.Name = "cbFromTable";
            this.cbFromTable.Size = new Size(155, 21);
            this.cbFromTable.TabIndex = 8;
            this.cbFromTable.SelectedIndexChanged += new EventHandler(this.cbFromTable_SelectedIndexChanged);
            //
            // tbToTable
            //
            this.tbToTable.Dock = DockStyle.Fill;
            this.tbToTable.Location = new Point(292, 3);
            this.tbToTable.Name = "tbToTable";
            this.tbToTable.ReadOnly = true;
            this.tbToTable.Size = new Size(155, 20);
            this.tbToTable.TabIndex = 5;
            //
            // cbFromColumn
            //
            this.cbFromColumn.Dock = DockStyle.Fill;
            this.cbFromColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFromColumn.FormattingEnabled = true;
            this.cbFromColumn.Location = new Point(69, 30);
            this.cbFromColumn.Name = "cbFromColumn";
            this.cbFromColumn.Size = new Size(155, 21);
            this.cbFromColumn.TabIndex = 3;
            this.cbFromColumn.SelectedIndexChanged += new EventHandler(this.OnColumnSelectedIndexChanged);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Location = new Point(230, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 27);
            this.label4.TabIndex = 4;
            this.label4.Text = "Join Table";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblFromColumn
            //
            this.lblFromColumn.AutoSize = true;
            this.lblFromColumn.Dock = DockStyle.Fill;
            this.lblFromColumn.Location = new Point(3, 27);
            this.lblFromColumn.Name = "lblFromColumn";
            this.lblFromColumn.Size = new Size(60, 27);
            this.lblFromColumn.TabIndex = 2;
            this.lblFromColumn.Text = "Column";
            this.lblFromColumn.TextAlign = ContentAlignment.MiddleLeft;
            //
            // llAddJoin
            //
            this.llAddJoin.AutoSize = true;
            this.tlpJoin.SetColumnSpan(this.llAddJoin, 4);
            this.llAddJoin.Location = new Point(3, 57);
            this.llAddJoin.Margin = new Padding(3);
            this.llAddJoin.Name = "llAddJoin";
            this.llAddJoin.Size = new Size(84, 13);
            this.llAddJoin.TabIndex = 9;
            this.llAddJoin.TabStop = true;
            this.llAddJoin.Text = "Add another join";
            this.llAddJoin.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llAddJoin_LinkClicked);
            //
            // OmniSearchDlgProperty
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(503, 426);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OmniSearchDlgProperty";
            this.Padding = new Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.gbColumns.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.dgvColumns)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbJoin.ResumeLayout(false);
            this.gbJoin.PerformLayout();
            this.tlpJoin.ResumeLayout(false);
            this.tlpJoin.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the From and To combos of one join row.
        /// </summary>
        private class ComboJoin
        {
            /// <summary>
            /// Set only in the constructor and read afterwards. OnDeleteJoinClick finds a pair by
            /// the identity of its From combo.
            /// </summary>
            private ComboBox _from;
            private ComboBox _to;

            public ComboBox From
            {
                get { return _from; }
            }

            public ComboBox To
            {
                get { return _to; }
            }

            /// <summary>
            /// Each argument is stored as given. The dialog always passes two combos from the same
            /// join row.
            /// </summary>
            public ComboJoin(ComboBox from, ComboBox to)
            {
                _from = from;
                _to = to;
            }
        }
    }
}
