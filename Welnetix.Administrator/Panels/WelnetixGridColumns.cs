/*
 * Shows the columns of one OdxTable as rows in a sortable grid so their datatype, index type,
 * index options and usage can be edited, and rows can be unchecked or deleted. Which grid columns
 * are editable depends on which public events have subscribers when Initialize runs, so handlers
 * must be attached first. After that, DisplayRows fills one row per table column. Each row keeps a
 * RowData in its Tag, holding the OdxColumn and the values it had when loaded. Edits go straight
 * onto the OdxColumn and set the matching changed flag. ResetChanges writes the stored values
 * back, and SaveChanges keeps only the checked columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Welnetix.OmniSearch.Windows;
using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
	/// <summary>
	/// A customizable data grid view control for use in designing an Welnetix Table.
	/// </summary>
	[ToolboxItem(false)]
	class WelnetixGridColumns : AutoSortDataGridView
	{
		// WelnetixGridColumns column designations.
		const int COLUMN_CHOICE			= 0;
		/// <summary>
		/// These indices must match the order in which Initialize adds the columns. A hidden
		/// placeholder column is added when a feature is off, so the later indices stay the same.
		/// </summary>
		const int COLUMN_NAME			= 1;
		const int COLUMN_DATATYPE		= 2;
		const int COLUMN_CARDINALITY	= 3;
		const int COLUMN_INDEX_TYPE		= 4;
		const int COLUMN_INDEX_OPTIONS	= 5;
		const int COLUMN_USAGE			= 6;

		/* WelnetixGridColumns's companion classes.
		 */

		class OriginalValue	{ public string value; public bool changed;
			/// <summary>
			/// Keeps the value a row had when it was loaded; changed is set once an edit writes a
			/// new value to the OdxColumn.
			/// </summary>
			public OriginalValue(string value) { this.value = value; changed = false; }
		};

		/// <summary>
		/// Kept in each row's Tag; every handler gets back to the table column through this and
		/// does nothing when the Tag is not a RowData.
		/// </summary>
		class RowData
		{
			public OdxColumn			odxColumn;
			public OriginalValue		datatype;
			public OriginalValue		usage;
			public OriginalValue		indexType;
			/// <summary>
			/// The Options array the index had at load time, or null when the column had no index;
			/// ResetChanges puts it back.
			/// </summary>
			public OdxIndexOptionType[]	indexOptions;
			public bool					indexOptionsChanged;
		};


		/* WelnetixGridColumns's events.
		 */

		/// <summary>
		/// Occurs when [name changed].
		/// </summary>
		public event DataGridViewCellEventHandler NameChanged;

		/// <summary>
		/// Occurs when [datatype changed].
		/// </summary>
		public event EventHandler DatatypeChanged;

		/// <summary>
		/// Occurs when [index type changed].
		/// </summary>
		public event EventHandler IndexTypeChanged;

		/// <summary>
		/// Occurs when [index options changed].
		/// </summary>
		public event EventHandler IndexOptionsChanged;

		/// <summary>
		/// Occurs when [usage changed].
		/// </summary>
		public event EventHandler UsageChanged;

		/// <summary>
		/// Occurs when [column deleted].
		/// </summary>
		public event EventHandler ColumnDeleted;

		/// <summary>
		/// Occurs when [column unchecked].
		/// </summary>
		public event EventHandler ColumnUnchecked;


		/* WelnetixGridColumns's instance variables.
		 */

		private OdxTable _odxTable;
		private bool	_advancedMode;
		/// <summary>
		/// Created only when the choice column is shown, so Dispose has to check it for null.
		/// </summary>
		private Font	_strikeFont;


		/* WelnetixGridColumns's public methods.
		 */

		/// <summary>
		/// Initializes WelnetixGridColumns according to its client schema.
		/// </summary>
		public void Initialize(WelnetixEnvironmentFile envFile)
		{
			// Each optional column is switched on by a subscriber to its event, so the layout is
			// fixed at the time this call is made.
			_advancedMode = envFile.AdvancedMode;

			SuspendLayout();

			// Initialize all the columns.
			if (ColumnUnchecked == null)
				AddColumn("Choice", "Choice", 0).Visible = false;
			else
			{
				AddChoiceColumn();
				ShowChoiceColumn = true;
				_strikeFont = new Font(Font, FontStyle.Strikeout);
				// Checked rows go back to the inherited font (null), and unchecked rows are struck
				// out. ColumnUnchecked is raised each time the checkbox changes.
				CheckedChanged += delegate(Object s, DataGridViewCellEventArgs e)
				{
					Rows[e.RowIndex].DefaultCellStyle.Font = (bool) this[e.ColumnIndex, e.RowIndex].Value ? null : _strikeFont;
					ColumnUnchecked(this, EventArgs.Empty);
				};
			}

			if (NameChanged == null)
			{
				DataGridViewColumn column = AddColumn("Name", "Column Name", 0);
				column.ReadOnly = true;
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				column.MinimumWidth = 110;
			}
			else
			{
				// A link column, so a click reaches OnCellContentClick, which opens the column
				// page.
				DataGridViewColumn column = AddLinkColumn("Name", "Column Name", 200);
				column.ReadOnly = true;
			}
			DataGridViewColumn datatypeColumn = AddColumn("Datatype", "Datatype", 0);
			datatypeColumn.ReadOnly = true;
			if (DatatypeChanged == null)
				datatypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			else
				RowTemplate.Height = 21;

			DataGridViewColumn cardinalityColumn = AddColumn("Cardinality", "Cardinality    ", 0);
			cardinalityColumn.ReadOnly = true;
			cardinalityColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			if (IndexTypeChanged == null)
			{
				AddColumn("Index", "Index", 0).Visible = false;
				AddColumn("IndexOptions", "Index Options", 0).Visible = false;
			}
			else
			{
				RowTemplate.Height = 21;

				// The list is "NONE" followed by the enum names. NAME is always removed, and WORD
				// and INDICATOR are removed too unless advanced mode is on.
				DataGridViewComboBoxColumn	typeColumn	= AddComboBoxColumn ("Index", "Index", 105, null);
				typeColumn.Items.Add ("NONE");
				typeColumn.Items.AddRange (WelnetixEnum.GetEnumStringValues (typeof (OdxIndexType)));
				if (!_advancedMode)
				{
					typeColumn.Items.Remove (OdxIndexType.WORD	    .ToString ());
					typeColumn.Items.Remove (OdxIndexType.INDICATOR	.ToString ());
				}
				typeColumn.Items.Remove (OdxIndexType.NAME	.ToString ());

				WelnetixIndexOptions.GridColumn optionsColumn = new WelnetixIndexOptions.GridColumn ();
				optionsColumn.Name		 = "IndexOptions";
				optionsColumn.HeaderText = "Index Options";
				optionsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				// Fill lets this column take the leftover width; usage uses Fill only when it is
				// editable.
				Columns.Add (optionsColumn);
			}

			if (UsageChanged == null)
				AddColumn("Usage", "Usage", 0).ReadOnly = true;
			else
			{
				DataGridViewComboBoxColumn usageColumn = AddComboBoxColumn("Usage", "Usage", 0, envFile.OdxConnection.Usages);
				usageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}

			if (ColumnDeleted != null)
			{
				AddOrderColumn();
				// The order and delete columns come after index 6, so the fixed column constants
				// still apply.
				AddDeleteColumn(COLUMN_NAME);
			}

			// EditOnEnter opens combo editors on the first click, which makes
			// OnEditingControlShowing run and attach the change handlers.
			if (!ReadOnly) EditMode = DataGridViewEditMode.EditOnEnter;

			ResumeLayout();
		}

		/// <summary>
		/// Displays all the columns of the specified table, creating a new row for each column.
		/// </summary>
		public void DisplayRows(OdxTable odxTable)
		{
			// SaveChanges and deletion later work on this table.
			_odxTable = odxTable;

			SuspendLayout();

			Rows.Clear();
			foreach (OdxColumn column in odxTable.Columns)
				AddColumn(column);
			// Called once after all rows are added, not once for each row.
			AdjustDeleteColumn();
			UpdateChoiceHeaderUI();

			ResumeLayout();
		}

		/// <summary>
		/// Adds a column row.
		/// </summary>
		public void AddColumn (OdxColumn odxColumn)
		{
			DataGridViewRow row = Rows[Rows.Add()];
			RowData data = new RowData ();
			data.odxColumn	= odxColumn;
			// Snapshots of the loaded values; ResetChanges writes these back for any field marked
			// changed.
			data.datatype	= new OriginalValue (odxColumn.Datatype.ToString ());
			data.usage		= new OriginalValue (odxColumn.Usage);
			if (odxColumn.Index == null)
			{
				// An empty index type means no index; ChangeIndexType is given the same empty
				// string when "NONE" is chosen.
				data.indexType		= new OriginalValue (string.Empty);
				data.indexOptions	= null;
			}
			else
			{
				data.indexType		= new OriginalValue (odxColumn.Index.Type.ToString ());
				data.indexOptions	= odxColumn.Index.Options;
			}
			row.Tag = data;

			DisplayColumnRow (row, odxColumn, false);
		}

		/// <summary>
		/// Updates a column row.
		/// </summary>
		public void UpdateColumnRow (OdxColumn odxColumn)
		{
			foreach (DataGridViewRow row in Rows)
			{
				RowData data = row.Tag as RowData;
				// Rows are matched by column name, and only the first match is redrawn.
				if (data != null && data.odxColumn.Name == odxColumn.Name)
				{
					DisplayColumnRow (row, odxColumn, true);
					break;
				}
			}
		}

		/// <summary>
		/// Commits all changes made and updates data pointers.
		/// </summary>
		public void ResetChanges()
		{
			// For each field flagged changed, the load-time value is written back to the
			// OdxColumn. The flags themselves are left as they are.
			foreach (DataGridViewRow row in Rows)
			{
				RowData data = row.Tag as RowData;
				if (data != null)
				{
					if (data.datatype.changed)
						data.odxColumn.Datatype	.SetDatatype(new OdxColumnDatatype(data.datatype.value));

					if (data.usage.changed)
						data.odxColumn.Usage = data.usage.value;

					if (data.indexType.changed)
						data.odxColumn.ChangeIndexType(data.indexType.value);
					// Options are written back only while the column still has an index.
					if (data.odxColumn.Index != null && data.indexOptionsChanged)
						data.odxColumn.Index.Options = data.indexOptions;
				}
			}
		}

		/// <summary>
		/// Removes the unchecked columns from the data grid view and saves to the current Welnetix Table.
		/// </summary>
		public void SaveChanges()
		{
			int saveCount = 0;
			// Checked columns are moved to the front of the table array in grid order. For
			// example, with five columns and rows 2 and 4 unchecked, slots 0 to 2 get rows 1, 3
			// and 5, and saveCount ends at 3.
			foreach (DataGridViewRow row in Rows)
			{
				if ((bool) row.Cells[COLUMN_CHOICE].Value)
				{
					RowData data = row.Tag as RowData;
					if (data != null)
					{
						_odxTable.Columns[saveCount] = data.odxColumn;
						saveCount++;
					}
				}
			}
			// The array is copied into a shorter one only when some rows were unchecked or
			// deleted.
			if (saveCount != _odxTable.Columns.Length)
			{
				OdxColumn []odxColumns = new OdxColumn[saveCount];
				for (int i=0; i < saveCount; i++)
					odxColumns[i] = _odxTable.Columns[i];
				_odxTable.Columns = odxColumns;
			}
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing  &&  _strikeFont != null)
				_strikeFont.Dispose ();
			base.Dispose (disposing);
		}


		/* WelnetixGridColumns's private methods.
		 */

		private void DisplayColumnRow (DataGridViewRow row, OdxColumn odxColumn, bool refresh)
		{
			// Cardinality comes from the first node only; no node or a value of zero leaves the
			// cell blank.
			OdxColumnNode node = odxColumn.Nodes.Length > 0 ? odxColumn.Nodes[0] : null;
			// Redrawing a row always checks its choice box again.
			row.Cells[COLUMN_CHOICE	     ].Value = true;
			row.Cells[COLUMN_NAME	     ].Value = odxColumn.Name;
			row.Cells[COLUMN_DATATYPE	 ].Value = odxColumn.Datatype.ToString ();
			row.Cells[COLUMN_CARDINALITY ].Value = (node == null  ||  node.Cardinality == 0) ? null : node.Cardinality.ToString ();
			// The index cells are filled only when index editing is enabled, since the columns are
			// hidden otherwise.
			if (Columns[COLUMN_INDEX_TYPE].Visible)
			{
				// A column without a simple index shows "NONE", which matches the first combo
				// entry.
				row.Cells[COLUMN_INDEX_TYPE    ].Value = odxColumn.hasSimpleIndex ? odxColumn.Index.Type.ToString () : "NONE";

				// An existing options cell value is kept and pointed at the new index, so an
				// editor bound to it keeps the same object.
				WelnetixIndexOptions indexOptions = row.Cells[COLUMN_INDEX_OPTIONS].Value as WelnetixIndexOptions;
				if (indexOptions == null)
					row.Cells[COLUMN_INDEX_OPTIONS].Value = new WelnetixIndexOptions (odxColumn.Index, _advancedMode);
				else
					indexOptions.OdxIndex = odxColumn.Index;
			}
			row.Cells[COLUMN_USAGE].Value = odxColumn.Usage;
			if (refresh) Refresh ();
		}

		void OnIndexTypeChanged (object sender, EventArgs e)
		{
			if (CurrentRow == null) return;
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null) return;
			RowData data = CurrentRow.Tag as RowData;
			if (data == null) return;

			data.indexType.changed = true;
			// The index type is changed on the OdxColumn at once, and the row is redrawn so the
			// options cell reflects the new index.
			data.odxColumn.ChangeIndexType (comboBox.Text == "NONE" ? string.Empty : comboBox.Text);
            DisplayColumnRow (CurrentRow, data.odxColumn, true);
            // Raised without a null check because this handler is attached only when
            // IndexTypeChanged has subscribers.
            IndexTypeChanged (sender, e);
		}

		void OnIndexOptionsChanged (object sender, EventArgs e)
		{
			if (CurrentRow == null) return;
			RowData data = CurrentRow.Tag as RowData;
			if (data == null) return;

			// Only a flag is set here; the options editor already changed the data.
			data.indexOptionsChanged = true;
			IndexOptionsChanged (sender, e);
		}

		void OnUsageChanged(object sender, EventArgs e)
		{
			if (CurrentRow == null) return;
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null) return;
			RowData data = CurrentRow.Tag as RowData;
			if (data == null) return;

			// The event is raised only when the selected text differs from the current usage, so
			// picking the same value again does nothing.
			if (data.odxColumn.Usage != comboBox.Text)
			{
				data.usage.changed   = true;
				data.odxColumn.Usage = comboBox.Text;
				UsageChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnEditingControlShowing (DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing (e);

			// A combo editing control is shared by the index and usage columns, so each case
			// removes the other column's handler before attaching its own.
			switch (CurrentCell.ColumnIndex)
			{
				case COLUMN_INDEX_TYPE:
					if (IndexTypeChanged != null)
					{
						ComboBox comboBox = e.Control as ComboBox;
						if (comboBox != null)
						{
							// Editing controls are reused between cells, so the handlers are removed
							// before this one is added, which keeps it attached only once.
							comboBox.SelectedIndexChanged -= new EventHandler (OnUsageChanged);
							comboBox.SelectedIndexChanged -= new EventHandler (OnIndexTypeChanged);
							comboBox.SelectedIndexChanged += new EventHandler (OnIndexTypeChanged);
						}
					}
					break;

				case COLUMN_INDEX_OPTIONS:
					if (IndexOptionsChanged != null)
					{
						WelnetixIndexOptions.EditingControl editControl = e.Control as WelnetixIndexOptions.EditingControl;
						if (editControl != null)
						{
							// Removing first and then adding keeps exactly one DataChanged handler
							// on a reused editor.
							editControl.DataChanged -= new EventHandler (OnIndexOptionsChanged);
							editControl.DataChanged += new EventHandler (OnIndexOptionsChanged);
						}
					}
					break;

				case COLUMN_USAGE:
					if (UsageChanged != null)
					{
						ComboBox comboBox = e.Control as ComboBox;
						if (comboBox != null)
						{
							comboBox.SelectedIndexChanged -= new EventHandler(OnIndexTypeChanged);
							comboBox.SelectedIndexChanged -= new EventHandler(OnUsageChanged);
							comboBox.SelectedIndexChanged += new EventHandler(OnUsageChanged);
						}
					}
					break;
			}
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);

			// Datatype cells are read-only, so editing is done through a pop-up that opens on
			// click, and only when DatatypeChanged has subscribers.
			if (DatatypeChanged != null  &&  e.RowIndex >= 0  &&  e.ColumnIndex == COLUMN_DATATYPE)
			{
				DataGridViewRow row = Rows[e.RowIndex];
				RowData data = row.Tag as RowData;
				if (data == null) return;

				WelnetixDatatype dropDownDatatype = new WelnetixDatatype();
				dropDownDatatype.Initialize(data.odxColumn);
				dropDownDatatype.ValueChanged += delegate(object o, EventArgs a)
				{
					OdxColumnDatatype newType = new OdxColumnDatatype(dropDownDatatype.Text);
					// Text that does not parse to a datatype (type NONE) is replaced with the
					// current datatype, and the edit stays open.
					if (newType.Type == OdxColumnDatatypeType.NONE)
					{
						dropDownDatatype.Text = data.odxColumn.Datatype.ToString();
						return;
					}
					// A change counts only when the type or length differs. In both that case and
					// the unchanged case, the cell edit is ended.
					if (newType.Type != data.odxColumn.Datatype.Type  ||  newType.Length != data.odxColumn.Datatype.Length)
					{
						data.odxColumn.Datatype.SetDatatype(newType);
						dropDownDatatype.Text = data.odxColumn.Datatype.ToString();
						row.Cells[COLUMN_DATATYPE].Value = data.odxColumn.Datatype.ToString();
						data.datatype.changed = true;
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

			if (e.RowIndex < 0) return;

			DataGridViewRow row = Rows[e.RowIndex];
			RowData data = row.Tag as RowData;
			if (data == null) return;
			OdxColumn odxColumn = data.odxColumn;
			if (odxColumn == null) return;

			try
			{
				if (e.ColumnIndex == COLUMN_NAME)
				{
					if (NameChanged == null) return;

					WelnetixPageColumn page = new WelnetixPageColumn();
					page.DataChanged += delegate(Object s, EventArgs a)
					{
						// The column page edits odxColumn directly; after that the row is redrawn
						// from it and NameChanged gets the original click arguments.
						NameChanged(this, e);
						DisplayColumnRow(row, odxColumn, true);
					};
					page.InitializePage(odxColumn, _advancedMode);
					page.Show(row.Cells[e.ColumnIndex]);
				}
				else
				if (IsDeleteColumn(e.ColumnIndex))
				{
					if (ColumnDeleted == null) return;

					// This runs before confirmation, so any exception it throws skips the prompt
					// and is shown through the error box below.
					odxColumn.CheckReferences();
					if (WelnetixMessageBox.ConfirmDelete(odxColumn.Name))
					{
						// The column is removed from the table and its row from the grid, then the
						// grid height is adjusted before ColumnDeleted is raised.
						_odxTable.DeleteColumn(odxColumn);
						Rows.RemoveAt(row.Index);
						AdjustHeight(0);
						ColumnDeleted (this, EventArgs.Empty);
					}
				}
			}
			catch (Exception exception)
			{
				WelnetixMessageBox.Error(exception);
			}
		}
	}
}
