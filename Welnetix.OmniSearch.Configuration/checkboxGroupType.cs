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
    public class checkboxGroupType
    {
        private checkboxGroupTypeCheckbox[] checkboxField;
        private controlViewType controlViewField;
        private valueType[] selectionField;

        [System.Xml.Serialization.XmlElementAttribute("checkbox")]
        public checkboxGroupTypeCheckbox[] checkbox
        {
            get
            {
                return checkboxField;
            }
            set
            {
                checkboxField = value;
            }
        }
        public controlViewType controlView
        {
            get
            {
                return controlViewField;
            }
            set
            {
                controlViewField = value;
            }
        }
        [System.Xml.Serialization.XmlArrayItemAttribute("value", IsNullable = false)]
        public valueType[] selection
        {
            get
            {
                return selectionField;
            }
            set
            {
                selectionField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    public class checkboxGroupTypeCheckbox
    {
        private string labelField;
        private string tblNameField;
        private string colNameField;
        private string criteriaValueField;
        private bool countsField;


        public string label
        {
            get
            {
                return labelField;
            }
            set
            {
                labelField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string tblName
        {
            get
            {
                return tblNameField;
            }
            set
            {
                tblNameField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string colName
        {
            get
            {
                return colNameField;
            }
            set
            {
                colNameField = value;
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
        public bool counts
        {
            get
            {
                return countsField;
            }
            set
            {
                countsField = value;
            }
        }
    }
}
