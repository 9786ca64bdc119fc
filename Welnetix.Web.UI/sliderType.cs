using System;

namespace Welnetix.Web.UI {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="OmniSearch")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sliderType : OmniSearchSlider {
        
        private SliderEntry _entry = null;

        private controlSQLType displaySQLField;
        
        private controlSQLType countSQLField;
        
        public SliderEntry Selection { get { return _entry; } set { _entry = value; } }

        #region Create() / Event Handlers

        public override System.Web.UI.Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            CreateSlider(compositeData, control, displaySQL, false);

            if (_entry == null)
            {
                _entry = new SliderEntry();

                _entry.Start = _content.Start;
                _entry.Stop = _content.Stop;
                _entry.Position = _content.Position;
            }
            else
            {
                _content.Start = _entry.Start;
                _content.Stop = _entry.Stop;
                _content.Position = _entry.Position;
            }

            return IncludeHelp(compositeData, control, _content);
        }

        #endregion

        //-----------------------------------------------------------------------------------
        #region Utility Methods

        public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            if (_entry == null || Object.ReferenceEquals(caller, this))
                return null;

            object position = NumericCriteria ? (object)_entry.Position : Convert.ToString((object)_entry.Position).Replace("'", "''");

            return String.Format(NumericCriteria ? "{0} = {1}" : "{0} = '{1}'", CriteriaColumn, position);
        }

        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            if (_entry != null)
                return CalculateCount(compositeData, control, displaySQL, countSQL);

            return -1;
        }

        public override void ResetSearch()
        {
            base.ResetSearch();
            _entry = null;
        }

        protected override void OnSliderChanged(object sender, OmniSearchEventArgs e)
        {
            _entry.Start = _content.Start;
            _entry.Stop = _content.Stop;
            _entry.Position = _content.Position;

            _currentCriteria = e.CompositeData.GetCriteria(this);

            e.CountChanged = true;
        }


        #endregion
        

        public controlSQLType displaySQL {
            get {
                return this.displaySQLField;
            }
            set {
                this.displaySQLField = value;
            }
        }
        
        public controlSQLType countSQL {
            get {
                return this.countSQLField;
            }
            set {
                this.countSQLField = value;
            }
        }
    }
}
