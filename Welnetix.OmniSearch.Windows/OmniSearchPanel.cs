/*
 * Renders one configured panel definition as a single-column WinForms table with seven fixed rows:
 * title, close link, top text, help text, center text, content and bottom text.
 * CreateRuntimeControl builds those rows once. CreateContent then fills an inner _content table
 * from the definition's tabs, help text, nested panels or controls. Show hides or reveals rows by
 * switching their RowStyle to Absolute or back to AutoSize/Percent. For criteria-tree and
 * PowerSearch panels, AddRuntimeControl and EditRuntimeControl write new control definitions into
 * the shared configuration, rebuild the content and point a result panel at the chosen table; the
 * nested TabbedPanel and PanelTitle owner-draw tab-shaped backgrounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Welnetix.Metadata;
using Welnetix.OmniSearch.Configuration;
using Welnetix.OmniSearch.Windows.Properties;

namespace Welnetix.OmniSearch.Windows
{
    /// <summary>
    /// Kept out of the designer toolbox. The definition object is held both in _data and in Tag,
    /// and a parent panel's DeletePanel finds a child by comparing that Tag.
    /// </summary>
    [ToolboxItem(false)]
    public class OmniSearchPanel : TableLayoutPanel, IOmniSearchPanel
    {
        /// <summary>
        /// These row numbers address cells of the outer table for Controls.Add,
        /// GetControlFromPosition and ShowControls; _totalRows is how many row styles a full build
        /// creates, so it must stay one past the highest index.
        /// </summary>
        private static int _titleIndex = 0;
        private static int _closeIndex = 1;
        private static int _topTextIndex = 2;
        private static int _helpTextIndex = 3;
        private static int _centerTextIndex = 4;
        private static int _contentIndex = 5;
        private static int _bottomTextIndex = 6;
        private static int _totalRows = 7;
        /// <summary>
        /// Created by CreateTitle, or by AddTitle; OnPaint reads its BackColor as the border
        /// colour, so the border is drawn only when a title exists.
        /// </summary>
        private PanelTitle _title;
        private TabbedPanel _tabs;
        private bool _border;
        /// <summary>
        /// _compositeData is stored only by a full CreateRuntimeControl build, and the dialogs and
        /// control-building helpers below read it rather than a passed argument. _content is the
        /// inner table that holds all generated content.
        /// </summary>
        private panelsTypePanel _data;
        private OmniSearchData _compositeData;
        private TableLayoutPanel _content;
        /// <summary>
        /// Toggled by the help icon; Show uses it to decide whether the help row is revealed.
        /// </summary>
        private bool _showHelp = false;
        private PictureBox _collapseLink;
        private PictureBox _expandLink;
        private PictureBox _helpLink;
        private OmniSearchHtmlText _helpLabel;
        private bool _debug = false;
        /// <summary>
        /// Column selection for PowerSearch, cached by CreatePowerSearchControls or rebuilt lazily
        /// by EditPowerSearch from the existing ps_ controls.
        /// </summary>
        private TableProperty _psTableProp = null;

        public PanelTitle Title { get { return _title; } }
        public TabbedPanel Tabs { get { return _tabs; } }
        public bool Border { get { return _border; } set { _border = value; } }

        /// <summary>
        /// Only sets up the outer table; no rows exist until CreateRuntimeControl runs. The single
        /// 50 percent column is the only column, so it takes the full width.
        /// </summary>
        public OmniSearchPanel(panelsTypePanel panel)
        {
            this.Tag = _data = panel;
            Dock = DockStyle.Fill;
            AutoSize = true;
            ColumnCount = 1;

            this.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            if (_debug)
                CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
        }

        /// <summary>
        /// Skipped outside debug mode because OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_debug)
                base.OnPaintBackground(e);
        }

        /// <summary>
        /// Fills the client area with the parent's colour, then the DisplayRectangle (client area
        /// minus Padding) with this panel's colour, so the padding shows as a frame in the parent's
        /// colour. With the default margin of 3 on each side Margin.Size is 6x6, so the border
        /// rectangle is inflated by -5 on every side, and its width is cut by one more so the pen's
        /// right edge stays inside.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_debug)
            {
                base.OnPaint(e);
                return;
            }
            // Under Mono a panel taken out of its parent can still get a paint message.
            if (Parent == null)
                return;
            // Draw the parent panel first
            using (Brush br = new SolidBrush(Parent.BackColor))
            using (Brush p = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(br, ClientRectangle);
                e.Graphics.FillRectangle(p, DisplayRectangle);
            }

            // If a border is required draw line around the title
            if (_border && (_title != null))
            {
                Rectangle rc = ClientRectangle;
                rc.Inflate(-Margin.Size.Width + 1, -Margin.Size.Height + 1);
                rc.Width -= 1;
                using (Pen borderPen = new Pen(_title.BackColor))
                {
                    e.Graphics.DrawRectangle(borderPen, rc);
                }
            }
        }

        /// <summary>
        /// With contentOnly false this is a full build: it stores compositeData, creates the seven
        /// rows, the inner _content table, the title and the text rows. With contentOnly true it
        /// empties _content and rebuilds only the content, so it needs an earlier full build that
        /// created _content. In both modes the content is then filled and the stored visibility
        /// reapplied. Returns this panel.
        /// </summary>
        public object CreateRuntimeControl(OmniSearchData compositeData, bool contentOnly)
        {
            SuspendLayout();
            if (_data.tabs != null)
            {
                // The TabbedPanel is made once and reused across rebuilds, so its
                // SelectedIndexChanged handler stays bound to the compositeData of the first call.
                if (_tabs == null)
                {
                    _tabs = new TabbedPanel();
                    _tabs.Dock = DockStyle.Fill;
                    _tabs.Margin = Padding.Empty;
                    _tabs.SelectedIndexChanged += new EventHandler(new OmniSearchEvent(OnPanelTabClicked, compositeData).DoEvent);
                }
                // CreateContent adds one page per tab on every call, so old pages are cleared
                // first to avoid duplicates.
                _tabs.TabPages.Clear();

                // Reorders only a three-tab definition whose second tab is "History" and third
                // "Plan", putting Plan at index 1. The swap edits _data.tabs in place, so later
                // calls see Plan at index 1 and leave it alone.
                if ((_data.tabs.Length == 3) && (_data.tabs[1].TitleText == "History") && (_data.tabs[2].TitleText == "Plan"))
                {
                    tabsTypeTab temp = _data.tabs[1];
                    _data.tabs[1] = _data.tabs[2];
                    _data.tabs[2] = temp;
                }
            }

            if (contentOnly)
            {
                _content.Controls.Clear();
                _content.RowCount = 0;
                _content.RowStyles.Clear();
                _content.ColumnCount = 0;
                _content.ColumnStyles.Clear();
            }
            else
            {
                _compositeData = compositeData;
                // Row styles are appended here, once per full build; the content row is set to 50
                // percent so it absorbs the leftover height while the other rows autosize.
                RowCount = _totalRows;
                for (int i = 0; i < _totalRows; i++)
                    RowStyles.Add(new RowStyle());
                RowStyles[_contentIndex] = new RowStyle(SizeType.Percent, 50F);
                // Tabbed panels get a thin padding, a top-level panel (no parent definition) gets
                // 5 on all sides, and a nested panel instead gets a 5-pixel bottom margin to space
                // it from its siblings.
                if (_tabs != null)
                    Padding = new Padding(2, 5, 2, 2);
                else if (_data.Parent == null)
                    Padding = new Padding(5);
                else
                    Margin = new Padding(0, 0, 0, 5);

                _content = new TableLayoutPanel();
                _content.Dock = DockStyle.Fill;
                _content.AutoSize = true;
                if (_debug)
                    _content.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                // Manual and PowerSearch content scrolls inside an extra Panel; AddPowerSearch
                // later finds this wrapper through _content.Parent.
                if (_data.panelType == panelTypeType.manual || _data.panelType == panelTypeType.powersearch)
                {
                    _content.AutoScroll = true;
                    _content.Padding = new Padding(5);
                    if (_data.panelType == panelTypeType.manual)
                    {
                        // When the content area narrows below a child panel's width, that child
                        // refits its single checkbox list through ResizeWidth. Every control in
                        // _content is treated as an OmniSearchPanel here.
                        _content.Resize += (s, e) => {
                            foreach (OmniSearchPanel childPanel in _content.Controls)
                            {
                                if (childPanel != null)
                                {
                                    if (childPanel.Size.Width > _content.Width)
                                        childPanel.ResizeWidth();
                                }
                            }
                        };
                    }
                    Panel panel = new Panel();
                    panel.Dock = DockStyle.Fill;
                    panel.Margin = new Padding(1);
                    panel.Controls.Add(_content);
                    Controls.Add(panel, 0, _contentIndex);
                }
                else
                    Controls.Add(_content, 0, _contentIndex);

                // A title is built only for untabbed panels. For tabbed ones the text rows come
                // from the currently selected tab's content definition, and the help row is filled
                // only when there are no tabs.
                if (_data.tabs == null)
                    CreateTitle(compositeData);
                contentType content = _data.tabs == null ? _data.content : _data.tabs[_data.TabIndex].content;
                Controls.Add((Control)content.CreateTopTextControl(compositeData, null), 0, _topTextIndex);
                Controls.Add((Control)content.CreateCenterTextControl(compositeData, null), 0, _centerTextIndex);
                Controls.Add((Control)content.CreateBottomTextControl(compositeData, null), 0, _bottomTextIndex);
                if (_data.tabs == null)
                    Controls.Add((Control)content.CreateHelpTextControl(compositeData, null), 0, _helpTextIndex);
            }

            // Runs in both modes. Show then reapplies the stored visibility, which also sets
            // _content's row visibility from the definition.
            CreateContent(compositeData);
            Show(_data.Visible);
            // A full build of an empty PowerSearch or criteria-tree panel shows a link. Its click
            // calls AddRuntimeControl with no table name, which leaves selectedCount at 0 and so
            // opens the column dialog.
            if (!contentOnly && _content.Controls.Count == 0 &&
                (_data.panelType == panelTypeType.powersearch || _data.panelType == panelTypeType.treenode))
            {
                LinkLabel link = new LinkLabel();
                link.Text = "Click here to add a table";
                // Centred by its cell: Mono draws a centred link's text outside its bounds.
                link.AutoSize = true;
                link.Anchor = AnchorStyles.None;
                link.Click += new EventHandler(OnLabelClick);
                _content.ColumnCount = 1;
                _content.RowCount = 1;
                _content.Controls.Add(link, 0, 0);
                // Forces the content row visible, because Show hides it when the definition has no
                // panels or controls yet.
                ShowControls(true, _contentIndex);
            }
            else if (_data.tabs != null && (_data.panelType == panelTypeType.powerexplain || _data.panelType == panelTypeType.Results))
            {
                // Assumes tab 0 holds a result set and tab 1 holds a plan, which the swap above
                // guarantees for the result/History/Plan layout. The explain view is pointed at
                // the result set so both tabs share one result; the SQL window's Results panel
                // has the same layout.
                var plan = _data.tabs[1].controls.List[0].Item as planType;
                // The first control of tab 1 must be a plan whose View is an
                // OmniSearchExplainPlan, and the first control of tab 0 supplies the result set.
                var explain = plan.View as OmniSearchExplainPlan;
                explain.ResultSetData = _data.tabs[0].controls.List[0].Item as dataResultSetType;
            }
            ResumeLayout();
            // When the first control belongs to a SQL window, the content table loses its margin.
            if (FindSqlWindow() != null)
                _content.Margin = new Padding(0);
            return this;
        }

        /// <summary>
        /// Returns true once controls were added. Only criteria-tree and PowerSearch panels act;
        /// others return false. With a table name, columns are preselected by control type and
        /// added straight away if any qualify. With no name, or no qualifying column, the property
        /// dialog opens (prefilled when the table is known) and the result is whether the user
        /// pressed OK. Example: a PowerSearch table with two DropDownList columns gives
        /// selectedCount 2, so AddPowerSearch runs without a dialog.
        /// </summary>
        public bool AddRuntimeControl(OmniSearchData compositeData, string tableName)
        {
            bool retVal = false;
            if (_data.panelType == panelTypeType.treenode || _data.panelType == panelTypeType.powersearch)
            {
                TableProperty tableProp = null;
                int selectedCount = 0;

                if (!string.IsNullOrEmpty(tableName))
                {
                    // Returns false when the view is not an OmniSearch control, but an unknown
                    // table name throws instead.
                    OmniSearch ctrl = compositeData.View as OmniSearch;
                    if (ctrl == null)
                        return retVal;
                    OdxTable table = ctrl.Environment.FindTable(tableName);
                    if (table == null)
                        throw new Exception(string.Format("Unknown table {0}", tableName));
                    // One ColumnProperty per table column, each linked back to the table property
                    // so later code can reach the alias and table name from a column.
                    tableProp = new TableProperty(table, new ColumnProperty[table.Columns.Length]);
                    tableProp.Text = ColumnProperty.ProperCase(table.Name);
                    // Setup the table's column properties so that the columns can be displayed or not
                    for (int i = 0; i < table.Columns.Length; i++)
                    {
                        ColumnProperty columnProp = new ColumnProperty(table.Columns[i]);
                        columnProp.TableProperty = tableProp;
                        // A criteria tree preselects columns whose type is CheckBoxList.
                        // PowerSearch preselects columns of type DropDownList.
                        if(_data.panelType == panelTypeType.treenode)
                           columnProp.Selected = columnProp.ControlType == ControlType.CheckBoxList;
                        else
                            columnProp.Selected = columnProp.ControlType == ControlType.DropDownList;
                        if (columnProp.Selected)
                            selectedCount++;
                        tableProp.Columns[i] = columnProp;
                    }
                }
                SuspendLayout();
                if (selectedCount == 0)
                {
                    // Built from the stored _compositeData of the full build, not from the
                    // compositeData argument.
                    OmniSearchDlgProperty dlg = new OmniSearchDlgProperty(_compositeData);
                    if (tableProp != null)
                        dlg.Initialize(tableProp);
                    if (_data.panelType == panelTypeType.treenode)
                    {
                        dlg.Text = "Add Criteria Tree Node";
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            AddActiveCount(dlg.SelectedTable);
                    }
                    else
                    {
                        dlg.Text = "Add PowerSearch Columns";
                        dlg.DefaultControlType = ControlType.DropDownList;
                        dlg.HideNodeText();
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            AddPowerSearch(dlg.SelectedTable);
                    }
                    // The dialog's own DialogResult is read, so a cancelled dialog returns false
                    // and adds nothing.
                    retVal = dlg.DialogResult == DialogResult.OK;
                }
                else
                {
                    if (_data.panelType == panelTypeType.treenode)
                        AddActiveCount(tableProp);
                    else
                        AddPowerSearch(tableProp);
                    retVal = true;
                }
                ResumeLayout();
            }
            return retVal;
        }

        /// <summary>
        /// Other panel types ignore the request.
        /// </summary>
        public void EditRuntimeControl()
        {
            if (_data.panelType == panelTypeType.treenode)
                EditActiveCount();
            else if (_data.panelType == panelTypeType.powersearch)
                EditPowerSearch();
        }

        /// <summary>
        /// Puts a title in row 0, first making sure at least one row style exists.
        /// </summary>
        public void AddTitle(string title)
        {
            _title = new PanelTitle();
            for (int i = RowStyles.Count; i < 1; i++)
                RowStyles.Add(new RowStyle());
            Controls.Add(_title, 0, _titleIndex);
            _title.Text = title;
        }

        /// <summary>
        /// Places a control directly in row 1 of this outer table, stretched to 100 percent height
        /// after ensuring two row styles exist; this is separate from the private AddContent
        /// overload that fills _content.
        /// </summary>
        public void AddContent(Control content)
        {
            for (int i = RowStyles.Count; i < 2; i++)
                RowStyles.Add(new RowStyle());
            RowStyles[1].SizeType = SizeType.Percent;
            RowStyles[1].Height = 100F;
            Controls.Add(content, 0, 1);
        }

        /// <summary>
        /// Writes a text tree of a control hierarchy to sw. A TableLayoutPanel is walked cell by
        /// cell in row-major order, each cell prefixed "[row,col] " and printed as "null" when
        /// empty; a cell's control continues on the same line with the prefix length as its indent.
        /// Example: at indent 0, cell [1,0] has prefix "  [1,0] " of length 8, so its children are
        /// indented 10. Other controls list their children 2 spaces deeper.
        /// </summary>
        public void Dump(StreamWriter sw, Control ctl, int indent, bool indentFirst = true)
        {
            if (indentFirst)
                sw.Write("".PadLeft(indent, ' '));
            sw.WriteLine(ctl.ToString());
            if (ctl is TableLayoutPanel)
            {
                TableLayoutPanel table = ctl as TableLayoutPanel;
                for (int r = 0; r < table.RowCount; r++)
                {
                    for (int c = 0; c < table.ColumnCount; c++)
                    {
                        string pos = string.Format("{0}[{1},{2}] ", "".PadLeft(indent + 2, ' '), r, c);
                        sw.Write(pos);
                        Control control = table.GetControlFromPosition(c, r);
                        if (control == null)
                            sw.WriteLine("null");
                        else
                            Dump(sw, control, pos.Length, false);
                    }
                }
            }
            else
            { 
                foreach(Control c in ctl.Controls)
                    Dump(sw, c, indent + 2, true);
            }
        }

        /// <summary>
        /// Acts only when the content holds exactly one control and it is a checkbox list, which is
        /// refitted to the parent's width.
        /// </summary>
        private void ResizeWidth()
        {
            if (_content.Controls.Count == 1)
            {
                OmniSearchCheckBoxList.CheckBoxList list = _content.Controls[0] as OmniSearchCheckBoxList.CheckBoxList;
                if (list != null)
                    list.ResizeWidth(Parent.Width);
            }
        }
        private void OnLabelClick(object sender, EventArgs e)
        {
            AddRuntimeControl(_compositeData, null);
        }

        private void OnEditPowerSearch(object sender, EventArgs e)
        {
            EditRuntimeControl();
        }

        /// <summary>
        /// Builds an in-memory "ac_criteria" control definition in design mode that targets the
        /// "dynamic" panel and opens its tree at the top node; CreateTreeData fills the tree from
        /// the selected table. The panel's control list is replaced by "search" and "ac_criteria",
        /// the view is marked modified, the content is rebuilt, the "ac_result" panel is pointed at
        /// the table and the search is reset.
        /// </summary>
        private void AddActiveCount(TableProperty selectedTable)
        {
            // Save the data in memory
            controlsTypeControl newCriteria = new controlsTypeControl();
            newCriteria.controlID = "ac_criteria";
            newCriteria.targetPanelID = "dynamic";
            newCriteria.designMode = newCriteria.designModeSpecified = true;
            newCriteria.ItemElementName = ItemChoiceType2.criteriaTree;
            criteriaTreeType criteria = new criteriaTreeType();
            newCriteria.Item = criteria;
            criteria.trees = new treesType();
            criteria.trees.initialView = initialViewType.topNode;
            criteria.trees.initialViewSpecified = true;
            criteria.trees.tree = new treesTypeTree();
            OmniSearchCriteriaTree.CreateTreeData(_compositeData, selectedTable, criteria);
            _compositeData.Configuration.AddControl(newCriteria);
            _data.controls = new controlIdsType();
            _data.controls.Items = new string[] { "search", "ac_criteria" };

            OmniSearch ctrl = _compositeData.View as OmniSearch;
            if (ctrl != null)
                ctrl.IsModified = true;

            // Rerender in case we are dealing with the tabbed PowerSearch and these controls are on the wrong tab
            _content.Controls.Clear();
            _content.ColumnCount = 0;
            _content.RowCount = 0;
            CreateContent(_compositeData);
            Show(_data.Visible);

            SetupDataResultPanel("ac_result", selectedTable);
            _compositeData.PerformResetSearch();
        }

        private void AddPowerSearch(TableProperty selectedTable)
        {
            // Switches the panel to PowerSearch and wraps the content in the same scrolling panel
            // that CreateRuntimeControl uses for that type. A wrapper that CreateRuntimeControl
            // already made is replaced, so the content cell holds one panel.
            _data.panelType = panelTypeType.powersearch;
            _content.AutoScroll = true;
            _content.Padding = new Padding(5);
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.Margin = new Padding(1);
            // The wrapper must be found before _content moves, because afterwards _content.Parent
            // is the new panel. When _content sat directly in this table, the removed wrapper is
            // _content itself.
            Control wrapper = _content.Parent == this ? _content : _content.Parent;
            panel.Controls.Add(_content);
            Controls.Remove(wrapper);
            Controls.Add(panel, 0, _contentIndex);
            // A new context menu replaces any existing one, with a single item that reopens the
            // column editor.
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("Edit PowerSearch Columns", null, OnEditPowerSearch);
            // Add powersearch controls
            CreatePowerSearchControls(selectedTable);
        }

        /// <summary>
        /// Delegates editing to the registered "ac_criteria" control, and does nothing if it is
        /// missing.
        /// </summary>
        private void EditActiveCount()
        {
            var item = _compositeData.Configuration.FindControl("ac_criteria", false);
            if (item != null)
            {
                item.EditRuntimeControl(_compositeData);
            }
        }

        /// <summary>
        /// Rebuilds a column selection from the panel's existing ps_ controls. Only items whose
        /// Item is a textboxType count. The first one found supplies the table name and alias, and
        /// a column is selected when a textbox's colName equals its name (alias 0) or
        /// "T{alias}.{name}". Throws when no such textbox exists, the view is not an OmniSearch
        /// control, or the table is unknown.
        /// </summary>
        private TableProperty CreateTableProperty()
        {
            string tableName = null;
            int alias = 0;
            List<textboxType> textboxes = new List<textboxType>();
            foreach (string cid in _data.controls.Items)
            {
                if (cid.StartsWith("ps_"))
                {
                    var item = _compositeData.Configuration.FindControl(cid, false);
                    if (item != null)
                    {
                        textboxType tb = item.Item as textboxType;
                        if (tb != null)
                        {
                            textboxes.Add(tb);
                            if (tableName == null)
                            {
                                // Example: tblName "Orders T2" gives table "Orders"; Substring(i +
                                // 2) skips the space and the next character, so the alias is 2 and
                                // column Id is matched as "T2.Id". Without a space the alias stays
                                // 0 and plain column names are matched.
                                int i = tb.tblName.IndexOf(' ');
                                if (i != -1)
                                {
                                    tableName = tb.tblName.Substring(0, i);
                                    alias = int.Parse(tb.tblName.Substring(i + 2));
                                }
                                else
                                    tableName = tb.tblName;
                            }
                        }
                    }
                }
            }

            if (tableName == null)
                throw new Exception("Unable to get table information");

            OmniSearch ctrl = _compositeData.View as OmniSearch;
            if (ctrl == null)
                throw new Exception("Internal error, unable to get the OmniSearch control");
            
            OdxTable table = ctrl.Environment.FindTable(tableName);
            if(table == null)
                throw new Exception(string.Format("Internal error, unknown table {0}", tableName));

            TableProperty tableProp = new TableProperty(table, new ColumnProperty[table.Columns.Length]);
            tableProp.Text = ColumnProperty.ProperCase(table.Name);
            tableProp.Alias = alias;
            for (int i = 0; i < table.Columns.Length; i++)
            {
                ColumnProperty columnProp = new ColumnProperty(table.Columns[i]);
                columnProp.TableProperty = tableProp;
                tableProp.Columns[i] = columnProp;
                string controlID = alias == 0 ? columnProp.Column.Name : string.Format("T{0}.{1}", alias, columnProp.Column.Name);
                foreach (textboxType textbox in textboxes)
                {
                    if (controlID == textbox.colName)
                    {
                        columnProp.Selected = true;
                        break;
                    }
                }
            }
            return tableProp;
        }

        /// <summary>
        /// The selection is cached after the first edit. Cancelling changes nothing. On OK every
        /// ps_ control is deleted from the configuration, the unique-ID source is reset, and new
        /// controls are generated from the dialog's selection.
        /// </summary>
        private void EditPowerSearch()
        {
            if (_psTableProp == null)
                _psTableProp = CreateTableProperty();
            OmniSearchDlgProperty dlg = new OmniSearchDlgProperty(_compositeData);
            dlg.Text = "Edit PowerSearch Columns";
            dlg.DefaultControlType = ControlType.DropDownList;
            dlg.HideNodeText();
            dlg.Initialize(_psTableProp);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;

            // Save the data in memory
            foreach (string cid in _data.controls.Items)
            {
                if (cid.StartsWith("ps_"))
                {
                    _compositeData.Configuration.DeleteControl(cid);
                }
            }
            _compositeData.ResetUniqueControlID();
            CreatePowerSearchControls(dlg.SelectedTable);
        }

        /// <summary>
        /// The new control list starts with "search", then gets one ps_ id per selected column in
        /// column order; each definition is registered in the configuration before
        /// CreateControlData fills it with control type, alias, table, column and caption. Example:
        /// with columns 1 and 3 of three selected, the list is "search" plus two ps_ ids. The
        /// selection is cached, the content rebuilt and "ps_result" pointed at the table.
        /// </summary>
        private void CreatePowerSearchControls(TableProperty tableProp)
        {
            List<string> controlIDs = new List<string>();
            controlIDs.Add("search");
            foreach (ColumnProperty column in tableProp.Columns)
            {
                if (column.Selected)
                {
                    string cid = string.Format("ps_{0}", _compositeData.UniqueControlID);
                    controlIDs.Add(cid);
                    controlsTypeControl ctl = new controlsTypeControl();
                    ctl.controlID = cid;
                    _compositeData.Configuration.AddControl(ctl);
                    controlsTypeControl.CreateControlData(ctl, column.ControlType, column.TableProperty.Alias, 
                        column.Column.Table.Name, column.Column.Name, column.Text);
                }
            }
            _data.controls = new controlIdsType();
            _data.controls.Items = controlIDs.ToArray();
            _psTableProp = tableProp;

            OmniSearch ctrl = _compositeData.View as OmniSearch;
            if (ctrl != null)
                ctrl.IsModified = true;

            // Rerender in case we are dealing with the tabbed PowerSearch and these controls are on the wrong tab
            _content.Controls.Clear();
            _content.ColumnCount = 0;
            _content.RowCount = 0;
            CreateContent(_compositeData);
            Show(_data.Visible);

            SetupDataResultPanel("ps_result", tableProp);
            _compositeData.PerformResetSearch();
        }

        /// <summary>
        /// Each link in the chain (panel, result-set control, its data, its view) returns silently
        /// when missing. Example: alias 2 on table Orders gives "select T2.* from Orders T2 where
        /// %CRITERIA%". Data display is switched off before the result view is recreated.
        /// </summary>
        private void SetupDataResultPanel(string panelID, TableProperty tableProp)
        {
            var dynamicPanel = _compositeData.FindPanel(panelID, false);
            if (dynamicPanel == null)
                return;
            var controlData = dynamicPanel.FindControl(ItemChoiceType2.dataResultSet);
            if (controlData == null)
                return;
            var rsData = controlData.Item as dataResultSetType;
            if (rsData == null)
                return;
            var resultView = rsData.View as OmniSearchDataResultSet;
            if (resultView == null)
                return;
            string sql = string.Format("select T{0}.* from {1} T{0} where %CRITERIA%", tableProp.Alias, tableProp.Table.Name);
            rsData.sql = sql;
            rsData.DisplayData = false;
            resultView.CreateResultView(_compositeData, false);
        }

        /// <summary>
        /// After an event, the four text rows are refitted to the current width in one layout pass.
        /// </summary>
        public void PerformEventCompleted(OmniSearchEventArgs e)
        {
            SuspendLayout();
            ResizeText(_topTextIndex);
            ResizeText(_centerTextIndex);
            ResizeText(_bottomTextIndex);
            ResizeText(_helpTextIndex);
            ResumeLayout();
        }

        /// <summary>
        /// Only OmniSearchLiteral cells are resized; empty or other cells are skipped.
        /// </summary>
        private void ResizeText(int index)
        {
            OmniSearchLiteral text = GetControlFromPosition(0, index) as OmniSearchLiteral;
            if (text != null)
                text.ResizeWidth();
        }

        /// <summary>
        /// newPanel true makes first_child and next_sibling ordering insert the child at the front
        /// rather than append it; Show then reapplies the stored visibility.
        /// </summary>
        public void AddPanel(OmniSearchData compositeData, panelsTypePanel dynamicPanel)
        {
            SuspendLayout();
            this.AddContent((Control)dynamicPanel.CreateRuntimeControl(compositeData, false), true);
            Show(_data.Visible);
            ResumeLayout();
        }

        /// <summary>
        /// Removes the first child whose Tag is the same definition object; index tracks that
        /// child's position in Controls. Nothing changes when none matches.
        /// </summary>
        public void DeletePanel(panelsTypePanel deletedPanel)
        {
            SuspendLayout();
            int index = 0;
            foreach (Control ctl in _content.Controls)
            {
                panelsTypePanel dataPanel = ctl.Tag as panelsTypePanel;
                if (dataPanel != null && dataPanel == deletedPanel)
                {
                    _content.Controls.RemoveAt(index);
                    break;
                }
                index++;
            }
            ResumeLayout();
        }
        /// <summary>
        /// _helpLabel exists only after CreateContent has built a helpcontent panel.
        /// </summary>
        public void DisplayHelp(string helpText)
        {
            _helpLabel.SetContent(helpText);
        }

        /// <summary>
        /// Showing: an untabbed collapsible panel shows its collapse and help icons and the close
        /// row and hides the expand icon. Other untabbed panels show the title row only when
        /// NeedToDisplay allows and hide the close row; tabbed panels use the selected tab's texts.
        /// Hiding: a collapsible panel keeps its title row and swaps the icons, while other panels
        /// hide the title too; all other rows are hidden. The result is saved in _data.Visible,
        /// which OnPanelTitleClicked reads.
        /// </summary>
        public void Show(bool visible)
        {
            if (visible)
            {
                // Read before any row changes; ShowControls alters only row styles, so the
                // control's Visible property is unaffected.
                Control content = GetControlFromPosition(0, _contentIndex);

                if (_data.tabs == null)
                {
                    if (_data.panelType == panelTypeType.collapsible)
                    {
                        if (_collapseLink != null)
                            _collapseLink.Visible = true;
                        if (_helpLink != null)
                            _helpLink.Visible = true;
                        if (_expandLink != null)
                            _expandLink.Visible = false;
                        ShowControls(true, _closeIndex);
                    }
                    else
                    {
                        ShowControls(_data.NeedToDisplay(_data.content.title), _titleIndex);
                        ShowControls(false, _closeIndex);
                    }
                    ShowControls(_data.NeedToDisplay(_data.content.topText), _topTextIndex);
                    ShowControls(_data.panelType == panelTypeType.helpcontent || _data.Panels != null || _data.controls != null, _contentIndex);
                    // The center text fills in for missing content: it shows when there is no
                    // content control, when that control is hidden, or when the definition asks
                    // for it.
                    ShowControls(content == null || !content.Visible || _data.NeedToDisplay(_data.content.centerText), _centerTextIndex);
                    ShowControls(_data.NeedToDisplay(_data.content.bottomText), _bottomTextIndex);
                }
                else
                {
                    ShowControls(true, _closeIndex);
                    ShowControls(_data.NeedToDisplay(_data.tabs[_data.TabIndex].content.topText), _topTextIndex);
                    ShowControls(_data.tabs[_data.TabIndex].controls != null, _contentIndex);
                    ShowControls(content == null || !content.Visible || _data.NeedToDisplay(_data.tabs[_data.TabIndex].content.centerText), _centerTextIndex);
                    ShowControls(_data.NeedToDisplay(_data.tabs[_data.TabIndex].content.bottomText), _bottomTextIndex);
                }
                ShowControls(_showHelp, _helpTextIndex);
            }
            else
            {
                if (_data.panelType == panelTypeType.collapsible)
                {
                    if (_collapseLink != null)
                        _collapseLink.Visible = false;
                    if (_helpLink != null)
                        _helpLink.Visible = false;
                    if (_expandLink != null)
                        _expandLink.Visible = true;
                }
                else
                    ShowControls(false, _titleIndex);
                ShowControls(false, _closeIndex, _topTextIndex, _helpTextIndex, _centerTextIndex, _contentIndex, _bottomTextIndex);
            }
            _data.Visible = visible;
            if (visible && _content.AutoScroll && (_content.Controls.Count > 0))
            {
                // Reset autoscrolling if controls have been removed. (.Net is NOT doing this automatically)
                _content.AutoScroll = false;
                _content.AutoScrollPosition = Point.Empty;
                _content.AutoScroll = true;
            }
        }

        public void UnloadControl()
        {
        }

        public OmniSearchSql FindSqlWindow()
        {
            OmniSearchSql sql = null;
            if (_data != null && _data.controls != null && _data.controls.List.Count > 0 )
            {
                OmniSearchControl view = _data.controls.List[0].View as OmniSearchControl;
                if (view != null)
                    sql = view.FindSqlWindow();
            }
            return sql;
        }

        /// <summary>
        /// A hidden row is Absolute. Showing restores the content row to 50 percent and any other
        /// row to AutoSize, while hiding zeroes the content row's height first. Other rows keep
        /// their height, which is 0 for the default RowStyle these rows are created with, so they
        /// collapse. A row already in the requested state is left as it is.
        /// </summary>
        private void ShowControls(bool visible, params int[] rowIndexes)
        {
            foreach (int index in rowIndexes)
            {
                if (RowStyles[index].SizeType == SizeType.Absolute)
                {
                    if (visible)
                    {
                        if (index == _contentIndex)
                        {
                            RowStyles[index].SizeType = SizeType.Percent;
                            RowStyles[index].Height = 50F;
                        }
                        else
                            RowStyles[index].SizeType = SizeType.AutoSize;
                    }
                }
                else
                {
                    if (!visible)
                    {
                        if (index == _contentIndex)
                            RowStyles[index].Height = 0F;
                        RowStyles[index].SizeType = SizeType.Absolute;
                    }
                }
            }
        }

        /// <summary>
        /// Tabs, help content, nested panels and controls are tried in that order, and the first
        /// one present supplies the content. The panel is hidden during the build, and the finally
        /// block makes it visible again even if a build step throws, whatever Visible was before.
        /// </summary>
        private void CreateContent(OmniSearchData compositeData)
        {
            try
            {
                Visible = false;
                if (_data.tabs != null)
                {
                    AddContent(_tabs, false);
                    foreach (tabsTypeTab tab in _data.tabs)
                    {
                        TabPage page = new TabPage(tab.TitleText);
                        page.Padding = new Padding(5);
                        page.Controls.Add((Control)tab.CreateContent(compositeData, _data, _data.SourceInfo));
                        _tabs.TabPages.Add(page);
                    }
                }
                else if (_data.panelType == panelTypeType.helpcontent)
                {
                    AddContent(_helpLabel = new OmniSearchHtmlText(), false);
                }
                else if (_data.Panels != null)
                {
                    for (int i = 0; i < _data.Panels.Length; i++)
                    {
                        // Each nested definition gets this one as its Parent before being built,
                        // so its title, close and collapse handlers can reach this panel's
                        // definition.
                        _data.Panels[i].Parent = _data;
                        AddContent((Control)_data.Panels[i].CreateRuntimeControl(compositeData, false), false);
                    }
                }
                else if (_data.controls != null)
                {
                    _data.controls.Initialize(compositeData.Configuration, _data.panelType == panelTypeType.collapsible);
                    // A single combined control from the control list is used as is; otherwise
                    // PowerSearch content is laid out as a grid, and any other panel adds each
                    // control in definition order.
                    Control control = (Control)_data.controls.CreateRuntimeControl(compositeData, _data);
                    if (control != null)
                        AddContent(control, false);
                    else if (_data.panelType == panelTypeType.powersearch)
                    {
                        // Non-table controls each get their own row and later span every column.
                        // From a TableLayoutPanel, every row except its last is copied cell by
                        // cell into new rows of _content, widening the column count to match, so
                        // the columns of separate tables line up. Example: a table with 3 rows and
                        // 2 columns adds 2 rows and raises ColumnCount to at least 2.
                        _content.ColumnCount = 1;
                        List<Control> listTables = new List<Control>();
                        foreach (controlsTypeControl ctl in _data.controls.List)
                        {
                            control = (Control)ctl.CreateRuntimeControl(compositeData, _data);
                            TableLayoutPanel table = control as TableLayoutPanel;
                            if (table == null)
                            {
                                _content.RowCount = _content.RowCount + 1;
                                _content.Controls.Add(control, 0, _content.RowCount - 1);
                                listTables.Add(control);
                            }
                            else
                            {
                                for (int r = 0; r < table.RowCount - 1; r++)
                                {
                                    _content.RowCount = _content.RowCount + 1;
                                    if (_content.ColumnCount < table.ColumnCount)
                                        _content.ColumnCount = table.ColumnCount;
                                    for (int c = 0; c < table.ColumnCount; c++)
                                    {
                                        control = table.GetControlFromPosition(c, r);
                                        if (control != null)
                                        {
                                            if (c == 0)
                                                control.Padding = new Padding(8, 3, 3, 3);
                                            table.Controls.Remove(control);
                                            _content.Controls.Add(control, c, _content.RowCount - 1);
                                        }
                                    }
                                }
                            }
                        }
                        // PowerSearch has tables added in a row. Once all tables are added, add one more
                        // empty row to grab up the extra space. The last should also be set to span the table width
                        _content.RowCount = _content.RowCount + 1;
                        foreach (Control tble in listTables)
                            _content.SetColumnSpan(tble, _content.ColumnCount);
                    }
                    else
                    {
                        // Create controls in order they are specified in the XML definition
                        for (int i = 0; i < _data.controls.List.Count; i++)
                        {
                            control = (Control)_data.controls.List[i].CreateRuntimeControl(compositeData, _data);
                            AddContent(control, false);
                        }
                    }
                }
            }
            finally
            {
                Visible = true;
            }
        }

        /// <summary>
        /// A collapsible panel falls back to DynamicTitle and, when it has a title, gets a Remove
        /// link in the close row and a clickable title. A help icon is added when help text exists,
        /// then the collapse and expand icons, each in a new column to the right. Other panels get
        /// a plain title only when NeedToDisplay allows.
        /// </summary>
        private void CreateTitle(OmniSearchData compositeData)
        {
            string title = _data.content.TitleText;
            if (_data.panelType == panelTypeType.collapsible)
            {
                if (title == null)
                    title = _data.DynamicTitle;
                if (title != null)
                {
                    OmniSearchLink link = new OmniSearchLink("Remove", compositeData, OnClosePanelClicked);
                    link.Dock = DockStyle.Right;
                    Controls.Add(link, 0, _closeIndex);
                    _title = new PanelTitle();
                    Controls.Add(_title, 0, _titleIndex);
                    _title.Clickable = true;
                    _title.Text = title;
                    _title.Click += new EventHandler(new OmniSearchEvent(OnPanelTitleClicked, compositeData).DoEvent);
                    if (_data.content.helpText != null)
                    {
                        _helpLink = _title.AddLink(Resources.panel_help);
                        _helpLink.Click += new EventHandler(OnHelpPanelClicked);
                    }
                    _collapseLink = _title.AddLink(Resources.panel_collapse);
                    _collapseLink.Click += new EventHandler(new OmniSearchEvent(OnCollapsePanelClicked, compositeData).DoEvent);
                    _expandLink = _title.AddLink(Resources.panel_expand);
                    _expandLink.Click += new EventHandler(new OmniSearchEvent(OnExpandPanelClicked, compositeData).DoEvent);
                }
            }
            else if (title != null)
            {
                if (_data.NeedToDisplay( _data.content.title))
                {
                    _title = new PanelTitle();
                    Controls.Add(_title, 0, _titleIndex);
                    _title.Text = title;
                    if (_data.content.helpText != null)
                        _helpLink = _title.AddLink(Resources.panel_help);
                }
            }
        }

        /// <summary>
        /// first_child and last_sibling stack controls in one column of _content; prev_sibling and
        /// next_sibling line them up in one row. A new panel under first_child or next_sibling goes
        /// to index 0, and existing controls shift one cell from the far end backwards so none
        /// lands on a cell not yet moved. Example: first_child with controls in rows 0 and 1:
        /// RowCount becomes 3, row 1 moves to 2, row 0 to 1, and the new control takes row 0. Any
        /// other order value puts the control at cell 0,0.
        /// </summary>
        private void AddContent(Control content, bool newPanel)
        {
            int row = 0, column = 0;
            switch (_data.displayOrder)
            {
                case displayOrderType.first_child:
                case displayOrderType.last_sibling:
                    if (_content.ColumnStyles.Count == 0)
                    {
                        _content.ColumnCount++;
                        column = _content.ColumnStyles.Add(new ColumnStyle());
                    }
                    else
                        column = _content.ColumnCount - 1;
                    _content.RowCount++;
                    if (newPanel && _data.displayOrder == displayOrderType.first_child && _content.RowCount > 1)
                    {
                        _content.RowStyles.Insert(0, new RowStyle());
                        row = 0;
                        for (int r = _content.RowCount - 1; r > 0; r--)
                        {
                            Control c = _content.GetControlFromPosition(column, r - 1);
                            if (c != null)
                                _content.SetCellPosition(c, new TableLayoutPanelCellPosition(column, r));
                        }
                    }
                    else
                        row = _content.RowStyles.Add(new RowStyle());
                    break;
                case displayOrderType.prev_sibling:
                case displayOrderType.next_sibling:
                    if (_content.RowCount == 0)
                    {
                        _content.RowCount++;
                        row = _content.RowStyles.Add(new RowStyle());
                    }
                    else
                        row = _content.RowCount - 1;
                    _content.ColumnCount++;
                    if (newPanel && _data.displayOrder == displayOrderType.next_sibling && _content.ColumnCount > 1)
                    {
                        _content.ColumnStyles.Insert(0, new ColumnStyle());
                        column = 0;
                        for (int c = _content.ColumnCount - 1; c > 0; c--)
                        {
                            Control ctl = _content.GetControlFromPosition(c - 1, row);
                            if (ctl != null)
                                _content.SetCellPosition(ctl, new TableLayoutPanelCellPosition(c, row));
                        }
                    }
                    else
                        column = _content.ColumnStyles.Add(new ColumnStyle());
                    break;
            }
            _content.Controls.Add(content, column, row);
        }

        /// <summary>
        /// Saves the selected tab in the definition, so rebuilds and Show use that tab's content,
        /// and flags the count as changed.
        /// </summary>
        private void OnPanelTabClicked(object sender, OmniSearchEventArgs e)
        {
            _data.TabIndex = _tabs.SelectedIndex;
            e.CountChanged = true;
        }

        /// <summary>
        /// Acts only on a hidden panel that has a parent definition. Siblings without criteria are
        /// deleted (the result sets CountChanged), auto-collapse hides the siblings, and only then
        /// is this panel marked visible and its content rebuilt.
        /// </summary>
        private void OnPanelTitleClicked(object sender, OmniSearchEventArgs e)
        {
            if (_data.Visible) // else already visible
                return;
            if (_data.Parent != null)
            {
                e.CountChanged = _data.Parent.DeletePanelWithNoCriteria(e.CompositeData);
                if (_data.Parent.AutoCollapse)
                    _data.Parent.ShowPanels(false);  // Called DataChanged already
                _data.Visible = true;
                CreateRuntimeControl(e.CompositeData, true);
            }
        }

        /// <summary>
        /// The parent definition removes this panel; a top-level panel ignores the click.
        /// </summary>
        private void OnClosePanelClicked(object sender, OmniSearchEventArgs e)
        {
            if (_data.Parent != null)
            {
                _data.Parent.DeletePanel(_compositeData, _data);
                e.CountChanged = true;
            }
        }

        private void OnExpandPanelClicked(object sender, OmniSearchEventArgs e)
        {
            OnPanelTitleClicked(sender, e);
        }

        private void OnCollapsePanelClicked(object sender, OmniSearchEventArgs e)
        {
            Show(false);
        }

        /// <summary>
        /// Toggles the help row directly; Show later reapplies _showHelp to the same row.
        /// </summary>
        private void OnHelpPanelClicked(object sender, EventArgs e)
        {
            _showHelp = !_showHelp;
            RowStyles[_helpTextIndex].SizeType = _showHelp ? SizeType.AutoSize : SizeType.Absolute;
        }

        /// <summary>
        /// TabControl with owner-drawn fixed-size tabs; the colours come from the panel colour
        /// settings when an instance is created.
        /// </summary>
        public class TabbedPanel : TabControl
        {
            private Color TabForeColor = OmniSearch.PanelForeColor;
            private Color TabBackColor = OmniSearch.PanelBackColor;

            private Font TabFont;

            /// <summary>
            /// UserPaint routes tab drawing to OnPaint. smallerTab gives 100x23 tabs with a
            /// 9.5-point font of the small caption family; otherwise tabs are 150x25 with the small
            /// caption font.
            /// </summary>
            public TabbedPanel(bool smallerTab = false)
            {
                SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.OptimizedDoubleBuffer,
                true);

                SizeMode = TabSizeMode.Fixed;
                if (smallerTab)
                {
                    ItemSize = new Size(100, 23);
                    TabFont = new Font(SystemFonts.SmallCaptionFont.FontFamily, 9.5F, FontStyle.Regular);  
                }
                else
                {
                    ItemSize = new Size(150, 25);
                    TabFont = SystemFonts.SmallCaptionFont;
                }
            }

            /// <summary>
            /// The new colour is copied to the pages present at the time; pages added later keep
            /// their own colour.
            /// </summary>
            public override Color BackColor
            {
                get
                {
                    return base.BackColor;
                }
                set
                {
                    base.BackColor = value;
                    foreach (var tabPage in TabPages)
                        ((TabPage)tabPage).BackColor = value;
                }
            }
            protected override void OnSelectedIndexChanged(EventArgs e)
            {
                // Needed to work correctly with brushes defined indepdent of this class
                Invalidate();
                base.OnSelectedIndexChanged(e); // trigger event
            }

            /// <summary>
            /// With a parent, the header strip of ItemSize height is painted in the parent's colour
            /// and the body below it in BackColor. Example: height 25 on a 200-high control fills 0
            /// to 25 in the parent colour and 175 pixels from y 25 below. The outline rectangle is
            /// one pixel narrower and shorter so its right and bottom edges stay visible.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                Rectangle rc = ClientRectangle;
                if (Parent != null)
                {
                    rc.Height = ItemSize.Height;
                    using (Brush br = new SolidBrush(Parent.BackColor))
                        pevent.Graphics.FillRectangle(br, rc);
                    rc = ClientRectangle;
                    rc.Y += ItemSize.Height;
                    rc.Height -= ItemSize.Height;
                }
                using (Brush br = new SolidBrush(BackColor))
                {
                    pevent.Graphics.FillRectangle(br, rc);
                }
                rc.Width -= 1;
                rc.Height -= 1;
                using (Pen pen = new Pen(TabBackColor))
                {
                    pevent.Graphics.DrawRectangle(pen, rc);
                }
            }

            #region Tab Drawing (bleah)
            /// <summary>
            /// Tabs are painted from last to first. GetTabRectangle widens each tab past its
            /// neighbour's left edge, so painting backwards leaves each tab drawn over the one to
            /// its right. Text is centred, kept on one line and trimmed with an ellipsis.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                if (TabCount == 0)
                    return;
                StringFormat fmt = new StringFormat();
                fmt.Alignment = StringAlignment.Center;
                fmt.LineAlignment = StringAlignment.Center;
                fmt.Trimming = StringTrimming.EllipsisPath;
                fmt.FormatFlags = StringFormatFlags.NoWrap;
                using (Pen penBack = new Pen(TabBackColor))
                using (Pen penFore = new Pen(TabForeColor, 2))
                using (Pen penBlue = new Pen(Color.DarkBlue, 2))
                using (Brush brTabBack = new SolidBrush(TabBackColor))
                using (Brush brTabFore = new SolidBrush(TabForeColor))
                using (Brush brParentBack = new SolidBrush(BackColor))
                {
                    for (int index = TabCount - 1; index >= 0; index--)
                        PaintTab(e, index, fmt, brTabBack, brTabFore, brParentBack, penBack, penFore, penBlue);
                }
                fmt.Dispose();
            }

            /// <summary>
            /// The outline path runs up the left edge, along the top, down the right edge and
            /// across the bottom at full width. The selected tab is filled in the tab colour with
            /// text in the fore colour. Others are filled in BackColor, outlined, and labelled in
            /// dark blue. When CloseClick has subscribers, the text area is narrowed for the close
            /// icon, except on a "+" tab, which is nudged right 2 pixels. Example: a 158-wide tab
            /// keeps 158 - 12 - 12 = 134 pixels for text.
            /// </summary>
            private void PaintTab(PaintEventArgs e, int index, StringFormat fmt, Brush tabBack, Brush tabFore, Brush brBack, Pen penBack, Pen penFore, Pen penDBlue)
            {
                Rectangle rc = GetTabRectangle(index);
                bool isAddTab = TabPages[index].Text == "+";
                using (GraphicsPath path = new GraphicsPath())
                {
                    // top tab segment
                    int s = ItemSize.Height;
                    Rectangle r = new Rectangle(rc.Left, rc.Top, s, s);
                    path.AddLine(r.Left, r.Bottom, r.Left, r.Top);
                    path.AddLine(r.Left, r.Top, r.Right, r.Top);

                    path.AddLine(r.Right, r.Top, rc.Right - s, r.Top);

                    // bottom tab segment
                    r = new Rectangle(rc.Left + rc.Width - s - 1, rc.Top, s + 1, s);
                    path.AddLine(r.Left, r.Top, r.Right, r.Top);
                    path.AddLine(r.Right, r.Top, r.Right, r.Bottom);
                    path.AddLine(rc.Left, r.Bottom, rc.Right, r.Bottom);
                    if (index == SelectedIndex)
                    {
                        e.Graphics.FillPath(tabBack, path);
                        if (CloseClick == null)
                            e.Graphics.DrawString(TabPages[index].Text, TabFont, tabFore, rc, fmt);
                        else
                        {
                            Rectangle closer = GetCloseIconRectangle(rc);
                            rc.X += 3;
                            rc.Width -= closer.Width + 12;
                            e.Graphics.DrawString(TabPages[index].Text, TabFont, tabFore, rc, fmt);
                            DrawCloseIcon(e.Graphics, closer, penFore);
                        }
                    }
                    else
                    {
                        e.Graphics.FillPath(brBack, path);
                        e.Graphics.DrawPath(penBack, path);
                        if (isAddTab || CloseClick == null)
                        {
                            if (isAddTab)
                                rc.X += 2;
                            e.Graphics.DrawString(TabPages[index].Text, TabFont, Brushes.DarkBlue, rc, fmt);
                        }
                        else
                        {
                            Rectangle closer = GetCloseIconRectangle(rc);
                            rc.X += 3;
                            rc.Width -= closer.Width + 12;
                            e.Graphics.DrawString(TabPages[index].Text, TabFont, Brushes.DarkBlue, rc, fmt);
                            DrawCloseIcon(e.Graphics, closer, penDBlue);
                        }
                    }
                }
            }
            /// <summary>
            /// Under the cursor the icon box is filled red and outlined one pixel larger. The cross
            /// is drawn 3 pixels inside the box, so a 12-pixel box gives a 6-pixel X.
            /// </summary>
            private void DrawCloseIcon(Graphics g, Rectangle rc, Pen pen)
            {
                if (rc.Contains(PointToClient(Cursor.Position)))
                {
                    Rectangle rcb = rc;
                    g.FillRectangle(Brushes.Red, rc);
                    rcb.Width++;
                    rcb.Height++;
                    g.DrawRectangle(pen, rcb);
                }
                rc.Inflate(-3, -3);
                g.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Bottom);
                g.DrawLine(pen, rc.Left, rc.Bottom, rc.Right, rc.Top);

            }
            #endregion
            #region Tab Events fir the CloseClick event which needs to be accurately customized
            /// <summary>
            /// Subscribing turns on the close icons and hover repaints. The event carries no tab
            /// index.
            /// </summary>
            public event EventHandler CloseClick;

            /// <summary>
            /// Repaints on each move while close icons are active, so the red hover box follows the
            /// cursor.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // need to check hover state of close icon
                if (CloseClick != null)
                    Invalidate();   // just repaint the tabs
            }
            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (CloseClick != null && IsInsideCloseIcon(e.Location))
                {
                    CloseClick(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Checks every tab's close box, so the event fires for whichever tab's icon was hit.
            /// </summary>
            private bool IsInsideCloseIcon(Point location)
            {
                // check if it's in any of the close icon rectangles
                for (int i = 0; i < TabPages.Count; i++)
                    if (GetCloseIconRectangle(GetTabRectangle(i)).Contains(location))
                        return true;
                return false;
            }

            /// <summary>
            /// Example: a 150-wide tab rectangle at x 2 becomes x 0 and width 158; a "+" tab is
            /// fixed at 40 wide. Both move up 2 pixels.
            /// </summary>
            private Rectangle GetTabRectangle(int index)
            {
                Rectangle rc = GetTabRect(index);
                rc.Y -= 2;
                rc.X -= 2;
                rc.Width = TabPages[index].Text == "+" ? 40 : rc.Width+8;
                return rc;
            }
            /// <summary>
            /// A 12x12 box whose left side is 24 pixels in from the tab's right edge. Y comes from
            /// the tab height only: a 25-high tab gives 25 / 2 - 6 = 6.
            /// </summary>
            private Rectangle GetCloseIconRectangle(Rectangle rcTab)
            {
                Rectangle rc = rcTab;
                rc.X = rc.Right - 24;
                rc.Y = rc.Height / 2 - 6;
                rc.Width = 12;
                rc.Height = 12;
                return rc;
            }
            #endregion
        }

        /// <summary>
        /// One-row table with a label in column 0 and icons appended as further columns. The
        /// property setters forward to the label, and Click subscribers are notified only when the
        /// label is clicked.
        /// </summary>
        public class PanelTitle : TableLayoutPanel
        {
            private OmniSearchLiteral _label;

            public event EventHandler Click;

            public string Text { set { _label.Text = value; } }
            public bool Bold { set { _label.Bold = value; } }
            public bool Clickable { set { _label.Cursor = value ? Cursors.Hand : Cursors.Default; } }
            public ContentAlignment TextAlign { set { _label.TextAlign = value; } }

            public PanelTitle()
            {
                _label = new OmniSearchLiteral(20);
                _label.Click += new EventHandler(OnLabelClick);
                Controls.Add(_label, 0, 0);
                Dock = DockStyle.Fill;
                Margin = Padding.Empty;
                Bold = true;
                ColumnCount = 1;
                ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                RowCount = 1;
                RowStyles.Add(new RowStyle());
                ForeColor = OmniSearch.PanelForeColor;
                BackColor = OmniSearch.PanelBackColor;
                Height = 20;
            }

            /// <summary>
            /// Each icon gets its own new autosizing column at the right end. The box is returned
            /// so the caller can attach a click handler and toggle its visibility.
            /// </summary>
            public PictureBox AddLink(Bitmap image)
            {
                PictureBox link = new PictureBox();
                ((System.ComponentModel.ISupportInitialize)link).BeginInit();
                link.Cursor = Cursors.Hand;
                link.Image = image;
                link.SizeMode = PictureBoxSizeMode.AutoSize;
                link.TabStop = false;
                ColumnCount++;
                ColumnStyles.Add(new ColumnStyle());
                Controls.Add(link, ColumnCount - 1, 0);
                ((System.ComponentModel.ISupportInitialize)link).EndInit();
                return link;
            }

            /// <summary>
            /// Left empty because OnPaint paints the whole area.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }
            /// <summary>
            /// Inside an OmniSearchPanel that has a parent, the area is first filled with that
            /// outer parent's colour, matching the frame the panel paints. Then the tab-shaped
            /// path, whose corner segments are squares of side Height, is filled in the title's own
            /// colour.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                OmniSearchPanel panel = Parent as OmniSearchPanel;
                if (panel != null && panel.Parent != null)
                {
                    using (Brush br = new SolidBrush(panel.Parent.BackColor))
                        e.Graphics.FillRectangle(br, ClientRectangle);
                }
                using (GraphicsPath path = new GraphicsPath())
                {
                    Rectangle r = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, Height, Height);

                    // top tab segment
                    path.AddLine(r.Left, r.Bottom, r.Left, r.Top);
                    path.AddLine(r.Left, r.Top, r.Right, r.Top);
                    path.AddLine(r.Right, r.Top, ClientRectangle.Right - Height, r.Top);

                    // bottom tab segment
                    r = new Rectangle(ClientRectangle.Left + ClientRectangle.Width - Height - 1, ClientRectangle.Top, Height + 1, Height);
                    path.AddLine(r.Left, r.Top, r.Right, r.Top);
                    path.AddLine(r.Right, r.Top, r.Right, r.Bottom);
                    path.AddLine(ClientRectangle.Left, r.Bottom, ClientRectangle.Right, r.Bottom);
                    using (Brush br = new SolidBrush(BackColor))
                        e.Graphics.FillPath(br, path);
                }
            }

            private void OnLabelClick(object sender, EventArgs e)
            {
                if (Click != null)
                    Click(sender, e);
            }
        }
    }
}
