namespace Welnetix.OmniSearch.Configuration
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "OmniSearch")]
    public class valueType
    {
        private string displayValueField;
        private long displayCountField;
        private bool displayCountFieldSpecified;
        private string criteriaValueField;
        private bool selectedField;
        public string displayValue
        {
            get
            {
                return displayValueField;
            }
            set
            {
                displayValueField = value;
            }
        }
        public long displayCount
        {
            get
            {
                return displayCountField;
            }
            set
            {
                displayCountField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayCountSpecified
        {
            get
            {
                return displayCountFieldSpecified;
            }
            set
            {
                displayCountFieldSpecified = value;
            }
        }
        public string criteriaValue
        {
            get
            {
                return criteriaValueField;
            }
            set
            {
                criteriaValueField = value;
            }
        }
        public bool selected
        {
            get
            {
                return selectedField;
            }
            set
            {
                selectedField = value;
            }
        }
    }
}
