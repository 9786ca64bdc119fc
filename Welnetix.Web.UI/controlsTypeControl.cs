namespace Welnetix.Web.UI
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    public class controlsTypeControl
    {
        protected bool _showHelp;
        [NonSerialized()]
        private OmniSearchDiv _controlDiv;
        [NonSerialized()]
        private OmniSearchDiv _containerDiv;
        private bool _autoHelpCreated;

        private string connectionIDField;
        private string targetPanelIDField;
        private contentType contentField;
        private eventsType eventsField;
        private bool requiredField;
        private bool requiredFieldSpecified;
        private string cssStyleField;
        private alignmentType alignmentField;
        private bool alignmentFieldSpecified;
        private bool newlineField;
        private bool newlineFieldSpecified;
        private object itemField;
        private ItemChoiceType2 itemElementNameField;

        public bool VisibleHelpLink { get { return content != null && content.helpText != null && !content.AutoHelp; } }

        public Control Create(OmniSearchData compositeData, panelsTypePanel panel)
        {
            OmniSearchBaseControl base_control = Item as OmniSearchBaseControl;
            if (base_control == null)
                return new LiteralControl(ItemElementName.ToString() + " is not implemented");

            Control control_or_container = panel.Visible ? base_control.Create(compositeData, panel, this) : new Control();
            _controlDiv = new OmniSearchDiv(control_or_container, OmniSearchData.ControlContentCss);

            //Set the css class
            string default_css = cssStyle;
            if (cssStyle == null)
            {
                switch (ItemElementName)
                {
                    case ItemChoiceType2.calendar:
                        default_css = "omniSearch-cCalendar";
                        break;
                    case ItemChoiceType2.checkboxGroup:
                        default_css = "omniSearch-cCheckboxGroup";
                        break;
                    case ItemChoiceType2.checkboxList:
                        default_css = "omniSearch-cCheckboxList";
                        break;
                    case ItemChoiceType2.clock:
                        default_css = "omniSearch-cClock";
                        break;
                    case ItemChoiceType2.countResultSet:
                        default_css = "omniSearch-cCountResultSet";
                        break;
                    case ItemChoiceType2.criteriaTree:
                        default_css = "omniSearch-cCriteriaTree";
                        break;
                    case ItemChoiceType2.dropCheckboxList:
                        default_css = "omniSearch-cDropCheckboxList";
                        break;
                    case ItemChoiceType2.exportResultSet:
                        default_css = "omniSearch-cExportResultSet";
                        break;
                    case ItemChoiceType2.formResultSet:
                        default_css = "omniSearch-cFormResultSet";
                        break;
                    case ItemChoiceType2.geoCheckboxList:
                        default_css = "omniSearch-cGeoCheckboxList";
                        break;
                    case ItemChoiceType2.gridResultSet:
                        default_css = "omniSearch-cGridResultSet";
                        break;
                    case ItemChoiceType2.labelsResultSet:
                        default_css = "omniSearch-cLabelsResultSet";
                        break;
                    case ItemChoiceType2.search:
                        default_css = "omniSearch-cSearch";
                        break;
                    case ItemChoiceType2.rangeCalendar:
                        default_css = "omniSearch-cRangeCalendar";
                        break;
                    case ItemChoiceType2.rangeSlider:
                        default_css = "omniSearch-cRangeSlider";
                        break;
                    case ItemChoiceType2.sampling:
                        default_css = "omniSearch-cSampling";
                        break;
                    case ItemChoiceType2.slider:
                        default_css = "omniSearch-cSlider";
                        break;
                    case ItemChoiceType2.sqlResultSet:
                        default_css = "omniSearch-cSqlResultSet";
                        break;
                    case ItemChoiceType2.textbox:
                        default_css = "omniSearch-cTextbox";
                        break;
                    case ItemChoiceType2.trace:
                        default_css = "omniSearch-cTrace";
                        break;
                    case ItemChoiceType2.dropdownList:
                        default_css = "omniSearch-cDropdownList";
                        break;
                    case ItemChoiceType2.powerSearch:
                        default_css = "omniSearch-cPowerSearch";
                        break;
                    case ItemChoiceType2.radiusSearch:
                        default_css = "omniSearch-cRadiusSearch";
                        break;
                    case ItemChoiceType2.progress:
                        default_css = "omniSearch-cProgress";
                        break;
                }
            }
            _containerDiv = new OmniSearchDiv(string.Format("omniSearch-c {0}", default_css));

            //To align newline
            if (newlineSpecified)
            {
                if (newline)
                    _containerDiv.Style["clear"] = "both";
                else
                    _containerDiv.Style["float"] = "left";
            }

            //Save control content
            SaveContent(compositeData);

            //Align control if necessary
            Control return_control = _containerDiv;
            if (alignmentSpecified && alignment != alignmentType.LEFT)
            {
                HtmlTable table = new HtmlTable();
                table.Width = "100%";
                table.Rows.Add(new HtmlTableRow());
                table.Rows[0].Cells.Add(new HtmlTableCell());
                table.Rows[0].Cells[0].Controls.Add(_containerDiv);
                table.Rows[0].Cells[0].Align = alignment == alignmentType.CENTER ? "center" : "right";
                return_control = table;
            }

            return return_control;
        }

        public string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            return c == null ? null : c.GetCriteria(compositeData, caller);
        }

        public string GetTargetCriteria(string sourceCriteria, OmniSearchBaseControl caller, bool useAndOperator)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            return c == null ? null : c.GetTargetCriteria(sourceCriteria, caller, useAndOperator);
        }

        public long GetRowCount(OmniSearchData compositeData)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            return c == null ? -1 : c.GetRowCount(compositeData, this);
        }

        public long GetTargetRowCount(string sourceCriteria)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            return c == null ? -1 : c.GetTargetRowCount(sourceCriteria);
        }

        //Indicate if control signals that input is valid
        public bool HasUserInput(OmniSearchData compositeData)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            return c == null || c.HasUserInput(compositeData);
        }

        public void ResetSearch()
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            if (c != null)
                c.ResetSearch();
        }

        public int GetPowerSearchSelectedIndex()
        {
            powerSearchType p = Item as powerSearchType;
            return p == null ? -1 : p.SelectedIndex;
        }

        public int GetPowerSearchEntryCount()
        {
            textboxType p = Item as textboxType;
            return p == null ? 0 : p.GetPowerSearchEntryCount();
        }

        public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            if (c != null)
            {
                _autoHelpCreated = false;
                c.PerformEventCompleted(e, panel, this);
                if (!_autoHelpCreated && content != null && content.AutoHelp)
                {
                    Control original_control = _controlDiv.Controls[0];
                    _controlDiv.Controls.Clear();

                    OmniSearchDiv help_div = new OmniSearchDiv("omniSearch-helpContainer");
                    SetAutoHelp(e.CompositeData, help_div, "onMouseOver", "onMouseOut", true);
                    help_div.Controls.Add(original_control);
                    _controlDiv.Controls.Add(help_div);
                }
            }
        }

        public void SetAutoHelp(OmniSearchData compositeData, 
                                WebControl webControl, 
                                string activeEvent, 
                                string inactiveEvent, bool encode)
        {
            if (content != null && content.AutoHelp)
            {
                webControl.Attributes["omniSearch-helpText"] = encode ? HttpUtility.HtmlEncode(content.GetText(content.helpText)) : content.GetText(content.helpText);
                webControl.Attributes["omniSearch-helpTarget"] = compositeData.FindPanel(content.helpPanelID, true).HelpDivID;                
                webControl.Attributes[activeEvent] = "showHelp(this, true)";
                webControl.Attributes[inactiveEvent] = "showHelp(this, false)";
            }
            _autoHelpCreated = true;
        }

        public void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel)
        {
            OmniSearchBaseControl c = Item as OmniSearchBaseControl;
            if (c != null)
                c.PerformPostEventCompleted(e, panel, this);
        }

        public void OnShowHelpClicked(object sender, OmniSearchEventArgs e)
        {
            _showHelp = true;
            _containerDiv.Controls.Clear();
            SaveContent(e.CompositeData);
        }

        public void OnCloseHelpClicked(object sender, OmniSearchEventArgs e)
        {
            _showHelp = false;
            _containerDiv.Controls.Clear();
            SaveContent(e.CompositeData);
        }

        private void SaveContent(OmniSearchData compositeData)
        {
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-topL"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-top"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-topR"));

            if (content == null)
                _containerDiv.Controls.Add(_controlDiv);
            else if (_showHelp)
                content.CreateControlContent(compositeData, _containerDiv, _controlDiv, new OmniSearchDelegate(OnCloseHelpClicked));
            else
                content.CreateControlContent(compositeData, _containerDiv, _controlDiv, null);

            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btmL"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btm"));
            _containerDiv.Controls.Add(new OmniSearchDiv("omniSearch-c-btmR"));
        }

        /// <remarks/>
        public string connectionID
        {
            get
            {
                return this.connectionIDField;
            }
            set
            {
                this.connectionIDField = value;
            }
        }

        /// <remarks/>
        public string targetPanelID
        {
            get
            {
                return this.targetPanelIDField;
            }
            set
            {
                this.targetPanelIDField = value;
            }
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
        public bool @required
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

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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

        /// <remarks/>
        public alignmentType alignment
        {
            get
            {
                return this.alignmentField;
            }
            set
            {
                this.alignmentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alignmentSpecified
        {
            get
            {
                return this.alignmentFieldSpecified;
            }
            set
            {
                this.alignmentFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool newline
        {
            get
            {
                return this.newlineField;
            }
            set
            {
                this.newlineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool newlineSpecified
        {
            get
            {
                return this.newlineFieldSpecified;
            }
            set
            {
                this.newlineFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        [System.Xml.Serialization.XmlElementAttribute("checkboxList", typeof(checkboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("search", typeof(searchType))]
        [System.Xml.Serialization.XmlElementAttribute("clock", typeof(clockType))]
        [System.Xml.Serialization.XmlElementAttribute("textbox", typeof(textboxType))]
        [System.Xml.Serialization.XmlElementAttribute("countResultSet", typeof(countResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("sqlResultSet", typeof(sqlResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("formResultSet", typeof(formResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("sampling", typeof(samplingType))]
        [System.Xml.Serialization.XmlElementAttribute("trace", typeof(traceType))]
        [System.Xml.Serialization.XmlElementAttribute("checkboxGroup", typeof(checkboxGroupType))]
        [System.Xml.Serialization.XmlElementAttribute("slider", typeof(sliderType))]
        [System.Xml.Serialization.XmlElementAttribute("criteriaTree", typeof(criteriaTreeType))]
        [System.Xml.Serialization.XmlElementAttribute("dropCheckboxList", typeof(dropCheckboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("dropdownList", typeof(dropdownListType))]
        [System.Xml.Serialization.XmlElementAttribute("exportResultSet", typeof(exportResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("calendar", typeof(sliderType))]
        [System.Xml.Serialization.XmlElementAttribute("geoCheckboxList", typeof(geoCheckboxListType))]
        [System.Xml.Serialization.XmlElementAttribute("gridResultSet", typeof(gridResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("labelsResultSet", typeof(labelsResultSetType))]
        [System.Xml.Serialization.XmlElementAttribute("powerSearch", typeof(powerSearchType))]
        [System.Xml.Serialization.XmlElementAttribute("progress", typeof(progressType))]
        [System.Xml.Serialization.XmlElementAttribute("radiusSearch", typeof(radiusSearchType))]
        [System.Xml.Serialization.XmlElementAttribute("rangeCalendar", typeof(rangeCalendarType))]
        [System.Xml.Serialization.XmlElementAttribute("rangeSlider", typeof(rangeSliderType))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }
    }
}
