using System;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Welnetix.OmniSearch.Configuration
{
	/// <summary>
	/// Static helper that holds the quoting routine used by the criteria setters below.
	/// </summary>
	internal static class
	OmniSearchEntry
	{
		/// <summary>
		/// Returns the trimmed value with each single quote doubled, the form a SQL string literal
		/// needs; null passes through unchanged. For example " O'Neil " becomes "O''Neil".
		/// </summary>
		public static string
		FormatCriteria(string value)
		{
			if (value == null)
			{
				return value;
			}
			string criteria = value.Trim();
			if (criteria.IndexOf('\'') != -1)
			{
				//
				// Only bother if it has single quote.
				//
				char[] newValue = new char[criteria.Length * 2];
				char[] oldValue = criteria.ToCharArray();
				int newPosition = 0;
				for (int oldPosition = 0; oldPosition < oldValue.Length; oldPosition++)
				{
					if (oldValue[oldPosition] == '\'')
					{
						// The extra quote is written before the copied one, so "'" yields "''" and
						// newPosition advances by two for that character.
						newValue[newPosition++] = '\'';
					}
					newValue[newPosition++] = oldValue[oldPosition];
				}
				// Only the first newPosition characters were filled; the unused tail of the buffer
				// is discarded.
				criteria = new string(newValue, 0, newPosition);
			}
			return criteria;
		}
	}

	/// <summary>
	/// One stop on a slider: Value is its integer position, Data its text form, Message attached
	/// text, and Index its position in the parent array once matched by SetData or SetValue.
	/// </summary>
	[Serializable]
	public class	// Named ending in Entry because there is a slider.slider.
		SliderEntry
	{
		private string			_startRange;
		private string			_stopRange;
		private string			_startPosition;
		private string			_stopPosition;
		private long			_count;
		private int				_value;
		private string			_data;
		private string			_msg;
		private int				_index;

		public string			StartRange
		{
			// The range and position setters call Trim with no null check, so assigning null
			// throws a NullReferenceException.
			set { _startRange = value.Trim(); }
			get { return (_startRange); }
		}

		public string			StopRange
		{
			set { _stopRange = value.Trim(); }
			get { return (_stopRange); }
		}

		public string			StartPosition
		{
			set { _startPosition = value.Trim(); }
			get { return (_startPosition); }
		}

		public string			StopPosition
		{
			set { _stopPosition = value.Trim(); }
			get { return (_stopPosition); }
		}

		public long				Count
		{
			set { _count = value; }
			get { return (_count); }
		}

		public int				Value
		{
			set { _value = value; }
			get { return (_value); }
		}

		public string			Data
		{
			set { _data = value; }
			get { return (_data); }
		}

		public string			Message
		{
			set { _msg = value; }
			get { return (_msg); }
		}

		public int				Index
		{
			set { _index = value; }
			get { return (_index); }
		}

		/// <summary>
		/// _count and the four range and position strings keep their defaults, 0 and null.
		/// </summary>
		public
		SliderEntry()
		{
			_value = 0;
			_data = null;
			_msg = null;
			_index = 0;
		}

		public
		SliderEntry(int value)
			: this()
		{
			_value = value;
		}

		/// <summary>
		/// Copies only the per-stop fields; the range and position strings keep this instance's
		/// values. source must not be null.
		/// </summary>
		public void
		Copy(SliderEntry source)
		{
			_value = source.Value;
			_data = source.Data;
			_count = source.Count;
			_msg = source.Message;
			_index = source.Index;
		}

		/// <summary>
		/// With numericData, Value is parsed from data. Otherwise the first parent entry whose Data
		/// equals data supplies Index, Value and Message; with no match only _data changes and the
		/// other fields keep their earlier values.
		/// </summary>
		public void
		SetData(string data, SliderEntry[] parent, bool numericData)
		{
			_data = data;
			if (numericData)
			{
				// The parse result is ignored; text such as "abc" leaves Value at 0.
				int.TryParse(data, out _value);
				return;
			}
			// When parent holds duplicate Data, the first match wins. parent must not be null on
			// this path.
			for (int i = 0; i < parent.Length; i++)
			{
				if (parent[i].Data == data)
				{
					_index = i;
					_value = parent[i].Value;
					_msg = parent[i].Message;
					return;
				}
			}
		}

		/// <summary>
		/// Mirror of SetData keyed on the integer. In the numeric case dataFormat builds the text,
		/// e.g. "{0:N0}" with 1500 gives "1,500" under en-US culture; otherwise the first parent
		/// entry with an equal Value supplies Index, Data and Message.
		/// </summary>
		public void
		SetValue(int value, SliderEntry[] parent, bool numericData, string dataFormat)
		{
			_value = value;
			if (numericData)
			{
				_data = string.Format(dataFormat, value);
				return;
			}
			for (int i = 0; i < parent.Length; i++)
			{
				if (parent[i].Value == value)
				{
					_index = i;
					_data = parent[i].Data;
					_msg = parent[i].Message;
					return;
				}
			}
		}
	}

	/// <summary>
	/// One selectable value with its result count. The XmlIgnore properties follow the
	/// XmlSerializer convention where a property named XSpecified decides whether X is written.
	/// </summary>
	[Serializable]
	public class
		CheckBoxEntry
	{
		private string		_displayValue;
		private string		_criteriaValue;
		private bool		_selected;
		private long		_displayCount;
		private bool		_displayCountSpecified;

		public string	DisplayValue			// The query return value that will be displayed
		{											// to the search user in the checkbox.
			set { _displayValue = value == null ? null : value.Trim(); }
			get { return (_displayValue); }
		}

		public string	CriteriaValue			// The query return value that will be searched
		{											// for who that search is selected.
			// The stored criteria are trimmed and quote-doubled, so the getter returns the escaped
			// form rather than the assigned text.
			set { _criteriaValue = OmniSearchEntry.FormatCriteria(value); }
			get { return (_criteriaValue); }
		}

		public bool		Selected				// "'Selected' status override-able
		{											//  by config page ui."
			set { _selected = value; }
			get { return (_selected); }
		}

		/// <summary>
		/// Shares the _selected field with Selected, so XmlSerializer writes Selected only when it
		/// is true.
		/// </summary>
		[XmlIgnore]
		public bool		SelectedSpecified
		{
			set { _selected = value; }
			get { return (_selected); }
		}

		public long		DisplayCount			// The count or quantity value associated
		{											// with the DisplayValue.
			// Assigning any count, zero included, marks it as specified so XmlSerializer emits
			// DisplayCount.
			set { _displayCountSpecified = true; _displayCount = value; }
			get { return (_displayCount); }
		}

		[XmlIgnore]
		public bool		DisplayCountSpecified
		{
			set { _displayCountSpecified = value; }
			get { return (_displayCountSpecified); }
		}
	}

	/// <summary>
	/// Adds nothing; a drop-down item has the same shape as a checkbox item.
	/// </summary>
	public class
		DropDownEntry : CheckBoxEntry
	{
		
	}

	/// <summary>
	/// Radius values are stored as given, with no trimming or quote doubling.
	/// </summary>
	[Serializable]
	public class
		RadiusSearchEntry
	{
		private string	_latitude;
		private string	_longitude;
		private string	_distance;
		private long	_count;

		public string	Latitude
		{
			set { _latitude = value; }
			get { return (_latitude); }
		}

		public string	Longitude
		{
			set { _longitude = value; }
			get { return (_longitude); }
		}

		public string	Distance
		{
			set { _distance = value; }
			get { return (_distance); }
		}

		public long	Count
		{
			set { _count = value; }
			get { return (_count); }
		}
	}

	[Serializable]
	public class
		TextBoxEntry
	{
		private string		_text;
		private string		_criteriaValue;
		private long		_count;

		public string			Text
		{
			// Text keeps the raw input while CriteriaValue gets the escaped copy; both change
			// together here, and CriteriaValue has no setter of its own.
			set { _text = value; _criteriaValue = OmniSearchEntry.FormatCriteria(value); }
			get { return (_text); }
		}

		public string			CriteriaValue
		{
			get { return (_criteriaValue); }
		}

		public long				Count
		{
			set { _count = value; }
			get { return (_count); }
		}
	}

	[Serializable]
	public class
		OmniSearchSourceInfo
	{
		private string		_text;
		private string		_criteria;
		private long		_rowCount;

		public string		Text
		{
			// A null Text is kept as null; any other value is trimmed.
			set { _text = value == null ? null : value.Trim(); }
			get { return (_text); }
		}

		public string		Criteria
		{
			set { _criteria = OmniSearchEntry.FormatCriteria(value); }
			get { return (_criteria); }
		}

		public long			RowCount
		{
			set { _rowCount = value; }
			get { return (_rowCount); }
		}
	}

	/// <summary>
	/// Binds a handler delegate to the shared OmniSearchData so control events can be routed
	/// through ExecuteEvent.
	/// </summary>
	public class
		OmniSearchEvent
	{
		private OmniSearchDelegate	_routine;
		private OmniSearchData		_compositeData;

		public
		OmniSearchEvent(OmniSearchDelegate routine, OmniSearchData compositeData)
		{
			_routine = routine;
			_compositeData = compositeData;
		}

		/* 
		 *  Use this handler if the event args
		 *  are not BulletedListEventArgs.
		 */
		public void
		DoEvent(object sender, EventArgs e)
		{
			ExecuteEvent(sender, e);
		}

		/* 
		 *  Use this handler for navigation list
		 *  controls!!! The BulletedListEventArgs
		 *  type of argument is needed if the
		 *  BulletedList data source is based on
		 *  a DataTable. (such as in the case of a
		 *  SqlDataSource)
		 */
		public void
		DoEvent(object sender, BulletedListEventArgs e)
		{
			ExecuteEvent(sender, e);
		}

		/// <summary>
		/// The clock starts and a begin line naming the delegate's method is logged; the routine
		/// then runs with wrapped args and the view is pre-rendered. An exception is logged and
		/// rethrown with its stack intact, skipping PreRenderControl, while the finally block logs
		/// the end and stops the clock on both paths.
		/// </summary>
		private void
		ExecuteEvent(object sender, EventArgs e)
		{
			try
			{
				_compositeData.Clock.Start();
				_compositeData.WriteDebug("Begin Event " + _routine.Method.Name);
				OmniSearchEventArgs args = new OmniSearchEventArgs(_compositeData, e);
				_routine(sender, args);
				_compositeData.View.PreRenderControl();
			}
			catch (Exception ex)
			{
				_compositeData.WriteException(ex);
				throw;
			}
			finally
			{
				_compositeData.WriteDebug("End Event " + _routine.Method.Name);
				_compositeData.Clock.Stop();
			}
		}
	}

	public class
		OmniSearchEventArgs : EventArgs
	{
		private OmniSearchData	_compositeData;
		private EventArgs		_args;
		private bool			_countChanged;

		public OmniSearchData	CompositeData
		{
			get { return (_compositeData); }
		}

		public EventArgs		Args
		{
			get { return (_args); }
		}

		public bool				CountChanged
		{
			set { _countChanged = value; }
			get { return (_countChanged); }
		}

		/// <summary>
		/// Free slot a handler can use to pass a value back to its caller.
		/// </summary>
		public object			Tag
		{
			set; get;
		}

		public
		OmniSearchEventArgs(OmniSearchData compositeData, EventArgs e)
		{
			_compositeData = compositeData;
			_args = e;
		}

		public
		OmniSearchEventArgs(OmniSearchData compositeData)
		{
			_compositeData = compositeData;
			_args = null;
		}

		/// <summary>
		/// Args is left null by this constructor.
		/// </summary>
		public
		OmniSearchEventArgs(OmniSearchData compositeData, bool countChanged)
		{
			_compositeData = compositeData;
			_countChanged = countChanged;
		}
	}

	/// <summary>
	/// Pairs an inside and an outside CheckBoxEntry for one geographic value with the checkboxes
	/// rendered for them. The control fields are set by CreateCheckBox, cleared by ClearCheckBox,
	/// and the selection methods keep entries and controls in step.
	/// </summary>
	public class
		OmniSearchGeoEntry
	{
		protected CheckBoxEntry			_insideEntry;
		protected CheckBoxEntry			_outsideEntry;
		protected bool					_radiusSearch;
		protected string				_ID;
		[NonSerialized]
		private CheckBox				_leftCheckBox;
		[NonSerialized]
		private CheckBox				_rightCheckBox;
		[NonSerialized]
		private WebControl				_displayValue;

		public CheckBoxEntry		InsideEntry
		{
			set { _insideEntry = value; }
			get { return (_insideEntry); }
		}

		public CheckBoxEntry		OutsideEntry
		{
			set { _outsideEntry = value; }
			get { return (_outsideEntry); }
		}

		public bool					RadiusSearch
		{
			set { _radiusSearch = value; }
			get { return (_radiusSearch); }
		}

		/// <summary>
		/// Shares the _radiusSearch field, so RadiusSearch is serialized only when true.
		/// </summary>
		[XmlIgnore]
		public bool					RadiusSearchSpecified
		{
			set { _radiusSearch = value; }
			get { return (_radiusSearch); }
		}

		/// <summary>
		/// Prefers the inside entry's value, falls back to the outside one, and is null when
		/// neither exists.
		/// </summary>
		public string				DisplayValue
		{
			get {
				return (_insideEntry == null ?
						_outsideEntry == null ? null : _outsideEntry.DisplayValue : _insideEntry.DisplayValue);
			}
		}

		/// <summary>
		/// Returns criteria only when cb is one of this entry's two boxes, and then the inside
		/// criteria whenever an inside entry exists, whichever box was clicked.
		/// </summary>
		public string
		GetCriteria(CheckBox cb)
		{
			/*
			 *  Assume this is called only when at least
			 *  one checkbox is checked. There is no need
			 *  to enforce this.
			 */
			if (_leftCheckBox != cb && _rightCheckBox != cb)
			{
				return (null);
			}
			return (_insideEntry == null ? _outsideEntry == null ? null : _outsideEntry.CriteriaValue : _insideEntry.CriteriaValue);
		}

		public void
		CreateCheckBox(OmniSearchData compositeData, geoCheckboxListType control, HtmlTable table, int row, int column, string id)
		{
			// _ID is set only on the first call, so later renders give the checkboxes the same
			// IDs.
			if (_ID == null)
			{
				_ID = id;
			}
			// The advanced view fills three cells starting at column: label, inside box showing
			// its count, and outside box. The inside cell stays empty without an inside entry; the
			// outside box is always added.
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				HtmlTableCell cell0 = table.Rows[row].Cells[column];
				cell0.Attributes["class"] = OmniSearchData.ControlValueCss;
				cell0.Controls.Add(CreateDisplayValueLabel(DisplayValue));
				if (_insideEntry != null)
				{
					HtmlTableCell cell1 = table.Rows[row].Cells[column + 1];
					cell1.Attributes["class"] = OmniSearchData.ControlCountCss;
					cell1.Controls.Add(CreateLeftCheckBox(compositeData, control));
					cell1.Attributes["style"] = "text-align:left";
				}
				HtmlTableCell cell2 = table.Rows[row].Cells[column + 2];
				cell2.Attributes["class"] = OmniSearchData.ControlCountCss;
				cell2.Controls.Add(CreateRightCheckBox(compositeData, control));
				cell2.Attributes["style"] = "text-align:left";
				return;
			}
			// The simple view uses two cells, a checkbox labelled with the value and its count,
			// e.g. 12345 shown as "12,345" under en-US culture. Inside takes precedence over
			// outside; with neither, nothing is added.
			if (_insideEntry != null)
			{
				HtmlTableCell cell0 = table.Rows[row].Cells[column];
				cell0.Attributes["class"] = OmniSearchData.ControlValueCss;
				cell0.Controls.Add(CreateLeftCheckBox(compositeData, control));
				HtmlTableCell cell1 = table.Rows[row].Cells[column + 1];
				cell1.Attributes["class"] = OmniSearchData.ControlCountCss;
				cell1.Controls.Add(new LiteralControl(_insideEntry.DisplayCount.ToString("N0")));
				return;
			}
			if (_outsideEntry != null)
			{
				HtmlTableCell cell0 = table.Rows[row].Cells[column];
				cell0.Attributes["class"] = OmniSearchData.ControlValueCss;
				cell0.Controls.Add(CreateRightCheckBox(compositeData, control));
				HtmlTableCell cell1 = table.Rows[row].Cells[column + 1];
				cell1.Attributes["class"] = OmniSearchData.ControlCountCss;
				cell1.Controls.Add(new LiteralControl(_outsideEntry.DisplayCount.ToString("N0")));
			}
		}

		public long
		GetRowCount()
		{
			long count = 0;
			// Only selected sides add to the total.
			if (_insideEntry != null && _insideEntry.Selected)
			{
				count += _insideEntry.DisplayCount;
			}
			if (_outsideEntry != null && _outsideEntry.Selected)
			{
				count += _outsideEntry.DisplayCount;
			}
			return (count);
		}

		/// <summary>
		/// SetLeftCheckBox can create or drop the outside entry, so the outside check runs against
		/// that updated state.
		/// </summary>
		public void
		SelectAll(bool selected)
		{
			if (_insideEntry != null)
			{
				SetLeftCheckBox(selected);
			}
			if (_outsideEntry != null)
			{
				SetRightCheckBox(selected);
			}
		}

		/// <summary>
		/// As in SelectAll, the outside side is read only after the inside change, which may have
		/// created or removed it.
		/// </summary>
		public void
		InvertSelect()
		{
			if (_insideEntry != null)
			{
				SetLeftCheckBox(!_insideEntry.Selected);
			}
			if (_outsideEntry != null)
			{
				SetRightCheckBox(!_outsideEntry.Selected);
			}
		}

		/// <summary>
		/// Afterwards GetCriteria and SetCheckBox(CheckBox) match no control until CreateCheckBox
		/// runs again.
		/// </summary>
		public void
		ClearCheckBox()
		{
			_leftCheckBox = null;
			_rightCheckBox = null;
		}

		/// <summary>
		/// Copies a posted checkbox state into the matching side; false tells the caller cb belongs
		/// to another entry.
		/// </summary>
		public bool
		SetCheckBox(CheckBox cb)
		{
			if (_leftCheckBox == cb)
			{
				SetLeftCheckBox(cb.Checked);
				return (true);
			}
			if (_rightCheckBox == cb)
			{
				SetRightCheckBox(cb.Checked);
				return (true);
			}
			return (false);
		}

		public bool
		SetCheckBox(string value)
		{
			// value is compared with the escaped CriteriaValue, so it must already have its quotes
			// doubled to match. The matching checkbox must exist, since its Checked state is read.
			if (_insideEntry != null && _insideEntry.CriteriaValue == value)
			{
				if (!_leftCheckBox.Checked)
				{
					// The flag is set before the setter so SetDisplayValueFont applies the radius
					// CSS class. A match returns true even if the box was already checked.
					_radiusSearch = true;
					SetLeftCheckBox(true);
				}
				return (true);
			}
			if (_outsideEntry != null && _outsideEntry.CriteriaValue == value)
			{
				if (!_rightCheckBox.Checked)
				{
					_radiusSearch = true;
					SetRightCheckBox(true);
				}
				return (true);
			}
			return (false);
		}

		public void
		ResetRadiusFlag()
		{
			// SelectAll(false) already clears the flag through the setters; the assignment also
			// covers an entry with neither side.
			if (_radiusSearch)
			{
				SelectAll(false);
				_radiusSearch = false;
			}
		}

		/// <summary>
		/// AutoPostBack makes each toggle post back so CheckedChanged runs
		/// control.OnCheckBoxListClicked through OmniSearchEvent. The "A" and "O" ID suffixes keep
		/// the two boxes distinct. Callers invoke this only when an inside entry exists.
		/// </summary>
		private CheckBox
		CreateLeftCheckBox(OmniSearchData compositeData, geoCheckboxListType control)
		{
			_leftCheckBox = new CheckBox();
			_leftCheckBox.AutoPostBack = true;
			_leftCheckBox.CheckedChanged += new EventHandler(new OmniSearchEvent(control.OnCheckBoxListClicked, compositeData).DoEvent);
			_leftCheckBox.ID = string.Format("{0}A", _ID);
			_leftCheckBox.Checked = _insideEntry.Selected;
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				// In the advanced view the value already sits in a label cell, so the box shows
				// only the count.
				_leftCheckBox.Text = _insideEntry.DisplayCount.ToString("N0");
			}
			else
			{
				_leftCheckBox.Text = _insideEntry.DisplayValue;
				_displayValue = _leftCheckBox;
				SetDisplayValueFont();
			}
			return (_leftCheckBox);
		}

		private CheckBox
		CreateRightCheckBox(OmniSearchData compositeData, geoCheckboxListType control)
		{
			_rightCheckBox = new CheckBox();
			_rightCheckBox.AutoPostBack = true;
			_rightCheckBox.CheckedChanged += new EventHandler(new OmniSearchEvent(control.OnCheckBoxListClicked, compositeData).DoEvent);
			_rightCheckBox.ID = string.Format("{0}O", _ID);
			// With no outside entry the box is unchecked, disabled and shows "0".
			_rightCheckBox.Checked = _outsideEntry == null ? false : _outsideEntry.Selected;
			_rightCheckBox.Enabled = _outsideEntry != null;
			if (_outsideEntry == null)
			{
				_rightCheckBox.Text = "0";
			}
			else if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				_rightCheckBox.Text = _outsideEntry.DisplayCount.ToString("N0");
			}
			else
			{
				_rightCheckBox.Text = _outsideEntry.DisplayValue;
				_displayValue = _rightCheckBox;
				SetDisplayValueFont();
			}
			return (_rightCheckBox);
		}

		private Label
		CreateDisplayValueLabel(string text)
		{
			Label label = new Label();
			label.Text = text;
			// The label becomes the control that SetDisplayValueFont styles.
			_displayValue = label;
			SetDisplayValueFont();
			return (label);
		}

		private void
		SetLeftCheckBox(bool selected)
		{
			// changed is taken before assignment so counts move only on a real flip. With outside
			// 30 and inside 12, selecting gives outside 18 and deselecting restores 30; repeating
			// the same state moves nothing.
			bool changed = _insideEntry.Selected != selected;
			// Unchecking either side ends radius mode.
			if (!selected)
			{
				_radiusSearch = false;
			}
			_insideEntry.Selected = selected;
			if (_leftCheckBox != null)
			{
				_leftCheckBox.Checked = selected;
			}
			if (changed)
			{
				// Selecting the inside box moves its rows out of the outside count, so an outside
				// entry is created on demand with a zero count, copying the inside criteria and
				// display value. The count does not go below zero, for example 0 - 12 gives 0.
				if (_outsideEntry == null)
				{
					_outsideEntry = new CheckBoxEntry();
					_outsideEntry.CriteriaValue = _insideEntry.CriteriaValue;
					_outsideEntry.DisplayCount = 0;
					_outsideEntry.DisplayValue = _insideEntry.DisplayValue;
					_outsideEntry.Selected = false;
				}
				if (_insideEntry.Selected)
				{
					_outsideEntry.DisplayCount = Math.Max(0, _outsideEntry.DisplayCount - _insideEntry.DisplayCount);
				}
				else
				{
					_outsideEntry.DisplayCount += _insideEntry.DisplayCount;
				}
				if (_rightCheckBox != null)
				{
					_rightCheckBox.Text = _outsideEntry.DisplayCount.ToString("N0");
					// The outside box is disabled once its count reaches 0, matching the removal
					// of the entry below.
					_rightCheckBox.Enabled = _outsideEntry.DisplayCount != 0;
				}
				// An outside count that reaches zero drops the entry, so later code treats it as
				// absent.
				if (_outsideEntry.DisplayCount == 0)
				{
					_outsideEntry = null;
				}
			}
			SetDisplayValueFont();
		}

		/// <summary>
		/// Unlike the inside side, no counts move here. _outsideEntry must not be null.
		/// </summary>
		private void
		SetRightCheckBox(bool selected)
		{
			if (!selected)
			{
				_radiusSearch = false;
			}
			_outsideEntry.Selected = selected;
			if (_rightCheckBox != null)
			{
				_rightCheckBox.Checked = selected;
			}
			SetDisplayValueFont();
		}

		/// <summary>
		/// Styles whichever control last became _displayValue with the radius class while the flag
		/// is set and removes the class otherwise.
		/// </summary>
		private void
		SetDisplayValueFont()
		{
			if (_displayValue != null)
			{
				_displayValue.CssClass = _radiusSearch ? "omniSearch-c-radiusSearch-item" : null;
			}
		}
	}
}
