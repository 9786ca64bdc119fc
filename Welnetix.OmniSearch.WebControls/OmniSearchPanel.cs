/*
 * Renders one configured search panel as a ten-row HTML table and rebuilds it in place when its
 * links are clicked. CreateRuntimeControl with contentOnly false creates the table. The page,
 * title, help and tab handlers later call it with contentOnly true, which clears the rows of that
 * same table, so a full build must come first. CreateContent fills the paging and content rows,
 * CreateTitle fills the title and close rows, and SetColSpan stretches single-cell rows across the
 * content columns. Show sets row and link visibility and writes the visible state back to the
 * configuration.
 */
namespace Welnetix.OmniSearch.WebControls
{
	using System;
	using System.Configuration;
	using System.Drawing.Design;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml.Serialization;
	using Welnetix.OmniSearch.Configuration;

	internal class OmniSearchPanel: IOmniSearchPanel
	{
		//Properties

		protected panelsTypePanel _data;
		/// <summary>
		/// The four title links are created once and reused; each rebuild calls Create on them
		/// again, and Show toggles their Visible flags.
		/// </summary>
		protected OmniSearchLink _collapseLink;
		protected OmniSearchLink _expandLink;
		protected OmniSearchLink _helpLink;
		protected OmniSearchLink _closeLink;
		/// <summary>
		/// Taken from compositeData.UniqueControlID on the first title build and reused afterwards,
		/// so the rebuilt tab list or title button keeps the same ID.
		/// </summary>
		protected string _titleID;
		/// <summary>
		/// Set and cleared only by the help link handlers; it decides whether the help text row is
		/// filled and shown, and which handler the help link gets.
		/// </summary>
		protected bool _showHelp;
		private OmniSearchTable _panelTable;
		private LinkButton _titleControl;
		private OmniSearchDiv _helpDiv;

		/// <summary>
		/// Fixed row positions in _panelTable. Every build adds _totalRows rows first, so each
		/// index is valid, and SetColSpan uses the same layout to recognise nested panel tables.
		/// </summary>
		private static int _titleIndex = 0;
		private static int _closeIndex = 1;
		private static int _topTextIndex = 2;
		private static int _helpTextIndex = 3;
		private static int _centerTextIndex = 4;
		private static int _topPagingIndex = 5;
		private static int _contentIndex = 6;
		private static int _bottomPagingIndex = 7;
		private static int _bottomTextIndex = 8;
		private static int _bottomIndex = 9;
		/// <summary>
		/// Static initializers run in text order, so _bottomIndex is already 9 here and _totalRows
		/// is 10.
		/// </summary>
		private static int _totalRows = _bottomIndex + 1;

		private static string PanelTitleCss = "omniSearch-p-ttl omniSearch-p-ttlX";
		private static string PanelTopTextCss = "omniSearch-p-topTxt omniSearch-p-topTxtX";
		private static string PanelHelpTextCss = "omniSearch-p-hlpTxt omniSearch-p-hlpTxtX";
		private static string PanelCenterTextCss = "omniSearch-p-ctrTxt omniSearch-p-ctrTxtX";
		private static string PanelBottomTextCss = "omniSearch-c-btmTxt omniSearch-c-btmTxtX";
		private static string PanelTabBody = "omniSearch-tab-bdy";
		private static string PanelContentCss = "omniSearch-p-con omniSearch-p-conX";

