using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Text;
using Welnetix.Administrator.Utilities;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Administrator.Panels {
  /// <summary>User control for page parameters.</summary>
  public partial class WelnetixPageTables : WelnetixPage {

    private AdministratorTreeNode _treeNode;
    private AdministratorForm _mainForm;
    private WelnetixEnvironmentFile _environmentFile;
    private databasesTypeDatabase _database;
    private ToolStripItem _menuItemBuildIndex;
    private ToolStripItem _menuItemBuildAllIndexes;
    private bool _showTableOnly;
    private string _columnDbmsName;
    private string _labelDbmsName;

    /// <summary>
    /// Occurs when the status column should be updated.
    /// </summary>
    public event EventHandler UpdatePageUI;

    /// <summary>
    /// Occures when a database table has been added.
    /// </summary>
    public event EventHandler<TableEventArgs> TableAdded;

    /// <summary>
    /// Occurs when a database table has been selected.
    /// </summary>
    public event EventHandler<TableEventArgs> TableSelected;

    /// <summary>
    /// Occurs when a database table selection has changed.
    /// </summary>
    public event EventHandler<TableEventArgs> TableSelectionChanged;

    /// <summary>
    /// Occurs when a database table name has changed.
    /// </summary>
    public event EventHandler<TableEventArgs> TableNameChanged;

    /// <summary>Gets or sets the tree node associated with the tables.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public AdministratorTreeNode TreeNode { get { return _treeNode; } set { _treeNode = value; } }

    /// <summary>Gets whether a conversion error exists.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasConversionError {
      get {
        bool error = false; StatusInfo info;
        // Loop over each table
        foreach (AdministratorDataGridViewRow row in dataGridViewTables.GetRows()) {
          // Deleted rows are skipped, so removed tables do not count toward the page state.
          if (!row.Deleted) {
            info = row.Cells[ColumnStatus.Index].Tag as StatusInfo;
            if (info != null && info.ErrorCount != 0) {
              error = true;
              break;
            }
          }
        }
        return error;
      }
    }

    /// <summary>Gets whether a conversion warning exists.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasConversionWarning {
      get {
        bool warning = false; StatusInfo info;
        // Loop over each table
        foreach (AdministratorDataGridViewRow row in dataGridViewTables.GetRows()) {
          if (!row.Deleted) {
            info = row.Cells[ColumnStatus.Index].Tag as StatusInfo;
            if (info != null && info.WarningCount != 0) {
              warning = true;
              break;
            }
          }
        }
        return warning;
      }
    }

    /// <summary>Gets whether a table retrieval error occurred.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasRetrievalError {
      get {
        bool error = false; StatusInfo info;
        // Loop over each table
        foreach (AdministratorDataGridViewRow row in dataGridViewTables.GetRows()) {
          if (!row.Deleted) {
            info = row.Cells[ColumnStatus.Index].Tag as StatusInfo;
            if (info != null && info.RetrievalError) {
              error = true;
              break;
            }
          }
        }
        return error;
      }
    }

    /// <summary>Returns a fixed width for the table name column.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int TableNameSize {
      // The width is the table name column plus the width of a vertical scroll bar plus 6 pixels,
      // so the name column still fits when the grid shows a scroll bar. For example, 64 + 17 + 6 =
      // 87.
      get { return ColumnTableName.Width + new VScrollBar().Width + 6; }
    }

    /// <summary>Default constructor</summary>
    public WelnetixPageTables() {
      InitializeComponent();
    }

    /// <summary>Initialize the page.</summary>
    public void InitializePage(AdministratorForm mainForm, WelnetixEnvironmentFile environmentFile, databasesTypeDatabase database, WelnetixErrorList errorList) {
      _mainForm = mainForm;
      _environmentFile = environmentFile; _database = database; _errorList = errorList;
      ColumnUpdates.Items.AddRange(OdxEA.IndexMaintenanceType.Values);
      ColumnUpdates.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
      dataGridViewTables.ColumnStatusIndex = ColumnStatus.Index;
      DataGridView = dataGridViewTables; DataType = "Table";
      // Keep the original header and label texts, which still hold the "<dbms>" placeholder, so
      // ShowPage can replace it on every call rather than only the first.
      _columnDbmsName = ColumnDbmsName.HeaderText; _labelDbmsName = labelDbmsName.Text;
      checkBoxView.Checked = true;
    }

    /// <summary>Shows the page.</summary>
    public void ShowPage() {
      // Set the BDMS name where required
      databaseTypeType dbmsType = _database.GetDefaultNode().dbmsType;
      // The header and label texts are rebuilt from the templates saved in InitializePage, so the
      // "<dbms>" placeholder can be filled again each time the page is shown for a different
      // database.
      string dbmsValue = OdxEA.DatabaseType.ToString(_database.GetDefaultNode().dbmsType);
      if (dbmsType ==  databaseTypeType.TERADATA) {
        ColumnDbmsName.Visible = false;
      } else {
        ColumnDbmsName.Visible = true;
        ColumnDbmsName.HeaderText = _columnDbmsName.Replace("<dbms>", dbmsValue);
      }
      labelDbmsName.Text = _labelDbmsName.Replace("<dbms>", dbmsValue);
      dataGridViewTables.Rows.Clear();
      // Loop over each table
      if (_database.GetTableCount() != 0) {
        foreach (tablesTypeTable table in _database.GetTables(true)) {
          // Add the table
          AddTableToGrid(table);
        }
      }
      OnUpdatePageUI(EventArgs.Empty);
    }

    /// <summary>Sets the page to show the table page only.</summary>
    public void ShowTableOnly(bool visible) {
      _showTableOnly = visible;
      if (_showTableOnly) {
        dataGridViewTables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
      } else {
        dataGridViewTables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        // Leaving table-only mode refilters the error list to match the grid.
        if (_errorList != null) { _errorList.FilterRows(); }
      }
    }

    /// <summary>Performs GoToSelectedError event.</summary>
    public void PerformGotoSelectedErrorEvent(WelnetixErrorList.ErrorListEventArgs e) {
      // The first cell of the matching row becomes current. If no row carries that table name,
      // nothing happens.
      DataGridViewRow row = GetCurrentRow(e.TableName); //Get the row
      if (row != null) {
        dataGridViewTables.CurrentCell = row.Cells[0];
        OnTableSelected(new TableEventArgs(row.Tag as tablesTypeTable));
      }
    }

    /// <summary>Performs ErrorSelectionChanged event.</summary>
    public void PerformErrorSelectionChangedEvent(WelnetixErrorList.ErrorListEventArgs e) {
      DataGridViewRow row = GetCurrentRow(e.TableName); //Get the row
      if (row != null) {
        dataGridViewTables.CurrentCell = row.Cells[0];
      }
    }

    /// <summary>Performs ErrorCountChanged event.</summary>
    public void PerformErrorCountChangedEvent(WelnetixErrorList.ErrorListEventArgs e) {
      DataGridViewCell cell; StatusInfo info;
      // Loop over each table
      foreach (DataGridViewRow row in dataGridViewTables.Rows) {
        cell = row.Cells[ColumnStatus.Index]; info = cell.Tag as StatusInfo;
        if (info != null) { cell.Value = info.ToString(); }
      }
    }

    /// <summary>Tests data retrieval from each available table.</summary>
    public void TestRetrieval(Button button, Label label, PictureBox spinner) {
      DataGridViewCell cell; StatusInfo info;
      // Clear the status and retrieval error for each table
      foreach (DataGridViewRow row in dataGridViewTables.Rows) {
        cell = row.Cells[ColumnStatus.Index]; cell.Value = null;
        info = (StatusInfo)cell.Tag; info.RetrievalError = false;
      }
      // Do test retrieval in the background (enable cancel mode)
      try {
        // The link panel and grid are disabled while the worker runs, and the finally block
        // enables them again even if starting the worker throws.
        tableLayoutPanelLink.Enabled = false; dataGridViewTables.Enabled = false;
        AdministratorBackgroundWorker background = new AdministratorBackgroundWorker();
        background.DoWork += new System.ComponentModel.DoWorkEventHandler(PerformTestRetrieval);
        background.Run(button, label, spinner);
      }
      finally {
        tableLayoutPanelLink.Enabled = true; dataGridViewTables.Enabled = true;
      }
      OnUpdatePageUI(EventArgs.Empty);
    }

    /// <summary>Builds all indexes.</summary>
    public void BuildAllIndexes() {
      // The database-wide build flag is set first so the context menu disables the build commands
      // until BuildAllIndexes_ProcessCompleted clears it.
      _database.BuildInProgress = true;
      foreach (DataGridViewRow row in dataGridViewTables.Rows) {
        // Clearing each status to empty also resets each table's BuildInProgress flag through
        // UpdateStatus.
        UpdateStatus(row, string.Empty);
      }
      WelnetixProcess process = new WelnetixProcess();
      process.ProgressUpdated += new EventHandler<WelnetixProcess.ProgressUpdatedEventArgs>(BuildIndex_ProgressUpdated);
      process.ProcessCompleted += new EventHandler<WelnetixProcess.ProcessCompletedEventArgs>(BuildAllIndexes_ProcessCompleted);
      process.BuildIndexes(_environmentFile, _database);
    }

    #region Private methods

    private void AddTableToGrid(tablesTypeTable table) {
      // Get errors and warnings for this table
      StatusInfo info = new StatusInfo();
      // Conversion problems are only gathered when an error list is attached. Without one, the
      // StatusInfo stays empty and the status shows no warnings or errors.
      if (_errorList != null) GetConversionError(table, info);
      info.BuildStatus = table.BuildStatus;
      // Add a row to the grid
      AdministratorDataGridViewRow row = new AdministratorDataGridViewRow();
      row.Tag = table;
      string role = "TABLE";
      if (table.type == tableTypeType.PARTITIONED) {
        role = "PARTITIONED TABLE";
      } else if (table.type == tableTypeType.ROLLUP) {
        role = "ROLLUP TABLE";
      }
      // The cell values must follow the column order set in the designer: name, DBMS name, role,
      // rows, updates, status. The DBMS name falls back to the table name when no physical name is
      // set.
      row.CreateCells(dataGridViewTables, table.name, table.physical ?? table.name, role,
        table.GetCardinality(), OdxEA.IndexMaintenanceType.ToString(table.indexMaintenance), info.ToString()
      );
      dataGridViewTables.Rows.Add(row);
      // The StatusInfo tag is set only after the row has been added to the grid. TestRetrieval and
      // the retrieval callbacks cast this tag directly, so every row must pass through this method
      // to carry one.
      row.Cells[ColumnStatus.Index].Tag = info; row.Deleted = table.Deleted;
    }

    /// <summary>Collects the conversion errors and warnings of the table.</summary>
    private void GetConversionError(tablesTypeTable tbl, StatusInfo info) {
      ConversionStatus status;
      // A table with no columns is reported as a single error against the column "None", and its
      // per-column checks are skipped.
      if (tbl.GetColumnCount() == 0) {
        status = new ConversionStatus(ConversionFlag.Error, "Table does not have any columns");
        info.AddStatus(status);
        _errorList.AddItem(status, tbl.name, "None");
      } else {
        // Check each column
        foreach (columnsTypeColumn column in tbl.GetColumns()) {
          status = column.GetConversionStatus();
          // Only statuses other than Complete are recorded, so the counts hold warnings and errors
          // only.
          if (status.Flag != ConversionFlag.Complete) {
            info.AddStatus(status);
            _errorList.AddItem(status, tbl.name, column.name, null);
          }
        }
      }
      // Check the constraints
      ConversionStatus constraintStatus;
      // Missing constraints are reported as an error against the constraint "None". Columns and
      // constraints are checked independently, so one table can report both kinds of problem.
      if (tbl.constraints == null || tbl.constraints.constraint == null) {
        constraintStatus = new ConversionStatus(ConversionFlag.Error, "Table does not have any constraints");
        info.AddStatus(constraintStatus);
        _errorList.AddItem(constraintStatus, tbl.name, null, "None");
      } else {
        // Check each constraint
        foreach (constraintsTypeConstraint constraint in tbl.GetConstraints()) {
          constraintStatus = constraint.GetConversionStatus();
          if (constraintStatus.Flag != ConversionFlag.Complete) {
            info.AddStatus(constraintStatus);
            _errorList.AddItem(constraintStatus, tbl.name, null, constraint.name);
          }
        }
      }
    }

    private DataGridViewRow GetCurrentRow(string tableName) {
      DataGridViewRow row = null; tablesTypeTable foundTable;
      // Find the row of the table
      foreach (DataGridViewRow currRow in dataGridViewTables.Rows) {
        foundTable = currRow.Tag as tablesTypeTable;
        // Rows are matched by name, and the first match is returned.
        if (foundTable != null && foundTable.name == tableName) {
          row = currRow;
          break;
        }
      }
      return row;
    }

    /// <summary>
    /// Performs UpdatePageUI event.
    /// </summary>
    private void OnUpdatePageUI(EventArgs e) {
      //If there are no tables in the grid show the message group
      scData.Panel2Collapsed  = (_database.GetTableCount(true) == 0 ? false : true);
      //Show the view all tables check-box
      checkBoxView.Visible = (_database.GetTableCount() == _database.GetTableCount(true) ? false : true);
      // Fire the event
      if (UpdatePageUI != null) UpdatePageUI(this, e);
    }

    /// <summary>
    /// Performs TableAdded event.
    /// </summary>
    private void OnTableAdded(TableEventArgs e) {
      // Fire the event
      if (TableAdded != null) TableAdded(this, e);
    }

    /// <summary>
    /// Performs TableSelected event.
    /// </summary>
    private void OnTableSelected(TableEventArgs e) {
      // Fire the event
      if (TableSelected != null) TableSelected(this, e);
    }

    /// <summary>
    /// Performs TabelSelectionChanged event.
    /// </summary>
    private void OnTableSelectionChanged(TableEventArgs e) {
      // Fire the event
      if (TableSelectionChanged != null) TableSelectionChanged(this, e);
    }

    /// <summary>
    /// Performs TableNameChanged event.
    /// </summary>
    private void OnTableNameChanged(TableEventArgs e) {
      // Fire the name changed event
      if (TableNameChanged != null) TableNameChanged(this, e);
    }

    /// <summary>
    /// Validates the name column to prevent the creation of duplicate names and prevent blanks.
    /// </summary>
    private void dataGridViewTables_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
      // Return if data did not change
      if (!dataGridViewTables.CellDataChanged(e)) { return; }
      // Variable initialization
      tablesTypeTable table = (tablesTypeTable)dataGridViewTables.Rows[e.RowIndex].Tag;
      string value = e.FormattedValue.ToString(); 
      // Check if name column changed
      if (e.ColumnIndex == ColumnTableName.Index) {
        // Check if name column is blank
        if (string.IsNullOrEmpty(value)) {
          AdministratorMessageBox.ShowError("Table Name must not be blank"); e.Cancel = true;
        // Check if name column is different from original name
        } else if (value != table.name) {
          // Check for duplicates
          if (_database.GetTable(value) != null) {
            AdministratorMessageBox.ShowError("Duplicate table name"); e.Cancel = true;
          // Name is valid - rename the table
          } else {
            table.name = value;// Update table data
            _environmentFile.Environment.SetModified(true);
            // Fire the name changed event
            OnTableNameChanged(new TableEventArgs(table));
            // Update the UI
            OnUpdatePageUI(EventArgs.Empty);
          }
        }
      // Check if the update column changed
      } else if (e.ColumnIndex == ColumnUpdates.Index) {
        // Change index maintenace based on value
        table.indexMaintenance = (indexMaintenanceType)OdxEA.IndexMaintenanceType.Parse(value);
        // The Specified flag is set along with the value, so the chosen maintenance mode is kept
        // even when it equals the default.
        table.indexMaintenanceSpecified = true;
        // Save dialog changes
        _environmentFile.Environment.SetModified(true);
        // Update the UI
        OnUpdatePageUI(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Performs TableSelected event.
    /// </summary>
    private void dataGridViewTables_CurrentCellChanged(object sender, EventArgs e) {
      // CurrentRow can be null while the grid is being cleared or refilled.
      if (dataGridViewTables.CurrentRow == null) { return; }
      // Get the selected table
      tablesTypeTable table = (tablesTypeTable)dataGridViewTables.CurrentRow.Tag;
      // Fire the selection changed event
      OnTableSelectionChanged(new TableEventArgs(table));
      // Check if the error list is visible
      if (_errorList != null && !_showTableOnly) { _errorList.SelectRow(table.name, null, null); }
    }

    /// <summary>
    /// Fixes formatting in rows cells.
    /// </summary>
    private void dataGridViewTables_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      // Check if the column is "Rows" column
      if (e.ColumnIndex == ColumnRows.Index && e.RowIndex >= 0) {
        if (e.Value != null) {
          // Convert the value to text and don't display zeros
          e.Value = e.Value.ToString();
          // A zero row count is shown as a blank cell rather than "0".
          if ((string)e.Value == "0") { e.Value = string.Empty; }
        }
        // Formatting of rows cell was applied
        e.FormattingApplied = true;
      }
    }

    /// <summary>
    /// Enables or disables context menu items.
    /// </summary>
    protected override void UpdateContextMenuItems() {
      base.UpdateContextMenuItems();
      // Restore All is enabled only when the two table counts differ.
      MenuItemRestoreAll.Enabled = (_database.GetTableCount() == _database.GetTableCount(true)) ? false : true;
      MenuItemDeleteAll.Enabled = (_database.GetTableCount() == 0) ? false : true;
      // Enable or disable clear warning
      if (MenuItemClearWarning != null) {
        // Check if the current table is deleted
        if (dataGridViewTables.CurrentRow == null || dataGridViewTables.CurrentRow.Deleted) {
          MenuItemClearWarning.Enabled = false;
        } else {
          StatusInfo info = dataGridViewTables.CurrentRow.Cells[ColumnStatus.Index].Tag as StatusInfo;
          MenuItemClearWarning.Enabled = (info == null || info.WarningCount == 0) ? false : true;
        }
      }
      // Enable or disable clear all warning
      if (MenuItemClearAllWarning != null) {
        MenuItemClearAllWarning.Enabled = HasConversionWarning;
      }
      // Check if a tree node is specified (tables page only)
      if (_treeNode != null) {
        // Check if the build index commands need to be added
        if (_menuItemBuildIndex == null) {
          // The separator and both build commands are added only once, the first time the menu is
          // updated with a tree node set, and are reused after that.
          MenuStrip.Items.Add("-"); // Seperator (-) of _menuItemBuildIndex
          _menuItemBuildIndex = MenuStrip.Items.Add("Build Index", null, menuItemBuildIndex_Click);
          _menuItemBuildAllIndexes = MenuStrip.Items.Add("Build All Indexes", null, menuItemBuildAllIndexes_Click);
        }
        // Default to no build in progress
        bool isBuild = false;
        if (dataGridViewTables.CurrentRow == null || dataGridViewTables.CurrentRow.Deleted) {
          _menuItemBuildIndex.Enabled = false;
        } else {
          // Determine if BuildInProgress is false
          _menuItemBuildIndex.Enabled = (_database.BuildInProgress == true) ? false : true;
          // A single-table build also needs the table to have at least one index and no build
          // either running or counted for it.
          if (_menuItemBuildIndex.Enabled) {
            tablesTypeTable table = dataGridViewTables.CurrentRow.Tag as tablesTypeTable;
            // Get if build is in progress
            isBuild = (table != null && (table.BuildInProgress || table.BuildCount != 0));
            // Determine if _menuItemBuildIndex is enabled
            _menuItemBuildIndex.Enabled = (table == null || table.GetOdxIndexCount() == 0) ? false : isBuild ? false : true;
          }
        }
        // Determine if _menuItemBuildAllIndexes is enabled
        _menuItemBuildAllIndexes.Enabled = (isBuild == true ||
          _database.BuildInProgress == true || _environmentFile.Environment.HasWelnetixIndexes() == false) ? false : true;
      }
    }

    /// <summary>
    /// Clears the warning for specified and all tables.
    /// </summary>
    protected override void ClearWarning(bool all) {
      if (all) { _errorList.ClearWarning(null, null, null); return; }
      tablesTypeTable table = dataGridViewTables.CurrentRow.Tag as tablesTypeTable;
      if (table != null) { _errorList.ClearWarning(table.name, null, null); }
    }

    /// <summary>
    /// Performs the context menu commands.
    /// </summary>
    protected override void PerformMenuItemEvent(MenuItemEventArgs e) {
      // Determine what kind of event occurred
      switch (e.EventType) {
        case MenuItemEventType.Rename:
          // Try to edit the cell
          dataGridViewTables.CurrentCell = dataGridViewTables.CurrentRow.Cells[ColumnTableName.Index];
          dataGridViewTables.BeginEdit(false);
          break;
        case MenuItemEventType.Add:
          AddNewTable();
          break;
        case MenuItemEventType.Modify:
          OnTableSelected(new TableEventArgs((tablesTypeTable)dataGridViewTables.CurrentRow.Tag));
          break;
        case MenuItemEventType.Delete:
          tablesTypeTable deleteTable = e.Row.Tag as tablesTypeTable;
          if (deleteTable != null) {
            // The table is only marked deleted here. Its errors are marked the same way, so
            // Restore can bring both back.
            _database.DeleteTable(deleteTable);
            // Mark errors as deleted
            if (_errorList != null) { _errorList.DeleteRow(deleteTable.name, null, null); }
            _environmentFile.Environment.SetModified(true);
            OnUpdatePageUI(EventArgs.Empty);
          }
          break;
        case MenuItemEventType.Restore:
          tablesTypeTable restoreTable = e.Row.Tag as tablesTypeTable;
          if (restoreTable != null) {
            _database.RestoreTable(restoreTable);
            // Mark errors as restored
            if (_errorList != null) { _errorList.RestoreRow(restoreTable.name, null, null); }
            _environmentFile.Environment.SetModified(true);
            OnUpdatePageUI(EventArgs.Empty);
          }
          break;
      }
    }

    /// <summary>
    /// Hides or shows the deleted tables
    /// </summary>
    private void checkBoxView_CheckedChanged(object sender, EventArgs e) {
      dataGridViewTables.ShowDeletedRows = checkBoxView.Checked;
    }

    /// <summary>
    /// Allows to user to start adding a table.
    /// </summary>
    private void linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      AddNewTable();
    }

    /// <summary>
    /// Performs the build (single) index command.
    /// </summary>
    private void menuItemBuildIndex_Click(object sender, EventArgs e) {
      tablesTypeTable table = dataGridViewTables.CurrentRow.Tag as tablesTypeTable;
      if (table != null) {
        table.BuildInProgress = true;
        // Rebuild the index for the selected table
        WelnetixProcess process = new WelnetixProcess();
        process.ProgressUpdated += new EventHandler<WelnetixProcess.ProgressUpdatedEventArgs>(this.BuildIndex_ProgressUpdated);
        process.ProcessCompleted += new EventHandler<WelnetixProcess.ProcessCompletedEventArgs>(this.BuildIndex_ProcessCompleted);
        process.BuildIndexes(_environmentFile, table);
      }
    }

    /// <summary>
    /// Performs the build all indexes command.
    /// </summary>
    private void menuItemBuildAllIndexes_Click(object sender, EventArgs e) {
      // Build all indexes
      BuildAllIndexes();
    }

    /// <summary>
    /// Performs the build index process completed event for (single).
    /// </summary>
    private void BuildIndex_ProcessCompleted(object sender, WelnetixProcess.ProcessCompletedEventArgs e) {
      tablesTypeTable table = e.Data as tablesTypeTable;
      if (table != null) { table.BuildInProgress = false; }
    }

    /// <summary>
    /// Performs the build index process completed event for all.
    /// </summary>
    private void BuildAllIndexes_ProcessCompleted(object sender, WelnetixProcess.ProcessCompletedEventArgs e) {
      _database.BuildInProgress = false;
    }

    /// <summary>
    /// Performs the build index process progress update event.
    /// </summary>
    private void BuildIndex_ProgressUpdated(object sender, WelnetixProcess.ProgressUpdatedEventArgs e) {
      // Determine if name is set to null
      if (e.Name == null) {
        // Show the error
        AdministratorMessageBox.ShowError(e.Status);
      } else {
        // Create the delegate method
        Action<WelnetixProcess.ProgressUpdatedEventArgs> invoker = delegate(WelnetixProcess.ProgressUpdatedEventArgs args) {
          // Loop over each table
          foreach (DataGridViewRow row in dataGridViewTables.Rows) {
            tablesTypeTable table = row.Tag as tablesTypeTable;
            // Progress is matched to a row by table name. An Update message carries the new row
            // count, and any other type carries status text.
            if (table != null && table.name == args.Name) {
              if (args.Type == WelnetixProcess.Command.CommandType.Update) {
                // Update the row count
                DataGridViewCell cell = row.Cells[ColumnRows.Index];
                cell.Value = args.Status;
                dataGridViewTables.Update();
              } else {
                // Update the status and refresh the grid
                UpdateStatus(row, args.Status);
                dataGridViewTables.Update();
              }
              break;
            }
          }
        };
        // Determine if the invoker should be used
        if (dataGridViewTables.InvokeRequired) {
          // Progress may arrive from another thread, so grid updates are marshalled to the UI
          // thread when required.
          dataGridViewTables.Invoke(invoker, new object[1] { e });
        } else {
          invoker(e);
        }
      }
    }

    /// <summary>
    /// Adds a new conversion table by showing dialog box and adding new table to _environmentFile.
    /// </summary>
    private void AddNewTable() {
      // Show dialog box and add new table to environmentFile
      tablesTypeTable addTable = WelnetixDialogPageTable.AddNewTable(this, _mainForm, _environmentFile, _database);
      if (addTable != null) {
        // Add table to list
        AddTableToGrid(addTable);
        // Update the UI
        OnUpdatePageUI(EventArgs.Empty);
        // Fire the table added event
        OnTableAdded(new TableEventArgs(addTable));
        // Update errors
        if (!_showTableOnly && _errorList != null) { _errorList.FilterRows(); }
        // The new row is selected by its name once the page state and error list have been
        // updated.
        dataGridViewTables.SelectRow(ColumnTableName.Index, addTable.name);
      }
    }

    /// <summary>Updates the status column of a row.</summary>
    private void UpdateStatus(DataGridViewRow row, string status) {
      DataGridViewCell cell = row.Cells[ColumnStatus.Index];
      cell.Value = status; StatusInfo info = cell.Tag as StatusInfo;
      if (info != null) { info.BuildStatus = status; }
      tablesTypeTable table = row.Tag as tablesTypeTable;
      // The cast assumes every row's Tag holds a tablesTypeTable, as AddTableToGrid sets it.
      table.BuildStatus = status;
      // An empty status means no build is running for this table, so its BuildInProgress flag is
      // cleared.
      if (string.IsNullOrEmpty(status)) { table.BuildInProgress = false; }
    }
    
    /// <summary>Performs a test retrieval from all tables as a background process.</summary>
    private void PerformTestRetrieval(object sender, DoWorkEventArgs e) {
      AdministratorBackgroundWorker background = sender as AdministratorBackgroundWorker;
      // Create a copy of the file - don't modify the original
      WelnetixEnvironmentFile envFile = new WelnetixEnvironmentFile(_environmentFile);
      // Write the copy as a temporary file (it will be automatically deleted)
      envFile.Temporary = true; envFile.Write();
      // Begin test retrieval
      AdministratorHost.Command command = new AdministratorHost.Command(envFile);
      AdministratorDataGridViewRow row;
      int errorCount = 0;
      // Loop over each table and retrieve the contents
      for (int rowIndex = 0; rowIndex < dataGridViewTables.Rows.Count; rowIndex++) {
        // Cancellation is checked once per table. A table whose query has already started still
        // finishes.
        if (background.CancellationPending) { break; }
        row = dataGridViewTables.GetRow(rowIndex);
        if (!row.Deleted) {
          // Update the status
          Action<int> invoker = delegate(int idx) {
            DataGridViewCell rowCell = dataGridViewTables[ColumnStatus.Index, idx];
            rowCell.Value = "Testing...";
            if (!rowCell.Displayed) { dataGridViewTables.FirstDisplayedScrollingRowIndex = idx; }
            dataGridViewTables.Update();
          };
          if (dataGridViewTables.InvokeRequired) {
            dataGridViewTables.Invoke(invoker, new object[1] { rowIndex } );
          } else {
            invoker(rowIndex);
          }
          // Update the status and show processing
          background.Status = "Retrieving from " + (string)dataGridViewTables[ColumnTableName.Index, rowIndex].Value;
          // Perform the retrieval
          string retrievalError = null;
          try {
            // The query names the table by the Table Name cell value. Reading one row is enough to
            // prove that retrieval works, and the reader is then closed.
            string physical = (string)dataGridViewTables[ColumnTableName.Index, rowIndex].Value;
            OdbcDataReader reader = command.ExecuteSql("select * from " + physical);
            reader.Read(); reader.Close();
          } catch (Exception ex) {
            // A failing table is counted and its message is kept for the tooltip. The loop then
            // continues with the next table instead of stopping.
            retrievalError = ex.Message; errorCount += 1;
          }
          // Update the status
          Action<int> invoker2 = delegate(int idx) {
            DataGridViewCell rowCell = dataGridViewTables[ColumnStatus.Index, idx];
            if (retrievalError == null) {
              rowCell.Value = "Successful.";
            } else {
              rowCell.Value = "Error occurred.";
              rowCell.ToolTipText = retrievalError;
              StatusInfo info = (StatusInfo)rowCell.Tag; info.RetrievalError = true;
            }
            dataGridViewTables.Update();
          };
          if (dataGridViewTables.InvokeRequired) {
            dataGridViewTables.Invoke(invoker2, new object[1] { rowIndex } );
          } else {
            invoker2(rowIndex);
          }
        }
      }
      // The command and the temporary file are closed even after a cancel, because the loop only
      // breaks out.
      command.Close(); envFile.Close();
      // After retrieval, update the status text
      if (!background.CancellationPending) {
        background.Status = errorCount == 0 ? "Successfully retrieved from all tables" : "One or more tables could not be retrieved.";
      }
    }

    /// <summary>Used to keep track of the status of each table.</summary>
    private class StatusInfo {
      #region Private members

      /// <summary>
      /// Starting at -1 rather than 0 makes the first read of ErrorCount walk the status list.
      /// After that, a nonzero count is recounted on every read and a zero count is returned as it
      /// stands.
      /// </summary>
      private int _errorCount = -1;
      /// <summary>
      /// Starting at -1 has the same effect for WarningCount: the first read counts, a nonzero
      /// count is recounted on every read, and a zero count is returned as it stands.
      /// </summary>
      private int _warningCount = -1;
      private bool _retrievalError;
      private string _buildStatus;
      private List<ConversionStatus> _statuses = new List<ConversionStatus>();
      internal int ErrorCount { 
        get {
          if (_errorCount != 0) {
            _errorCount = 0;
            foreach (ConversionStatus status in _statuses) {
              if (status.Flag == ConversionFlag.Error) { _errorCount++; }
            }
          }
          return _errorCount;
        }
      }
      internal int WarningCount {
        get {
          if (_warningCount != 0) {
            _warningCount = 0;
            foreach (ConversionStatus status in _statuses) {
              if (status.Flag == ConversionFlag.Warning) { _warningCount++; }
            }
          }        
          return _warningCount;
        }
      }
      internal bool RetrievalError {
        get { return _retrievalError; }
        set { _retrievalError = value; }
      }
      internal string BuildStatus {
        get { return _buildStatus; }
        set { _buildStatus = value; }
      }

      internal void AddStatus(ConversionStatus status) { _statuses.Add(status); }

      /// <summary>
      /// A non-empty build status takes the place of the conversion summary. Otherwise the summary
      /// is built from the counts, for example 2 warnings and 1 error give "2 warnings and 1
      /// error", 1 warning alone gives "1 warning", and no warnings and no errors give an empty
      /// string.
      /// </summary>
      internal string ToString() {
        if (String.IsNullOrEmpty(_buildStatus)) {
          StringBuilder value = new StringBuilder();
          if (WarningCount != 0) {
            value.Append(WarningCount.ToString()); value.Append(" warning");
            if (WarningCount > 1) { value.Append("s"); }
          }
          if (ErrorCount != 0) {
            // The joining " and " is only added when both counts are nonzero, so an errors-only
            // row reads "3 errors" with no leading separator.
            if (WarningCount != 0) { value.Append(" and "); }
            value.Append(ErrorCount.ToString()); value.Append(" error");
            if (ErrorCount > 1) { value.Append("s"); }
          }
          return value.ToString();
        } else {
          return _buildStatus;
        }
      }

      #endregion

    }

    /// <summary>Definition of a table event.</summary>
    public class TableEventArgs : EventArgs {
      #region Private members
      
      private tablesTypeTable _table;
      /// <summary>Gets the table for this event.</summary>
      public tablesTypeTable Table { get { return _table; } }

      #endregion

      #region Public methods

      /// <summary>Default constructor</summary>
      public TableEventArgs(tablesTypeTable table) {
        _table = table;
      }

      #endregion

    }

    #endregion

  }

}
