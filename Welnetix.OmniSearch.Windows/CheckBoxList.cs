/*
 * Builds a panel of check boxes from configured entries and keeps each box in step with its
 * entry's Selected flag. OmniSearchCheckBoxList reads its settings from the checkboxListType data
 * and creates the inner CheckBoxList panel in CreateRuntimeControl. It then forwards
 * CreateCheckBoxes and Select to that panel, so those calls need CreateRuntimeControl to have run
 * first. The panel stores ListItem wrappers in a column-by-row grid filled down each column, gives
 * every column the width of the widest box and count label, and can reflow the grid to a new
 * width. A links panel appended below the grid is placed again after every layout.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
	internal class OmniSearchCheckBoxList: IOmniSearchCheckBoxList
	{
		public class CheckBoxList: Panel
		{
			#region Members
			/// <summary>
			/// Index of the entry the user last checked; -1 at start and after the user clears a
			/// box.
			/// </summary>
			private int _lastClickedIndex;
			private int _labelWidth;		// column width of the labels displaying hit counts
			private bool _boldSelection;	// controls whether or not to display the list item tag as bold
			private bool _displayCount;		// controls whether or not to display the list item hit counts next to checkbox
			/// <summary>
			/// Indexed as [column, row]; cells past the last entry stay null.
			/// </summary>
			private ListItem[,] _items;		// preserve the order that the list items where added
			private Size _size;				// the actual size of the control
			private int _cbCount;			// used while creating the checkboxes, helps implement skipping
			private int _reqColumnCount;	// actual number of columns requested
			private int _cbWidth;			// maximum prefered width of the any of the checkboxes
			private int _lblWidth;			// maximum prefered width of the any of the labels
			private bool _skipCheckEvent;	// used to eliminate firing of the event when the checkboxes are changed with Select functions()
			private Control _appendedCtl;	// control placed below the columns, kept across re-layouts
			private const int CHECKBOX_MARGIN = 12;	// margin between checkbox columns
			#endregion Members

			#region Properties
			public int LastClickedIndex
			{
				get { return _lastClickedIndex; }
				set { _lastClickedIndex = value; }
			}
			public int LabelWidth { set { _labelWidth = value; } }
			public bool BoldSelection { set {_boldSelection = value; } }
			public bool DisplayCount { set {_displayCount = value; } }
			#endregion Properties

			#region Events
			public event EventHandler SelectedIndexChanged;
			#endregion Events

			#region Constructors
			public CheckBoxList()
			{
				Dock = DockStyle.Fill;
				_lastClickedIndex = -1;
				_size = this.Size;
			}
			#endregion Constructors

			#region Methods
			/// <summary>
			/// Sets, clears or toggles every item. Each ListItem.Selected write updates both the
			/// entry and its box, and _skipCheckEvent makes the resulting CheckedChanged calls
			/// return early, so SelectedIndexChanged doesn't fire and LastClickedIndex doesn't
			/// change. Does nothing before any boxes exist or after an empty list.
			/// </summary>
			public void Select(checkboxListType.SelectType selectType)
			{
				if (_items == null) return;
				SuspendLayout();
				_skipCheckEvent = true;
				ListItem[,] items;
				switch (selectType)
				{
					case checkboxListType.SelectType.All:
						items = _items;
						int lastColumn = items.GetUpperBound(0), lastRow = items.GetUpperBound(1);
						for (int i=items.GetLowerBound(0); i<=lastColumn; i++)
							for (int j=items.GetLowerBound(1); j<=lastRow; j++)
							{
								ListItem item = items[i, j];
								if (item == null) continue;
								item.Selected = true; 
							}
						break;
					case checkboxListType.SelectType.None:
						items = _items;
						lastColumn = items.GetUpperBound(0); lastRow = items.GetUpperBound(1);
						for (int i=items.GetLowerBound(0); i<=lastColumn; i++)
							for (int j=items.GetLowerBound(1); j<=lastRow; j++)
							{
								ListItem item = items[i, j];
								if (item == null) continue;
								item.Selected = false; 
							}
						break;
					case checkboxListType.SelectType.Invert:
						items = _items;
						lastColumn = items.GetUpperBound(0); lastRow = items.GetUpperBound(1);
						for (int i=items.GetLowerBound(0); i<=lastColumn; i++)
							for (int j=items.GetLowerBound(1); j<=lastRow; j++)
							{
								ListItem item = items[i, j];
								if (item == null) continue;
								item.Selected = !item.Selected; 
							}
						break;
				}
				_skipCheckEvent = false;
				ResumeLayout();
			}
			/// <summary>
			/// Rebuilds the grid from scratch: all sizing state is reset, and Controls.Clear drops
			/// the old boxes, labels and appended control. DisplayCount must already be set,
			/// because count labels are only made here.
			/// </summary>
			public void CreateCheckBoxes(CheckBoxEntry[] entries, controlViewType controlView)
			{
				_items = null;
				_size.Width = _size.Height = 0;
				_reqColumnCount = 0; 
				_cbWidth = _lblWidth = 0;
				_cbCount = 0;
				Controls.Clear();
				// With no entries, _items stays null, so Select and ResizeWidth do nothing. Only
				// the appended control is put back, clamped to 3 pixels from the left because the
				// width is zero.
				if (entries.Length == 0)
				{
					if (_appendedCtl != null) AppendControl(_appendedCtl);
					return;
				}
				SuspendLayout();
				int columnCount = 0, rowCount = 0;
				// The view decides the grid shape; its column count also becomes the requested
				// count that ResizeWidth compares against.
				controlView.CalcSize(entries.Length, out columnCount, out rowCount);
				_reqColumnCount = columnCount;
				_items = new ListItem[columnCount, rowCount];
				// Fills down each column before moving to the next and stops once every entry is
				// placed, so null cells only follow the last item. The handler is attached after
				// the ListItem constructor has set the box's initial state, so that state doesn't
				// raise SelectedIndexChanged.
				for (int column = 0; (column<columnCount) && (_cbCount<entries.Length); column++)
				{
					for (int row = 0; (row<rowCount) && (_cbCount<entries.Length); row++)
					{
						// instantiate new wrapper and store reference to it
						ListItem item = new ListItem(entries[_cbCount], _cbCount);
						_items[column, row] = item;
						item.CheckBox.Text = OmniSearchLiteral.Trim(item.Entry.DisplayValue);
						item.CheckBox.CheckedChanged += new EventHandler(OnCheckedChanged);
						this.Controls.Add(item.CheckBox);
						if (_displayCount)
						{
							item.Label = new Label();
							// N0 formats the count with group separators and no decimals, for
							// example 12345 as 12,345 in an English culture.
							item.Label.Text = item.Entry.DisplayCount.ToString("N0");
							item.Label.ForeColor = Color.Red;
							item.Label.Margin = new Padding(3);
							item.Label.TextAlign = ContentAlignment.MiddleRight;
							this.Controls.Add(item.Label);
						}
						_cbCount++;
					}
				}
				// A second pass finds the widest preferred checkbox and label, so all columns
				// share one width; labels get 3 extra pixels. _lblWidth stays 0 when counts are
				// hidden.
				for (int column=0; column<columnCount; column++)
				{
					for (int row=0; row<rowCount; row++)
					{
						ListItem item = _items[column, row];
						if (item == null) continue;
						if (_cbWidth < item.CheckBox.PreferredSize.Width)
							_cbWidth = item.CheckBox.PreferredSize.Width;
						if (_displayCount && (_lblWidth < (item.Label.PreferredWidth+3)))
							_lblWidth = item.Label.PreferredWidth+3;
					}
				}
				PositionCheckBoxes();
				ResumeLayout();
			}
			/// <summary>
			/// Places each column top to bottom from the client origin, with each label to the
			/// right of its box and one pixel higher. The height becomes the tallest column. The
			/// width is the sum of the column widths, including a trailing margin: for example, 3
			/// columns of 100 + 30 + 12 give 426. The appended control is then placed again below
			/// the new height.
			/// </summary>
			private void PositionCheckBoxes()
			{
				_size.Height = 0;
				int columnCount = _items.GetLength(0);
				int rowCount = _items.GetLength(1);
				Point startPoint = new Point(this.ClientRectangle.X, this.ClientRectangle.Y);
				for (int column = 0; column < columnCount; column++)
				{
					Point colPoint = startPoint;
					for (int row = 0; row < rowCount; row++)
					{
						ListItem item = _items[column, row];
						if (item == null) continue;
                        item.CheckBox.Location = colPoint;
						item.CheckBox.Size = new Size(_cbWidth, item.CheckBox.Height);
						if (_displayCount)
						{
							item.Label.Location = new Point(colPoint.X + _cbWidth, colPoint.Y-1);
							item.Label.Size = new Size(_lblWidth, item.Label.Height);
						}
                        colPoint.Y += item.CheckBox.Height;
					}
					if (_size.Height < colPoint.Y) _size.Height = colPoint.Y;
					startPoint.X += _cbWidth + _lblWidth + CHECKBOX_MARGIN;
				}
                _size.Width = startPoint.X;
				Size = _size;
				if (_appendedCtl != null) AppendControl(_appendedCtl);
			}
			/// <summary>
			/// Reflows the grid for a new width. The layout is kept when the grid already fits and
			/// either has the requested column count or has no room for one more column. Otherwise
			/// the grid is rebuilt with as many columns as fit, at least one.
			/// </summary>
			public void ResizeWidth(int width)
			{
				if (_items == null) return;
				if (_size.Width <= width)
				{
					int curColumnCount = _items.GetLength(0);
					if (curColumnCount == _reqColumnCount)
					{
						Size = _size;
						return;
					}
					int lblWidth = _displayCount ? _lblWidth : 0;
					if (((curColumnCount+1) * (_cbWidth + lblWidth + CHECKBOX_MARGIN)) > width)
					{
						Size = _size;
						return;
					}
				}
				// Example: box 100, label 30 and margin 12 give 142 per column. A width of 500
				// gives 3 columns, and 10 items need 10 / 3 = 3 rows, raised to 4 because 9 < 10.
				int columnCount = width / (_cbWidth + _lblWidth + CHECKBOX_MARGIN);
				if (columnCount < 1) columnCount = 1;
				int rowCount = _cbCount / columnCount;
				if ((rowCount * columnCount) < _cbCount) rowCount++;
				// The enumerator of a two-dimensional array varies the last index fastest, so it
				// yields items down each old column in turn. That is the order they were filled
				// in, so entry order carries over to the new grid.
				IEnumerator items = _items.GetEnumerator();
				ListItem[,] newItems = new ListItem[columnCount, rowCount];
				for (int column = 0; column < columnCount; column++)
				{
					for (int row = 0; row < rowCount; row++)
					{
						if (!items.MoveNext()) break;
						if (items.Current == null) break;
						newItems[column, row] = items.Current as ListItem;
					}
				}
				_items = newItems;
				SuspendLayout();
				PositionCheckBoxes();
				ResumeLayout();
			}
			/// <summary>
			/// Remembers the control so every later layout places it again. It is centred under the
			/// grid, at least 3 pixels from the left and 8 pixels below the columns, and the panel
			/// height grows to include it. The Contains check keeps repeated layouts from adding it
			/// twice.
			/// </summary>
			public void AppendControl(Control ctl)
			{
				_appendedCtl = ctl;
				ctl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				int left = this.ClientRectangle.X + ((_size.Width - ctl.PreferredSize.Width)/2);
				if (left < 3) left = 3;
				ctl.Location = new Point(left, this.ClientRectangle.Y + _size.Height+8);
				_size.Height = ctl.Location.Y + ctl.PreferredSize.Height;
				Size = _size;
				if (!this.Controls.Contains(ctl))
					this.Controls.Add(ctl);
			}
			/// <summary>
			/// Acts on user clicks only, while _skipCheckEvent is false; the ListItem comes from
			/// the box's Tag. Writing Selected copies the state into the entry, and the box already
			/// holds that value. Checking records the entry index as LastClickedIndex and
			/// unchecking sets -1; either way SelectedIndexChanged is raised with the incoming
			/// event args.
			/// </summary>
			private void OnCheckedChanged(object sender, EventArgs e)
			{
				if (_skipCheckEvent) return;
				CheckBox checkCtl = sender as CheckBox;
				if (checkCtl == null) return;
				ListItem item = checkCtl.Tag as ListItem;
				if (item == null) return;
                item.Selected = checkCtl.Checked;
				if (checkCtl.Checked)
					_lastClickedIndex = item.Index;
				else
					_lastClickedIndex = -1;
				if (SelectedIndexChanged != null)
					SelectedIndexChanged(this, e);
			}
			#endregion Methods
		}
		/// <summary>
		/// Pairs one entry with its checkbox, its optional count label and its position in the
		/// entries array.
		/// </summary>
		public class ListItem
		{
			#region Members
			private CheckBoxEntry _entry;	// points to external memory
			private CheckBox _checkBox;		// our wrapper object checkbox
			private Label _label;
			private int _index;				// the index into the entries array in our data
			#endregion Members

			#region Properties
			public CheckBoxEntry Entry { get { return _entry; } }
			public CheckBox CheckBox { get { return _checkBox; } }
			public Label Label { get { return _label; } set{ _label = value; } }
			public int Index { get { return _index; } }
            /// <summary>
            /// The assignment stores the value in the entry first and then sets the box to the same
            /// value, keeping both in step.
            /// </summary>
            public bool Selected { get { return _entry.Selected; } set { _checkBox.Checked = (_entry.Selected = value); } }
			#endregion Properties

			#region Constructors
			public ListItem(CheckBoxEntry entry, int index)
			{
				_entry = entry;		// CheckBoxEntry is a class so can be shared
				_index = index;
				_checkBox = new CheckBox();
				_checkBox.Checked = _entry.Selected;
				// Tag lets OnCheckedChanged get back from the box to this wrapper.
				_checkBox.Tag = this;
			}
			#endregion Constructors
		}
		#region Members
        private checkboxListType _data;
		private CheckBoxList _checkBoxList;
		private OmniSearchLink _helpLink;
		#endregion Members
		#region Properties
		/// <summary>
		/// Reads from the inner panel, so CreateRuntimeControl must have run first.
		/// </summary>
		public int LastClickedIndex{ get { return _checkBoxList.LastClickedIndex; } }
		#endregion Properties

		#region Constructors
		public OmniSearchCheckBoxList(checkboxListType checkboxList)
		{
			_data = checkboxList;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Copies the settings onto the panel before any boxes are created, since DisplayCount only
		/// takes effect in CreateCheckBoxes. Selection changes reach _data.OnSelectedIndexChanged
		/// through an OmniSearchEvent that carries compositeData. The view's links panel, plus an
		/// optional Help link, is appended only when it holds at least one control.
		/// </summary>
		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
            _checkBoxList = new CheckBoxList();
            _checkBoxList.LabelWidth = _data.labelWidth;
            // Bold selection is turned on whenever a dynamic panel ID is configured.
            _checkBoxList.BoldSelection = _data.dynamicPanelID != null;
            _checkBoxList.DisplayCount = _data.displaySQL.countColumnSpecified;
            _checkBoxList.SelectedIndexChanged += new EventHandler(new OmniSearchEvent(_data.OnSelectedIndexChanged, compositeData).DoEvent);
            if (_data.Entries != null)
				CreateCheckBoxes(_data.Entries);
            FlowLayoutPanel linksPanel = (FlowLayoutPanel)_data.controlView.CreateLinks(compositeData, _data);
            if (control.VisibleHelpLink)
            {
                _helpLink = new OmniSearchLink("Help", compositeData, new OmniSearchDelegate(control.OnShowHelpClicked));
                linksPanel.Controls.Add(_helpLink);
            }
            if (linksPanel.Controls.Count > 0)
                _checkBoxList.AppendControl(linksPanel);
            return _checkBoxList;
		}
		public void CreateCheckBoxes(CheckBoxEntry[] entries)
		{
			_checkBoxList.CreateCheckBoxes(entries, _data.controlView);
		}
		public void Select(checkboxListType.SelectType selectType)
		{
			_checkBoxList.Select(selectType);
		}

		//*********************************************************************************************
		// The data is set back to its initial state when Reset is called
		//*********************************************************************************************
		public void ResetSearch()
		{
			// The null check allows ResetSearch before CreateRuntimeControl. Clearing through
			// Select leaves LastClickedIndex unchanged and raises no SelectedIndexChanged.
			if (_checkBoxList != null)
				_checkBoxList.Select(checkboxListType.SelectType.None);
		}
		public void UnloadControl()
		{
		}
		#endregion Methods
	}
}
