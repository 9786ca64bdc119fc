/*
 * Keeps a set of option flags that edit an OdxIndex through Windows Forms check boxes and combo
 * boxes, and puts it in a DataGridView column. Refresh reads OdxIndex.Options into the private
 * flags, and the UpdateContent override writes the flags back as a new Options array. BindOptions
 * must run before UpdateUI, because UpdateUI uses every bound check box; ClearBindings drops them
 * so that later Refresh calls leave the UI alone. The nested grid types show ToString() in a cell
 * and open an options page whose changes mark the cell dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
	internal class WelnetixIndexOptions : WelnetixUserData
	{
		/// <summary>
		/// Mirrors of OdxIndex.Options entries; PrejoinedTable has no flag because it is derived
		/// from OwnerTable in UpdateContent.
		/// </summary>
		private bool _keywording;
		private bool _proximity;
		private bool _bitmap;
		private bool _standalone;
		private bool _recordComplex;
		private bool _excluded;
		private bool _phonetic;

		private CheckBox _cbCase;
		private CheckBox _cbKeyword;
		private CheckBox _cbProximity;
		private CheckBox _cbBitmap;
		private CheckBox _cbStandalone;
		private CheckBox _cbExcluded;
		private CheckBox _cbPhonetic;

		private OdxIndex _odxIndex;
		private bool _advancedMode;
		/// <summary>
		/// Set while code changes check boxes itself, so the case handlers ignore those changes and
		/// do not write back to the index or raise DataChanged.
		/// </summary>
		private bool _inProgress = false;

		public bool Keywording { get { return _keywording; } set { _keywording = value; } }
		public bool Proximity { get { return _proximity; } set { _proximity = value; } }
		public bool Bitmap { get { return _bitmap; } set { _bitmap = value; } }
		public bool Standalone { get { return _standalone; } set { _standalone = value; } }
		public bool RecordComplex { get { return _recordComplex; } set { _recordComplex = value; } }
		public bool Excluded { get { return _excluded; } set { _excluded = value; } }
		public bool Phonetic { get { return _phonetic; } set { _phonetic = value; } }
		/// <summary>
		/// Assigning a new index calls Refresh, so the flags always come from the current index's
		/// Options.
		/// </summary>
		public OdxIndex OdxIndex { get { return _odxIndex; } set { _odxIndex = value; Refresh(); } }
		public bool AdvancedMode { get { return _advancedMode; } }


		public WelnetixIndexOptions(OdxIndex odxIndex, bool advancedMode)
		{
			_odxIndex = odxIndex;
			_advancedMode = advancedMode;
			Refresh();
		}


		/// <summary>
		/// Stores the check boxes so UpdateUI can reach them later, then fills them with
		/// _inProgress set so that doing so changes no data.
		/// </summary>
		public void BindOptions(CheckBox cbCase, CheckBox cbKeyword, CheckBox cbProximity, CheckBox cbBitmap, CheckBox cbStandalone, CheckBox cbExcluded, CheckBox cbPhonetic)
		{
			try
			{
				_inProgress = true;

				_cbCase = cbCase;
				_cbKeyword = cbKeyword;
				_cbProximity = cbProximity;
				_cbBitmap = cbBitmap;
				_cbStandalone = cbStandalone;
				_cbExcluded = cbExcluded;
				_cbPhonetic = cbPhonetic;

				if (_odxIndex != null)
				{
					// Key and File indexes get no case handler, so the case box changes nothing
					// for them.
					switch(_odxIndex.Type)
					{
						case OdxIndexType.Table:
							// Table indexes use a two-state box: checked means Insensitive and
							// unchecked means Sensitive.
							cbCase.CheckedChanged += (s, a) =>
							{
								if (_inProgress) return;
								_odxIndex.CaseInsensitive = cbCase.Checked ? OdxIndexCaseType.Insensitive : OdxIndexCaseType.Sensitive;
								OnDataChanged(EventArgs.Empty);
							};
							break;

						case OdxIndexType.Word:
						case OdxIndexType.Name:
							// Word and Name indexes use a three-state box; Indeterminate maps to
							// OdxIndexCaseType.Both.
							cbCase.CheckStateChanged += (s, a) =>
							{
								if (_inProgress) return;
								switch(cbCase.CheckState)
								{
									case CheckState.Checked: OdxIndex.CaseInsensitive = OdxIndexCaseType.Insensitive; break;
									case CheckState.Unchecked: OdxIndex.CaseInsensitive = OdxIndexCaseType.Sensitive; break;
									case CheckState.Indeterminate: OdxIndex.CaseInsensitive = OdxIndexCaseType.Both; break;
								}
								OnDataChanged(EventArgs.Empty);
							};
							break;
					}
				}

				// Called with true here, while UpdateUI calls Bind on the same boxes with false.
				Bind(cbKeyword, "Keywording", true);
				Bind(cbProximity, "Proximity", true);
				Bind(cbBitmap, "Bitmap", true);
				Bind(cbStandalone, "Standalone", true);
				Bind(cbExcluded, "Excluded", true);
				Bind(cbPhonetic, "Phonetic", true);

				UpdateUI();
			}
			finally
			{
				_inProgress = false;
			}
		}

		/// <summary>
		/// Lets a Table index be prejoined to one of its parent tables; every other index type, and
		/// a table with no parents, gets all three controls disabled.
		/// </summary>
		public void BindIndexPrejoined(Label lblPrejoined, ComboBox cbPrejoined, CheckBox cbRecordComplex)
		{
			if (_odxIndex == null || _odxIndex.Type != OdxIndexType.Table || !_odxIndex.Table.HasParentTables)
			{
				lblPrejoined.Enabled = cbPrejoined.Enabled = cbRecordComplex.Enabled = false;
				return;
			}

			cbPrejoined.Items.Clear();
			// The leading empty item is the "no prejoin" choice. Because it is a string, the
			// handler's "as OdxTable" yields null for it and resets OwnerTable to the index's own
			// table.
			cbPrejoined.Items.Add(string.Empty);
			cbPrejoined.Items.AddRange(_odxIndex.Table.ParentTables);
			// Shows empty text when there is no owner table or it is the index's own table, so
			// that case reads the same as choosing the empty item.
			cbPrejoined.Text = _odxIndex.OwnerTable == null || _odxIndex.OwnerTable == _odxIndex.Table ? string.Empty : _odxIndex.OwnerTable.Name; 

			cbPrejoined.SelectedIndexChanged += (s, a) =>
			{
				if (cbPrejoined.SelectedItem as OdxTable == null)
				{
					cbRecordComplex.Enabled = false;
					_odxIndex.OwnerTable = _odxIndex.Table;
				}
				else
				{
					cbRecordComplex.Enabled = true;
					_odxIndex.OwnerTable = cbPrejoined.SelectedItem as OdxTable;
				}

				OnDataChanged(EventArgs.Empty);
			};
			Bind(cbRecordComplex, "RecordComplex", true);
			// RecordComplex only makes sense with a prejoined table, so the box starts enabled
			// only when a parent table name is shown.
			cbRecordComplex.Enabled = !string.IsNullOrWhiteSpace(cbPrejoined.Text);
		}

		public void BindIndexGroup(Label lblGroup, ComboBox cbGroup)
		{
			// The && stops before _odxIndex.Table is read when there is no index; an empty group
			// list disables both controls.
			lblGroup.Enabled = cbGroup.Enabled = _odxIndex != null && _odxIndex.Table.Database.IndexGroups.Length > 0;
			if (cbGroup.Enabled)
			{
				cbGroup.Items.Add(string.Empty);
				cbGroup.Items.AddRange(_odxIndex.Table.Database.IndexGroups);

				if (_odxIndex.IndexGroup != null)
				{
					cbGroup.Text = _odxIndex.IndexGroup.Name;
				}

				cbGroup.SelectedIndexChanged += (s, a) =>
				{
					// The empty first item casts to null, which clears the index group.
					_odxIndex.IndexGroup = cbGroup.SelectedItem as OdxIndexGroup;
					OnDataChanged(EventArgs.Empty);
				};
			}
		}
		
		

		/// <summary>
		/// Rebuilds Options from the flags in a fixed order. Keywording, Proximity and Excluded are
		/// kept only for Table indexes, while Bitmap, Standalone and Phonetic are kept for every
		/// type. Example: a Table index with keywording and phonetic set, owned by a parent table,
		/// with recordComplex false gives [Keywording, Phonetic, PrejoinedTable].
		/// </summary>
		protected override void UpdateContent()
		{
			if (_odxIndex == null)
			{
				return;
			}

			List<OdxIndexOptionType> options = new List<OdxIndexOptionType>();
			if (_odxIndex.Type == OdxIndexType.Table)
			{
				if (_keywording) options.Add(OdxIndexOptionType.Keywording);
				if (_proximity) options.Add(OdxIndexOptionType.Proximity);
				if (_excluded) options.Add(OdxIndexOptionType.Excluded);
			}

			if (_bitmap) options.Add(OdxIndexOptionType.Bitmap);
			if (_standalone) options.Add(OdxIndexOptionType.Standalone);
			if (_phonetic) options.Add(OdxIndexOptionType.Phonetic);

			// A different owner table means a prejoin, which is stored either as RecordComplex or
			// as a plain PrejoinedTable.
			if (_odxIndex.OwnerTable != null && _odxIndex.OwnerTable != _odxIndex.Table)
			{
				if (_recordComplex) options.Add(OdxIndexOptionType.RecordComplex);
				else		   		options.Add(OdxIndexOptionType.PrejoinedTable);
			}

			_odxIndex.Options = options.ToArray();
		}

		/// <summary>
		/// Builds a comma-separated summary for the grid cell. Example: a Word index with case
		/// Insensitive, options [Phonetic] and group G gives "case_insensitive, phonetic,
		/// index_group=G".
		/// </summary>
		public override string ToString()
		{
			if (_odxIndex == null || _odxIndex.Type == OdxIndexType.File) return string.Empty;

			StringBuilder sb = new StringBuilder();
			if (_odxIndex.Type != OdxIndexType.Key)
			{
				// Key indexes get no case prefix; any value other than Sensitive, Both included,
				// prints as case_insensitive.
				if (_odxIndex.CaseInsensitive == OdxIndexCaseType.Sensitive) sb.Append("case_sensitive, ");
				else sb.Append("case_insensitive, ");
			}

			foreach (OdxIndexOptionType option in _odxIndex.Options)
			{
				sb.Append(string.Format("{0}, ", option.ToString().ToLower()));
			}

			if (_odxIndex.OwnerTable != null && _odxIndex.OwnerTable != _odxIndex.Table)
			{
				sb.Append(string.Format("prejoin {0}, ", _odxIndex.OwnerTable.Name));
			}

			if (_odxIndex.IndexGroup != null)
			{
				sb.Append(string.Format("index_group={0}, ", _odxIndex.IndexGroup.Name));
			}


			// Drops the trailing ", " left by the last item; an empty builder stays empty.
			if (sb.Length > 0) sb.Length -= 2;
			return sb.ToString();
		}

		/// <summary>
		/// Once these are null, Refresh skips UpdateUI. BindOptions must run again before UpdateUI
		/// is used.
		/// </summary>
		public void ClearBindings()
		{
			_cbCase = _cbKeyword = _cbProximity = _cbBitmap = _cbStandalone = _cbExcluded = _cbPhonetic = null;
		}

		public void Refresh()
		{
			// All flags are cleared first so that options missing from the index read as false.
			_bitmap = _excluded = _keywording = _phonetic = _proximity = _recordComplex = _standalone = false;
			if (_odxIndex != null)
			{
				foreach (OdxIndexOptionType option in _odxIndex.Options)
				{
					switch(option)
					{
						case OdxIndexOptionType.Bitmap:				_bitmap = true;		break;
						case OdxIndexOptionType.Excluded:			_excluded = true;	break;
						case OdxIndexOptionType.Keywording:			_keywording = true; break;
						case OdxIndexOptionType.Phonetic:			_phonetic = true;	break;
						case OdxIndexOptionType.Proximity:			_proximity = true;	break;
						case OdxIndexOptionType.RecordComplex:		_recordComplex = true; break;
						case OdxIndexOptionType.Standalone:			_standalone = true;	break;
					}
				}
			}

			// _cbCase stands for the whole set of bound boxes, because BindOptions and
			// ClearBindings set and clear them together.
			if (_cbCase != null)
			{
				try
				{
					_inProgress = true;
					UpdateUI();
				}
				finally
				{
					_inProgress = false;
				}
			}
		}

		/// <summary>
		/// Sets the enabled and checked state of each box by index type; File and other types leave
		/// the boxes untouched. The caller must set _inProgress so that these assignments do not
		/// fire the case handlers as user edits.
		/// </summary>
		private void UpdateUI()
		{
			if (_odxIndex == null) return;

			switch (_odxIndex.Type)
			{
				case OdxIndexType.Table:
					_cbCase.Enabled = true;
					_cbCase.ThreeState = false;
					// Both Insensitive and Both show as checked in the two-state Table box.
					_cbCase.Checked = _odxIndex.CaseInsensitive != OdxIndexCaseType.Sensitive;

					_cbKeyword.Enabled = _cbProximity.Enabled = _cbBitmap.Enabled = _cbStandalone.Enabled = _cbExcluded.Enabled = _cbPhonetic.Enabled = true;
					Bind(_cbKeyword, "Keywording", false);
					Bind(_cbProximity, "Proximity", false);
					Bind(_cbBitmap, "Bitmap", false);
					Bind(_cbStandalone, "Standalone", false);
					Bind(_cbExcluded, "Excluded", false);
					Bind(_cbPhonetic, "Phonetic", false);
					break;

				case OdxIndexType.Key:
					// Key indexes allow only Bitmap and Standalone, so every other box is cleared
					// and disabled.
					_cbCase.Enabled = _cbCase.Checked = false;
					_cbBitmap.Enabled = _cbStandalone.Enabled = true;
					Bind(_cbBitmap, "Bitmap", false);
					Bind(_cbStandalone, "Standalone", false);

					_cbKeyword.Enabled = _cbKeyword.Checked = _cbProximity.Enabled = _cbProximity.Checked = _cbPhonetic.Enabled = _cbPhonetic.Checked = _cbExcluded.Enabled = _cbExcluded.Checked = false;
					break;

				case OdxIndexType.Word:
				case OdxIndexType.Name:
					_cbCase.Enabled = true;
					_cbCase.ThreeState = true;
					switch (_odxIndex.CaseInsensitive)
					{
						case OdxIndexCaseType.Insensitive: _cbCase.CheckState = CheckState.Checked; break;
						case OdxIndexCaseType.Sensitive: _cbCase.CheckState = CheckState.Unchecked; break;
						default: _cbCase.CheckState = CheckState.Indeterminate; break;
					}

					// Word and Name indexes show Keyword and Excluded as fixed checked states and
					// Proximity checked only for Name. Only Phonetic stays editable.
					_cbKeyword.Checked = _cbExcluded.Checked = true;
					_cbProximity.Checked = _odxIndex.Type == OdxIndexType.Name;
					_cbKeyword.Enabled = _cbProximity.Enabled = _cbBitmap.Enabled = _cbBitmap.Checked = _cbStandalone.Enabled = _cbStandalone.Checked = _cbExcluded.Enabled = false;
					_cbPhonetic.Enabled = true;
					Bind(_cbPhonetic, "Phonetic", false);
					break;
			}
		}


		#region Grid Controls

		/// <summary>
		/// DataGridView editing control that shows the options summary in a label with a "..."
		/// button beside it.
		/// </summary>
		[ToolboxItem(false)]
		internal class EditingControl : UserControl, IDataGridViewEditingControl
		{
			public event EventHandler DataChanged;

			private WelnetixIndexOptions _value;
			private DataGridView _dataGridView;
			private bool _valueChanged;
			private int _rowIndex;

			private Label _label;
			private Button _button;

			public WelnetixIndexOptions Value
			{
				get { return _value; }
				// The label is refreshed from ToString() each time the value is set. The button is
				// hidden when there is no value or index, or the index is a File index, which has
				// nothing to edit.
				set { _value = value; _label.Text = value == null ? string.Empty : value.ToString(); _button.Visible = _value != null && _value.OdxIndex != null && _value.OdxIndex.Type != OdxIndexType.File; }
			}

			/// <summary>
			/// The formatted value is the options object itself, not its text, which is why
			/// GridCell.ParseFormattedValue can return it unchanged.
			/// </summary>
			public object EditingControlFormattedValue { get { return this.Value; } set { this.Value = (WelnetixIndexOptions)value; } }
			public int EditingControlRowIndex { get { return _rowIndex; } set { _rowIndex = value; } }
			public bool RepositionEditingControlOnValueChange { get { return false; } }
			public DataGridView EditingControlDataGridView { get { return _dataGridView; } set { _dataGridView = value; } }
			public bool EditingControlValueChanged { get { return _valueChanged; } set { _valueChanged = value; } }
			public Cursor EditingPanelCursor { get { return this.Cursor; } }


			public EditingControl()
			{
				this.DoubleBuffered = true;
				_label = new Label();
				_label.Dock = DockStyle.Fill;
				_label.TextAlign = ContentAlignment.MiddleLeft;
				_label.AutoEllipsis = true;
				_label.AutoSize = false;
				_label.Margin = new Padding(0, 4, 0, 4);

				_button = new Button();
				_button.Margin = Padding.Empty;
				_button.Dock = DockStyle.Left;
				_button.Text = "...";
				_button.Width = 24;
				_button.Click += OnButtonClick;

				TableLayoutPanel p = new TableLayoutPanel();
				p.Margin = Padding.Empty;
				p.Dock = DockStyle.Fill;
				// The label column takes all remaining width, and the second column uses the
				// default style for the 24-pixel button.
				p.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
				p.ColumnStyles.Add(new ColumnStyle());
				p.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
				p.Controls.Add(_label, 0, 0);
				p.Controls.Add(_button, 1, 0);

				this.Controls.Add(p);
			}

			public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return this.EditingControlFormattedValue; }
			public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
			{
				this.Font = dataGridViewCellStyle.Font;
				this.ForeColor = dataGridViewCellStyle.ForeColor;
				this.BackColor = dataGridViewCellStyle.BackColor;
			}

			/// <summary>
			/// Keys the grid wants go to the grid; all other keys stay with this control.
			/// </summary>
			public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey) { return !dataGridViewWantsInputKey; }
			public void PrepareEditingControlForEdit(bool selectAll) { }

			/// <summary>
			/// Opens the options page on the same WelnetixIndexOptions instance, so its edits reach
			/// the index directly. Each DataChanged from the page updates the label, marks the
			/// current cell dirty and re-raises this control's DataChanged with the button click's
			/// sender and args.
			/// </summary>
			private void OnButtonClick(object sender, EventArgs e)
			{
				WelnetixPageIndexOptions dlg = new WelnetixPageIndexOptions(_value);
				dlg.DataChanged += (s, a) =>
				{
					_valueChanged = true;
					_label.Text = _value.ToString();
					EditingControlDataGridView.NotifyCurrentCellDirty(true);
					if (DataChanged != null)
					{
						DataChanged(sender, e);
					}
				};
				dlg.Show(_dataGridView.CurrentCell);
			}
		}

		/// <summary>
		/// Grid cell whose value is a WelnetixIndexOptions object and which edits through
		/// EditingControl; new rows start with null.
		/// </summary>
		[ToolboxItem(false)]
		internal class GridCell : DataGridViewTextBoxCell
		{
			public override Type EditType { get { return typeof(EditingControl); } }
			public override Type ValueType { get { return typeof(WelnetixIndexOptions); } }
			public override object DefaultNewRowValue { get { return null; } }

			public GridCell()
			{ }

			public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
			{
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
				EditingControl ec = this.DataGridView.EditingControl as EditingControl;

				// Hands the cell's options object straight to the editing control, which builds
				// its label and button state from it.
				ec.Value = (WelnetixIndexOptions)this.Value;
			}

			public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
			{
				return formattedValue;
			}
		}

		[ToolboxItem(false)]
		internal class GridColumn : DataGridViewColumn
		{
			public override DataGridViewCell CellTemplate
			{
				get { return base.CellTemplate; }
				// A null template is accepted; any other template must be of a type that GridCell
				// can be assigned to, or InvalidCastException is thrown.
				set { if (value != null && !value.GetType().IsAssignableFrom(typeof(GridCell))) { throw new InvalidCastException("Must be an WelnetixIndexOptions.GridCell"); } base.CellTemplate = value; }
			}

			public GridColumn() : base(new GridCell())
			{ WelnetixDataGridView.SetColumnHeaderColor(this); }
		}

		#endregion
	}
}
