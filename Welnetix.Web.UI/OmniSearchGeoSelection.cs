using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
	/// <summary>
	/// Class holds the reference to the Source and holds the contents of two TABLE controls 
	/// that will represent what the user sees on the OmniSearch infoWindows. These are set up this
	/// way so that a user can make a selection on one line and drill down on the second line
	/// </summary>
	[Serializable]
	public class OmniSearchGeoSelection
	{
		protected string _sourceCriteria;
		protected string _radiusCriteria;
		protected OmniSearchGeoEntry[] _topEntries;
		protected OmniSearchGeoEntry[] _bottomEntries;
		protected string _bottomLink;
		protected OmniSearchLink _viewLink = new OmniSearchLink(); // Advanced/Basic link info
		protected bool _fullFormat = true; // Whether to show the full selection list (AND/OR counts) or just the OR count

		public string SourceCriteria
		{
			get { return _sourceCriteria; }
			set { _sourceCriteria = value; }
		}

		public string RadiusCriteria	// Represents the radius setting the user has entered on the radius search control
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

		[NonSerialized()]
		private HtmlTable _checkBoxList = new HtmlTable();	// Reference to the current set of checkboxes to present to the user

		public OmniSearchGeoSelection()
		{
		}
		// Called when the Additional Criteria is to be presented,  that is, a basestate criteria is applied
		public void Add(List<CheckBoxEntry> andList)
		{
			// setup the first array from the And Selection
			List<OmniSearchGeoEntry> firstLineGeographicLocations = new List<OmniSearchGeoEntry>();
			for (int i = 0; i < andList.Count; i++)
			{
				OmniSearchGeoEntry entry = new OmniSearchGeoEntry();
				entry.InsideEntry = andList[i];
				firstLineGeographicLocations.Add(entry);
			}
			// Only the "and" list is given, so the basic view offers no Advanced link and the
			// bottom list is empty.
			_fullFormat = false;	// don't show record counts
			_topEntries = firstLineGeographicLocations.ToArray();
			_bottomEntries = new OmniSearchGeoEntry[0];
		}
		public void Combine(List<CheckBoxEntry> andList, List<CheckBoxEntry> andNotList)
		{
			int i;
			// setup the first array from the And Selection
			List<OmniSearchGeoEntry> firstLineGeographicLocations = new List<OmniSearchGeoEntry>();
			for (i = 0; i < andList.Count; i++)
			{
				OmniSearchGeoEntry entry = new OmniSearchGeoEntry();
				entry.InsideEntry = andList[i];
				// Every "and" entry starts out checked.
				entry.InsideEntry.Selected = true;	// make sure this is marked selected
				firstLineGeographicLocations.Add(entry);
			}
			// Insert the And Not Selection to the first,  create a second array to hold any values
			// not matched
			List<OmniSearchGeoEntry> secondLineGeographicLocations = new List<OmniSearchGeoEntry>();
			for (int j = 0; j < andNotList.Count; j++)
			{
				bool matched = false;
				for (int k = 0; k < firstLineGeographicLocations.Count; k++)
				{
					// An "or" entry joins the "and" row that has the same criteria value; the
					// first match wins, so duplicate values in the "and" list leave later
					// duplicates without an "or" entry.
					if (firstLineGeographicLocations[k].InsideEntry.CriteriaValue == andNotList[j].CriteriaValue)
					{
						// This entry was matched to the first line,  let add it in there
						firstLineGeographicLocations[k].OutsideEntry = andNotList[j];
						matched = true;
						break;
					}
				}
				if (!matched)
				{
					// okay this entry wasn't matched,  so add it to the bottom list
					OmniSearchGeoEntry entry = new OmniSearchGeoEntry();
					entry.OutsideEntry = andNotList[j];
					secondLineGeographicLocations.Add(entry);
				}
			}
			// Okay,  here we are ,  we have the final two arrays,  now we just have to clean it up
			// There are a few scenarios here.
			if (secondLineGeographicLocations.Count == 0)
			{
				// everything must have been matched in the first group and that means that
				// all of the numbers must match on that list,  in which case there is no need
				// to represent the and/or counts,  we can just put everything in the one list
				bool onlyOneSetNumbers = false;
				for (i = 0; i < firstLineGeographicLocations.Count; i++)
				{
					onlyOneSetNumbers = firstLineGeographicLocations[i].InsideEntry != null &&
						firstLineGeographicLocations[i].OutsideEntry != null &&
						firstLineGeographicLocations[i].InsideEntry.DisplayCount == firstLineGeographicLocations[i].OutsideEntry.DisplayCount;
					if (!onlyOneSetNumbers)
					{
						break;
					}
				}
				if (onlyOneSetNumbers)
				{
					// remove the InsideEntry,  leave the OutsideEntry
					for (int k = 0; k < firstLineGeographicLocations.Count; k++)
					{
						// Inside entries stay in place but are unselected and the outside entry
						// removed, so only one count is shown.
						firstLineGeographicLocations[k].InsideEntry.Selected = false;
						firstLineGeographicLocations[k].OutsideEntry = null;
					}
					_fullFormat = false;	// don't show both counts
				}
			}
			else if (firstLineGeographicLocations.Count == 0)
			{
				// Nothing matched with the first array,  that could only mean that nothing occured
				// in the "AND" list,  only in the "OR" list
				_fullFormat = false;
				// The second list built above holds only outside entries, so this search always
				// finds none and the lists are swapped, putting the "or" entries on top.
				for (i = 0; i < secondLineGeographicLocations.Count; i++)
				{
					if (secondLineGeographicLocations[i].InsideEntry != null)
					{
						_fullFormat = true;	// found a count matching with an inside,  this means it 
											// should go on top!
						break;
					}
				}
				if (!_fullFormat)
				{
					// okay,  nothing matched the inside list either,  so the first line should
					// go on display
					List<OmniSearchGeoEntry> newList = firstLineGeographicLocations;
					firstLineGeographicLocations = secondLineGeographicLocations;
					secondLineGeographicLocations = newList;	// ensure there is no collission
				}
			}
			_topEntries = firstLineGeographicLocations.ToArray();
			_bottomEntries = secondLineGeographicLocations.ToArray();
		}
		/// <summary>
		/// Serves the purpose of retrieving the actual items that will be searched on ,  it is used to
		/// autotrigger the search if only one item is in the result list
		/// </summary>
		public long GetRowCount()
		{
			long count = 0;
			// Assumes both arrays are set, as by Add or Combine; a null array throws here and in
			// the other loops over them.
			for (int i = 0; i < _topEntries.Length; i++)
			{
				count += _topEntries[i].GetRowCount();
			}
			for (int j = 0; j < _bottomEntries.Length; j++)
			{
				count += _bottomEntries[j].GetRowCount();
			}
			return count;
		}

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
			// Called when the user chooses a value that should clear out the current list
			for (int i = 0; i < _topEntries.Length; i++)
			{
				_topEntries[i].ClearCheckBox();
			}
			for (int i = 0; i < _bottomEntries.Length; i++)
			{
				_bottomEntries[i].ClearCheckBox();
			}
		}
		public void SetCheckBox(CheckBox cb)
		{
			bool found = false;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				if (_topEntries[i].SetCheckBox(cb))
				{
					found = true;
					break;
				}
			}
			// A check box belongs to one entry only, so the bottom list is searched only when the
			// top list has no match.
			if (!found)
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
			bool found = false;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				if (_topEntries[i].SetCheckBox(value))
				{
					found = true;
					break;
				}
			}
			if (!found)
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
			// Called at the end of the search process to remove any radius flags that may have been missed
			for (int i = 0; i < _topEntries.Length; i++)
			{
				_topEntries[i].ResetRadiusFlag();
			}
			for (int i = 0; i < _bottomEntries.Length; i++)
			{
				_bottomEntries[i].ResetRadiusFlag();
			}
		}
		public void CopySelectedEntries(OmniSearchGeoSelection source)
		{
			// This method is used to copy the settings from the previous radius search
			this._radiusCriteria = source.RadiusCriteria;
			// Copy both arrays
			CopySelectedEntries(source.TopEntries);
			CopySelectedEntries(source.BottomEntries);
		}

		// Creates the UI being displayed for the infoWindow
		public HtmlTable CreateCheckBoxList(
			OmniSearchData compositeData,
			geoCheckboxListType control,
			Control radiusSearchControl,
			string bottomLink)
		{
			// The table is reused across calls, so old rows are cleared first; it is not
			// serialized and is rebuilt after deserialization.
			if (_checkBoxList == null)
			{
				_checkBoxList = new HtmlTable();
			}
			_checkBoxList.Rows.Clear();
			_checkBoxList.ID = control.GetUniqueID(compositeData);
			if (_topEntries.Length > 0)
			{
				CreateTopView(compositeData, control, radiusSearchControl);
			}
			if (_bottomEntries.Length > 0 && control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				// Check to see if the link needs setting
				if (bottomLink != null)
				{
					// A null link keeps the prefix chosen earlier, so the filter survives a
					// rebuild.
					_bottomLink = bottomLink;
				}
				CreateBottomView(compositeData, control);
			}
			SetColumnWidths(control);
			return _checkBoxList;
		}
		private void CopySelectedEntries(OmniSearchGeoEntry[] source)
		{
			for (int i = 0; i < source.Length; i++)
			{
				OmniSearchGeoEntry match = null;
				for (int j = 0; j < _topEntries.Length; j++)
				{
					// Entries are matched by display name, top list first, then bottom; unmatched
					// source entries are dropped.
					if (_topEntries[j].DisplayValue == source[i].DisplayValue)
					{
						match = _topEntries[j];
						break;
					}
				}
				if (match == null)
				{
					// The user must have opened up the other list,  so search that
					for (int j = 0; j < _bottomEntries.Length; j++)
					{
						if (_bottomEntries[j].DisplayValue == source[i].DisplayValue)
						{
							match = _bottomEntries[j];
							break;
						}
					}
				}
				if (match != null)
				{
					if (match.InsideEntry != null && source[i].InsideEntry != null)
					{
						match.InsideEntry.Selected = source[i].InsideEntry.Selected;
					}
					if (match.OutsideEntry != null && source[i].OutsideEntry != null)
					{
						match.OutsideEntry.Selected = source[i].OutsideEntry.Selected;
					}
					// The radius flag is copied even when neither entry's selection could be
					// copied.
					match.RadiusSearch = source[i].RadiusSearch;
				}
			}
		}
		private void CreateTopView(
			OmniSearchData compositeData,
			geoCheckboxListType control,
			Control radiusSearchControl)
		{
			// Advanced view draws from the advanced top view, basic and standard views from the
			// basic view; the choice also sets the header, link and column pattern below.
			controlViewType viewType = control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW ? control.advancedView.topView : control.basicView;

			// Setup any content
			if (viewType.content != null)
			{
				AddRow(viewType.content.CreateTitle(compositeData, OmniSearchData.ControlTitleCss), false);
				AddRow(viewType.content.CreateTopText(compositeData, OmniSearchData.ControlTopTextCss), false);
			}
			HtmlTableRow row;
			if (radiusSearchControl != null)
			{
				_checkBoxList.Rows.Add(row = new HtmlTableRow());
				row.Cells.Add(new HtmlTableCell());

				row.Cells[0].Controls.Add(radiusSearchControl);
				row.Cells[0].Attributes["class"] = "omniSearch-radiusSearch";
			}
			LinkButton link = null;
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				link = _viewLink.Create(compositeData, "Basic", new OmniSearchDelegate(control.OnBasicClicked));
			}
			else if (_fullFormat)
			{
				// Only display the advanced link IF there is a full format
				link = _viewLink.Create(compositeData, "Advanced", new OmniSearchDelegate(control.OnAdvancedClicked));
			}
			if (link != null)
			{
				_checkBoxList.Rows.Add(row = new HtmlTableRow());
				row.Cells.Add(new HtmlTableCell());
				row.Cells[0].Controls.Add(link);
				row.Cells[0].Align = "right";
			}
			HtmlTableCell insideCountLabel;
			HtmlTableCell outsideCountLabel;
			// Here are where the HEADER label need to be created if they are even to be shown
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				insideCountLabel = viewType.InsideCountLabel;
				outsideCountLabel = viewType.OutsideCountLabel;
				if (insideCountLabel != null || outsideCountLabel != null)
				{
					_checkBoxList.Rows.Add(row = new HtmlTableRow());
					row.Cells.Add(new HtmlTableCell());	// padding on the left
					row.Cells.Add(insideCountLabel);

					row.Cells.Add(outsideCountLabel);
				}
				// Changes the shared view setting, so later layouts of this view also use one
				// column.
				viewType.DefaultNumberOfColumns = 1;  // Override the default on the first page if AND / OR is being applied
			}
			int columns;
			int rows;
			viewType.CalcSize(_topEntries.Length, out columns, out rows);
			if (control.ViewType == geoCheckBoxViewType.BASIC_VIEW)
			{
				insideCountLabel = viewType.InsideCountLabel;
				if (insideCountLabel != null)
				{
					// Add headers for each column
					_checkBoxList.Rows.Add(row = new HtmlTableRow());
					for (int i = 0; i < columns; i++)
					{
						row.Cells.Add(new HtmlTableCell());
						// Only the first column header uses the label; later columns get a fresh
						// label from the view.
						if (insideCountLabel == null)
						{
							insideCountLabel = viewType.InsideCountLabel;
						}
						row.Cells.Add(insideCountLabel);
						insideCountLabel = null;
					}
				}
			}
			// Advanced cells take three slots (text, inside count, outside count), other views
			// two; SetColumnWidths assumes the same pattern.
			int step = control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW ? 3 : 2;
			// Entry rows start after the title, link and header rows already added, so row k of
			// the grid is offset + k.
			int offset = _checkBoxList.Rows.Count;
			int columnCount = columns * step;
			// Presize the array - if a reallocation is needed it can slow the process horribly
			for (int i = 0; i < rows; i++)
			{
				_checkBoxList.Rows.Add(row = new HtmlTableRow());
				for (int j = 0; j < columnCount; j++)
				{
					row.Cells.Add(new HtmlTableCell());
				}
			}
			// Okay we finally have preset the Rows and Columns,  fill each cell with the information it needs
			for (int i = 0, j = 0; j < columns && i < _topEntries.Length; j++)
			{
				int left = j * step;
				for (int k = 0; k < rows && i < _topEntries.Length; k++, i++)
				{
					_topEntries[i].CreateCheckBox(compositeData, control, _checkBoxList, offset + k, left, _checkBoxList.ID + "_" + "I" + i);
				}
			}
			// Add the bottom content,  the links and the add button
			if (viewType.content != null)
			{
				AddRow(viewType.content.CreateBottomText(compositeData, OmniSearchData.ControlBottomTextCss), false);
			}
			AddRow(viewType.CreateLinks(compositeData, control), true);
		}

		private void CreateBottomView(
			OmniSearchData compositeData,
			geoCheckboxListType control)
		{
			// Create the title and such
			controlViewType viewType = control.advancedView.bottomView;
			if (viewType.content != null)
			{
				AddRow(viewType.content.CreateTitle(compositeData, OmniSearchData.ControlTitleCss), false);
				AddRow(viewType.content.CreateTopText(compositeData, OmniSearchData.ControlTopTextCss), false);
			}

			int count = 0;
			// Without a prefix link, the bottom list is only filled when the top list is empty;
			// otherwise count stays 0 and only the prefix links show.
			if (_bottomLink == null)
			{
				// Check to see we need to show any other criteria here,  scenario would be
				// a two level basis where we want only so many items shown
				// If the basic view has no more list,  show the advanced view
				if (_topEntries.Length == 0)
				{
					count = _bottomEntries.Length;
				}
			}
			else
			{
				// How many items are left at this point?
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					// The prefix link is upper-cased, so the comparison is case-insensitive on the
					// name side; Substring throws for names shorter than the link.
					if (_bottomEntries[i].DisplayValue.Substring(0, _bottomLink.Length).ToUpper() == _bottomLink)
					{
						count++;
					}
				}
			}
			HtmlTableRow row;
			_checkBoxList.Rows.Add(row = new HtmlTableRow());
			HtmlTableCell noInformationCell = new HtmlTableCell();
			noInformationCell.Controls.Add(new LiteralControl("&nbsp"));
			CreateBottomLinks(compositeData, new OmniSearchDelegate(control.OnBottomLinkClicked));
			if (count > 0)
			{
				HtmlTableCell outsideCountLabel = viewType.OutsideCountLabel;
				if (outsideCountLabel != null)
				{
					_checkBoxList.Rows.Add(row = new HtmlTableRow());
					row.Cells.Add(new HtmlTableCell()); // padding on the left
					row.Cells.Add(new HtmlTableCell()); // where would the inside count be?
					row.Cells.Add(outsideCountLabel);
				}
				viewType.DefaultNumberOfColumns = 1;
				int columns;
				int rows;
				viewType.CalcSize(count, out columns, out rows);
				int step = 3;
				int offset = _checkBoxList.Rows.Count;
				int columnCount = columns * step;
				// presize the columns
				int i, j;
				for (i = 0; i < rows; i++)
				{
					_checkBoxList.Rows.Add(row = new HtmlTableRow());
					for (j = 0; j < columnCount; j++)
					{
						row.Cells.Add(new HtmlTableCell());
					}
				}
				int n = 0; // Count through all the outside entries
				for (i = 0; i < columns; i++)
				{
					int left = i * step;
					for (j = 0; j < rows; j++)
					{
						if (_bottomLink != null)
						{
							// find a match
							for (; n < _bottomEntries.Length; n++)
							{
								if (_bottomEntries[n].DisplayValue.Substring(0, _bottomLink.Length).ToUpper() == _bottomLink)
								{
									break;
								}
							}
							// Only the inner row loop is left here; the column loop keeps going,
							// and every later row breaks straight away because n stays at the end.
							if (n == _bottomEntries.Length)
							{
								break;
							}
						}
						_bottomEntries[n].CreateCheckBox(compositeData, control, _checkBoxList, offset + j, left, _checkBoxList.ID + "_" + "O" + n);
						n++;
					}
				}
			}
			// Add the bottom content,  the links and the add button
			if (viewType.content != null)
			{
				AddRow(viewType.content.CreateBottomText(compositeData, OmniSearchData.ControlBottomTextCss), false);
			}
			if (count > 0)
			{
				AddRow(viewType.CreateLinks(compositeData, control), true);
			}
		}

		private void AddRow(HtmlTableCell cell, bool center)
		{
			if (cell != null && cell.Controls.Count != 0)
			{
				HtmlTableRow row;
				_checkBoxList.Rows.Add(row = new HtmlTableRow());
				if (center)
				{
					row.Align = "center";
				}
				row.Cells.Add(cell);
			}
		}

		private void CreateBottomLinks(OmniSearchData compositeData, OmniSearchDelegate onBottomLinkClicked)
		{
			// Create the * link,  to allow them to select all at once,  and then
			// create any drilldown links
			HtmlTableRow row;
			_checkBoxList.Rows.Add(row = new HtmlTableRow());
			HtmlTableCell cell;
			row.Cells.Add(cell = new HtmlTableCell());
			// Determine the minimum entry size,  we want to display two or less keyboard keys
			int minEntryLength = GetMinimumEntryLength(_bottomEntries);
			List<string> prefixList = new List<string>();
			// Tries prefixes of length 1, 2, ... and stops at the first length giving more than
			// two distinct prefixes; the last list built is used even when none exceeds two. If
			// the shortest name has length 1 or less, no links are made.
			for (int i = 1; i < minEntryLength; i++)
			{
				prefixList = CreatePrefixList(_bottomEntries, i);
				if (prefixList.Count > 2)
				{
					break; // say we have a maximum of up to 2 or less
				}
			}
			// Sort the keys
			prefixList.Sort();
			// create the links
			for (int i = 0; i < prefixList.Count; i++)
			{
				cell.Controls.Add(OmniSearchLink.Create(compositeData, _checkBoxList.ID + "_" + prefixList[i], prefixList[i], onBottomLinkClicked));
				cell.Controls.Add(new LiteralControl("&nbsp"));
			}
		}

		private int GetMinimumEntryLength(OmniSearchGeoEntry[] selection)
		{
			// Reads the first entry without a check, so an empty array throws. Empty names are
			// skipped when searching for the minimum, but the first entry's length is taken as is.
			int min = selection[0].DisplayValue.Length;
			for (int i = 1; i < selection.Length; i++)
			{
				if (selection[i].DisplayValue.Length != 0 &&
					selection[i].DisplayValue.Length < min)
				{
					min = selection[i].DisplayValue.Length;
				}
			}
			return min;
		}

		private List<string> CreatePrefixList(OmniSearchGeoEntry[] selection, int length)
		{
			List<string> prefixList = new List<string>();
			for (int i = 0; i < selection.Length; i++)
			{
				// Substring throws if a name is shorter than length; GetMinimumEntryLength keeps
				// length below the shortest nonempty name, but an empty name still fails.
				string prefix = selection[i].DisplayValue.Substring(0, length).ToUpper();
				if (!prefixList.Contains(prefix))
				{
					prefixList.Add(prefix);
				}
			}
			return prefixList;
		}

		private void SetColumnWidths(geoCheckboxListType control)
		{
			int maxCols = 0;
			int colCount = 0;
			// find the largest number of columns, pad all other rows to have the same number of columns
			for (int i = 0; i < _checkBoxList.Rows.Count; i++)
			{
				if (maxCols < _checkBoxList.Rows[i].Cells.Count)
				{
					maxCols = _checkBoxList.Rows[i].Cells.Count;
					colCount = i;
				}
			}
			// Single-cell rows (titles, links, text) span the full width so they don't squeeze the
			// first column.
			for (int i = 0; i < _checkBoxList.Rows.Count; i++)
			{
				if (_checkBoxList.Rows[i].Cells.Count == 1)
				{
					_checkBoxList.Rows[i].Cells[0].ColSpan = maxCols;
				}
			}

			// With fewer than 3 (or 2) columns there are no check-box columns to size.
			if (maxCols < (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW ? 3 : 2))
			{
				return;
			}

			// Calculate the widths
			int textWidth;
			int countWidth;
			if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
			{
				// Integer division: with 6 cells in advanced view, textWidth is 100 / 2 = 50 and
				// countWidth 50 * 30 / 200 = 7, leaving 43% text and 7% per count.
				textWidth = 100 / (maxCols / 3);
				countWidth = textWidth * 30 / 200;
			}
			else
			{
				textWidth = 100 / (maxCols / 2);
				countWidth = textWidth * 30 / 100;
			}
			textWidth -= countWidth;
			string textWidthString = textWidth + "%";
			string countWidthString = countWidth + "%";

			// Set up the pattern (padding is broken into two columns now)
			int j = 0;
			// Assumes maxCols is a multiple of the step; otherwise j runs past the last cell.
			while (j < maxCols)
			{
				_checkBoxList.Rows[colCount].Cells[j++].Width = textWidthString;
				// Have to setup the count
				_checkBoxList.Rows[colCount].Cells[j++].Width = countWidthString;
				if (control.ViewType == geoCheckBoxViewType.ADVANCED_VIEW)
				{
					_checkBoxList.Rows[colCount].Cells[j++].Width = countWidthString;
				}
			}
		}
		public string FormatCriteria(bool numericCriteria, bool useAndOperator, bool includeRadius)
		{
			// Called when the user has chosen to add the values
			// in the boxes set to be used in the search
			StringBuilder sb = new StringBuilder();
			if (_topEntries != null)
			{
				FormatCriteria(sb, numericCriteria, _topEntries, useAndOperator, includeRadius);
			}
			if (_bottomEntries != null)
			{
				FormatCriteria(sb, numericCriteria, _bottomEntries, useAndOperator, includeRadius);
			}
			// Returns null rather than an empty string when nothing was selected.
			return sb.Length > 0 ? sb.ToString() : null;
		}

		public string FormatCriteria(bool numericCriteria, CheckBox cb)
		{
			// Called when the user has chosen to add the values
			// in the boxes set to be used in the search
			string value = null;
			for (int i = 0; i < _topEntries.Length; i++)
			{
				value = _topEntries[i].GetCriteria(cb);
				if (value != null)
				{
					break;
				}
			}
			if (value == null)
			{
				for (int i = 0; i < _bottomEntries.Length; i++)
				{
					value = _bottomEntries[i].GetCriteria(cb);
					if (value != null)
					{
						break;
					}
				}
			}
			// Text values are wrapped in single quotes, their quotes doubled; numeric values are
			// returned as is. Null when no entry owns the check box.
			return value != null ? (!numericCriteria ? string.Format("'{0}'", value.Replace("'", "''")) : value) : null;
		}

		private void FormatCriteria(StringBuilder sb, bool numericCriteria, OmniSearchGeoEntry[] entries, bool useAndOperator, bool includeRadius)
		{
			string format = numericCriteria ? "{0}" : "'{0}'";
			for (int i = 0; i < entries.Length; i++)
			{
				CheckBoxEntry element = null;
				if (useAndOperator)
				{
					if (entries[i].InsideEntry != null && entries[i].InsideEntry.Selected)
					{
						// With includeRadius false, only entries not flagged as radius searches
						// are taken; with true, all selected ones.
						if (includeRadius || entries[i].RadiusSearch == includeRadius)
						{
							element = entries[i].InsideEntry;
						}
					}
				}
				else
				{
					// make sure it was selected
					if (entries[i].OutsideEntry != null && entries[i].OutsideEntry.Selected)
					{
						if (includeRadius || entries[i].RadiusSearch == includeRadius)
						{
							element = entries[i].OutsideEntry;
						}
					}
				}
				if (element != null)
				{
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(string.Format(format, numericCriteria ? element.CriteriaValue : element.CriteriaValue.Replace("'", "''")));
				}
			}
		}
	}
}