		public OmniSearchPanel(panelsTypePanel panel)
		{
			_data = panel;
			_collapseLink = new OmniSearchLink();
			_expandLink = new OmniSearchLink();
			_helpLink = new OmniSearchLink();
			_closeLink = new OmniSearchLink();
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, bool contentOnly)
		{
			// A content-only rebuild keeps the table from the earlier full build with its ID,
			// spacing and alignment; called before any full build, _panelTable is still null.
			if (contentOnly)
			{
				_panelTable.Rows.Clear();
			}
			else
			{
				_panelTable = new OmniSearchTable();
				_panelTable.ID = _data.panelID;
				if (_data.tabs != null)
					_panelTable.CellSpacing = _panelTable.CellPadding = 0;
				// Any alignment other than none stretches the table to full width; center maps to
				// center and every other value maps to right.
				if (_data.alignmentSpecified && _data.alignment != alignmentType.none)
				{
					_panelTable.Width = "100%";
					_panelTable.Align = ((_data.alignment == alignmentType.center) ? "center" : "right");
				}
			}
			string cssStyle = _data.cssStyle;
			// An empty cssStyle falls back to a style chosen by panel type; for example target
			// gives omniSearch-pTarget, and an unlisted type gives omniSearch-pGeneric.
			if (string.IsNullOrEmpty(cssStyle))
			{
				switch (_data.panelType)
				{
					case panelTypeType.treenode:
						cssStyle = "omniSearch-pCriteriaTree";
						break;
					case panelTypeType.target:
						cssStyle = "omniSearch-pTarget";
						break;
					case panelTypeType.collapsible:
						cssStyle = "omniSearch-pDynamic";
						break;
					case panelTypeType.Results:
						cssStyle = "omniSearch-pDataResultSet";
						break;
					case panelTypeType.powersearch:
						cssStyle = "omniSearch-pQuickSearch";
						break;
					case panelTypeType.info:
						cssStyle = "omniSearch-pInfo";
						break;
					case panelTypeType.stats:
						cssStyle = "omniSearch-pomniSearch-pStats";
						break;
					case panelTypeType.helpcontent:
						cssStyle = "omniSearch-pHelp";
						break;
					case panelTypeType.trace:
						cssStyle = "omniSearch-pTrace";
						break;
					default:
						cssStyle = "omniSearch-pGeneric";
						break;
				}
			}
			// The class always starts with omniSearch-p, so a target panel yields "omniSearch-p
			// omniSearch-pTarget".
			_panelTable.Attributes["class"] = string.Format("omniSearch-p {0}", cssStyle);
			_panelTable.EnableViewState = false;
			// All ten rows are added on every build, including a content-only rebuild after
			// Rows.Clear.
			for (int i = 0; i < _totalRows; i++)
			{
				_panelTable.Rows.Add(new HtmlTableRow());
			}

			// CreateContent must run before Show, because the paging rows are shown only if it
			// gave them a cell.
			CreateContent(compositeData);
			CreateTitle(compositeData);

			// Without tabs, the text rows come from the panel's own content with fixed per-row
			// classes. The help row is filled only while _showHelp is set, and the bottom row
			// holds three divs from CreateCell.
			if (_data.tabs == null)
			{					
				_panelTable.Rows[_topTextIndex].Cells.Add((HtmlTableCell)_data.content.CreateTopTextControl(compositeData, PanelTopTextCss));
				_panelTable.Rows[_centerTextIndex].Cells.Add((HtmlTableCell)_data.content.CreateCenterTextControl(compositeData, PanelCenterTextCss));
				_panelTable.Rows[_bottomTextIndex].Cells.Add((HtmlTableCell)_data.content.CreateBottomTextControl(compositeData, PanelBottomTextCss));
				if (_showHelp)
				{
					_panelTable.Rows[_helpTextIndex].Cells.Add((HtmlTableCell)_data.content.CreateHelpTextControl(compositeData, PanelHelpTextCss));
				}
				_panelTable.Rows[_bottomIndex].Cells.Add(CreateCell("omniSearch-p-btmL", "omniSearch-p-btm", "omniSearch-p-btmR"));
			}
			else //tabs
			{
				// With tabs, the close row becomes a tab-body strip with no bottom border. The
				// text rows come from the selected tab, using the panel's cssStyle, and each is
				// restyled by OmniSearchTab.SetTabClass.
				HtmlTableCell cell;
				_panelTable.Rows[_closeIndex].Cells.Add(cell = new HtmlTableCell());
				cell.Attributes["class"] = PanelTabBody;
				cell.Style["clear"] = "both";
				cell.Style["border-bottom"] = "none";

				// TabIndex must index into tabs; CreateContent, CreateTitle and Show use the same
				// index.
				tabsTypeTab tab = _data.tabs[_data.TabIndex];
				_panelTable.Rows[_topTextIndex].Cells.Add(cell = (HtmlTableCell)tab.content.CreateTopTextControl(compositeData, cssStyle));
				OmniSearchTab.SetTabClass(cell);

				_panelTable.Rows[_centerTextIndex].Cells.Add(cell = (HtmlTableCell)tab.content.CreateCenterTextControl(compositeData, cssStyle));
				OmniSearchTab.SetTabClass(cell);

				_panelTable.Rows[_bottomTextIndex].Cells.Add(cell = (HtmlTableCell)tab.content.CreateBottomTextControl(compositeData, cssStyle));
				OmniSearchTab.SetTabClass(cell);

				_panelTable.Rows[_bottomIndex].Cells.Add(cell = new HtmlTableCell());
				cell.Attributes["class"] = PanelTabBody;
				cell.Style["border-top"] = "none";
			}

			// SetColSpan runs after every row is filled so the spans match the final content-row
			// cell count. Show runs last so its visibility rules see the finished rows.
			SetColSpan();
			Show(_data.Visible);

			// Tag holds the configuration so that a parent's DeletePanel can find this table among
			// its content controls.
			_panelTable.Tag = _data;

			return _panelTable;
		}

