namespace Welnetix.Web.UI
{
    using System;
    using System.Data;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;

    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Serializable]
    public class panelsTypePanel
    {

        private OmniSearchPanelData _panelData;
        protected string _titleID;
        protected bool _showHelp;
        protected string _helpDivID;
        protected System.Web.UI.Pair _values;
        protected string _sourceCriteria;
        protected long _sourceRowCount;
        protected bool _external;
        protected bool _created;
        [NonSerialized]
        private panelsTypePanel _parent;
        [NonSerialized]
        private panelsTypePanel _powerSearchPanel;
        private bool _searchPowerSearchPanel;
        [NonSerialized]
        private XmlSerializer _serializer;
        [NonSerialized]
        private OmniSearchTable _panelTable;
        [NonSerialized]
        private LinkButton _titleControl;
        [NonSerialized]
        private OmniSearchDiv _helpDiv;

        private string panelIDField;

        private panelTypeType panelTypeField;

        private bool panelTypeFieldSpecified;

        private panelBehaviorType panelBehaviorField;

        private contentType contentField;

        private string expandImageField;

        private string collapseImageField;

        private string helpImageField;

        private eventsType eventsField;

        private bool requiredField;

        private bool requiredFieldSpecified;

        private panelsTypePanel[] panelsField;

        private controlsTypeControl[] controlsField;

        private tabsTypeTab[] tabsField;

        private displayOrderType displayOrderField;

        private bool displayOrderFieldSpecified;

        private string cssStyleField;

        private static int _topIndex = 0;
        private static int _titleIndex = 1;
        private static int _closeIndex = 2;
        private static int _topTextIndex = 3;
        private static int _helpTextIndex = 4;
        private static int _centerTextIndex = 5;
        private static int _topPagingIndex = 6;
        private static int _contentIndex = 7;
        private static int _bottomPagingIndex = 8;
        private static int _bottomTextIndex = 9;
        private static int _bottomIndex = 10;
        private static int _totalRows = 11;

        public OmniSearchPanelData Data
        {
            get
            {
                if (_panelData != null && !_panelData.IsDefault)
                {
                    return _panelData;
                }
                return null;
            }
            set { _panelData = value; }
        }
        private OmniSearchPanelData PanelData
        {
            get
            {
                if (_panelData == null)
                {
                    _panelData = new OmniSearchPanelData();
                }
                return _panelData;
            }
        }
        protected internal bool Visible
        {
            get { return PanelData.Visible; }
            set { PanelData.Visible = value; }
        }
        protected internal string HelpDivID
        {
            get { return _helpDivID; }
        }
        protected internal string SourceCriteria
        {
            get { return _sourceCriteria; }
        }
        protected internal long SourceRowCount
        {
            get { return _sourceRowCount; }
            set { _sourceRowCount = value; }
        }
        protected internal bool External
        {
            get { return _external; }
            set { _external = value; }
        }
        protected internal bool Created
        {
            get { return _created; }
            set { _created = value; }
        }

        protected internal panelsTypePanel Parent
        {
            get { return _parent; }
        }
        protected internal panelsTypePanel PowerSearchTarget
        {
            get { return _powerSearchPanel; }
            set { _powerSearchPanel = value; }
        }

        private string DynamicTitle
        {
            get { return PanelData.Title; }
            set { PanelData.Title = value; }
        }
        private int TabIndex
        {
            get { return PanelData.TabIndex; }
            set { PanelData.TabIndex = value; }
        }
        private bool AutoCollapse
        {
            get { return panelBehavior != null && panelBehavior.collapse == collapseType.AUTO; }
        }

        protected OmniSearchLink _collapseLink = new OmniSearchLink();
        protected OmniSearchLink _expandLink = new OmniSearchLink();
        protected OmniSearchLink _helpLink = new OmniSearchLink();
        protected OmniSearchLink _closeLink = new OmniSearchLink();

        public Control Create(OmniSearchData compositeData)
        {
            return PerformCreate(compositeData, false);
        }
        public Control Create(OmniSearchData compositeData, panelsTypePanel parent)
        {
            _parent = parent;
            return PerformCreate(compositeData, false);
        }
        public void Recreate(OmniSearchData compositeData)
        {
            PerformCreate(compositeData, true);
        }
        public void AddPanel(OmniSearchData compositeData, string dynamicPanelID,
            string titleText, string criteria, long rowCount, bool hideOthers)
        {
            DeletePanelWithNoCriteria(compositeData);

            if (hideOthers && AutoCollapse)
            {
                ShowPanels(false);
            }

            Pair values = new Pair();
            if (titleText != null)
            {
                values.First = titleText.Trim();
            }
            if (criteria != null)
            {
                values.Second = criteria.Trim();
            }

            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    if (panels[i].panelID == dynamicPanelID)
                    {
                        panels[i].Visible = true;
                        panels[i].TabIndex = 0;
                        panels[i].SetLinkInfo(criteria, rowCount, values);
                        panels[i].Recreate(compositeData);
                        return;
                    }
                }
            }

            panelsTypePanel newPanel = compositeData.Configuration.FindPanel(dynamicPanelID).XmlClone();
            newPanel.DynamicTitle = titleText;
            newPanel.panelType = panelTypeType.DYNAMIC;
            newPanel.SetLinkInfo(criteria, rowCount, values);

            int existingPanelCount = panels == null ? 0 : panels.Length;
            panelsTypePanel[] newPanels = new panelsTypePanel[existingPanelCount + 1];
            switch (displayOrder)
            {
                case displayOrderType.BOTTOM:
                case displayOrderType.RIGHT:
                    for (int i = 0; i < existingPanelCount; i++)
                    {
                        newPanels[i] = panels[i];
                    }
                    newPanels[existingPanelCount] = newPanel;
                    break;

                case displayOrderType.LEFT:
                default:
                    for (int i = 0; i < existingPanelCount; i++)
                    {
                        newPanels[i + 1] = panels[i];
                    }
                    newPanels[0] = newPanel;
                    break;
            }
            panels = newPanels;
            AddContent(_panelTable.Rows[_contentIndex].Cells.Count > 0 ? _panelTable.Rows[_contentIndex].Cells[0] : null,
                newPanel.Create(compositeData, this), true);
            SetColSpan();
            Show(Visible);
        }

        public panelsTypePanel DeepClone()
        {
            panelsTypePanel p = (panelsTypePanel)MemberwiseClone();

            Type type = p.GetType();
            System.Reflection.FieldInfo[] fields = type.GetFields();
            foreach (System.Reflection.FieldInfo field in fields)
            {
                object o = field.GetValue(this);
                if (o is panelsTypePanel)
                {
                    panelsTypePanel child = (panelsTypePanel)o;
                    panelsTypePanel childClone = child.DeepClone();
                    field.SetValue(p, childClone);
                }
            }
            return p;
        }
        public void DisplayHelp(string helpText)
        {
            _helpDiv.Controls.Clear();
            _helpDiv.Controls.Add(new LiteralControl(helpText));
        }
        public panelsTypePanel FindPanel(string ID)
        {
            if (panelID == ID)
            {
                return this;
            }
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    panelsTypePanel p = panels[i].FindPanel(ID);
                    if (p != null)
                    {
                        return p;
                    }
                }
            }
            return null;
        }
        public bool FindControl(OmniSearchBaseControl control)
        {
            bool found = false;
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    found = panels[i].FindControl(control);
                    if (found)
                    {
                        break;
                    }
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        found = tabs[i].FindControl(control);
                        if (found)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            if (controls[i].Item == control)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
            return found;
        }
        public controlsTypeControl FindControl(ItemChoiceType2 type)
        {
            controlsTypeControl c = null;
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    c = panels[i].FindControl(type);
                    if (c != null)
                    {
                        break;
                    }
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        c = tabs[i].FindControl(type);
                        if (c != null)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            if (controls[i].ItemElementName == type)
                            {
                                c = controls[i];
                                break;
                            }
                        }
                    }
            return c;
        }
        public void GetCriteria(OmniSearchData compositeData, StringBuilder sb, OmniSearchBaseControl caller)
        {
            if (_sourceCriteria != null)
            {
                return;
            }
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].GetCriteria(compositeData, sb, caller);
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        tabs[i].GetCriteria(compositeData, sb, caller);
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            string criteria = controls[i].GetCriteria(compositeData, caller);
                            if (criteria != null)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(" and ");
                                }
                                sb.Append(criteria);
                            }
                        }
                    }
        }

        public void GetTargetCriteria(StringBuilder sb, string sourceCriteria, OmniSearchBaseControl caller)
        {
            GetTargetCriteria(sb, sourceCriteria, caller, true);
            if (sb.Length > 0)
            {
                sb.Insert(0, "(");
                sb.Append(")");
            }
            GetTargetCriteria(sb, sourceCriteria, caller, false);
        }
        private void GetTargetCriteria(StringBuilder sb, string sourceCriteria, OmniSearchBaseControl caller, bool useAndOperator)
        {
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].GetTargetCriteria(sb, sourceCriteria, caller, useAndOperator);
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        tabs[i].GetTargetCriteria(sb, sourceCriteria, caller, useAndOperator);
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            string criteria = controls[i].GetTargetCriteria(sourceCriteria, caller, useAndOperator);
                            if (criteria != null)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(useAndOperator ? " and " : " or ");
                                }
                                sb.Append(criteria);
                            }
                        }
                    }
        }
        public long GetRowCount(OmniSearchData compositeData)
        {
            if (_sourceCriteria != null)
            {
                return -1;
            }
            long rowCount = -1;
            if (tabs != null)
            {
                rowCount = tabs[TabIndex].GetRowCount(compositeData);
            }
            else
                if (panels != null)
                {
                    for (int i = 0; i < panels.Length; i++)
                    {
                        rowCount = panels[i].GetRowCount(compositeData);
                        if (rowCount >= 0)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            rowCount = controls[i].GetRowCount(compositeData);
                            if (rowCount >= 0)
                            {
                                break;
                            }
                        }
                    }
            return rowCount;
        }
        public long GetTargetRowCount(string sourceCriteria)
        {
            if (!Visible)
            {
                return -1;
            }
            long rowCount = -1;
            if (tabs != null)
            {
                rowCount = tabs[TabIndex].GetTargetRowCount(sourceCriteria);
            }
            else
                if (panels != null)
                {
                    for (int i = 0; i < panels.Length; i++)
                    {
                        rowCount = panels[i].GetTargetRowCount(sourceCriteria);
                        if (rowCount >= 0)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            rowCount = controls[i].GetTargetRowCount(sourceCriteria);
                            if (rowCount >= 0)
                            {
                                break;
                            }
                        }
                    }
            return rowCount;
        }
        public bool HasUserInput(OmniSearchData compositeData)
        {
            bool found = false;
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    found = panels[i].HasUserInput(compositeData);
                    if (found)
                    {
                        break;
                    }
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        found = tabs[i].HasUserInput(compositeData);
                        if (found)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            found = controls[i].HasUserInput(compositeData);
                            if (found)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        found = true;
                    }
            return found;
        }
        public void ResetSearch(OmniSearchData compositeData)
        {
            if (panels != null)
            {
                int deleteCount = 0;
                for (int i = 0; i < panels.Length; i++)
                {
                    if (panels[i].panelType == panelTypeType.DYNAMIC)
                    {
                        panels[i] = null;
                        deleteCount++;
                    }
                    else
                    {
                        panels[i].ResetSearch(compositeData);
                    }
                }
                if (deleteCount != 0)
                {
                    if (deleteCount == panels.Length)
                    {
                        panels = null;
                    }
                    else
                    {
                        panelsTypePanel[] newPanels = new panelsTypePanel[panels.Length - deleteCount];
                        for (int i = 0, j = 0; i < panels.Length; i++)
                        {
                            if (panels[i] != null)
                            {
                                newPanels[j++] = panels[i];
                            }
                        }
                        panels = newPanels;
                    }
                    Recreate(compositeData);
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        tabs[i].ResetSearch();
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            controls[i].ResetSearch();
                        }
                    }
        }
        public int GetPowerSearchSelectedIndex()
        {
            panelsTypePanel p;
            if (_powerSearchPanel == null && !_searchPowerSearchPanel)
            {
                _searchPowerSearchPanel = true;
                for (p = this; p.Parent != null; p = p.Parent)
                {
                    if (p.Parent.PowerSearchTarget != null)
                    {
                        _powerSearchPanel = p.Parent.PowerSearchTarget;
                        break;
                    }
                }
            }
            if (_powerSearchPanel != null)
            {
                return _powerSearchPanel.GetPowerSearchSelectedIndex();
            }
            int index = -1;
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    index = panels[i].GetPowerSearchSelectedIndex();
                    if (index >= 0)
                    {
                        break;
                    }
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        index = tabs[i].GetPowerSearchSelectedIndex();
                        if (index >= 0)
                        {
                            break;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            index = controls[i].GetPowerSearchSelectedIndex();
                            if (index >= 0)
                            {
                                break;
                            }
                        }
                    }
            return index;
        }
        public int GetPowerSearchMaxEntryCount()
        {
            int count = 0;
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    int currentCount = panels[i].GetPowerSearchMaxEntryCount();
                    if (count < currentCount)
                    {
                        count = currentCount;
                    }
                }
            }
            else
                if (tabs != null)
                {
                    for (int i = 0; i < tabs.Length; i++)
                    {
                        int currentCount = tabs[i].GetPowerSearchMaxEntryCount();
                        if (count < currentCount)
                        {
                            count = currentCount;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            int currentCount = controls[i].GetPowerSearchEntryCount();
                            if (count < currentCount)
                            {
                                count = currentCount;
                            }
                        }
                    }
            return count;
        }
        public static panelsTypePanel CreateTracePanel(OmniSearchData compositeData)
        {
            panelsTypePanel p = new panelsTypePanel();
            p.panelID = OmniSearchData.OmniSearchTracePanel;
            p.controls = new controlsTypeControl[1];
            p.controls[0] = new controlsTypeControl();
            p.controls[0].ItemElementName = ItemChoiceType2.trace;
            traceType t = new traceType();
            p.controls[0].Item = t;
            t.traceType1 = traceTypeType.ALL;
            t.cumulative = true;
            return p;
        }
        public void PerformEventCompleted(OmniSearchEventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            if (tabs != null)
            {
                tabs[TabIndex].PerformEventCompleted(e, this);
            }
            else
                if (panels != null)
                {
                    for (int i = 0; i < panels.Length; i++)
                    {
                        panels[i].PerformEventCompleted(e);
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            controls[i].PerformEventCompleted(e, this);
                        }
                    }
        }
        public void PerformPostEventCompleted(OmniSearchEventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            if (tabs != null)
            {
                tabs[TabIndex].PerformPostEventCompleted(e, this);
            }
            else
                if (panels != null)
                {
                    for (int i = 0; i < panels.Length; i++)
                    {
                        panels[i].PerformPostEventCompleted(e);
                    }
                }
                else
                    if (controls != null)
                    {
                        for (int i = 0; i < controls.Length; i++)
                        {
                            controls[i].PerformPostEventCompleted(e, this);
                        }
                    }
        }
        private HtmlTable PerformCreate(OmniSearchData compositeData, bool controlsOnly)
        {
            if (controlsOnly)
            {
                _panelTable.Rows.Clear();
            }
            else
            {
                _panelTable = new OmniSearchTable();
                _panelTable.ID = panelID;
                if (tabs != null)
                {
                    _panelTable.CellSpacing = _panelTable.CellPadding = 0;
                }
            }
            _panelTable.EnableViewState = false;
            for (int i = 0; i < _totalRows; i++)
            {
                _panelTable.Rows.Add(new HtmlTableRow());
            }
            CreateContent(compositeData);

            // compute the CSS style
            string style = this.cssStyle;
            if (this.cssStyle == null)
            {
                switch (panelType)
                {
                    case panelTypeType.CRITERIATREE:
                        style = "omniSearch-pCriteriaTree";
                        break;
                    case panelTypeType.TARGET:
                        style = "omniSearch-pTarget";
                        break;
                    case panelTypeType.DYNAMIC:
                        style = "omniSearch-pDynamic";
                        break;
                    case panelTypeType.GRID:
                        style = "omniSearch-pGrid";
                        break;
                    case panelTypeType.QUICKSEARCH:
                        style = "omniSearch-pQuickSearch";
                        break;
                    case panelTypeType.INFO:
                        style = "omniSearch-pInfo";
                        break;
                    case panelTypeType.STATS:
                        style = "omniSearch-pomniSearch-pStats";
                        break;
                    case panelTypeType.HELP:
                        style = "omniSearch-pHelp";
                        break;
                    case panelTypeType.TRACE:
                        style = "omniSearch-pTrace";
                        break;
                    case panelTypeType.GENERIC:
                    default:
                        style = "omniSearch-pGeneric";
                        break;
                }
            }
            _panelTable.Attributes["class"] = String.Format("omniSearch-p {0}", style);

            if (content == null)
            {
                content = new contentType();
            }
            content.Values = _values;
            CreateTitle(compositeData);
            if (tabs == null)
            {
                _panelTable.Rows[_topIndex].Cells.Add(CreateCell("omniSearch-p-topL"));
                _panelTable.Rows[_topIndex].Cells.Add(CreateCell("omniSearch-p-top"));
                _panelTable.Rows[_topIndex].Cells.Add(CreateCell("omniSearch-p-topR"));
                _panelTable.Rows[_topTextIndex].Cells.Add(
                    content.CreateTopText(compositeData, OmniSearchData.PanelTopTextCss));
                _panelTable.Rows[_centerTextIndex].Cells.Add(
                    content.CreateCenterText(compositeData, OmniSearchData.PanelCenterTextCss));
                _panelTable.Rows[_bottomTextIndex].Cells.Add(
                    content.CreateBottomText(compositeData, OmniSearchData.PanelBottomTextCss));
                if (_showHelp)
                {
                    _panelTable.Rows[_helpTextIndex].Cells.Add(
                        content.CreateHelpText(compositeData, OmniSearchData.PanelHelpTextCss));
                }
                _panelTable.Rows[_bottomIndex].Cells.Add(CreateCell("omniSearch-p-btmL"));
                _panelTable.Rows[_bottomIndex].Cells.Add(CreateCell("omniSearch-p-btm"));
                _panelTable.Rows[_bottomIndex].Cells.Add(CreateCell("omniSearch-p-btmR"));
            }
            else
            {
                HtmlTableCell cell;
                _panelTable.Rows[_topIndex].Cells.Add(cell = new HtmlTableCell());
                _panelTable.Rows[_topIndex].Visible = false;
                _panelTable.Rows[_closeIndex].Cells.Add(cell = new HtmlTableCell());
                cell.Attributes["class"] = OmniSearchData.PanelTabBody;
                cell.Style["clear"] = "both";
                cell.Style["border-bottom"] = "none";
                _panelTable.Rows[_topTextIndex].Cells.Add(
                    cell = tabs[TabIndex].CreateTopText(compositeData, style));
                tabs[TabIndex].SetTabClass(cell);
                _panelTable.Rows[_centerTextIndex].Cells.Add(
                    cell = tabs[TabIndex].CreateCenterText(compositeData, style));
                tabs[TabIndex].SetTabClass(cell);
                _panelTable.Rows[_bottomTextIndex].Cells.Add(
                    cell = tabs[TabIndex].CreateBottomText(compositeData, style));
                tabs[TabIndex].SetTabClass(cell);
                _panelTable.Rows[_bottomIndex].Cells.Add(cell = new HtmlTableCell());
                cell.Attributes["class"] = OmniSearchData.PanelTabBody;
                cell.Style["border-top"] = "none";
            }
            SetColSpan();
            Show(Visible);
            _created = true;
            return _panelTable;
        }
        private HtmlTableCell CreateCell(string style)
        {
            HtmlTableCell cell = new HtmlTableCell();
            cell.Attributes["class"] = style;
            return cell;
        }
        private HtmlTableCell CreateCell(Control control)
        {
            HtmlTableCell cell = new HtmlTableCell();
            cell.Controls.Add(control);
            return cell;
        }
        private void SetColSpan()
        {

            // adjust the top/bottom so that it has 3 columns
            int _columns = _panelTable.Rows[_contentIndex].Cells.Count;
            if (_columns % 3 != 0)
            {
                _columns *= 3;
            }
            if (_columns != 3)
            {
                _panelTable.Rows[_topIndex].Cells[0].ColSpan = _panelTable.Rows[_topIndex].Cells[1].ColSpan =
                    _panelTable.Rows[_topIndex].Cells[2].ColSpan = _panelTable.Rows[_bottomIndex].Cells[0].ColSpan =
                    _panelTable.Rows[_bottomIndex].Cells[1].ColSpan = _panelTable.Rows[_bottomIndex].Cells[2].ColSpan =
                    _columns / 3;

                _panelTable.Rows[_topIndex].Cells[0].Width = _panelTable.Rows[_topIndex].Cells[1].Width =
                    _panelTable.Rows[_bottomIndex].Cells[0].Width = _panelTable.Rows[_bottomIndex].Cells[1].Width = "33%";
                _panelTable.Rows[_topIndex].Cells[2].Width = _panelTable.Rows[_bottomIndex].Cells[2].Width = "34%";
            }

            // Set the column width: first column 25%, the remaining columns share 75%
            HtmlTableRow row = _panelTable.Rows[_contentIndex];
            if (row.Cells.Count > 1)
            {
                int span = _columns / row.Cells.Count;
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    row.Cells[i].ColSpan = span;
                }
                row.Cells[0].Width = "25%";
                if (row.Cells.Count > 2)
                {
                    int columnWidth = 75 / (row.Cells.Count - 1);
                    string width = String.Format("{0}%", columnWidth);
                    for (int i = 1; i < row.Cells.Count; i++)
                    {
                        row.Cells[i].Width = width;
                    }
                    int remainderColumnWidth = 75 - (row.Cells.Count - 2) * columnWidth;
                    if (remainderColumnWidth != columnWidth)
                    {
                        row.Cells[row.Cells.Count - 1].Width = String.Format("{0}%", remainderColumnWidth);
                    }
                }
                else
                    if (row.Cells.Count > 1)
                    {
                        row.Cells[1].Width = "75%";
                    }
            }
            else
                if (row.Cells.Count == 1)
                {
                    row.Cells[0].ColSpan = _columns;
                }

            // all of the rows, other than the top, bottom and content, have one cell that needs to have the same
            // colSpan as the content and top/bottom so that they all line up
            for (int i = 0; i < _totalRows; i++)
            {
                if (i != _topIndex || i != _bottomIndex || i != _contentIndex)
                {
                    if (_panelTable.Rows[i].Cells.Count == 1)
                    {
                        _panelTable.Rows[i].Cells[0].ColSpan = _columns;
                    }
                }
            }
        }

        private panelsTypePanel XmlClone()
        {
            panelsTypePanel p = null;
            if (_serializer == null)
            {
                _serializer = new XmlSerializer(typeof(panelsTypePanel));
            }
            using (Stream changes = new MemoryStream())
            {
                _serializer.Serialize(changes, this);
                changes.Seek(0, SeekOrigin.Begin);
                p = (panelsTypePanel)_serializer.Deserialize(changes);
                changes.Close();
            }
            return p;
        }
        private void Show(bool visible)
        {
            if (visible)
            {
                if (tabs == null)
                {
                    if (panelType == panelTypeType.DYNAMIC)
                    {
                        _collapseLink.Visible = true;
                        _helpLink.Visible = true;
                        _expandLink.Visible = false;
                    }
                    else
                    {
                        _panelTable.Rows[_titleIndex].Visible = NeedToDisplay(content.title);
                        _panelTable.Rows[_closeIndex].Visible = false;
                    }
                    _panelTable.Rows[_topTextIndex].Visible = NeedToDisplay(content.topText);
                    _panelTable.Rows[_contentIndex].Visible = panelType == panelTypeType.HELP || panels != null || controls != null;
                    _panelTable.Rows[_centerTextIndex].Visible = !_panelTable.Rows[_contentIndex].Visible ||
                        NeedToDisplay(content.centerText);
                    _panelTable.Rows[_bottomTextIndex].Visible = NeedToDisplay(content.bottomText);
                }
                else
                {
                    _panelTable.Rows[_closeIndex].Visible = true;
                    _panelTable.Rows[_topTextIndex].Visible = NeedToDisplay(tabs[TabIndex].content.topText);
                    _panelTable.Rows[_contentIndex].Visible = tabs[TabIndex].controls != null;
                    _panelTable.Rows[_centerTextIndex].Visible = !_panelTable.Rows[_contentIndex].Visible ||
                        NeedToDisplay(tabs[TabIndex].content.centerText);
                    _panelTable.Rows[_bottomTextIndex].Visible = NeedToDisplay(tabs[TabIndex].content.bottomText);
                }
                _panelTable.Rows[_helpTextIndex].Visible = _showHelp;
                _panelTable.Rows[_topPagingIndex].Visible = _panelTable.Rows[_topPagingIndex].Cells.Count != 0;
                _panelTable.Rows[_bottomPagingIndex].Visible = _panelTable.Rows[_bottomPagingIndex].Cells.Count != 0;
            }
            else
            {
                if (panelType == panelTypeType.DYNAMIC)
                {
                    _collapseLink.Visible = false;
                    _helpLink.Visible = false;
                    _expandLink.Visible = true;
                }
                else
                {
                    _panelTable.Rows[_titleIndex].Visible = false;
                }
                _panelTable.Rows[_closeIndex].Visible = _panelTable.Rows[_topTextIndex].Visible = _panelTable.Rows[_helpTextIndex].Visible =
                    _panelTable.Rows[_centerTextIndex].Visible = _panelTable.Rows[_topPagingIndex].Visible =
                    _panelTable.Rows[_contentIndex].Visible = _panelTable.Rows[_bottomPagingIndex].Visible =
                    _panelTable.Rows[_bottomTextIndex].Visible = false;
            }
            Visible = visible;
        }
        private void ShowPanels(bool visible)
        {
            if (panels != null)
            {
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].Show(visible);
                }
            }
        }
        private bool NeedToDisplay(textType type)
        {
            if (type == null || String.IsNullOrEmpty(type.text.Text))
            {
                return false;
            }
            switch (type.displayState)
            {
                case displayStateType.ALWAYS:
                    return true;
                case displayStateType.BEFORECONTROLS:
                    if (tabs != null)
                    {
                        return tabs[TabIndex].controls == null;
                    }
                    return panels == null && controls == null;
                case displayStateType.WITHCONTROLS:
                    if (tabs != null)
                    {
                        return tabs[TabIndex].controls != null;
                    }
                    return panels != null || controls != null;
                default:
                    return false;
            }
        }
        private void CreateTitle(OmniSearchData compositeData)
        {
            HtmlTableCell cell;
            if (tabs != null)
            {
                cell = new HtmlTableCell();
                OmniSearchDiv tabsDiv;
                cell.Controls.Add(tabsDiv = new OmniSearchDiv("paneltabs"));
                cell.Controls.Add(new LiteralControl("<br style=\"clear:both;\" />"));
                BulletedList list = new BulletedList();
                tabsDiv.Controls.Add(list);
                if (_titleID == null)
                {
                    _titleID = compositeData.UniqueControlID;
                }
                list.ID = _titleID;
                list.DisplayMode = BulletedListDisplayMode.LinkButton;
                list.Click += new OmniSearchEvent(OnTabClicked, compositeData, EventType.PanelTitleClicked).DoEvent;
                for (int i = 0; i < tabs.Length; i++)
                {
                    ListItem item = new ListItem(tabs[i].CreateTitle(compositeData));
                    list.Items.Add(item);
                    if (i == TabIndex)
                        item.Attributes["class"] = "current";
                }
            }
            else
            {
                string title = content.GetText(content.title);
                cell = null;
                if (panelType == panelTypeType.DYNAMIC)
                {
                    if (title == null)
                    {
                        title = DynamicTitle;
                    }
                    if (title != null)
                    {
                        HtmlTableCell cell1;
                        _panelTable.Rows[_closeIndex].Cells.Add(cell1 = CreateCell("omniSearch-panel-close"));
                        cell1.Controls.Add(_closeLink.Create(compositeData, "Remove", new OmniSearchDelegate(OnClosePanelClicked)));
                        cell1.Align = "right";
                        cell1.ColSpan = 3;
                        _titleControl = new LinkButton();
                        if (_titleID == null)
                        {
                            _titleID = compositeData.UniqueControlID;
                        }
                        _titleControl.ID = _titleID;
                        _titleControl.Text = title;
                        _titleControl.Click += new OmniSearchEvent(OnPanelTitleClicked, compositeData, EventType.PanelTitleClicked).DoEvent;
                        cell = new HtmlTableCell();
                        cell.Attributes["class"] = "omniSearch-p-ttl-text";
                        cell.Controls.Add(_titleControl);
                    }
                }
                else
                {
                    if (title != null && NeedToDisplay(content.title))
                    {
                        cell = content.CreateTitle(compositeData, OmniSearchData.PanelTitleCss);
                    }
                }
                if (cell != null)
                {
                    HtmlTableCell iconsCell = new HtmlTableCell();
                    if (content.helpText != null)
                    {
                        iconsCell.Controls.Add(_helpLink.Create(compositeData,
                            String.IsNullOrEmpty(helpImage) ? compositeData.DefaultPanelHelpImage : helpImage,
                            "omniSearch-panel-help", "Help",
                            _showHelp ? new OmniSearchDelegate(OnCloseHelpClicked) : new OmniSearchDelegate(OnHelpPanelClicked)));
                    }
                    if (panelType == panelTypeType.DYNAMIC)
                    {
                        iconsCell.Controls.Add(_collapseLink.Create(compositeData,
                            String.IsNullOrEmpty(collapseImage) ? compositeData.DefaultPanelCollapseImage : collapseImage,
                            "omniSearch-panel-collapse", "Collapse",
                            new OmniSearchDelegate(OnCollapsePanelClicked)));
                        iconsCell.Controls.Add(_expandLink.Create(compositeData,
                            String.IsNullOrEmpty(expandImage) ? compositeData.DefaultPanelExpandImage : expandImage,
                            "omniSearch-panel-expand", "Expand",
                            new OmniSearchDelegate(OnExpandPanelClicked)));
                    }
                    if (iconsCell.Controls.Count != 0)
                    {
                        HtmlTable table = new HtmlTable();
                        table.Width = "100%";
                        table.Attributes["class"] = OmniSearchData.PanelTitleCss;
                        table.Rows.Add(new HtmlTableRow());
                        table.Rows[0].Cells.Add(cell);
                        cell.Align = "left";
                        table.Rows[0].Cells.Add(iconsCell);
                        iconsCell.Align = "right";
                        cell = new HtmlTableCell();
                        cell.Controls.Add(table);
                    }
                }
                else
                {
                    cell = new HtmlTableCell();
                }
            }
            _panelTable.Rows[_titleIndex].Cells.Add(cell);
            cell.ColSpan = 3;
        }
        private void CreateContent(OmniSearchData compositeData)
        {
            HtmlTableCell cell = null;
            if (tabs != null)
            {
                _panelTable.Rows[_contentIndex].Cells.Add(cell = tabs[TabIndex].CreateContent(
                    compositeData, this, _values));
                cell.Attributes["class"] = OmniSearchData.PanelTabBody;
                return;
            }
            else
            {
                switch (displayOrder)
                {
                    case displayOrderType.TOP:
                    case displayOrderType.BOTTOM:
                        _panelTable.Rows[_contentIndex].Cells.Add(cell = new HtmlTableCell());
                        cell.Attributes["class"] = OmniSearchData.PanelContentCss;
                        break;
                }
            }

            // see if the content should be paged

            int activePanels = 0;
            int startPanel = 0;
            if (panelBehavior != null && panelBehavior.paging != null)
            {
                if (panels != null)
                {
                    if (panels.Length > panelBehavior.paging.numPerPage)
                    {
                        panelBehavior.paging.Count = panels.Length;
                        activePanels = panelBehavior.paging.numPerPage;
                    }
                }
                else
                    if (controls != null)
                    {
                        if (controls.Length > panelBehavior.paging.numPerPage)
                        {
                            panelBehavior.paging.Count = controls.Length;
                            activePanels = panelBehavior.paging.numPerPage;
                        }
                    }
                if (activePanels != 0)
                {
                    startPanel = (panelBehavior.paging.Page - 1) * panelBehavior.paging.numPerPage;
                    if (!panelBehavior.paging.pageControlLocationSpecified)
                    {
                        panelBehavior.paging.pageControlLocation = locationType.TOP;
                    }
                    HtmlTableCell pagingCell;
                    if (panelBehavior.paging.pageControlLocation == locationType.BOTTOM)
                    {
                        _panelTable.Rows[_bottomPagingIndex].Cells.Add(pagingCell = new HtmlTableCell());
                    }
                    else
                    {
                        _panelTable.Rows[_topPagingIndex].Cells.Add(pagingCell = new HtmlTableCell());
                    }
                    pagingCell.Controls.Add(panelBehavior.paging.Create(compositeData, "omniSearch-panel-paging", new OmniSearchDelegate(OnPageChanged)));
                }
            }
            if (panelType == panelTypeType.HELP)
            {
                _helpDiv = new OmniSearchDiv();
                if (_helpDivID == null)
                {
                    _helpDivID = compositeData.UniqueControlID;
                }
                _helpDiv.ID = _helpDivID;
                AddContent(cell, _helpDiv, false);
            }
            else
                if (panels != null)
                {
                    if (activePanels == 0)
                    {
                        activePanels = panels.Length;
                    }
                    for (int i = 0; i < panels.Length; i++)
                    {
                        Control c = panels[i].Create(compositeData, this);
                        if (activePanels > 0 && i >= startPanel)
                        {
                            AddContent(cell, c, false);
                            activePanels--;
                        }
                    }
                }
                else
                    if (controls != null)
                    {
                        if (activePanels == 0)
                        {
                            activePanels = controls.Length;
                        }
                        for (int i = 0; i < controls.Length; i++)
                        {
                            Control c = controls[i].Create(compositeData, this);
                            if (activePanels > 0 && i >= startPanel)
                            {
                                AddContent(cell, c, false);
                                activePanels--;
                            }
                        }
                    }
        }
        private void AddContent(HtmlTableCell cell, Control content, bool newPanel)
        {
            switch (displayOrder)
            {
                case displayOrderType.LEFT:
                case displayOrderType.RIGHT:
                    cell = new HtmlTableCell();
                    cell.Align = "left";
                    cell.VAlign = "top";
                    cell.Attributes["class"] = OmniSearchData.PanelContentCss;
                    cell.Controls.Add(content);
                    if (newPanel && displayOrder == displayOrderType.LEFT)
                    {
                        _panelTable.Rows[_contentIndex].Cells.Insert(0, cell);
                    }
                    else
                    {
                        _panelTable.Rows[_contentIndex].Cells.Add(cell);
                    }
                    break;
                case displayOrderType.TOP:
                case displayOrderType.BOTTOM:
                    if (newPanel && displayOrder == displayOrderType.TOP)
                    {
                        cell.Controls.AddAt(0, content);
                    }
                    else
                    {
                        cell.Controls.Add(content);
                    }
                    break;
            }
        }
        private void DeletePanel(OmniSearchData compositeData, panelsTypePanel deletedPanel)
        {
            if (panels.Length == 1)
            {
                panels = null;
                _panelTable.Rows[_contentIndex].Cells[0].Controls.Clear();
            }
            else
            {
                panelsTypePanel[] newPanels = new panelsTypePanel[panels.Length - 1];
                int count = 0;
                for (int i = 0; i < panels.Length; i++)
                {
                    if (panels[i] == deletedPanel)
                    {
                        Control removed = deletedPanel._panelTable;
                        if (removed != null && removed.Parent != null)
                        {
                            if (displayOrder == displayOrderType.LEFT || displayOrder == displayOrderType.RIGHT)
                            {
                                _panelTable.Rows[_contentIndex].Cells.Remove((HtmlTableCell)removed.Parent);
                            }
                            else
                            {
                                removed.Parent.Controls.Remove(removed);
                            }
                        }
                    }
                    else
                    {
                        newPanels[count++] = panels[i];
                    }
                }
                panels = newPanels;
            }
            if (compositeData != null)
            {
                if (panels == null)
                {
                    Show(Visible);
                }
                else
                {
                    if (AutoCollapse)
                    {
                        int index = displayOrder == displayOrderType.TOP ? 0 : panels.Length - 1;
                        panels[index].Visible = true;
                        panels[index].Recreate(compositeData);
                    }
                }
            }
        }
        private bool DeletePanelWithNoCriteria(OmniSearchData compositeData)
        {
            bool countChanged = false;
            bool found = true;
            while (found && panels != null)
            {
                found = false;
                for (int i = 0; i < panels.Length; i++)
                {
                    if (panels[i].Visible && panels[i].panelType == panelTypeType.DYNAMIC &&
                        !panels[i].HasUserInput(compositeData))
                    {
                        DeletePanel(null, panels[i]);
                        countChanged = true;
                        found = true;
                        break;
                    }
                }
            }
            return countChanged;
        }
        private void SetLinkInfo(string sourceCriteria, long sourceRowCount, Pair values)
        {
            _sourceCriteria = sourceCriteria;
            _sourceRowCount = sourceRowCount;
            _values = values;
        }

        // event call back handlers /////////////////////////////////////////////////////////
        private void OnPanelTitleClicked(object sender, OmniSearchEventArgs e)
        {
            if (_parent != null)
            {
                e.CountChanged = _parent.DeletePanelWithNoCriteria(e.CompositeData);

                if (_parent.AutoCollapse)
                {
                    _parent.ShowPanels(false);
                }
                Visible = true;
                Recreate(e.CompositeData);
            }
        }
        private void OnClosePanelClicked(object sender, OmniSearchEventArgs e)
        {
            if (_parent != null)
            {
                _parent.DeletePanel(e.CompositeData, this);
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
        private void OnHelpPanelClicked(object sender, OmniSearchEventArgs e)
        {
            _showHelp = true;
            Recreate(e.CompositeData);
        }
        private void OnCloseHelpClicked(object sender, OmniSearchEventArgs e)
        {
            _showHelp = false;
            Recreate(e.CompositeData);
        }
        private void OnPageChanged(object sender, OmniSearchEventArgs e)
        {
            Recreate(e.CompositeData);
        }
        private void OnTabClicked(object sender, OmniSearchEventArgs e)
        {
            BulletedListEventArgs args = e.Args as BulletedListEventArgs;
            if (args == null)
            {
                throw new Exception("Invalid argument object");
            }
            e.CountChanged = true;
            TabIndex = args.Index;
            Recreate(e.CompositeData);
            PerformEventCompleted(e);
        }

        public string panelID
        {
            get
            {
                return this.panelIDField;
            }
            set
            {
                this.panelIDField = value;
            }
        }

        public panelTypeType panelType
        {
            get
            {
                return this.panelTypeField;
            }
            set
            {
                this.panelTypeField = value;
            }
        }

        [XmlIgnore()]
        public bool panelTypeSpecified
        {
            get
            {
                return this.panelTypeFieldSpecified;
            }
            set
            {
                this.panelTypeFieldSpecified = value;
            }
        }

        public panelBehaviorType panelBehavior
        {
            get
            {
                return this.panelBehaviorField;
            }
            set
            {
                this.panelBehaviorField = value;
            }
        }

        public contentType content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }

        public string expandImage
        {
            get
            {
                return this.expandImageField;
            }
            set
            {
                this.expandImageField = value;
            }
        }

        public string collapseImage
        {
            get
            {
                return this.collapseImageField;
            }
            set
            {
                this.collapseImageField = value;
            }
        }

        public string helpImage
        {
            get
            {
                return this.helpImageField;
            }
            set
            {
                this.helpImageField = value;
            }
        }

        public eventsType events
        {
            get
            {
                return this.eventsField;
            }
            set
            {
                this.eventsField = value;
            }
        }

        public bool required
        {
            get
            {
                return this.requiredField;
            }
            set
            {
                this.requiredField = value;
            }
        }

        [XmlIgnore()]
        public bool requiredSpecified
        {
            get
            {
                return this.requiredFieldSpecified;
            }
            set
            {
                this.requiredFieldSpecified = value;
            }
        }

        [XmlArrayItem("panel", IsNullable = false)]
        public panelsTypePanel[] panels
        {
            get
            {
                return this.panelsField;
            }
            set
            {
                this.panelsField = value;
            }
        }

        [XmlArrayItem("control", IsNullable = false)]
        public controlsTypeControl[] controls
        {
            get
            {
                return this.controlsField;
            }
            set
            {
                this.controlsField = value;
            }
        }

        [XmlArrayItem("tab", IsNullable = false)]
        public tabsTypeTab[] tabs
        {
            get
            {
                return this.tabsField;
            }
            set
            {
                this.tabsField = value;
            }
        }

        public displayOrderType displayOrder
        {
            get
            {
                return this.displayOrderField;
            }
            set
            {
                this.displayOrderField = value;
            }
        }

        [XmlIgnore()]
        public bool displayOrderSpecified
        {
            get
            {
                return this.displayOrderFieldSpecified;
            }
            set
            {
                this.displayOrderFieldSpecified = value;
            }
        }

        public string cssStyle
        {
            get
            {
                return this.cssStyleField;
            }
            set
            {
                this.cssStyleField = value;
            }
        }
    }
}
