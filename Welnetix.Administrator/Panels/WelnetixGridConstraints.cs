/*
 * Shows the constraints of one table in a grid, one row per constraint, with each row's Tag
 * holding its constraint object. Whether callers have subscribed to DataChanged, DataDeleted and
 * ConstraintUnchecked before Initialize runs decides the grid's mode: editable with link, order
 * and delete columns, read-only, or with a strike-through choice column. Initialize builds the
 * columns, DisplayRows fills them from a table and keeps that table, and SaveChanges and the click
 * handler later write back into it. Clicks on a name, delete or prejoin cell change the table and
 * raise DataChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using Welnetix.Library;
using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	internal class WelnetixGridConstraints : AutoSortDataGridView
	{
		/// <summary>
		/// Environment passed on to the constraint page opened from a name cell.
		/// </summary>
		WelnetixEnvironmentFile _odxEnvironmentFile;

		/// <summary>
		/// Column indexes; they must follow the order in which Initialize adds the columns.
		/// </summary>
		const int COLUMN_CHOICE      = 0;
		const int COLUMN_NAME        = 1;
		const int COLUMN_TYPE        = 2;
		const int COLUMN_COLUMNS     = 3;
		const int COLUMN_REF_TABLE   = 4;
		const int COLUMN_REF_CONSTR  = 5;
		const int COLUMN_PREJOIN	 = 6;

		//-------------------------------------------------------------------------------------------------
		//		EVENT: DataChanged
		//-------------------------------------------------------------------------------------------------
			public event EventHandler DataChanged;

		//-------------------------------------------------------------------------------------------------
		//		EVENT: DataDeleted
		//-------------------------------------------------------------------------------------------------
		public event EventHandler DataDeleted;

		//-------------------------------------------------------------------------------------------------
		//		EVENT: ConstraintUnchecked
		//-------------------------------------------------------------------------------------------------
		public event EventHandler ConstraintUnchecked;

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 Initialize
		//-------------------------------------------------------------------------------------------------
		public void Initialize(WelnetixEnvironmentFile envFile)
		{
			// Event subscriptions are read below, so callers must subscribe before calling
			// Initialize.
			_odxEnvironmentFile = envFile;

			this.SuspendLayout();

			// A choice column is still added when hidden, so the later indexes keep their values.
			if (ConstraintUnchecked == null)
			{
				//-----------------------
				// Hide Checkbox Column
				//-----------------------
				DataGridViewColumn colCheck = AddColumn("Choice", "Choice", COLUMN_CHOICE,
					DataGridViewContentAlignment.NotSet);
				colCheck.Visible = false;
			}
			else
			{
				//--------------------------------------------
				// Add Checkbox Column (for non-required ones)
				//--------------------------------------------
				AddChoiceColumn(); ShowChoiceColumn = true;

				_strikeFont = new Font(this.Font, FontStyle.Strikeout);

				this.CheckedChanged += new DataGridViewCellEventHandler(
					(object s, DataGridViewCellEventArgs e) =>
					{
						// A checked row gets a null font and so falls back to its inherited style;
						// an unchecked row is drawn struck out.
						Rows[e.RowIndex].DefaultCellStyle.Font = (bool)this[e.ColumnIndex, e.RowIndex].Value ? null : _strikeFont;

						ConstraintUnchecked(this, EventArgs.Empty);
					});
			}

			//----------------
			// Name Column
			//----------------
			DataGridViewColumn nameCol;
			
			// With no DataChanged subscriber the grid is read-only, so the name is plain text
			// rather than a link that opens the editor.
			if (DataChanged == null)
			{
				nameCol = AddColumn("Name", "Constraint Name", COLUMN_NAME,
					DataGridViewContentAlignment.NotSet);
            }
			else
			{
				nameCol = AddLinkColumn("Name", "Constraint Name", COLUMN_NAME);
			}

			nameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			nameCol.MinimumWidth = 110;

			DataGridViewColumn typeCol = AddColumn("Type", "Type",   COLUMN_TYPE,
				DataGridViewContentAlignment.NotSet);

			typeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			typeCol.MinimumWidth = 80;

			AddColumn("Column", "Column Name    ", COLUMN_COLUMNS,
					DataGridViewContentAlignment.NotSet).AutoSizeMode =
						DataGridViewAutoSizeColumnMode.AllCells;

			AddColumn("RefTable", "Reference Table    ", COLUMN_REF_TABLE,
						DataGridViewContentAlignment.NotSet).AutoSizeMode =
							DataGridViewAutoSizeColumnMode.AllCells;

			AddColumn("RefConstraint", "Reference Constraint", COLUMN_REF_CONSTR,
				DataGridViewContentAlignment.NotSet);

			//----------------
			// Prejoin Column
			//----------------
			_prejoinColumn = AddCheckBoxColumn("Prejoin", "Prejoin");
			// Hidden for the starter license, but still added so the prejoin index stays valid.
			_prejoinColumn.Visible = !(envFile.OdxConnection.LicenseType == OdxDL.OACLI_LICENSE_TYPE_STARTER);

			if (DataChanged == null)
			{
				// not editable (do not hide since when we convert databases, new ones were there)
				_prejoinColumn.ReadOnly = true;
			}
			else
			{
				// Order and delete columns exist only in editable mode.
				AddOrderColumn();
				AddDeleteColumn(COLUMN_NAME);
			}

			this.ResumeLayout();
		}
		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 DisplayRows
		//-------------------------------------------------------------------------------------------------
		public void DisplayRows(OdxTable odxTable)
		{
			_odxTable = odxTable;

			// Guards the column constants against a change in the order of added columns.
			Debug.Assert(Columns[COLUMN_NAME].HeaderText == "Constraint Name");

			this.SuspendLayout();

			// Rows are rebuilt from scratch, so repeated calls never duplicate rows.
			Rows.Clear();

			foreach (OdxConstraint constr in odxTable.Constraints)
			{
				AddConstraint(constr);
			}

			//---------------------------------------
			// If no prejoins exist, hide the column
			//---------------------------------------
			if (DataChanged == null)
			{
				bool anyPrejoins = false;

				foreach (DataGridViewRow row in this.Rows)
				{
					// Non-foreign rows hold a text cell with a null value, so the null check must
					// come before the bool cast.
					if ((row.Cells[COLUMN_PREJOIN].Value != null) && (bool)row.Cells[COLUMN_PREJOIN].Value)
					{
						anyPrejoins = true;
						break;
					}
				}

				// In read-only mode an all-false prejoin column carries no information, so it is
				// hidden.
				if (!anyPrejoins)
				{
					Columns[COLUMN_PREJOIN].Visible = false;
				}
			}

			AdjustDeleteColumn();

			UpdateChoiceHeaderUI();

			this.ResumeLayout();
		}

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 AddConstraint
		//-------------------------------------------------------------------------------------------------		
		public void AddConstraint(OdxConstraint constr)
		{
			// Rows.Add returns the new index; the Tag links the row to its constraint for saving
			// and clicks.
			DataGridViewRow row = Rows[Rows.Add()];
			row.Tag = constr;

			DisplayConstraintRow(row, constr);
		}

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 SaveChanges
		//-------------------------------------------------------------------------------------------------	
		public void SaveChanges()
		{
			// Writes the tagged constraints back in grid order, so any reordering in the grid is
			// saved.
			int newcount = 0;

			foreach (DataGridViewRow row in Rows)
			{
				OdxConstraint constr = row.Tag as OdxConstraint;
				if (constr != null)
					_odxTable.Constraints[newcount++] = constr;
			}

			// Example: an array of 4 and 3 tagged rows fills slots 0 to 2 in grid order, and then
			// a new array of length 3 replaces the old one.
			if (newcount != _odxTable.Constraints.Length)
			{
				OdxConstraint[] newArr = new OdxConstraint[newcount];
                for (int i = 0; i < newcount; i++)
				{
					newArr[i] = _odxTable.Constraints[i];
                }
				_odxTable.Constraints = newArr;			
			}

		}

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 Dispose (utility)
		//-------------------------------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The strike font exists only when the choice column was set up.
				if (_strikeFont != null)
					_strikeFont.Dispose();
			}
			base.Dispose(disposing);
		}

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			DisplayConstraintRow (utility)
		//-------------------------------------------------------------------------------------------------
		void DisplayConstraintRow(DataGridViewRow row, OdxConstraint constr)
		{
			// Each row starts checked, so no row is struck out until the user unchecks it.
			row.Cells[COLUMN_CHOICE].Value       = true;
            row.Cells[COLUMN_NAME].Value         = constr.Name;
			row.Cells[COLUMN_TYPE].Value         = constr.Type;
			row.Cells[COLUMN_COLUMNS].Value      = constr.ColumnNames;

            if (constr.ReferenceConstraint == null)
            {
                // Constraints without a reference show both reference cells empty.
                row.Cells[COLUMN_REF_TABLE].Value  = row.Cells[COLUMN_REF_CONSTR].Value  = null;
            }
			else
			{
                row.Cells[COLUMN_REF_TABLE].Value  = constr.ReferenceConstraint.Table.Name;
                row.Cells[COLUMN_REF_CONSTR].Value = constr.ReferenceConstraint.Name;
			}

			if (constr.Type == OdxConstraintType.Foreign)
			{
				// Checked when the foreign key already has a prejoined table.
				row.Cells[COLUMN_PREJOIN].Value = (constr.PrejoinedTable != null);
			}
			else
			{
				// so it will [hopefully be] excluded from save
				row.Cells[COLUMN_PREJOIN] = new DataGridViewTextBoxCell();
				// Other types get a read-only text cell in place of the checkbox, so they show no
				// prejoin box.
				row.Cells[COLUMN_PREJOIN].ReadOnly = true;
			}
		}

		//-------------------------------------------------------------------------------------------------
		//		CLASS: WelnetixGridConstraints
		//
		//			 OnCellContentClick (override to catch the options button)
		//-------------------------------------------------------------------------------------------------
			protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);

			// Header clicks give row index -1; a read-only grid ignores clicks.
			if (e.RowIndex < 0 || DataChanged == null)
				return;

			try
			{
				// Problems in any branch are caught at the end and shown in an error box.
				DataGridViewRow row = Rows[e.RowIndex];
				OdxConstraint constr = row.Tag as OdxConstraint;
				if (constr == null)
					throw new Exception("Internal error (null odxconstraint)");

				if (e.ColumnIndex == COLUMN_NAME)
				{
					// The page edits the constraint itself; when it reports a change, the row is
					// redrawn from the updated object.
					WelnetixPageConstraint constrPage = new WelnetixPageConstraint();

					constrPage.DataChanged += new EventHandler(
						(object s, EventArgs a) =>
						{
							DisplayConstraintRow(row, constr);

							//--------------------------
							// Force tree node refresh
							//--------------------------
							DataChanged(this, EventArgs.Empty);
						});

					constrPage.InitializePage(constr, _odxEnvironmentFile);
					constrPage.Show(row.Cells[e.ColumnIndex]);
				}
				else if (IsDeleteColumn(e.ColumnIndex))
				{
					// Deleting needs a DataDeleted subscriber; without one the delete cell does
					// nothing.
					if (DataDeleted != null)
					{
						// Whatever this reports on referenced constraints is shown by the catch
						// below.
						constr.CheckReferences("Unable to delete constraint");

						if (WelnetixMessageBox.ConfirmDelete(constr.Name))
						{
							// The constraint is removed from the table and from the grid, so
							// SaveChanges will not write it back.
							_odxTable.DeleteConstraint(constr);
							Rows.RemoveAt(row.Index);

							AdjustHeight();

							//--------------------------
							// Force tree node refresh
							//--------------------------
							DataChanged(this, EventArgs.Empty);
							// Raised after DataChanged, so listeners see the table already
							// changed.
							DataDeleted(this, EventArgs.Empty);
						}
					}
				}
				else if (e.ColumnIndex == _prejoinColumn.Index)
				{
					// The value is toggled here in code, and the new state is read back right
					// after.
					row.Cells[e.ColumnIndex].Value = !((bool)row.Cells[e.ColumnIndex].Value);

					if ((bool)row.Cells[e.ColumnIndex].Value)
					{
						// Keyed by the referenced table's name; adding stores the result on the
						// constraint, removing clears it.
						constr.PrejoinedTable = _odxTable.AddPrejoinedTable(constr.ReferenceConstraint.Table.Name);
					}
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
				WelnetixMessageBox.Error(ex);
			}

		}

		/// <summary>
		/// Table set by DisplayRows and changed by SaveChanges and clicks; it must be set before
		/// either is used.
		/// </summary>
		OdxTable     _odxTable;
		/// <summary>
		/// Created only in choice mode and disposed in Dispose.
		/// </summary>
		Font         _strikeFont;

		/// <summary>
		/// Kept so clicks can be matched to the prejoin column by its actual index.
		/// </summary>
		DataGridViewCheckBoxColumn _prejoinColumn;
	}
}