		public bool AddRuntimeControl(OmniSearchData compositeData, string tableName)
		{
			return false;
		}

		public void EditRuntimeControl()
		{
		}

		public void PerformEventCompleted(OmniSearchEventArgs e)
		{
		}

		/// <summary>
		/// The new panel goes into the first content cell; with sibling order it gets a cell of its
		/// own, so the content row may hold none.
		/// </summary>
		public void AddPanel(OmniSearchData compositeData, panelsTypePanel dynamicPanel)
		{
			HtmlTableCellCollection cells = _panelTable.Rows[_contentIndex].Cells;
			// newPanel is true here, so first_child puts the child ahead of existing content and
			// next_sibling puts its cell first.
			AddContent(cells.Count == 0 ? null : cells[0], (Control)dynamicPanel.CreateRuntimeControl(compositeData, false), true);
			SetColSpan();
			Show(_data.Visible);
		}

		public void DeletePanel(panelsTypePanel deletedPanel)
		{
			// Each content cell is scanned for a nested OmniSearchTable whose Tag is the deleted
			// configuration. i counts every control, table or not, so RemoveAt hits the match.
			foreach(Control rowCell in _panelTable.Rows[_contentIndex].Controls)
			{
				int i = 0;
				foreach(object panelControl in rowCell.Controls)
				{
					OmniSearchTable panelTable = panelControl as OmniSearchTable;
					if (panelTable != null)
					{
						panelsTypePanel panel = panelTable.Tag as panelsTypePanel;
						if (panel != null && panel == deletedPanel)
						{
							rowCell.Controls.RemoveAt(i);
							// Leaving the inner loop right after RemoveAt stops enumeration of the
							// changed collection; the remaining cells are still searched.
							break;
						}
					}
					i++;
				}
			}
		}

		public void DisplayHelp(string helpText)
		{
			// _helpDiv exists only for helpcontent panels after CreateContent; earlier help text
			// is replaced, not appended.
			_helpDiv.Controls.Clear();
			_helpDiv.Controls.Add(new LiteralControl(helpText));
		}

