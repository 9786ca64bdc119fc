/*
 * A grid control that lists an OdxTable's columns, one row per column. Which grid columns are
 * shown and editable depends on which events already have handlers when Initialize runs. Each
 * row's Tag holds a RowData that links the row to its live OdxColumn and keeps a snapshot of the
 * original datatype, usage and index settings. Edits are written straight into the OdxColumn and
 * raise the matching event. ResetChanges writes the flagged snapshots back, and SaveChanges cuts
 * the table's column list down to the checked rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnetix.Administrator.Properties;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
	[ToolboxItem(false)]
	internal class WelnetixGridColumns : WelnetixDataGridView
	{
		/// <summary>
		/// Holds a property's value as it was when the row was built; Changed is set once the grid
		/// edits that property, and ResetChanges restores only flagged values.
		/// </summary>
		private class OriginalValue
		{
			public string Value { get; set; }
			public bool Changed { get; set; }
			public OriginalValue() { Changed = false; }
		}

		/// <summary>
		/// Stored in row.Tag. OdxColumn is the object that edits go into; the other members are
		/// snapshots taken in AddColumn for ResetChanges.
		/// </summary>
		private class RowData
		{
			public OdxColumn OdxColumn { get; set; }
			public OriginalValue Datatype { get; set; }
			public OriginalValue Usage { get; set; }
			public OriginalValue IndexType { get; set; }
			/// <summary>
			/// The options of the column's simple index when the row was built, or null when it had
			/// none.
			/// </summary>
			public OdxIndexOptionType[] IndexOptions { get; set; }
			public bool IndexOptionsChanged { get; set; }
		}

		/// <summary>
		/// Cell indexes used throughout; they follow the order in which Initialize adds columns,
		/// which every branch keeps by adding a hidden placeholder where a feature is off.
		/// </summary>
		private const int COLUMN_CHOICE = 0;
		private const int COLUMN_NAME = 1;
		private const int COLUMN_DATATYPE = 2;
		private const int COLUMN_CARDINALITY = 3;
		private const int COLUMN_INDEX_TYPE = 4;
		private const int COLUMN_INDEX_OPTIONS = 5;
		private const int COLUMN_USAGE = 6;
		private const int COLUMN_EDIT = 7;
		private const int COLUMN_DELETE = 8;

		/// <summary>
		/// Which of these events have handlers when Initialize runs decides the grid's columns, so
		/// subscribe before calling Initialize; handlers added later do not add columns.
		/// </summary>
		public event DataGridViewCellEventHandler NameChanged;
		public event EventHandler DatatypeChanged;
		public event EventHandler IndexTypeChanged;
		public event EventHandler IndexOptionsChanged;
		public event EventHandler UsageChanged;
		public event EventHandler ColumnDeleted;
		public event EventHandler ColumnUnchecked;

		private OdxTable _odxTable;
		private WelnetixEnvironmentFile _odxEnvironmentFile;
		/// <summary>
		/// Created only when ColumnUnchecked has a handler, and disposed in Dispose.
		/// </summary>
		private Font _strikeFont;

		public void Initialize(WelnetixEnvironmentFile envFile)
		{
			_odxEnvironmentFile = envFile;
			SuspendLayout();

			// Without a ColumnUnchecked handler a hidden Choice column still takes position 0, so
			// COLUMN_NAME and the later indexes stay correct.
			if (ColumnUnchecked == null)
			{
				AddColumn("Choice", "Choice", 0, DataGridViewContentAlignment.NotSet).Visible = false;
			}
			else
			{
				AddChoiceColumn();
				ShowChoiceColumn = true;
				_strikeFont = new Font(Font, FontStyle.Strikeout);
				CheckedChanged += (s, a) =>
						{
							// Unchecking draws the row in strikeout; checking sets the row font to
							// null so the row inherits the grid's font again.
							Rows[a.RowIndex].DefaultCellStyle.Font = (bool)this[a.ColumnIndex, a.RowIndex].Value == true ? null : _strikeFont;
							ColumnUnchecked(this, EventArgs.Empty);
						};
			}

			DataGridViewColumn column;

			column = AddColumn("Name", "Column Name", 200, DataGridViewContentAlignment.NotSet);
			// With no NameChanged handler, the name column is read-only and sized to its content;
			// with one, it stays editable at width 200.
			if (NameChanged == null)
			{
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				column.MinimumWidth = 110;
				column.ReadOnly = true;
			}

			column = AddColumn("Datatype", "Datatype", 0, DataGridViewContentAlignment.NotSet);
			column.ReadOnly = true;
			if (DatatypeChanged == null)
			{
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			}
			else
			{
				RowTemplate.Height = 21;
			}

			column = AddColumn("Cardinality", "Cardinality    ", 0, DataGridViewContentAlignment.NotSet);
			column.ReadOnly = true;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			if (IndexTypeChanged == null)
			{
				AddColumn("Index", "Index", 0, DataGridViewContentAlignment.NotSet).Visible = false;
				AddColumn("IndexOptions", "Index Options", 0, DataGridViewContentAlignment.NotSet).Visible = false;
			}
			else
			{
				RowTemplate.Height = 21;
				WelnetixIndexOptions.GridColumn indexOptions;
				// The choices are "NONE" followed by the OdxIndexType names. RANGE is dropped
				// without an enterprise license, and SEGMENTED and FULLTEXTSEARCH are always
				// dropped. OnIndexTypeChanged maps "NONE" to an empty string.
				DataGridViewComboBoxColumn ddIndexType = AddComboBoxColumn("Index", "Index", 105, null);
				ddIndexType.Items.Add("NONE");
				ddIndexType.Items.AddRange(WelnetixEnum.GetEnumStringValues(typeof(OdxIndexType)));
				if (envFile.OdxConnection.IsEnterpriseLicense == false)
					ddIndexType.Items.Remove(OdxIndexType.RANGE.ToString());
				ddIndexType.Items.Remove(OdxIndexType.SEGMENTED.ToString());
				ddIndexType.Items.Remove(OdxIndexType.FULLTEXTSEARCH.ToString());
				indexOptions = new WelnetixIndexOptions.GridColumn {Name = "IndexOptions", HeaderText = "Index Options", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill};
				Columns.Add(indexOptions);
			}

			if (UsageChanged == null)
			{
				AddColumn("Usage", "Usage", 0, DataGridViewContentAlignment.NotSet).ReadOnly = true;
			}
			else
			{
				DataGridViewComboBoxColumn ddUsage = AddComboBoxColumn("Usage", "Usage", 0, envFile.OdxConnection.Usages);
				ddUsage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}

			if (NameChanged != null)
			{
				AddImageColumn("Edit", "", Resources.edit);
			}
			else
			{
				AddColumn("Edit", "", 0, DataGridViewContentAlignment.NotSet).Visible = false;
			}

			// The Delete image column and the order column are added only when ColumnDeleted has a
			// handler.
			if (ColumnDeleted != null)
			{
				AddImageColumn("Delete", "", Resources.delete);
				AddOrderColumn();
			}

			if (ReadOnly == false)
			{
				// EditOnEnter opens a cell's editor, such as a combo box, as soon as the cell
				// becomes current.
				EditMode = DataGridViewEditMode.EditOnEnter;
			}
			ResumeLayout();
		}

		public void DisplayRows(OdxTable odxTable)
		{
			// The table is kept for SaveChanges and for deleting columns; existing rows and their
			// snapshots are discarded.
			_odxTable = odxTable;
			SuspendLayout();
			Rows.Clear();
			foreach (OdxColumn odxColumn in odxTable.Columns)
			{
				AddColumn(odxColumn);
			}
			// Mono's grid begins editing a first new row before its values are set, and its editor
			// keeps that text: it is refreshed to show the name.
			if (IsCurrentCellInEditMode && CurrentCell.EditType != null)
			{
				RefreshEdit();
			}
			AdjustDeleteColumn();
			UpdateChoiceHeaderUI();

			ResumeLayout();
		}

		public void AddColumn(OdxColumn odxColumn)
		{
			// Appends a row and snapshots the column's datatype text, usage and index settings;
			// the index settings are null when there is no simple index.
			int rowIndex = Rows.Add();
			DataGridViewRow row = Rows[rowIndex];
			RowData rowData = new RowData {OdxColumn = odxColumn,
			                               Datatype = new OriginalValue {Value = odxColumn.Datatype.ToString()},
			                               Usage = new OriginalValue {Value = odxColumn.Usage},
			                               IndexType = new OriginalValue {Value = odxColumn.hasSimpleIndex ? odxColumn.Index.Type.ToString() : null},
			                               IndexOptions = odxColumn.hasSimpleIndex ? odxColumn.Index.Options : null,
				                           };
			row.Tag = rowData;
			DisplayColumnRow(row, odxColumn, false);
		}

		public void UpdateColumnRow(OdxColumn odxColumn)
		{
			// Redraws only the first row whose column has the same name; if no row matches,
			// nothing changes.
			foreach (DataGridViewRow row in Rows)
			{
				RowData existingRowData = row.Tag as RowData;
				if (existingRowData != null && existingRowData.OdxColumn.Name == odxColumn.Name)
				{
					DisplayColumnRow(row, odxColumn, true);
					break;
				}
			}
		}

		public void ResetChanges()
		{
			// Restores the snapshot of each flagged property into the row's OdxColumn. Flags are
			// not cleared and rows are not redrawn. Index type is restored before options, so an
			// index recreated by ChangeIndexType exists when its options are set back; options are
			// skipped if the column has no index by then.
			foreach (DataGridViewRow row in Rows)
			{
				RowData rowData = row.Tag as RowData;
				if (rowData != null)
				{
					if (rowData.Datatype.Changed)
					{
						rowData.OdxColumn.Datatype.SetDatatype(new OdxColumnDatatype(rowData.Datatype.Value));
					}
					if (rowData.Usage.Changed)
					{
						rowData.OdxColumn.Usage = rowData.Usage.Value;
					}
					if (rowData.IndexType.Changed)
					{
						rowData.OdxColumn.ChangeIndexType(rowData.IndexType.Value);
					}
					if (rowData.OdxColumn.Index != null && rowData.IndexOptionsChanged)
					{
						rowData.OdxColumn.Index.Options = rowData.IndexOptions;
					}
				}
			}
		}

		public void SaveChanges()
		{
			// Copies the OdxColumn of each checked row to the front of the table's existing array,
			// in grid order, then shrinks the array if fewer remain. For example, 5 rows with rows
			// 2 and 4 unchecked write rows 1, 3 and 5 into slots 0 to 2, and a new 3-element array
			// replaces the old one.
			int columnCount = 0;
			foreach (DataGridViewRow row in Rows)
			{
				// The cast relies on DisplayColumnRow having set every Choice cell to a bool.
				if ((bool) row.Cells[COLUMN_CHOICE].Value)
				{
					RowData rowData = row.Tag as RowData;
					if (rowData != null)
					{
						_odxTable.Columns[columnCount++] = rowData.OdxColumn;
					}
				}
			}
			if (columnCount != _odxTable.Columns.Length)
			{
				OdxColumn[] columns = new OdxColumn[columnCount];
				for (int i = 0; i < columnCount; i++)
				{
					columns[i] = _odxTable.Columns[i];
				}
				_odxTable.Columns = columns;
			}
		}

		public OdxColumn GetOdxColumn(int rowIndex)
		{
			RowData rowData = Rows[rowIndex].Tag as RowData;
			// Returns null for a row with no RowData.
			return rowData != null ? rowData.OdxColumn : null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _strikeFont != null)
			{
				_strikeFont.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Upper-cases an edited name and raises NameChanged once the typed text is committed.
		/// Mono raises no dirty-state event: WelnetixDataGridView calls it then.
		/// </summary>
		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);

			// Only edits to the name cell are handled; for example, "cust_id" becomes "CUST_ID",
			// and a null value becomes an empty string.
			if (CurrentCell.ColumnIndex == COLUMN_NAME)
			{
				// always force column names to be uppercase
				string columnNameUpper = CurrentCell.Value == null ? string.Empty : (string) CurrentCell.Value;
				columnNameUpper = columnNameUpper.ToUpper();
				CurrentCell.Value = columnNameUpper;
				// Mono's editor keeps the typed text, which a later commit would bring back.
				RefreshEdit();

				if (NameChanged != null)
				{
					DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
					NameChanged(this, args);
				}
			}
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);

			// One ComboBox editing control can be handed out for both the index and the usage
			// columns. So the other column's handler is detached, and this column's own handler is
			// removed before it is added, so it is never attached twice.
			switch (CurrentCell.ColumnIndex)
			{
				case COLUMN_INDEX_TYPE:
					if (IndexTypeChanged != null)
					{
						ComboBox indexType = e.Control as ComboBox;
						if (indexType != null)
						{
							indexType.SelectedIndexChanged -= OnUsageChanged;
							indexType.SelectedIndexChanged -= OnIndexTypeChanged;
							indexType.SelectedIndexChanged += OnIndexTypeChanged;
						}
					}
					break;

				case COLUMN_INDEX_OPTIONS:
					if (IndexOptionsChanged != null)
					{
						WelnetixIndexOptions.EditingControl indexOptions = e.Control as WelnetixIndexOptions.EditingControl;
						if (indexOptions != null)
						{
							indexOptions.DataChanged -= OnIndexOptionsChanged;
							indexOptions.DataChanged += OnIndexOptionsChanged;
						}
					}
					break;

				case COLUMN_USAGE:
					if (UsageChanged != null)
					{
						ComboBox indexUsage = e.Control as ComboBox;
						if (indexUsage != null)
						{
							indexUsage.SelectedIndexChanged -= OnIndexTypeChanged;
							indexUsage.SelectedIndexChanged -= OnUsageChanged;
							indexUsage.SelectedIndexChanged += OnUsageChanged;
						}
					}
					break;
			}
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);

			// Clicking a datatype cell opens a WelnetixDatatype drop-down over the cell, bound to
			// the row's OdxColumn.
			if (DatatypeChanged != null && e.RowIndex >= 0 && e.ColumnIndex == COLUMN_DATATYPE)
			{
				DataGridViewRow row = Rows[e.RowIndex];
				RowData rowData = row.Tag as RowData;
				if (rowData == null)
				{
					return;
				}

				WelnetixDatatype dropDownDatatype = new WelnetixDatatype();
				dropDownDatatype.Initialize(rowData.OdxColumn);
				dropDownDatatype.ValueChanged += (s, a) =>
				                                 	{
				                                 		OdxColumnDatatype newDatatype = new OdxColumnDatatype(dropDownDatatype.Text);
														// Text that does not parse to a datatype is replaced
														// by the column's current datatype.
														if (newDatatype.Type == OdxColumnDatatypeType.NONE)
				                                 		{
															// not a valid value, take it back
				                                 			dropDownDatatype.Text = rowData.OdxColumn.Datatype.ToString();
															return;
				                                 		}

				                                 		// Only a change in type or length updates the column
				                                 		// and the cell, flags the change and raises
				                                 		// DatatypeChanged; EndEdit runs in both cases.
				                                 		if (newDatatype.Type != rowData.OdxColumn.Datatype.Type || newDatatype.Length != rowData.OdxColumn.Datatype.Length)
				                                 		{
				                                 			rowData.OdxColumn.Datatype.SetDatatype(newDatatype);
				                                 			dropDownDatatype.Text = rowData.OdxColumn.Datatype.ToString();
				                                 			row.Cells[COLUMN_DATATYPE].Value = rowData.OdxColumn.Datatype.ToString();
				                                 			rowData.Datatype.Changed = true;
															DatatypeChanged(this, EventArgs.Empty);
														}
														EndEdit();
				                                 	};
				dropDownDatatype.Show(this, e.ColumnIndex, e.RowIndex);
			}
		}

		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);
			// Clicks on the header row are ignored.
			if (e.RowIndex < 0)
				return;
			try
			{
				if (e.ColumnIndex == COLUMN_EDIT)
				{
					EditColumn(e);
				}
				else if (e.ColumnIndex == COLUMN_DELETE)
				{
					if (ColumnDeleted == null)
						return;
					DataGridViewRow row = Rows[e.RowIndex];
					RowData rowData = row.Tag as RowData;
					if (rowData == null)
						return;
					try
					{
						// CheckReferences throws when the column cannot be deleted; its message is
						// shown as information and the delete stops.
						rowData.OdxColumn.CheckReferences();
					}
					catch (Exception ex)
					{
						WelnetixMessageBox.Info(ex.Message);
						return;
					}

					if (WelnetixMessageBox.ConfirmDelete(rowData.OdxColumn.Name))
					{
						// The column is removed from the table before its row, then the grid
						// height is adjusted and ColumnDeleted is raised.
						_odxTable.DeleteColumn(rowData.OdxColumn);
						Rows.RemoveAt(row.Index);
						AdjustHeight(0);
						ColumnDeleted(this, EventArgs.Empty);
					}
				}
			}
			catch(Exception ex)
			{
				// Any other exception from editing or deleting is shown as an error dialog rather
				// than propagated.
				WelnetixMessageBox.Error(ex);
			}
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0)
			{
				// edit column when user double-clicks on row
				EditColumn(e);
			}
		}

		void DisplayColumnRow(DataGridViewRow row, OdxColumn odxColumn, bool refresh)
		{
			// Cardinality comes from the column's first node; it is left blank when there are no
			// nodes or the value is 0.
			OdxColumnNode columnNode = odxColumn.Nodes.Length == 0 ? null : odxColumn.Nodes[0];

			// Every redraw checks the row again, including a row the user had unchecked.
			row.Cells[COLUMN_CHOICE].Value = true;
			row.Cells[COLUMN_NAME].Value = odxColumn.Name;
			row.Cells[COLUMN_DATATYPE].Value = odxColumn.Datatype.ToString();
			row.Cells[COLUMN_CARDINALITY].Value = columnNode == null || columnNode.Cardinality == 0 ? null : columnNode.Cardinality.ToString();
			// Index cells are filled only when the index column is visible, that is when
			// IndexTypeChanged had a handler.
			if (Columns[COLUMN_INDEX_TYPE].Visible == true)
			{
				row.Cells[COLUMN_INDEX_TYPE].Value = odxColumn.hasSimpleIndex ? odxColumn.Index.Type.ToString() : "NONE";
				
				WelnetixIndexOptions indexOptions = row.Cells[COLUMN_INDEX_OPTIONS].Value as WelnetixIndexOptions;
				if (indexOptions == null)
				{
					// The options cell holds a WelnetixIndexOptions object. It is created once per
					// row; later redraws point it at the column's current index, so it follows
					// index changes made by ChangeIndexType.
					row.Cells[COLUMN_INDEX_OPTIONS].Value = new WelnetixIndexOptions(odxColumn.hasSimpleIndex ? odxColumn.Index : null, _odxEnvironmentFile.AdvancedMode);
				}
				else
				{
					indexOptions.OdxIndex = odxColumn.Index;						// update the options real time
				}
			}
			row.Cells[COLUMN_USAGE].Value = odxColumn.Usage;

			if (refresh)
			{
				Refresh();
			}
		}

		void EditColumn(DataGridViewCellEventArgs e)
		{
			// Column editing is available only when NameChanged has a handler; rows without
			// RowData are ignored.
			if (NameChanged == null)
				return;
			DataGridViewRow row = Rows[e.RowIndex];
			RowData rowData = row.Tag as RowData;
			if (rowData == null)
				return;
			WelnetixPageColumn page = new WelnetixPageColumn();

			// When the page reports a change, NameChanged is raised with the args of the click
			// that opened it, and the row is redrawn from the edited column.
			page.DataChanged += (s, a) =>
			                    {
									NameChanged(this, e);
			                    	DisplayColumnRow(row, rowData.OdxColumn, true);
			                    };
			page.InitializePage(_odxEnvironmentFile, rowData.OdxColumn);
			page.Show(row.Cells[COLUMN_NAME]);
		}

		void OnIndexTypeChanged(object sender, EventArgs e)
		{
			if (CurrentRow == null)
				return;
			ComboBox indexType = sender as ComboBox;
			if (indexType == null)
				return;

			RowData rowData = CurrentRow.Tag as RowData;
			if (rowData == null)
				return;

			// The flag is set on every selection, even one that returns to the original type.
			// ChangeIndexType creates or removes the index, and the redraw then updates the
			// options cell to match.
			rowData.IndexType.Changed = true;
			rowData.OdxColumn.ChangeIndexType(indexType.Text == "NONE" ? "" : indexType.Text);	// create or delete indexes as appropriate for new type
			DisplayColumnRow(CurrentRow, rowData.OdxColumn, true);
			IndexTypeChanged(sender, e);
		}

		void OnIndexOptionsChanged(object sender, EventArgs e)
		{
			if (CurrentRow == null)
				return;
			RowData rowData = CurrentRow.Tag as RowData;
			if (rowData == null)
				return;

			// Only the flag is recorded here; the options are read from the editing control by its
			// own code.
			rowData.IndexOptionsChanged = true;
			IndexOptionsChanged(sender, e);
		}

		void OnUsageChanged(object sender, EventArgs e)
		{
			if (CurrentRow == null)
				return;
			ComboBox usageType = sender as ComboBox;
			if (usageType == null)
				return;

			RowData rowData = CurrentRow.Tag as RowData;
			if (rowData == null)
				return;

			// Selecting the usage the column already has neither flags a change nor raises
			// UsageChanged.
			if (rowData.OdxColumn.Usage != usageType.Text)
			{
				rowData.Usage.Changed = true;
				rowData.OdxColumn.Usage = usageType.Text;
				UsageChanged(this, EventArgs.Empty);
			}
		}
	}
}
