/*
 * Keeps geographic check-box entries in a top array and a bottom array, fills them from inside and
 * outside entry lists, draws them as a grid in one reused HtmlTable and turns the selected ones
 * into a comma-separated criteria string. Add or Combine, or the array setters, must run first,
 * because most methods index both arrays without a null check. Combine also sets _fullFormat,
 * which later decides whether the basic view offers an Advanced link. Check boxes created while
 * drawing are matched back through SetCheckBox and FormatCriteria.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welnetix;

namespace Welnetix.OmniSearch.Configuration
{
	[Serializable]
	public class OmniSearchGeoEntryList
	{
		#region Public Data Members
		protected string _sourceCriteria;
		protected string _radiusCriteria;
		protected OmniSearchGeoEntry[] _topEntries;
		protected OmniSearchGeoEntry[] _bottomEntries;
		/// <summary>
		/// Prefix filter for the bottom view. It is kept between renders because CreateCheckBoxList
		/// only overwrites it with a non-null value. It is compared with upper-cased prefixes, so
		/// it matches only if it is upper-case itself.
		/// </summary>
		protected string _bottomLink;
		#endregion

		#region Public Accessors
		public string SourceCriteria
		{
			get { return _sourceCriteria; }
			set { _sourceCriteria = value; }
		}

		public string RadiusCriteria
		{
			get { return _radiusCriteria; }
			set { _radiusCriteria = value; }
		}

		public OmniSearchGeoEntry[] TopEntries
		{
			get { return _topEntries; }
			set { _topEntries = value; }
		}

		public OmniSearchGeoEntry[] BottomEntries
		{
			get { return _bottomEntries; }
			set { _bottomEntries = value; }
		}
		#endregion
		#region Protected Data Members
		/// <summary>
		/// Reused for the Basic/Advanced switch so that the button gets the same generated ID on
		/// every render.
		/// </summary>
		protected OmniSearchLinkEx _viewLink = new OmniSearchLinkEx();

		/// <summary>
		/// When false, the basic view shows no Advanced link. Add and some Combine branches clear
		/// it, and only the empty-top branch of Combine can set it back to true.
		/// </summary>
		protected bool _fullFormat = true;

		/// <summary>
		/// Not serialized, so it is null after deserialization until CreateCheckBoxList recreates
		/// it.
		/// </summary>
		[NonSerialized]
		private HtmlTable _checkBoxList = new HtmlTable();
		#endregion
		#region Public Methods
		/// <summary>
		/// Puts every entry in the top list as an inside entry with nothing outside and keeps their
		/// Selected flags as passed. It clears _fullFormat, so no Advanced view is offered.
		/// </summary>
		public void Add(List<CheckBoxEntry> andList)
		{
			List<OmniSearchGeoEntry> top = new List<OmniSearchGeoEntry>();

			for (int i = 0; i < andList.Count; i++)
			{
				OmniSearchGeoEntry item = new OmniSearchGeoEntry();
				item.InsideEntry = andList[i];
				top.Add(item);
			}

			_fullFormat = false;

			_topEntries = top.ToArray();
			_bottomEntries = new OmniSearchGeoEntry[0];
		}

		/// <summary>
		/// Pairs inside entries with outside entries by equal CriteriaValue. Each inside entry
		/// becomes a top entry and is marked selected on the caller's own object. Each outside
		/// entry joins the first top entry with the same CriteriaValue, and unmatched outside
		/// entries go to the bottom list.
		/// </summary>
		public void Combine(List<CheckBoxEntry> andList, List<CheckBoxEntry> andNotList)
		{
			List<OmniSearchGeoEntry> top = new List<OmniSearchGeoEntry>();
			for (int i = 0; i < andList.Count; i++)
			{
				OmniSearchGeoEntry item = new OmniSearchGeoEntry();
				item.InsideEntry = andList[i];
				item.InsideEntry.Selected = true;
				top.Add(item);
			}

			List<OmniSearchGeoEntry> bottom = new List<OmniSearchGeoEntry>();
			for (int i = 0; i < andNotList.Count; i++)
			{
				bool exists = false;
				for (int j = 0; j < top.Count; j++)
				{
					if (top[j].InsideEntry.CriteriaValue == andNotList[i].CriteriaValue)
					{
						top[j].OutsideEntry = andNotList[i];
						exists = true;
						break;
					}
				}
				if (exists == false)
				{
					OmniSearchGeoEntry item = new OmniSearchGeoEntry();
					item.OutsideEntry = andNotList[i];
					bottom.Add(item);
				}
			}

			// Every outside entry found a partner. If every top entry has both sides with equal
			// DisplayCount, for example inside 5 and 3 against outside 5 and 3, the outside side
			// is dropped, the inside entries are deselected and the simple format is used. With no
			// top entries the loop never runs and nothing changes.
			if (bottom.Count == 0)
			{
				bool same = false;
				for (int i = 0; i < top.Count; i++)
				{
					if (top[i].InsideEntry == null || top[i].OutsideEntry == null || top[i].InsideEntry.DisplayCount != top[i].OutsideEntry.DisplayCount)
					{
						same = false;
						break;
					}
					same = true;
				}
				if (same == true)
				{
					for (int i = 0; i < top.Count; i++)
					{
						top[i].InsideEntry.Selected = false;
						top[i].OutsideEntry = null;
					}
					_fullFormat = false;
				}
			}
			else if (top.Count == 0)
			{
				// Only outside entries exist. Unless some bottom entry carries an inside entry,
				// the lists swap, so the outside-only entries show as the top list and the bottom
				// list becomes empty.
				_fullFormat = false;

				for (int i = 0; i < bottom.Count; i++)
				{
					if (bottom[i].InsideEntry != null)
					{
						_fullFormat = true;
						break;
					}
				}

				if (_fullFormat == false)
				{
					List<OmniSearchGeoEntry> tmp = top;
					top = bottom;
					bottom = tmp;
				}
			}
			_topEntries = top.ToArray();
			_bottomEntries = bottom.ToArray();
		}

		public long GetRowCount()
		{
			long total = 0;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				total += _topEntries[i].GetRowCount();
			}
			for (int i = 0; i < _bottomEntries.Length; i++)
			{
				total += _bottomEntries[i].GetRowCount();
			}
			return total;
		}

		/// <summary>
		/// Any other selection type leaves every entry unchanged.
		/// </summary>
		public void SelectAll(geoSelectionType type, bool selected)
		{
			switch (type)
			{
				case geoSelectionType.TOP_SELECTION:
					for (int i = 0; i < _topEntries.Length; i++)
					{
						_topEntries[i].SelectAll(selected);
					}
					break;
				case geoSelectionType.BOTTOM_SELECTION:
					for (int i = 0; i < _bottomEntries.Length; i++)
					{
						_bottomEntries[i].SelectAll(selected);
					}
					break;
			}
		}

		public void InvertSelect(geoSelectionType type)
		{
			switch (type)
			{
				case geoSelectionType.TOP_SELECTION:
					for (int i = 0; i < _topEntries.Length; i++)
					{
						_topEntries[i].InvertSelect();
					}
					break;
				case geoSelectionType.BOTTOM_SELECTION:
					for (int i = 0; i < _bottomEntries.Length; i++)
					{
						_bottomEntries[i].InvertSelect();
					}
					break;
			}
		}

		public void ClearCheckBox()
		{
			for (int i = 0; i < _topEntries.Length; i++)
			{
				_topEntries[i].ClearCheckBox();
			}
			for (int i = 0; i < _bottomEntries.Length; i++)
			{
				_bottomEntries[i].ClearCheckBox();
			}
		}

		/// <summary>
		/// Offers the check box to the top entries first and stops at the first one whose
		/// SetCheckBox returns true. The bottom list is searched only when no top entry took it.
		/// </summary>
		public void SetCheckBox(CheckBox cb)
		{
			bool topFound = false;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				if (_topEntries[i].SetCheckBox(cb))
				{
					topFound = true;
					break;
				}
			}

			if (topFound == false)
			{
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					if (_bottomEntries[i].SetCheckBox(cb))
					{
						break;
					}
				}
			}
		}

		public void SetCheckBox(string value)
		{
			bool topFound = false;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				if (_topEntries[i].SetCheckBox(value))
				{
					topFound = true;
					break;
				}
			}

			if (topFound == false)
			{
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					if (_bottomEntries[i].SetCheckBox(value))
					{
						break;
					}
				}
			}
		}

		public void ResetRadiusFlag()
		{
			for (int i = 0; i < _topEntries.Length; i++)
			{
				_topEntries[i].ResetRadiusFlag();
			}
			for (int i = 0; i < _bottomEntries.Length; i++)
			{
				_bottomEntries[i].ResetRadiusFlag();
			}
		}

		/// <summary>
		/// Copies RadiusCriteria and, entry by entry, the selection and radius state from another
		/// list. SourceCriteria is not copied.
		/// </summary>
		public void CopySelectedEntries(OmniSearchGeoEntryList source)
		{
			_radiusCriteria = source.RadiusCriteria;
			CopySelectedEntries(source.TopEntries);
			CopySelectedEntries(source.BottomEntries);
		}

		/// <summary>
		/// Clears the one table instance and gives it the control's unique ID. It adds the top view
		/// when there are top entries, and the bottom view only in the advanced view. It then sets
		/// column widths on the finished rows, and returns the same HtmlTable object on every call.
		/// </summary>
		public HtmlTable CreateCheckBoxList(OmniSearchData compositeData, geoCheckboxListType control, Control radiusSearchControl, string bottomLink)
		{
			// The table is not serialized, so it is made again after deserialization.
			if (_checkBoxList == null)
			{
				_checkBoxList = new HtmlTable();
			}
			_checkBoxList.Rows.Clear();
			_checkBoxList.ID = control.GetUniqueID(compositeData);

			if (_topEntries.Length != 0)
			{
				CreateTopView(compositeData, control, radiusSearchControl);
			}
			if (_bottomEntries.Length != 0 && control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				if (bottomLink != null)
				{
					_bottomLink = bottomLink;
				}
				CreateBottomView(compositeData, control);
			}
			SetColumnWidths(control);
			return _checkBoxList;
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Matches each source entry to the first entry here with the same DisplayValue, looking in
		/// the top list before the bottom list; unmatched source entries are ignored. Selected is
		/// copied only where both sides have that inside or outside entry, while RadiusSearch is
		/// copied on any match.
		/// </summary>
		private void CopySelectedEntries(OmniSearchGeoEntry[] source)
		{
			for (int i = 0; i < source.Length; i++)
			{
				OmniSearchGeoEntry destEntry = null;
				for (int j = 0; j < _topEntries.Length; j++)
				{
					if (_topEntries[j].DisplayValue == source[i].DisplayValue)
					{
						destEntry = _topEntries[j];
						break;
					}
				}
				if (destEntry == null)
				{
					for (int j = 0; j < _bottomEntries.Length; j++)
					{
						if (_bottomEntries[j].DisplayValue == source[i].DisplayValue)
						{
							destEntry = _bottomEntries[j];
							break;
						}
					}
				}
				if (destEntry != null)
				{
					if (destEntry.InsideEntry != null && source[i].InsideEntry != null)
					{
						destEntry.InsideEntry.Selected = source[i].InsideEntry.Selected;
					}
					if (destEntry.OutsideEntry != null && source[i].OutsideEntry != null)
					{
						destEntry.OutsideEntry.Selected = source[i].OutsideEntry.Selected;
					}
					destEntry.RadiusSearch = source[i].RadiusSearch;
				}
			}
		}

		/// <summary>
		/// Appends rows in a fixed order: title and top text, the radius search control, the Basic
		/// or Advanced link, count labels, the check-box grid, bottom text and finally the centered
		/// links row.
		/// </summary>
		private void CreateTopView(OmniSearchData compositeData, geoCheckboxListType control, Control radiusSearchControl)
		{
			controlViewType view = (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW) ? control.advancedView.topView : control.basicView;

			if (view.content != null)
			{
				AddRow((HtmlTableCell)view.content.CreateTitleControl(compositeData, OmniSearchData.ControlTitleCss), false);
				AddRow((HtmlTableCell)view.content.CreateTopTextControl(compositeData, OmniSearchData.ControlTopTextCss), false);
			}
			if (radiusSearchControl != null)
			{
				_checkBoxList.Rows.Add(new HtmlTableRow());
				int index = _checkBoxList.Rows.Count - 1;
				_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
				_checkBoxList.Rows[index].Cells[0].Controls.Add(radiusSearchControl);
				_checkBoxList.Rows[index].Cells[0].Attributes["class"] = "omniSearch-radiusSearch";
			}

			LinkButton viewButton = null;
			// In the advanced view the link always switches back to Basic. In the basic view an
			// Advanced link appears only when _fullFormat is true.
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				viewButton = _viewLink.Create(compositeData, "Basic", new OmniSearchDelegate(control.OnBasicClicked));
			}
			else if (_fullFormat == true)
			{
				viewButton = _viewLink.Create(compositeData, "Advanced", new OmniSearchDelegate(control.OnAdvancedClicked));
			}
			if (viewButton != null)
			{
				_checkBoxList.Rows.Add(new HtmlTableRow());
				int index = _checkBoxList.Rows.Count - 1;
				_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
				_checkBoxList.Rows[index].Cells[0].Controls.Add(viewButton);
				_checkBoxList.Rows[index].Cells[0].Align = "right";
			}

			int columns;
			int cb_rows;
			int cb_cols;
			int layout_cols;
			int layout_rows;

			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				HtmlTableCell insideLabels = (HtmlTableCell) view.CreateInsideCountLabel(compositeData);
				HtmlTableCell outsideLabels = (HtmlTableCell) view.CreateOutsideCountLabel(compositeData);

				if (insideLabels != null || outsideLabels != null)
				{
					_checkBoxList.Rows.Add(new HtmlTableRow());
					int index = _checkBoxList.Rows.Count - 1;
					_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
					_checkBoxList.Rows[index].Cells.Add(insideLabels);
					_checkBoxList.Rows[index].Cells.Add(outsideLabels);
				}

				// Set before the CalcSize call below, which then sizes the advanced top list with
				// this column setting.
				view.DefaultNumberOfColumns = 1;
			}

			// As used below, cb_rows is the number of side-by-side cell groups and cb_cols is the
			// number of table rows in the grid.
			view.CalcSize(_topEntries.Length, out cb_rows, out cb_cols);
			if (control.ViewType == geoCheckBoxViewType.BASIC_VIEW)
			{
				HtmlTableCell insideLabels = (HtmlTableCell)view.CreateInsideCountLabel(compositeData);
				if (insideLabels != null)
				{
					_checkBoxList.Rows.Add(new HtmlTableRow());
					int index = _checkBoxList.Rows.Count - 1;

					// Builds one header row holding, for each group, an empty cell followed by a
					// count label. The first group uses the label already created and later groups
					// get a fresh one, because one control can be added to only one cell.
					for (int i = 0; i < cb_rows; i++)
					{
						_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
						if (insideLabels == null)
						{
							insideLabels = (HtmlTableCell)view.CreateInsideCountLabel(compositeData);
						}
						_checkBoxList.Rows[index].Cells.Add(insideLabels);
						insideLabels = null;
					}
				}
			}
			// Each entry occupies a group of 3 cells in the advanced view and 2 in the basic view,
			// so each grid row has cb_rows times that many cells.
			columns = (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW ? 3 : 2);
			int start_row = _checkBoxList.Rows.Count;
			layout_cols = cb_rows * columns;
			for (int i = 0; i < cb_cols; i++)
			{
				_checkBoxList.Rows.Add(new HtmlTableRow());
				int index = _checkBoxList.Rows.Count - 1;
				for (int j = 0; j < layout_cols; j++)
				{
					_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
				}
			}
			// Fills column by column: layout_rows walks down the grid rows of group 0, then group
			// 1, and stops when entries run out. With cb_rows 2, cb_cols 3 and five basic-view
			// entries, entries 0 to 2 start at cell 0 and entries 3 and 4 start at cell 2. Each
			// check box ID is the table ID, '_I' and the entry index.
			layout_rows = 0;
			for (int i = 0; i < cb_rows && layout_rows < _topEntries.Length; i++)
			{
				int col_index = i * columns;
				for (int j = 0; j < cb_cols && layout_rows < _topEntries.Length; layout_rows++, j++)
				{
					_topEntries[layout_rows].CreateCheckBox(compositeData, control, _checkBoxList, start_row + j, col_index,
						string.Format("{0}_{1}{2}", _checkBoxList.ID, "I", layout_rows));
				}
			}

			if (view.content != null)
			{
				AddRow((HtmlTableCell)view.content.CreateBottomTextControl(compositeData, OmniSearchData.ControlBottomTextCss), false);
			}
			AddRow((HtmlTableCell)view.CreateLinks(compositeData, control), true);
		}

		/// <summary>
		/// Draws the advanced bottom view: title and top text, a prefix link row, and a grid of
		/// outside entries limited by the chosen prefix. It then adds the bottom text and, when any
		/// entry was shown, the links row.
		/// </summary>
		private void CreateBottomView(OmniSearchData compositeData, geoCheckboxListType control)
		{
			controlViewType view = control.advancedView.bottomView;

			if (view.content != null)
			{
				AddRow((HtmlTableCell)view.content.CreateTitleControl(compositeData, OmniSearchData.ControlTitleCss), false);
				AddRow((HtmlTableCell)view.content.CreateTopTextControl(compositeData, OmniSearchData.ControlTopTextCss), false);
			}

			// max counts the entries to show. With no prefix chosen, it counts all of them when
			// the top list is empty and none otherwise. With a prefix, it counts only entries
			// whose upper-cased DisplayValue starts with it.
			int max = 0;
			if (_bottomLink == null)
			{
				if (_topEntries.Length == 0)
				{
					max = _bottomEntries.Length;
				}
			}
			else
			{
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					if (_bottomEntries[i].DisplayValue.Substring(0, _bottomLink.Length).ToUpper() == _bottomLink)
					{
						max++;
					}
				}
			}

			// A spacer row comes before the prefix links, which are drawn even when max is 0.
			_checkBoxList.Rows.Add(new HtmlTableRow());
			int index;

			CreateBottomLinks(compositeData, new OmniSearchDelegate(control.OnBottomLinkClicked));

			if (max > 0)
			{
				// The variable holds the outside count label, which goes in the third cell of a
				// three-cell group.
				HtmlTableCell insideLabels = (HtmlTableCell)view.CreateOutsideCountLabel(compositeData);
				if (insideLabels != null)
				{
					_checkBoxList.Rows.Add(new HtmlTableRow());
					index = _checkBoxList.Rows.Count - 1;

					_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
					_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
					_checkBoxList.Rows[index].Cells.Add(insideLabels);
				}

				view.DefaultNumberOfColumns = 1;

				int cb_rows;
				int cb_cols;
				view.CalcSize(max, out cb_rows, out cb_cols);
				int columns = 3;
				int start_row = _checkBoxList.Rows.Count;
				int layout_cols = cb_rows * columns;
				for (int i = 0; i < cb_cols; i++)
				{
					_checkBoxList.Rows.Add(new HtmlTableRow());
					index = _checkBoxList.Rows.Count - 1;
					for (int j = 0; j < layout_cols; j++)
					{
						_checkBoxList.Rows[index].Cells.Add(new HtmlTableCell());
					}
				}
				int checkbox_index = 0;
				for (int i = 0; i < cb_rows; i++)
				{
					int col_index = i * columns;
					for (int j = 0; j < cb_cols; j++)
					{
						// With a prefix, checkbox_index skips ahead to the next matching entry,
						// and the row loop ends once none remain. The ID suffix '_O' plus that
						// index ties each check box to its position in the bottom array.
						if (_bottomLink != null)
						{
							for (; checkbox_index < _bottomEntries.Length; checkbox_index++)
							{
								if (_bottomEntries[checkbox_index].DisplayValue.Substring(0, _bottomLink.Length).ToUpper() == _bottomLink)
								{
									break;
								}
							}
							if (checkbox_index == _bottomEntries.Length)
							{
								break;
							}
						}

						_bottomEntries[checkbox_index].CreateCheckBox(compositeData, control, _checkBoxList, start_row + j, col_index,
							string.Format("{0}_{1}{2}", _checkBoxList.ID, "O", checkbox_index));
						checkbox_index++;
					}
				}
			}
			if (view.content != null)
			{
				AddRow((HtmlTableCell)view.content.CreateBottomTextControl(compositeData, OmniSearchData.ControlBottomTextCss), false);
			}
			if (max > 0)
			{
				AddRow((HtmlTableCell)view.CreateLinks(compositeData, control), true);
			}
		}

		/// <summary>
		/// Adds the cell as a one-cell row only when it exists and has child controls.
		/// SetColumnWidths later stretches such rows across the full width.
		/// </summary>
		private void AddRow(HtmlTableCell cell, bool center)
		{
			if (cell != null)
			{
				if (cell.Controls.Count != 0)
				{
					_checkBoxList.Rows.Add(new HtmlTableRow());
					int index = _checkBoxList.Rows.Count - 1;
					if (center == true)
					{
						_checkBoxList.Rows[index].Align = "center";
					}
					_checkBoxList.Rows[index].Cells.Add(cell);
				}
			}
		}

		/// <summary>
		/// Picks the shortest prefix length, trying 1 up to one less than the shortest
		/// DisplayValue, that gives more than two distinct upper-cased prefixes; otherwise it uses
		/// the last length tried. For Austin, Boston and Boise, length 1 gives A and B, length 2
		/// gives AU and BO, and length 3 gives AUS, BOS and BOI, which is used. With a shortest
		/// length of 1 or less, no length is tried and no links appear.
		/// </summary>
		private void CreateBottomLinks(OmniSearchData compositeData, OmniSearchDelegate onBottomLinkClicked)
		{
			_checkBoxList.Rows.Add(new HtmlTableRow());
			int index = _checkBoxList.Rows.Count - 1;
			HtmlTableCell tc = new HtmlTableCell();
			_checkBoxList.Rows[index].Cells.Add(tc);

            int char_count = GetMinimumEntryLength(_bottomEntries);
            List<string> letters = new List<string>();

            for (int i = 1; i < char_count; i++)
            {
                letters = CreatePrefixList(_bottomEntries, i);
                if (letters.Count > 2)
                {
                    break;
                }
            }

            // The links are sorted. Each link's ID is the table ID, '_' and the prefix, and a
            // non-breaking space literal follows each link.
            letters.Sort();
            for (int i = 0; i < letters.Count; i++)
            {
				tc.Controls.Add(OmniSearchLinkEx.Create(compositeData, string.Format("{0}_{1}", _checkBoxList.ID, letters[i]),
					letters[i], onBottomLinkClicked));
				tc.Controls.Add(new LiteralControl("&nbsp"));
            }
		}

        /// <summary>
        /// The first entry's length is taken even if it is 0, while later empty values are ignored.
        /// The array must hold at least one entry.
        /// </summary>
        private int GetMinimumEntryLength(OmniSearchGeoEntry[] selection)
        {
            int length = selection[0].DisplayValue.Length;

            for (int i = 1; i < selection.Length; i++)
            {
                if (selection [i].DisplayValue.Length != 0 && selection[i].DisplayValue.Length < length)
                {
                    length = selection[i].DisplayValue.Length;
                }
            }
            
            return length;
        }

        /// <summary>
        /// Returns the distinct upper-cased prefixes in entry order. Substring requires every
        /// DisplayValue to be at least length characters long.
        /// </summary>
        private List<string> CreatePrefixList(OmniSearchGeoEntry[] selection, int length)
        {
            List<string> letters = new List<string>();

            for (int i = 0; i < selection.Length; i++)
            {
                string pre = selection[i].DisplayValue.Substring(0, length).ToUpper();
                if (letters.Contains(pre) == false)
                {
                    letters.Add(pre);
                }
            }

            return letters;
        }

		/// <summary>
		/// Finds the first row with the most cells, makes every single-cell row span that many
		/// columns, then writes percentage widths onto the widest row's cells.
		/// </summary>
		private void SetColumnWidths(geoCheckboxListType control)
		{
			int max_columns = 0;
			int max_column_index = 0;
			int i;
            int cb_size;
            int space_size;
			string cb_width;
			string space_width;

            for (i = 0; i < _checkBoxList.Rows.Count; i++)
            {
                if (max_columns < _checkBoxList.Rows[i].Cells.Count)
                {
                    max_columns = _checkBoxList.Rows[i].Cells.Count;
                    max_column_index = i;
                }
            }
			for (i = 0; i < _checkBoxList.Rows.Count; i++)
			{
				if (_checkBoxList.Rows[i].Cells.Count == 1)
				{
					_checkBoxList.Rows[i].Cells[0].ColSpan = max_columns;
				}
			}

            // With fewer than 3 (or 2) columns there are no check-box columns to size.
            if (max_columns < (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW ? 3 : 2))
            {
                return;
            }

            // Basic view with 4 cells: 2 groups, 100/2 = 50, spacer 50*30/100 = 15 and check-box
            // cell 35, giving 35%, 15%, 35%, 15%. Advanced view with 6 cells: 50, spacer 50*30/200
            // = 7 after integer division and check-box cell 43, giving 43%, 7%, 7% per group.
            if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
            {
                cb_size = 100 / (max_columns / 3);
                space_size = (cb_size * 30) / 200;
            }
            else
            {
                cb_size = 100 / (max_columns / 2);
                space_size = (cb_size * 30) / 100;
            }
            cb_size = cb_size - space_size;
			cb_width = string.Format("{0}%", cb_size);
			space_width = string.Format("{0}%", space_size);

            // Steps through the widest row one group at a time, so its cell count must be a
            // multiple of the group size.
            for (i = 0; i < max_columns; )
            {
				_checkBoxList.Rows[max_column_index].Cells[i++].Width = cb_width;
				_checkBoxList.Rows[max_column_index].Cells[i++].Width = space_width;
				if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
				{
					_checkBoxList.Rows[max_column_index].Cells[i++].Width = space_width;
				}
			}
		}

		/// <summary>
		/// Joins the CriteriaValue of every qualifying entry, top list before bottom list, into one
		/// comma-separated string, with each value in single quotes unless numeric. For example,
		/// non-numeric values A and B give 'A','B'. Returns null rather than an empty string when
		/// no entry qualifies.
		/// </summary>
		public string FormatCriteria(bool numericCriteria, bool useAndOperator, bool includeRadius)
		{
			StringBuilder sb = new StringBuilder();

			if (_topEntries != null)
			{
				FormatCriteria(sb, numericCriteria, _topEntries, useAndOperator, includeRadius);
			}
			if (_bottomEntries != null)
			{
				FormatCriteria(sb, numericCriteria, _bottomEntries, useAndOperator, includeRadius);
			}

			if (sb.Length > 0)
			{
				return sb.ToString();
			}
			return null;
		}

		/// <summary>
		/// Looks up the criteria for one check box, top list first, and quotes it unless numeric.
		/// Returns null when no entry returns criteria for it.
		/// </summary>
		public string FormatCriteria(bool numericCriteria, CheckBox cb)
		{
			string criteria = null;

			for (int i = 0; i < _topEntries.Length; i++)
			{
				criteria = _topEntries[i].GetCriteria(cb);
				if (criteria != null)
				{
					break;
				}
			}

			if (criteria == null)
			{
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					criteria = _bottomEntries[i].GetCriteria(cb);
					if (criteria != null)
					{
						break;
					}
				}
			}

			if (criteria != null)
			{
				if (numericCriteria == false)
				{
					return string.Format("'{0}'", criteria);
				}
				return criteria;
			}
			return null;
		}

		private void FormatCriteria(StringBuilder sb, bool numericCriteria, OmniSearchGeoEntry[] entries, bool useAndOperator, bool includeRadius)
		{
			string quote = numericCriteria ? "{0}" : "'{0}'";

			for (int i = 0; i < entries.Length; i++)
			{
				CheckBoxEntry entry = null;
				// useAndOperator chooses the inside entry, otherwise the outside entry; the chosen
				// entry must exist and be selected.
				if (useAndOperator == true)
				{
					if (entries[i].InsideEntry != null && entries[i].InsideEntry.Selected == true)
					{
						// With includeRadius true every selected entry counts. With false, only
						// entries whose RadiusSearch is false count.
						if (includeRadius == true || entries[i].RadiusSearch == includeRadius)
						{
							entry = entries[i].InsideEntry;
						}
					}
				}
				else
				{
					if (entries[i].OutsideEntry != null && entries[i].OutsideEntry.Selected == true)
					{
						if (includeRadius == true || entries[i].RadiusSearch == includeRadius)
						{
							entry = entries[i].OutsideEntry;
						}
					}
				}
				if (entry != null)
				{
					// sb is shared by the top and bottom calls, so the comma also separates the
					// last top value from the first bottom value.
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(string.Format(quote, entry.CriteriaValue));
				}
			}
		}
		#endregion
	}
}