		public void Show(bool visible)
		{
			if (visible)
			{
				if (_data.tabs == null)
				{
					// Collapsible panels show the collapse and help links and hide expand. Other
					// panels show the title row only when the title is to be displayed, and hide
					// the close row.
					if (_data.panelType == panelTypeType.collapsible)
					{
						_collapseLink.Visible = true;
						_helpLink.Visible = true;
						_expandLink.Visible = false;
					}
					else
					{
						_panelTable.Rows[_titleIndex].Visible = _data.NeedToDisplay(_data.content.title);
						_panelTable.Rows[_closeIndex].Visible = false;
					}
					_panelTable.Rows[_topTextIndex].Visible = _data.NeedToDisplay(_data.content.topText);
					// The content row shows for help panels or when child panels or controls are
					// configured. The center text shows whenever content is hidden, or when its
					// own setting asks for it.
					_panelTable.Rows[_contentIndex].Visible = (_data.panelType == panelTypeType.helpcontent || _data.Panels != null || _data.controls != null);
					_panelTable.Rows[_centerTextIndex].Visible = (!_panelTable.Rows[_contentIndex].Visible || _data.NeedToDisplay(_data.content.centerText));
					_panelTable.Rows[_bottomTextIndex].Visible = _data.NeedToDisplay(_data.content.bottomText);
				}
				else
				{
					// In tab mode the close row carries the tab-body strip, so it is always shown.
					_panelTable.Rows[_closeIndex].Visible = true;
					_panelTable.Rows[_topTextIndex].Visible = _data.NeedToDisplay(_data.tabs[_data.TabIndex].content.topText);
					_panelTable.Rows[_contentIndex].Visible = (_data.tabs[_data.TabIndex].controls != null);
					_panelTable.Rows[_centerTextIndex].Visible = (!_panelTable.Rows[_contentIndex].Visible || _data.NeedToDisplay(_data.tabs[_data.TabIndex].content.centerText));
					_panelTable.Rows[_bottomTextIndex].Visible = _data.NeedToDisplay(_data.tabs[_data.TabIndex].content.bottomText);
				}
				_panelTable.Rows[_helpTextIndex].Visible = _showHelp;
				// A paging row has a cell only when CreateContent needed paging, so an empty row
				// stays hidden.
				_panelTable.Rows[_topPagingIndex].Visible = _panelTable.Rows[_topPagingIndex].Cells.Count != 0;
				_panelTable.Rows[_bottomPagingIndex].Visible = _panelTable.Rows[_bottomPagingIndex].Cells.Count != 0;
			}
			else
			{
				// Hiding a collapsible panel keeps its title row, with the expand link, visible;
				// other panels hide the title too. The bottom row is left as it was.
				if (_data.panelType == panelTypeType.collapsible)
				{
					_collapseLink.Visible = false;
					_helpLink.Visible = false;
					_expandLink.Visible = true;
				}
				else
					_panelTable.Rows[_titleIndex].Visible = false;
				_panelTable.Rows[_bottomTextIndex].Visible = _panelTable.Rows[_bottomPagingIndex].Visible = _panelTable.Rows[_contentIndex].Visible = _panelTable.Rows[_topPagingIndex].Visible = _panelTable.Rows[_centerTextIndex].Visible = _panelTable.Rows[_helpTextIndex].Visible = _panelTable.Rows[_topTextIndex].Visible = _panelTable.Rows[_closeIndex].Visible = false;
			}
			// Written back so the next rebuild, which ends with Show(_data.Visible), keeps this
			// state.
			_data.Visible = visible;
		}

		public void UnloadControl()
		{
			// The links release their own controls; the table references are dropped, so the next
			// use needs a full build.
			_collapseLink.UnloadControl();
			_expandLink.UnloadControl();
			_helpLink.UnloadControl();
			_closeLink.UnloadControl();
			_panelTable = null;
			_titleControl = null;
			_helpDiv = null;
		}

