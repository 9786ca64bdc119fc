namespace Welnetix.Web.UI {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class powerSearchTypeSetting {
        
        private ICDATAType textField;
        
        private ICDATAType criteriaField;
        
        /// <remarks/>
        public ICDATAType text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        public ICDATAType criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class rangeCalendarType {
        
        private string tblNameField;
        
        private string colNameField;
        
        private rangeCalendarTypeSelection selectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        /// <remarks/>
        public rangeCalendarTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class rangeCalendarTypeSelection {
        
        private System.DateTime startValueField;
        
        private System.DateTime stopValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime startValue {
            get {
                return this.startValueField;
            }
            set {
                this.startValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime stopValue {
            get {
                return this.stopValueField;
            }
            set {
                this.stopValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class controlSQLType {
        
        private ICDATAType sqlField;
        
        private string sampledCountsField;
        
        private int displayColumnsField;
        
        private int criteriaColumnsField;
        
        private int countColumnField;
        
        private bool countColumnFieldSpecified;
        
        /// <remarks/>
        public ICDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        /// <remarks/>
        public string sampledCounts {
            get {
                return this.sampledCountsField;
            }
            set {
                this.sampledCountsField = value;
            }
        }
        
        /// <remarks/>
        public int displayColumns {
            get {
                return this.displayColumnsField;
            }
            set {
                this.displayColumnsField = value;
            }
        }
        
        /// <remarks/>
        public int criteriaColumns {
            get {
                return this.criteriaColumnsField;
            }
            set {
                this.criteriaColumnsField = value;
            }
        }
        
        /// <remarks/>
        public int countColumn {
            get {
                return this.countColumnField;
            }
            set {
                this.countColumnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countColumnSpecified {
            get {
                return this.countColumnFieldSpecified;
            }
            set {
                this.countColumnFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class dropCheckboxListType {
        
        private dropCheckboxListTypeStandardSearch standardSearchField;
        
        private dropCheckboxListTypeSampledSearch sampledSearchField;
        
        private controlViewType controlViewField;
        
        private dropCheckboxListTypeSelection selectionField;
        
        /// <remarks/>
        public dropCheckboxListTypeStandardSearch standardSearch {
            get {
                return this.standardSearchField;
            }
            set {
                this.standardSearchField = value;
            }
        }
        
        /// <remarks/>
        public dropCheckboxListTypeSampledSearch sampledSearch {
            get {
                return this.sampledSearchField;
            }
            set {
                this.sampledSearchField = value;
            }
        }
        
        /// <remarks/>
        public controlViewType controlView {
            get {
                return this.controlViewField;
            }
            set {
                this.controlViewField = value;
            }
        }
        
        /// <remarks/>
        public dropCheckboxListTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class dropCheckboxListTypeStandardSearch {
        
        private controlSQLType dropdownField;
        
        private controlSQLType checkboxListField;
        
        /// <remarks/>
        public controlSQLType dropdown {
            get {
                return this.dropdownField;
            }
            set {
                this.dropdownField = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType checkboxList {
            get {
                return this.checkboxListField;
            }
            set {
                this.checkboxListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class dropCheckboxListTypeSampledSearch {
        
        private controlSQLType dropdownField;
        
        private controlSQLType checkboxListField;
        
        /// <remarks/>
        public controlSQLType dropdown {
            get {
                return this.dropdownField;
            }
            set {
                this.dropdownField = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType checkboxList {
            get {
                return this.checkboxListField;
            }
            set {
                this.checkboxListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class dropCheckboxListTypeSelection {
        
        private valueType[] dropdownValueField;
        
        private valueType[] checkboxValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropdownValue")]
        public valueType[] dropdownValue {
            get {
                return this.dropdownValueField;
            }
            set {
                this.dropdownValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("checkboxValue")]
        public valueType[] checkboxValue {
            get {
                return this.checkboxValueField;
            }
            set {
                this.checkboxValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class valueType {
        
        private ICDATAType displayValueField;
        
        private long displayCountField;
        
        private bool displayCountFieldSpecified;
        
        private string criteriaValueField;
        
        private bool selectedField;
        
        /// <remarks/>
        public ICDATAType displayValue {
            get {
                return this.displayValueField;
            }
            set {
                this.displayValueField = value;
            }
        }
        
        /// <remarks/>
        public long displayCount {
            get {
                return this.displayCountField;
            }
            set {
                this.displayCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayCountSpecified {
            get {
                return this.displayCountFieldSpecified;
            }
            set {
                this.displayCountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string criteriaValue {
            get {
                return this.criteriaValueField;
            }
            set {
                this.criteriaValueField = value;
            }
        }

        /// <remarks/>
        public bool selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class checkboxGroupType {
        
        private checkboxGroupTypeCheckbox[] checkboxField;
        
        private controlViewType controlViewField;
        
        private valueType[] selectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("checkbox")]
        public checkboxGroupTypeCheckbox[] checkbox {
            get {
                return this.checkboxField;
            }
            set {
                this.checkboxField = value;
            }
        }
        
        /// <remarks/>
        public controlViewType controlView {
            get {
                return this.controlViewField;
            }
            set {
                this.controlViewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("value", IsNullable=false)]
        public valueType[] selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class checkboxGroupTypeCheckbox {
        
        private string labelField;
        
        private string tblNameField;
        
        private string colNameField;
        
        private ICDATAType criteriaValueField;
        
        private bool countsField;
        
        /// <remarks/>
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        /// <remarks/>
        public ICDATAType criteriaValue {
            get {
                return this.criteriaValueField;
            }
            set {
                this.criteriaValueField = value;
            }
        }
        
        /// <remarks/>
        public bool counts {
            get {
                return this.countsField;
            }
            set {
                this.countsField = value;
            }
        }
    }
}
