using Welnetix.OmniAccess.EA;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace Welnetix.Web.UI
{
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlType(Namespace="OmniSearch")]
    public class powerSearchType : OmniSearchBaseControl
    {
        protected string[] _entries;
        protected Boolean _initialized;
        protected int _selectedIndex;
        protected string _selection = "Exact";
        [NonSerialized]
        private OmniSearchDelegate _parentEvent;
        [NonSerialized]
        private panelsTypePanel _parentPanel;
        private orientationType sliderOrientationField;
        private bool sliderOrientationFieldSpecified;
        private locationType sliderLocationField;
        private bool sliderLocationFieldSpecified;
        private int sliderLengthField;
        private bool sliderLengthFieldSpecified;
        private ICDATAType defaultTextField;
        private string hoverHelpField;
        private bool visibleField;
        private bool visibleFieldSpecified;
        private string lowestLabelField;
        private string highestLabelField;
        private powerSearchTypeSetting[] settingsField;

        public string Selection
        {
            get
            {
                if (_parentPanel != null)
                {
                    int selectedIndex = _parentPanel.GetPowerSearchSelectedIndex();

                    if (selectedIndex <= 0 || _entries.Length == 0)
                    {
                        return null;
                    }
                    else
                    {
                        if (selectedIndex > _entries.Length)
                        {
                            selectedIndex = _entries.Length;
                        }

                        return _entries[selectedIndex - 1];
                    }
                }

                return (_selection == "Exact" ? null : _selection);
            }
            set
            {
                if (_parentPanel == null)
                {
                    _selection = (value == null ? "Exact" : value);
                }
            }
        }

        protected internal int SelectedIndex { get { return _selectedIndex; } }
        
        public orientationType sliderOrientation {
            get {
                return this.sliderOrientationField;
            }
            set {
                this.sliderOrientationField = value;
            }
        }
        
        [XmlIgnore()]
        public bool sliderOrientationSpecified {
            get {
                return this.sliderOrientationFieldSpecified;
            }
            set {
                this.sliderOrientationFieldSpecified = value;
            }
        }
        
        public locationType sliderLocation {
            get {
                return this.sliderLocationField;
            }
            set {
                this.sliderLocationField = value;
            }
        }
        
        [XmlIgnore()]
        public bool sliderLocationSpecified {
            get {
                return this.sliderLocationFieldSpecified;
            }
            set {
                this.sliderLocationFieldSpecified = value;
            }
        }

        public int sliderLength {
            get {
                return this.sliderLengthField;
            }
            set {
                this.sliderLengthField = value;
            }
        }
        
        [XmlIgnore()]
        public bool sliderLengthSpecified {
            get {
                return this.sliderLengthFieldSpecified;
            }
            set {
                this.sliderLengthFieldSpecified = value;
            }
        }

        public ICDATAType defaultText {
            get {
                return this.defaultTextField;
            }
            set {
                this.defaultTextField = value;
            }
        }
        
        public string hoverHelp {
            get {
                return this.hoverHelpField;
            }
            set {
                this.hoverHelpField = value;
            }
        }
        
        public bool visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        [XmlIgnore()]
        public bool visibleSpecified {
            get {
                return this.visibleFieldSpecified;
            }
            set {
                this.visibleFieldSpecified = value;
            }
        }
        
        public string lowestLabel {
            get {
                return this.lowestLabelField;
            }
            set {
                this.lowestLabelField = value;
            }
        }
        
        public string highestLabel {
            get {
                return this.highestLabelField;
            }
            set {
                this.highestLabelField = value;
            }
        }

        [XmlArrayItem("setting", IsNullable=false)]
        public powerSearchTypeSetting[] settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
            }
        }

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            return CreateSlider(compositeData, panel, GetUniqueID(compositeData), null, null);
        }

        public Control CreateSlider(OmniSearchData compositeData, panelsTypePanel panel, string id, OmniSearchDelegate routine, Control content)
        {
            if (visibleSpecified && !visible)
            {
                // A hidden slider's entries are criteria formats; a missing one means Exact.
                _entries = new string[settings == null ? 0 : settings.Length];

                for (int index = 0; index < _entries.Length; index++)
                {
                    _entries[index] = (settings[index].criteria == null ? null : settings[index].criteria.Text);
                }

                _parentPanel = panel;

                return content == null ? new Control() : content;
            }

            OmniSearchWebSlider.Entry entry;

            List<OmniSearchWebSlider.Entry> entries = new List<OmniSearchWebSlider.Entry>();

            entries.Add(entry = new OmniSearchWebSlider.Entry());
            entry.Data = "Exact";
            entry.Message = defaultText.Text;

            if (settings == null)
            {
                int max = panel.GetPowerSearchMaxEntryCount();

                for (int index = 1; index < max; index++)
                {
                    entries.Add(entry = new OmniSearchWebSlider.Entry());
                    entry.Data = String.Format("entry{0}", index);
                }
            }
            else
            {
                for (int index = 0; index < settings.Length; index++)
                {
                    powerSearchTypeSetting setting = settings[index];

                    entries.Add(entry = new OmniSearchWebSlider.Entry());
                    entry.Message = setting.text.Text;

                    if (setting.criteria == null)
                    {
                        entry.Data = String.Format("entry{0}", index);
                    }
                    else
                    {
                        entry.Data = setting.criteria.Text;
                    }
                }
            }

            OmniSearchWebSlider slider = new OmniSearchWebSlider(entries.ToArray());

            slider.Position = _selection;

            if (sliderOrientationSpecified && (sliderOrientation == orientationType.VERTICAL))
            {
                slider.Vertical = true;
            }

            if (sliderLengthSpecified)
            {
                slider.Length = sliderLength;
            }

            slider.Type = SliderType.MICRO;
            slider.MicroLabel = (content != null);
            slider.ID = id;
            slider.Changed += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnSliderChanged), compositeData, EventType.SliderChanged).DoEvent);
            slider.HighestLabel = highestLabel;
            slider.LowestLabel = lowestLabel;

            this._parentEvent = routine;

            if (content == null)
            {
                return slider;
            }
            else
            {
                HtmlTable table = new HtmlTable();

                table.Rows.Add(new HtmlTableRow());
                table.Rows[0].Cells.Add(new HtmlTableCell());
                table.Rows[0].Cells[0].Controls.Add(content);

                if (!sliderLocationSpecified)
                {
                    sliderLocation = locationType.RIGHT;
                }

                switch (sliderLocation)
                {
                    case locationType.BOTTOM:
                        table.Rows.Add(new HtmlTableRow());
                        table.Rows[1].Cells.Add(new HtmlTableCell());
                        table.Rows[1].Cells[0].Controls.Add(slider);
                        break;

                    case locationType.LEFT:
                        table.Rows[0].Cells.Insert(0, new HtmlTableCell());
                        table.Rows[0].Cells[0].Controls.Add(slider);
                        break;

                    case locationType.RIGHT:
                        table.Rows[0].Cells.Add(new HtmlTableCell());
                        table.Rows[0].Cells[1].Controls.Add(slider);
                        break;

                    case locationType.TOP:
                        table.Rows.Insert(0, new HtmlTableRow());
                        table.Rows[0].Cells.Add(new HtmlTableCell());
                        table.Rows[0].Cells[0].Controls.Add(slider);
                        break;
                }

                return table;
            }
        }

        public override bool HasUserInput(OmniSearchData compositeData)
        {
            return (this._selectedIndex != 0);
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            if ((control.targetPanelID != null) && !_initialized)
            {
                _initialized = true;

                panelsTypePanel targetPanel = e.CompositeData.FindPanel(control.targetPanelID, false);

                if (targetPanel == null)
                {
                    throw new Exception("Unknown panel: " + control.targetPanelID);
                }

                targetPanel.PowerSearchTarget = panel;
            }
        }

        private void OnSliderChanged(object sender, OmniSearchEventArgs e)
        {
            OmniSearchWebSlider slider = sender as OmniSearchWebSlider;

            if (slider == null)
            {
                throw new Exception("Unknown object: " + sender);
            }

            this._selection = slider.Position;
            this._selectedIndex = slider.PositionIndex;

            if (this._parentEvent != null)
            {
                this._parentEvent(sender, e);
            }
            else
            {
                e.CountChanged = true;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    [Serializable()]
    public class sqlResultSetType : OmniSearchBaseControl {
        
        private ICDATAType sqlField;
        
        private labelType[] labelField;
        
        private valueDisplayType displayField;
        
        private bool displayFieldSpecified;
        
        private sqlFormatType formatField;
        
        private bool formatFieldSpecified;

        private string exportPanelIDField;

        [NonSerialized]
        private Label _content;

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            this._content = new System.Web.UI.WebControls.Label();
            this._content.ID = GetUniqueID(compositeData);

            if (label == null)
            {
                return _content;
            }
            else
            {
                return CreateLabels(label, _content);
            }
        }

        public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            this._content.Text = sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, (e.CompositeData.Criteria == null ? OmniSearchData.CRITERIA_NONE : e.CompositeData.Criteria));
        }

        public ICDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public valueDisplayType display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displaySpecified {
            get {
                return this.displayFieldSpecified;
            }
            set {
                this.displayFieldSpecified = value;
            }
        }
        
        public sqlFormatType format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
            }
        }
        
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
    }
}