		private void CreateContent(OmniSearchData compositeData)
		{
			HtmlTableCell cell = null;
			// Tabbed panels take their content cell from the selected tab and skip paging, help
			// and child panels.
			if (_data.tabs != null)
			{
				_panelTable.Rows[_contentIndex].Cells.Add(cell = (HtmlTableCell)_data.tabs[_data.TabIndex].CreateContent(compositeData, _data, _data.SourceInfo));
				cell.Attributes["class"] = PanelTabBody;
				return;
			}
			if (_data.controls != null)
			{
				_data.controls.Initialize(compositeData.Configuration, true);
			}
			// Only first_child and last_sibling share one content cell, created here. For the
			// sibling orders cell stays null, and AddContent makes a cell for each item.
			switch (_data.displayOrder)
			{
				case displayOrderType.first_child:
				case displayOrderType.last_sibling:
					_panelTable.Rows[_contentIndex].Cells.Add(cell = new HtmlTableCell());
					cell.Attributes["class"] = PanelContentCss;
					break;
			}

			// count is how many items the current page still admits, with 0 meaning no paging;
			// start is the index of the first item on that page.
			int count = 0;
			int start = 0;
			if (_data.panelBehavior != null && _data.panelBehavior.paging != null)
			{
				if (_data.Panels != null)
				{
					// Paging starts only when items outnumber numPerPage; the total is stored in
					// Count for the paging links.
					if (_data.Panels.Length > _data.panelBehavior.paging.numPerPage)
					{
						_data.panelBehavior.paging.Count = _data.Panels.Length;
						count = _data.panelBehavior.paging.numPerPage;
					}
				}
				else if (_data.controls != null)
				{
					if (_data.controls.List.Count > _data.panelBehavior.paging.numPerPage)
					{
						_data.panelBehavior.paging.Count = _data.controls.List.Count;
						count = _data.panelBehavior.paging.numPerPage;
					}
				}
				if (count != 0)
				{
					// Page is 1-based. With 12 panels, numPerPage 5 and Page 3, start is 10 and
					// count is 5, so items 10 and 11 are added.
					start = (_data.panelBehavior.paging.Page - 1) * _data.panelBehavior.paging.numPerPage;
					// Page links go to the top row unless bottom is configured. OnPageChanged
					// rebuilds the content when a page is picked.
					if (!_data.panelBehavior.paging.pageControlLocationSpecified)
						_data.panelBehavior.paging.pageControlLocation = locationType.top;
					HtmlTableCell pagingCell;
					if (_data.panelBehavior.paging.pageControlLocation == locationType.bottom)
						_panelTable.Rows[_bottomPagingIndex].Cells.Add(pagingCell = new HtmlTableCell());
					else
						_panelTable.Rows[_topPagingIndex].Cells.Add(pagingCell = new HtmlTableCell());
					pagingCell.Controls.Add((Control)_data.panelBehavior.paging.Create(compositeData, "omniSearch-panel-paging", OnPageChanged));
				}
			}
			// Help panels create their content cell only when displayOrder is first_child or
			// last_sibling; otherwise cell is null here and the help gets a cell of its own.
			if (_data.panelType == panelTypeType.helpcontent)
			{
				// A help panel holds only the help div, which DisplayHelp fills later; no child
				// panels or controls are built.
				_helpDiv = new OmniSearchDiv();
				_helpDiv.ID = _data.GetHelpID(compositeData);
				AddContent(cell, _helpDiv, false);
				return;
			}
			if (_data.Panels != null)
			{
				// Without paging, count becomes the item total, so every item from index 0 is
				// added.
				if (count == 0)
					count = _data.Panels.Length;
				// Every child gets its Parent and a runtime control, even those outside the
				// current page. Only indexes from start onward are added, until count reaches
				// zero.
				for (int i = 0; i < _data.Panels.Length; i++)
				{
					_data.Panels[i].Parent = _data;
					Control child = (Control)_data.Panels[i].CreateRuntimeControl(compositeData, false);
					if (count > 0)
					{
						if (i >= start)
						{
							AddContent(cell, child, false);
							count--;
						}
					}
				}
			}
			else if (_data.controls != null)
			{
				// A controls collection may render as one control. Only when it returns null is
				// each list item built and paged like the child panels.
				Control child = (Control)_data.controls.CreateRuntimeControl(compositeData, _data);
				if (child == null)
				{
					if (count == 0)
						count = _data.controls.List.Count;
					for (int i = 0; i < _data.controls.List.Count; i++)
					{
						child = (Control)_data.controls.List[i].CreateRuntimeControl(compositeData, _data);
						if (count > 0)
						{
							if (i >= start)
							{
								AddContent(cell, child, false);
								count--;
							}
						}
					}
				}
				else
					AddContent(cell, child, false);
			}
		}

