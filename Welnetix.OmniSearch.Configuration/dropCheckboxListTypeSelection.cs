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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
    public class dropCheckboxListTypeSelection
    {
        private valueType[] dropdownValueField;
        private valueType[] checkboxValueField;

        [XmlElementAttribute("dropdownValue")]
        public valueType[] dropdownValue
        {
            get
            {
                return dropdownValueField;
            }
            set
            {
                dropdownValueField = value;
            }
        }
        [XmlElementAttribute("checkboxValue")]
        public valueType[] checkboxValue
        {
            get
            {
                return checkboxValueField;
            }
            set
            {
                checkboxValueField = value;
            }
        }
    }
}
