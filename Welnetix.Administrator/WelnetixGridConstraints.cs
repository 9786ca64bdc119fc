/*
 * Shows a table's constraints in a grid, one row per OdxConstraint, with the constraint object
 * kept in the row's Tag. Initialize builds the columns, and DisplayRows then fills the rows from
 * the table. OnCellContentClick handles the edit, delete and prejoin toggle actions and raises
 * DataChanged, while OnCurrentCellDirtyStateChanged writes name edits straight into the
 * constraint. SaveChanges copies the row order back into the table's Constraints array. Which
 * optional columns and actions exist depends on which events already have subscribers when
 * Initialize runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
  [ToolboxItem(false)]
  class WelnetixGridConstraints : WelnetixDataGridView
  {
    /// <summary>
    /// These indexes must match the order in which Initialize adds columns. The choice column is
    /// always added, hidden when unused, so the other positions stay fixed.
    /// </summary>
    const int COLUMN_CHOICE = 0;
    const int COLUMN_NAME = 1;
    const int COLUMN_TYPE = 2;
    const int COLUMN_COLUMNS = 3;
    const int COLUMN_REF_TABLE = 4;
    const int COLUMN_REF_CONSTR = 5;
    const int COLUMN_PREJOIN = 6;
    const int COLUMN_EDIT = 7;
    const int COLUMN_DELETE = 8;

    DataGridViewCheckBoxColumn _prejoinColumn;
    OdxTable _odxTable;
    Font _strikeFont;
    WelnetixEnvironmentFile _odxEnvironmentFile;


    public event EventHandler ConstraintUnchecked;
    public event EventHandler ConstraintDeleted;
    public event EventHandler DataChanged;


    public void Initialize(WelnetixEnvironmentFile envFile)
    {
      _odxEnvironmentFile = envFile;
      SuspendLayout();

      // Handlers must be attached before Initialize, because these null checks decide which
      // columns are created. Subscribing later adds no columns.
      if (ConstraintUnchecked == null)
        AddColumn("Choice", "Choice", 0, DataGridViewContentAlignment.NotSet).Visible = false;
      else
      {
        AddChoiceColumn();
        ShowChoiceColumn = true;
        _strikeFont = new Font(Font, FontStyle.Strikeout);
        CheckedChanged += delegate(object s, DataGridViewCellEventArgs a)
        {
          // A null font inherits the grid default, so checked rows look normal and unchecked rows
          // are struck through.
          Rows[a.RowIndex].DefaultCellStyle.Font = (bool)this[a.ColumnIndex, a.RowIndex].Value ? null : _strikeFont;
          ConstraintUnchecked(this, EventArgs.Empty);
        };
      }

      DataGridViewColumn column;

      column = AddColumn("Name", "Constraint Name", 200, DataGridViewContentAlignment.NotSet);
      // With no DataChanged subscriber the grid is read-only, so the name column is sized to its
      // contents and cannot be edited.
      if (DataChanged == null)
      {
        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        column.MinimumWidth = 110;
        column.ReadOnly = true;
      }
 
      column = AddColumn("Type", "Type", 0, DataGridViewContentAlignment.NotSet);
      column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      column.MinimumWidth = 80;
      column.ReadOnly = true;
      
      column = AddColumn("Column", "Column Name    ", 0, DataGridViewContentAlignment.NotSet);
      column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      column.ReadOnly = true;

      column = AddColumn("RefTable", "Reference Table    ", 0, DataGridViewContentAlignment.NotSet);
      column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      column.ReadOnly = true;

      column = AddColumn("RefConstraint", "Reference Constraint", 0, DataGridViewContentAlignment.NotSet);
      column.ReadOnly = true;

      _prejoinColumn = AddCheckBoxColumn("Prejoin", "Prejoin");
      // The column is read-only so the grid never toggles it by itself. OnCellContentClick flips
      // the value and updates the model in the same step.
      _prejoinColumn.Visible = !envFile.OdxConnection.IsStaterLicense;
      _prejoinColumn.ReadOnly = true;

      // Edit and Delete land at indexes 7 and 8 only in this editable mode. OnCellContentClick
      // returns early otherwise, so those indexes are never tested without these columns.
      if (DataChanged != null)
      {
        AddImageColumn("Edit", "", Welnetix.Administrator.Properties.Resources.edit);
        AddImageColumn("Delete", "", Welnetix.Administrator.Properties.Resources.delete);
        AddOrderColumn();
      }

      ResumeLayout();
    }

    public void DisplayRows(OdxTable odxTable)
    {
      _odxTable = odxTable;
      SuspendLayout();
      Rows.Clear();
      foreach (OdxConstraint constr in odxTable.Constraints)
        AddConstraint(constr);
      // Mono's grid begins editing a first new row before its values are set, and its editor
      // keeps that text: it is refreshed to show the name.
      if (IsCurrentCellInEditMode && CurrentCell.EditType != null)
        RefreshEdit();

      // In read-only mode the prejoin column is shown only if at least one row has it checked.
      // Text cells of non-unique constraints hold null and are skipped by the null check.
      if (DataChanged == null)
      {
        bool prejoin = false;
        foreach (DataGridViewRow row in Rows)
          if (row.Cells[COLUMN_PREJOIN].Value != null && (bool)row.Cells[COLUMN_PREJOIN].Value)
          {
            prejoin = true;
            break;
          }
        if (prejoin == false)
          Columns[COLUMN_PREJOIN].Visible = false;
      }

      AdjustDeleteColumn();
      UpdateChoiceHeaderUI();
      ResumeLayout();
    }

    public void AddConstraint(OdxConstraint constr)
    {
      // Rows.Add() returns the index of the new row, which is then used to fetch it.
      DataGridViewRow row = Rows[Rows.Add()];
      row.Tag = constr;
      DisplayConstraintRow(row, constr);
    }

    /// <summary>
    /// Needs DisplayRows to have set _odxTable. Tagged rows are written over the front of
    /// Constraints in grid order, and the array is cut down if there are fewer. Example: an array
    /// of 3 with 2 rows overwrites slots 0 and 1, then is replaced by a copy of length 2.
    /// </summary>
    public void SaveChanges()
    {
      int indexColumn = 0;
      foreach (DataGridViewRow row in Rows)
      {
        OdxConstraint constr = row.Tag as OdxConstraint;
        if (constr is object)
          _odxTable.Constraints[indexColumn++] = constr;
      }

      if (indexColumn != _odxTable.Constraints.Length)
      {
        OdxConstraint[] constraints = new OdxConstraint[indexColumn];
        for (int c = 0; c < indexColumn; c++)
          constraints[c] = _odxTable.Constraints[c];
        _odxTable.Constraints = constraints;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The strike-through font exists only when Initialize saw a ConstraintUnchecked subscriber.
      if (disposing && _strikeFont is object)
        _strikeFont.Dispose();
      base.Dispose(disposing);
    }

    protected override void OnCellContentClick(DataGridViewCellEventArgs e)
    {
      base.OnCellContentClick(e);
      // Header clicks carry RowIndex -1. Without a DataChanged subscriber the grid offers no
      // actions.
      if (e.RowIndex < 0 || DataChanged == null)
        return;

      try
      {
        DataGridViewRow row = Rows[e.RowIndex];
        OdxConstraint constr = row.Tag as OdxConstraint;

        if (constr is null)
          throw new Exception("Internal error (null odxconstraint)");

        if (e.ColumnIndex == COLUMN_EDIT)
        {
          WelnetixPageConstraint pcon = new WelnetixPageConstraint();
          // Edits made in the page refresh this row and are passed on to this grid's own
          // subscribers.
          pcon.DataChanged += delegate(object s, EventArgs a)
          {
            DisplayConstraintRow(row, constr);
            DataChanged(this, EventArgs.Empty);
          };

          pcon.InitializePage(constr, _odxEnvironmentFile);
          pcon.Show(row.Cells[COLUMN_NAME]);
        }
        else if (e.ColumnIndex == COLUMN_DELETE)
        {
          // Delete works only when ConstraintDeleted is subscribed. Any exception from
          // CheckReferences skips the confirmation and is shown by the catch below.
          if (ConstraintDeleted is object)
          {
            constr.CheckReferences("Unable to delete constraint");
            if (WelnetixMessageBox.ConfirmDelete(constr.Name))
            {
              // The model is changed first, then the row is removed and the height adjusted, and
              // both events fire last.
              _odxTable.DeleteConstraint(constr);
              Rows.RemoveAt(row.Index);
              AdjustHeight(0);
              DataChanged(this, EventArgs.Empty);
              ConstraintDeleted(this, EventArgs.Empty);
            }
          }
        }
        else if (e.ColumnIndex == _prejoinColumn.Index)
        {
          row.Cells[e.ColumnIndex].Value = !(bool)row.Cells[e.ColumnIndex].Value;
          // Checking registers a prejoined table named after the referenced table and stores it on
          // the constraint. Unchecking deletes it by the same name and clears the link.
          if ((bool)row.Cells[e.ColumnIndex].Value)
            constr.PrejoinedTable = _odxTable.AddPrejoinedTable(constr.ReferenceConstraint.Table.Name);
          else
          {
            _odxTable.DeletePrejoinedTable(constr.ReferenceConstraint.Table.Name);
            constr.PrejoinedTable = null;
          }
          DataChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception ex)
      {
        // Every failure in these actions ends up in a message box instead of leaving the click
        // handler.
        WelnetixMessageBox.Error(ex);
      }
    }

    protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
    {
      base.OnCurrentCellDirtyStateChanged(e);
      // Runs as the name cell turns dirty, so the text is upper-cased and stored in the constraint
      // at once. For example, "pk_a" becomes "PK_A".
      if (CurrentCell.ColumnIndex == COLUMN_NAME)
      {
        string str = string.Empty;
        if (CurrentCell.Value is object)
          str = (string)CurrentCell.Value;
        str = str.ToUpper();
        CurrentCell.Value = str;

        OdxConstraint constr = CurrentCell.OwningRow.Tag as OdxConstraint;
        if (constr is null)
          throw new Exception("Internal error (null odxconstraint)");
        constr.Name = str;

        if (DataChanged is object)
          DataChanged(this, EventArgs.Empty);
      }
    }

    private void DisplayConstraintRow(DataGridViewRow row, OdxConstraint constr)
    {
      // Each displayed row starts as chosen, which is the state that shows no strike-through.
      row.Cells[COLUMN_CHOICE].Value = true;
      row.Cells[COLUMN_NAME].Value = constr.Name;
      row.Cells[COLUMN_TYPE].Value = constr.Type;
      row.Cells[COLUMN_COLUMNS].Value = constr.ColumnNames;

      if (constr.ReferenceConstraint == null)
      {
        row.Cells[COLUMN_REF_TABLE].Value = null;
        row.Cells[COLUMN_REF_CONSTR].Value = null;
      }
      else
      {
        row.Cells[COLUMN_REF_TABLE].Value = constr.ReferenceConstraint.Table.Name;
        row.Cells[COLUMN_REF_CONSTR].Value = constr.ReferenceConstraint.Name;
      }

      // Only UniqueIndex constraints get a prejoin checkbox. Other types get a read-only text
      // cell, so there is nothing to tick.
      if (constr.Type == OdxConstraintType.UniqueIndex)
      {
        DataGridViewCheckBoxCell checkCell = row.Cells[COLUMN_PREJOIN] as DataGridViewCheckBoxCell;
        // The cell is replaced only when it is not already a checkbox, for instance after the row
        // was shown with another type.
        if (checkCell == null)
          row.Cells[COLUMN_PREJOIN] = new DataGridViewCheckBoxCell();
        row.Cells[COLUMN_PREJOIN].Value = constr.PrejoinedTable is object;
      }
      else
      {
        row.Cells[COLUMN_PREJOIN] = new DataGridViewTextBoxCell();
        row.Cells[COLUMN_PREJOIN].ReadOnly = true;
      }
      // Mono's cell collection inserts on set instead of replacing: the old cell, now after the new one, goes.
      if (row.Cells.Count > ColumnCount)
        row.Cells.RemoveAt(COLUMN_PREJOIN + 1);
    }
  }
}