		private void CreateTitle(OmniSearchData compositeData)
		{
			HtmlTableCell titleCell;
			// Tabs are drawn as a BulletedList of link buttons inside a paneltabs div, followed by
			// a clearing break; the selected tab's item gets the current class.
			if (_data.tabs != null)
			{
				titleCell = new HtmlTableCell();
				OmniSearchDiv tabDiv;
				titleCell.Controls.Add(tabDiv = new OmniSearchDiv("paneltabs"));
				titleCell.Controls.Add(new LiteralControl("<br style=\"clear:both;\" />"));

				BulletedList bulletedList = new BulletedList();
				tabDiv.Controls.Add(bulletedList);
				if (_titleID == null)
					_titleID = compositeData.UniqueControlID;
				bulletedList.ID = _titleID;
				bulletedList.DisplayMode = BulletedListDisplayMode.LinkButton;
				// Clicks go through OmniSearchEvent, which carries compositeData to OnTabClicked.
				bulletedList.Click += new BulletedListEventHandler(new OmniSearchEvent(OnTabClicked, compositeData).DoEvent);
				for (int i = 0; i < _data.tabs.Length; i++)
				{
					ListItem listItem = new ListItem(_data.tabs[i].TitleText);
					bulletedList.Items.Add(listItem);
					if (i == _data.TabIndex)
						listItem.Attributes["class"] = "current";

				}
			}
			else
			{
				string title = _data.content.TitleText;
				titleCell = null;
				// Collapsible panels fall back to DynamicTitle. With a title, they get a Remove
				// link in the close row and a title LinkButton that re-expands the panel.
				if (_data.panelType == panelTypeType.collapsible)
				{
					if (title == null)
						title = _data.DynamicTitle;
					if (title != null)
					{
						HtmlTableCell closeCell;
						_panelTable.Rows[_closeIndex].Cells.Add(closeCell = CreateCell("omniSearch-panel-close"));
						closeCell.Controls.Add(_closeLink.Create(compositeData, "Remove", OnClosePanelClicked));
						closeCell.Align = "right";

						_titleControl = new LinkButton();
						if (_titleID == null)
							_titleID = compositeData.UniqueControlID;
						_titleControl.ID = _titleID;
						_titleControl.Text = title;
						_titleControl.Click += new EventHandler(new OmniSearchEvent(OnPanelTitleClicked, compositeData).DoEvent);
						titleCell = new HtmlTableCell();
						titleCell.Attributes["class"] = "omniSearch-p-ttl-text";
						titleCell.Controls.Add(_titleControl);
					}
				}
				else if (title != null && _data.NeedToDisplay(_data.content.title))
					titleCell = (HtmlTableCell)_data.content.CreateTitleControl(compositeData, PanelTitleCss);
				// Title links are added only when there is a title cell: a help link when helpText
				// exists, plus collapse and expand links for collapsible panels, of which Show
				// makes one visible.
				if (titleCell != null)
				{
					HtmlTableCell titleLinksCell = new HtmlTableCell();
					if (_data.content.helpText != null)
					{
						// The help link's handler is chosen from _showHelp at build time, so each
						// rebuild turns it into the opposite toggle.
						titleLinksCell.Controls.Add(_helpLink.Create(compositeData,
							string.IsNullOrEmpty(_data.helpImage) ? compositeData.DefaultPanelHelpImage : _data.helpImage,
							"omniSearch-panel-help",
							"Help",
							_showHelp ? new OmniSearchDelegate(OnCloseHelpClicked) : new OmniSearchDelegate(OnHelpPanelClicked)));
					}
					if (_data.panelType == panelTypeType.collapsible)
					{
						titleLinksCell.Controls.Add(_collapseLink.Create(compositeData,
							string.IsNullOrEmpty(_data.collapseImage) ? compositeData.DefaultPanelCollapseImage : _data.collapseImage,
							"omniSearch-panel-collapse",
							"Collapse",
							OnCollapsePanelClicked));
						titleLinksCell.Controls.Add(_expandLink.Create(compositeData,
							string.IsNullOrEmpty(_data.expandImage) ? compositeData.DefaultPanelExpandImage : _data.expandImage,
							"omniSearch-panel-expand",
							"Expand",
							OnExpandPanelClicked));
					}

					// With any links, the title and links sit left and right in a nested
					// full-width table, which becomes the content of a new title cell.
					if (titleLinksCell.Controls.Count != 0)
					{
						HtmlTable titleTable = new HtmlTable();
						titleTable.Width = "100%";
						titleTable.Attributes["class"] = PanelTitleCss;
						titleTable.Rows.Add(new HtmlTableRow());
						titleTable.Rows[0].Cells.Add(titleCell);
						titleCell.Align = "left";
						titleTable.Rows[0].Cells.Add(titleLinksCell);
						titleLinksCell.Align = "right";

						titleCell = new HtmlTableCell();
						titleCell.Controls.Add(titleTable);
					}
				}
				else
					titleCell = new HtmlTableCell();
			}
			_panelTable.Rows[_titleIndex].Cells.Add(titleCell);
		}

