namespace Welnetix.Web.UI
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Text;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    public class tabsTypeTab
    {
        protected string _titleID;

        private contentType contentField;
        private eventsType eventsField;
        private controlsTypeControl[] controlsField;
        private string cssStyleField;

        public HtmlTableCell CreateContent(OmniSearchData compositeData, panelsTypePanel parent, Pair values)
        {
            //Create content for this tab
            HtmlTableCell contentCell = new HtmlTableCell();
            SetTabClass(contentCell, OmniSearchData.PanelContentCss);
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    contentCell.Controls.Add(controls[i].Create(compositeData, parent));

            if (content == null)
                content = new contentType(); //Automatically create content to receive new values

            content.Values = values;
            return contentCell;
        }

        public void SetTabClass(HtmlTableCell cell, string cssClass)
        {
            cell.Attributes["class"] = cssClass == null ? OmniSearchData.PanelTabBody : string.Format("{0} {1}", cssClass, OmniSearchData.PanelTabBody);
            cell.Style["border-top"] = "none";
            cell.Style["border-bottom"] = "none";
        }

        public void SetTabClass(HtmlTableCell cell)
        {
            SetTabClass(cell, null);
        }

        public HtmlTableCell CreateTopText(OmniSearchData compositeData, string cssStyle)
        {
            return content.CreateTopText(compositeData, OmniSearchData.PanelTopTextCss);
        }

        public HtmlTableCell CreateCenterText(OmniSearchData compositeData, string cssStyle)
        {
            return content.CreateCenterText(compositeData, OmniSearchData.PanelCenterTextCss);
        }

        public HtmlTableCell CreateBottomText(OmniSearchData compositeData, string cssStyle)
        {
            return content.CreateBottomText(compositeData, OmniSearchData.PanelBottomTextCss);
        }

        public string CreateTitle(OmniSearchData compositeData)
        {
            string text = content.GetText(content.title);
            if (text == null)
                throw new Exception("Tab must have title");
            return text;
        }

        public bool FindControl(OmniSearchBaseControl control)
        {
            bool found = false;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    if (controls[i].Item == control)
                    {
                        found = true;
                        break;
                    }

            return found;
        }

        public controlsTypeControl FindControl(ItemChoiceType2 type)
        {
            controlsTypeControl control = null;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    if (controls[i].ItemElementName == type)
                    {
                        control = controls[i];
                        break;
                    }
            return control;
        }

        public void GetCriteria(OmniSearchData compositeData, StringBuilder sb, OmniSearchBaseControl caller)
        {
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    string criteria = controls[i].GetCriteria(compositeData, caller);
                    if (criteria != null)
                    {
                        if (sb.Length > 0)
                            sb.Append(" and ");
                        sb.Append(criteria);
                    }
                }
        }

        public void GetTargetCriteria(StringBuilder sb, string sourceCriteria, OmniSearchBaseControl caller, bool useAndOperator)
        {
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    string criteria = controls[i].GetTargetCriteria(sourceCriteria, caller, useAndOperator);
                    if (criteria != null)
                    {
                        if (sb.Length > 0)
                            sb.Append(useAndOperator ? " and " : " or ");
                        sb.Append(criteria);
                    }
                }
        }

        public long GetRowCount(OmniSearchData compositeData)
        {
            long count = -1;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    count = controls[i].GetRowCount(compositeData);
                    if (count >= 0)
                        break;
                }

            return count;
        }

        public long GetTargetRowCount(string sourceCriteria)
        {
            long count = -1;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    count = controls[i].GetTargetRowCount(sourceCriteria);
                    if (count >= 0)
                        break;
                }

            return count;
        }

        //Indicate if control signals that input is valid
        public bool HasUserInput(OmniSearchData compositeData)
        {
            bool hasUserInput = false;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    hasUserInput = controls[i].HasUserInput(compositeData);
                    if (hasUserInput)
                        break;
                }
            else
                hasUserInput = true;

            return hasUserInput;
        }

        public void ResetSearch()
        {
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    controls[i].ResetSearch();
        }

        public int GetPowerSearchSelectedIndex()
        {
            int selectedIndex = -1;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    selectedIndex = controls[i].GetPowerSearchSelectedIndex();
                    if (selectedIndex >= 0)
                        break;
                }
            return selectedIndex;
        }

        public int GetPowerSearchMaxEntryCount()
        {
            int maxEntryCount = 0;
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                {
                    int entryCount = controls[i].GetPowerSearchEntryCount();
                    if (maxEntryCount < entryCount)
                        maxEntryCount = entryCount;
                }
            return maxEntryCount;
        }

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel)
        {
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    controls[i].PerformEventCompleted(e, panel);
        }
        
        public void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel)
        {
            if (controls != null)
                for (int i = 0; i < controls.Length; ++i)
                    controls[i].PerformPostEventCompleted(e, panel);
        }

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("control", IsNullable=false)]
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

        /// <remarks/>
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