		/// <summary>
		/// One style becomes the cell's class; several styles each become a child div, in order.
		/// </summary>
		private HtmlTableCell CreateCell(params string[] styles)
		{
			HtmlTableCell cell = new HtmlTableCell();
			if (styles.Length == 1)
				cell.Attributes["class"] = styles[0];
			else
			{
				foreach (string style in styles)
				{
					cell.Controls.Add(new OmniSearchDiv(style));
				}
			}
			return cell;
		}

		private HtmlTableCell CreateCell(Control control)
		{
			HtmlTableCell cell = new HtmlTableCell();
			cell.Controls.Add(control);
			return cell;
		}

		/// <summary>
		/// For first_child and last_sibling, content goes into the shared cell, at the front only
		/// for a new panel under first_child. For the sibling orders, each item gets its own left-
		/// and top-aligned cell, inserted first only for a new panel under next_sibling; the passed
		/// cell is not used.
		/// </summary>
		private void AddContent(HtmlTableCell cell, Control content, bool newPanel)
		{
			switch (_data.displayOrder)
			{
				case displayOrderType.first_child:
				case displayOrderType.last_sibling:
					if (newPanel && _data.displayOrder == displayOrderType.first_child)
						cell.Controls.AddAt(0, content);
					else
						cell.Controls.Add(content);
					break;
				case displayOrderType.next_sibling:
				case displayOrderType.prev_sibling:
					cell = new HtmlTableCell();
					cell.Align = "left";
					cell.VAlign = "top";
					cell.Attributes["class"] = "omniSearch-p-con omniSearch-p-conX";
					cell.Controls.Add(content);
					if (newPanel && _data.displayOrder == displayOrderType.next_sibling)
						_panelTable.Rows[_contentIndex].Cells.Insert(0, cell);
					else
						_panelTable.Rows[_contentIndex].Cells.Add(cell);
					break;
			}
		}

		private void SetColSpan()
		{
			// An empty content row leaves all spans unchanged.
			HtmlTableRow contentRow = _panelTable.Rows[_contentIndex];
			int contentRowCellCount = contentRow.Cells.Count;
			if (contentRowCellCount == 0)
				return;
			if (contentRowCellCount == 1)
			{
				// A single content cell stays full width unless the panel has a DynamicPanelID. In
				// that case an empty second cell is added, giving a 40% and 60% split.
				if (_data.DynamicPanelID == null)
					return;
				contentRow.Cells.Add(new HtmlTableCell());
				contentRowCellCount++;
			}
			contentRow.Cells[0].Width = "40%";
			contentRow.Cells[1].Width = "60%";
			// If the first cell holds a nested panel table whose content row ends in an empty
			// second cell, like the one this method adds, that cell is removed. The nested table's
			// single-cell rows are then reset to span one column.
			if (contentRow.Cells[0].Controls.Count != 0)
			{
				HtmlTable contentTable = contentRow.Cells[0].Controls[0] as HtmlTable;
				if (contentTable != null)
				{
					if (contentTable.Rows.Count == _totalRows &&
						contentTable.Rows[_contentIndex].Cells.Count == 2 &&
						contentTable.Rows[_contentIndex].Cells[1].Controls.Count == 0)
					{
						contentTable.Rows[_contentIndex].Cells[0].Width = null;
						contentTable.Rows[_contentIndex].Cells.RemoveAt(1);
						for (int i = 0; i < _totalRows; i++)
						{
							if (contentTable.Rows[i].Cells.Count == 1)
								contentTable.Rows[i].Cells[0].ColSpan = 1;
						}
					}
				}
			}
			// Every other row with exactly one cell spans all content cells; with three content
			// cells, the title cell gets ColSpan 3.
			for (int i = 0; i < _totalRows; i++)
			{
				if (i != _contentIndex && _panelTable.Rows[i].Cells.Count == 1)
					_panelTable.Rows[i].Cells[0].ColSpan = contentRowCellCount;
			}
		}

		private void OnPageChanged(object sender, OmniSearchEventArgs e)
		{
			// Rebuilds the rows in place so the chosen page of items is shown.
			CreateRuntimeControl(e.CompositeData, true);
		}

		private void OnPanelTitleClicked(object sender, OmniSearchEventArgs e)
		{
			// Only a child panel has a Parent. The parent drops panels without criteria and
			// collapses its panels when AutoCollapse is set. This panel is then marked visible and
			// rebuilt, so the final Show expands it.
			if (_data.Parent != null)
			{
				e.CountChanged = _data.Parent.DeletePanelWithNoCriteria(e.CompositeData);
				if (_data.Parent.AutoCollapse)
					_data.Parent.ShowPanels(false);
				_data.Visible = true;
				CreateRuntimeControl(e.CompositeData, true);
			}
		}

		private void OnClosePanelClicked(object sender, OmniSearchEventArgs e)
		{
			if (_data.Parent != null)
			{
				_data.Parent.DeletePanel(e.CompositeData, _data);
				// CountChanged is set to report that the parent's panel set changed.
				e.CountChanged = true;
			}
		}

		private void OnExpandPanelClicked(object sender, OmniSearchEventArgs e)
		{
			// Expanding does the same work as clicking the title.
			OnPanelTitleClicked(sender, e);
		}

		private void OnCollapsePanelClicked(object sender, OmniSearchEventArgs e)
		{
			// Collapsing only hides rows; nothing is rebuilt.
			Show(false);
		}

		private void OnHelpPanelClicked(object sender, OmniSearchEventArgs e)
		{
			// The flag is set and the panel rebuilt, so the help row is filled and the help link
			// gets the close handler.
			_showHelp = true;
			CreateRuntimeControl(e.CompositeData, true);
		}

		private void OnCloseHelpClicked(object sender, OmniSearchEventArgs e)
		{
			_showHelp = false;
			CreateRuntimeControl(e.CompositeData, true);
		}

		private void OnTabClicked(object sender, OmniSearchEventArgs e)
		{
			// The args must carry BulletedListEventArgs. Its Index is the clicked tab's position
			// and becomes TabIndex before the rebuild.
			BulletedListEventArgs bulletedListEventArgs = e.Args as BulletedListEventArgs;
			if (bulletedListEventArgs == null)
				throw new Exception("Invalid argument object");
			e.CountChanged = true;

			_data.TabIndex = bulletedListEventArgs.Index;
			CreateRuntimeControl(e.CompositeData, true);
			_data.PerformEventCompleted(e);
		}
	}
}
