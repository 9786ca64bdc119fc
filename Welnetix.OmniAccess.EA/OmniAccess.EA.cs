namespace Welnetix.OmniAccess.EA {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class columnsTypeColumn {
        
        private string nameField;
        
        private string physicalField;
        
        private datatypeType datatypeField;
        
        private string lengthField;
        
        private columnUsageType usageField;
        
        private bool usageFieldSpecified;
        
        private columnFormatType formatField;
        
        private bool formatFieldSpecified;
        
        private string pseudoColumnField;
        
        private string defaultField;
        
        private columnsTypeColumnStatistics statisticsField;
        
        private applicationType applicationField;
        
        private documentationType documentationField;
        
        private columnNodesType nodesField;
        
        private string numberField;
        
        private columnTypeType typeField;
        
        private bool typeFieldSpecified;
        
        private bool notNullField;
        
        private bool notNullFieldSpecified;
        
        private tablesTypeTable _table;

        private bool _deleted;

        private columnsTypeColumnStatistics _stat;

        private ConversionStatus _conversionStatus;

        [System.Xml.Serialization.XmlIgnore]
        public tablesTypeTable Table {
            get {
                return this._table;
            }
            set {
                this._table = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool Deleted {
            get {
                return this._deleted;
            }
            set {
                this._deleted = value;
            }
        }
        
        internal columnsTypeColumn() {
        }

        public columnsTypeColumn(tablesTypeTable tbl)
        {
            this._table = tbl;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string physical {
            get {
                return this.physicalField;
            }
            set {
                this.physicalField = value;
            }
        }
        
        public datatypeType datatype {
            get {
                return this.datatypeField;
            }
            set {
                this.datatypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string length{
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        public columnUsageType usage {
            get {
                return this.usageField;
            }
            set {
                this.usageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool usageSpecified {
            get {
                return this.usageFieldSpecified;
            }
            set {
                this.usageFieldSpecified = value;
            }
        }

        public columnFormatType format {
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

        public string pseudoColumn {
            get {
                return this.pseudoColumnField;
            }
            set {
                this.pseudoColumnField = value;
            }
        }
        
        public string @default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }

        public columnsTypeColumnStatistics statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }
        
        public applicationType application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        public documentationType documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public columnNodesType nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public columnTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool notNull {
            get {
                return this.notNullField;
            }
            set {
                this.notNullField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool notNullSpecified {
            get {
                return this.notNullFieldSpecified;
            }
            set {
                this.notNullFieldSpecified = value;
            }
        }
        #region extended code
        internal void UpdateStatistics(columnsTypeColumn source) {
            this._stat = source.statistics;
        }
        public ConversionStatus GetConversionStatus() {
            if (this._conversionStatus != null) {
                this._conversionStatus = null;
            }

            switch (this.datatype)
            {
                case datatypeType.UNKNOWN:
                    if (string.IsNullOrEmpty(this.pseudoColumn)) {
                        this._conversionStatus = new ConversionStatus(ConversionFlag.Error, "Welnetix cannot automatically map the native datatype to an Welnetix datatype."
                            + "\nPlease select an Welnetix datatype for this column."
                            + "\n");
                    }
                    break;
                case datatypeType.NATIONALCHARACTER:
                case datatypeType.NATIONALVARCHAR:
                case datatypeType.CLOB:
                case datatypeType.NATIONALCLOB:
                    System.Text.StringBuilder str = new System.Text.StringBuilder();
                    if (this.datatype != datatypeType.CLOB) {
                        str.Append("Welnetix has restricted support for " + OdxEA.DatatypeType.ToString(this.datatype) + " at this time."
                                                   + "\nThese datatypes are also known as Unicode or Wide Character datatypes."
                                                   + "\nWelnetix can query and retrieve from these datatypes;"
                                                   + "\nhowever, Welnetix cannot fully index these datatypes."
                                                   + "\nWelnetix will only index the lower 256 bits of these datatypes."
                                                   + "\nThis means that Welnetix is not suited to index columns that use the full "
                                                   + "\nimplementation of these datatypes.");
                    }
                    if (this.datatype == datatypeType.NATIONALCLOB || this.datatype == datatypeType.CLOB) {
                        str.Append("Welnetix requires that this column be placed as the last column in the table layout."
                                     + "\nWelnetix has reordered the columns in this table accordingly."
                                     + "\nWelnetix is able to process up to 16 megabytes of this datatype.");
                    }
                    this._conversionStatus = new ConversionStatus(ConversionFlag.Warning, str.ToString());
                    break;
                case datatypeType.FLOAT:
                case datatypeType.DOUBLE:
                    if (this._table.Database.GetDefaultNode().type == databaseTypeType.ORACLE) {
                        this._conversionStatus = new ConversionStatus(ConversionFlag.Warning, "The Oracle NUMBER datatype is a universal numeric datatype capable of holding"
                                                           + "\na variety of binary data, including integers, fixed decimals and floating point data."
                                                           + "\nWelnetix has used a floating point datatype to insure that the widest range of values"
                                                           + "\ncan be represented; however, if you know this to be integer data,"
                                                           + "\nchange the Welnetix datatype to TINYINT, SMALLINT, INTEGER or BIGINT.");
                    }
                    break;
                case datatypeType.CHARACTER:
                    break;
                case datatypeType.WELNETIXVARCHAR:
                    break;
                default:
                    break;
            }

            if (this._conversionStatus == null) {
                int len = 0;
                int.TryParse(this.length, out len);
                if (len > 4095) {
                    this._conversionStatus = new ConversionStatus((this.IsLastColumn() ? ConversionFlag.Warning : ConversionFlag.Error), "Welnetix requires that this column be placed"
                                                   + "\nas the last column in the table layout. "
                                                   );
                }
            }

            if (this._conversionStatus == null) {
                this._conversionStatus = new ConversionStatus(ConversionFlag.OK, null);
            }
            return this._conversionStatus;
        }
        public int GetLength() {
            int length;
            int.TryParse(this.length, out length);
            return length;
        }
        /// <summary>The older schema's name for statistics/cardinality, which 013 reads.</summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string cardinality {
            get { return this.statistics == null ? null : this.statistics.cardinality; }
        }
        public int GetCardinality() {
            int cardinality = 0;
            if (this._stat != null && this._stat.cardinality != null) {
                int.TryParse(this._stat.cardinality, out cardinality);
            }
            return cardinality;
        }

        public bool IsBlobDatatype()
        {
            switch (this.datatype)
            {
                case datatypeType.BLOB:
                case datatypeType.WELNETIXBLOB:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsStringDatatype()
        {
            switch (this.datatype)
            {
                case datatypeType.CHARACTER:
                case datatypeType.NATIONALCHARACTER:
                case datatypeType.CSTRING:
                case datatypeType.NATIONALCSTRING:
                case datatypeType.VARCHAR:
                case datatypeType.NATIONALVARCHAR:
                    return true;
                default:
                    return false;
            }
        }
 
        private bool IsLastColumn()
        {
            columnsTypeColumn[] cols = this._table.GetColumns(false);
            return cols[cols.Length - 1] == this;
        }
        #endregion
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class environmentTypeGlobalSettings {
        
        private string centuryThresholdField;
        
        private string dataCacheField;
        
        private string metadataCacheField;
        
        private string maxThreadsField;
        
        private sqlSyntaxType sqlSyntaxField;
        
        private bool sqlSyntaxFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string centuryThreshold {
            get {
                return this.centuryThresholdField;
            }
            set {
                this.centuryThresholdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string dataCache {
            get {
                return this.dataCacheField;
            }
            set {
                this.dataCacheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string metadataCache {
            get {
                return this.metadataCacheField;
            }
            set {
                this.metadataCacheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string maxThreads {
            get {
                return this.maxThreadsField;
            }
            set {
                this.maxThreadsField = value;
            }
        }
        
        public sqlSyntaxType sqlSyntax {
            get {
                return this.sqlSyntaxField;
            }
            set {
                this.sqlSyntaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sqlSyntaxSpecified {
            get {
                return this.sqlSyntaxFieldSpecified;
            }
            set {
                this.sqlSyntaxFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class columnNodesType {
        
        private string numNodesField;
        
        private columnNodesTypeNode[] nodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numNodes {
            get {
                return this.numNodesField;
            }
            set {
                this.numNodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("node")]
        public columnNodesTypeNode[] node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class columnNodesTypeNode {
        
        private string nodeNameField;
        
        private columnNodesTypeNodeStatistics statisticsField;
        
        private string nodeNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nodeName {
            get {
                return this.nodeNameField;
            }
            set {
                this.nodeNameField = value;
            }
        }
        
        public columnNodesTypeNodeStatistics statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string nodeNumber {
            get {
                return this.nodeNumberField;
            }
            set {
                this.nodeNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class columnNodesTypeNodeStatistics {
        
        private string cardinalityField;
        
        private System.DateTime dateModifiedField;
        
        private bool dateModifiedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality {
            get {
                return this.cardinalityField;
            }
            set {
                this.cardinalityField = value;
            }
        }
        
        public System.DateTime dateModified {
            get {
                return this.dateModifiedField;
            }
            set {
                this.dateModifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateModifiedSpecified {
            get {
                return this.dateModifiedFieldSpecified;
            }
            set {
                this.dateModifiedFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class columnsTypeColumnStatistics {
        
        private string cardinalityField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality {
            get {
                return this.cardinalityField;
            }
            set {
                this.cardinalityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class applicationType {
        
        private string promptField;
        
        private string headingField;
        
        private string labelField;
        
        private string userData1Field;
        
        private string userData2Field;
        
        private string userData3Field;
        
        public string prompt {
            get {
                return this.promptField;
            }
            set {
                this.promptField = value;
            }
        }
        
        public string heading {
            get {
                return this.headingField;
            }
            set {
                this.headingField = value;
            }
        }
        
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string userData1 {
            get {
                return this.userData1Field;
            }
            set {
                this.userData1Field = value;
            }
        }
        
        public string userData2 {
            get {
                return this.userData2Field;
            }
            set {
                this.userData2Field = value;
            }
        }
        
        public string userData3 {
            get {
                return this.userData3Field;
            }
            set {
                this.userData3Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class documentationType {
        
        private string descriptionField;
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class partitionsTypePartitionStatistics {
        
        private string cardinalityField;
        
        private System.DateTime dateModifiedField;
        
        private bool dateModifiedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality {
            get {
                return this.cardinalityField;
            }
            set {
                this.cardinalityField = value;
            }
        }
        
        public System.DateTime dateModified {
            get {
                return this.dateModifiedField;
            }
            set {
                this.dateModifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateModifiedSpecified {
            get {
                return this.dateModifiedFieldSpecified;
            }
            set {
                this.dateModifiedFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class constraintsTypeConstraintConstraintColumns {
        
        private string numConstraintColumnsField;
        
        private constraintsTypeConstraintConstraintColumnsConstraintColumn[] constraintColumnField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numConstraintColumns {
            get {
                return this.numConstraintColumnsField;
            }
            set {
                this.numConstraintColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("constraintColumn")]
        public constraintsTypeConstraintConstraintColumnsConstraintColumn[] constraintColumn {
            get {
                return this.constraintColumnField;
            }
            set {
                this.constraintColumnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class constraintsTypeConstraintConstraintColumnsConstraintColumn {
        
        private string nameField;
        
        private string numberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexComponentsType {
        
        private string numIndexComponentsField;
        
        private indexComponentsTypeIndexComponent[] indexComponentField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numIndexComponents {
            get {
                return this.numIndexComponentsField;
            }
            set {
                this.numIndexComponentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("indexComponent")]
        public indexComponentsTypeIndexComponent[] indexComponent {
            get {
                return this.indexComponentField;
            }
            set {
                this.indexComponentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexComponentsTypeIndexComponent {
        
        private string columnNameField;
        
        private string startByteField;
        
        private string lengthField;
        
        private string numberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string columnName {
            get {
                return this.columnNameField;
            }
            set {
                this.columnNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string startByte {
            get {
                return this.startByteField;
            }
            set {
                this.startByteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }

        /// <summary>The older schema's component kind, which 013 reads; 0 is a field. Every
        /// component of this schema names a column, so it is always a field.</summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int type {
            get { return 0; }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexNodesType {
        
        private string numNodesField;
        
        private indexNodesTypeNode[] nodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numNodes {
            get {
                return this.numNodesField;
            }
            set {
                this.numNodesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("node")]
        public indexNodesTypeNode[] node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexNodesTypeNode {
        
        private string nodeNameField;
        
        private indexNodesTypeNodeStatistics statisticsField;
        
        private string nodeNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nodeName {
            get {
                return this.nodeNameField;
            }
            set {
                this.nodeNameField = value;
            }
        }
        
        public indexNodesTypeNodeStatistics statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string nodeNumber {
            get {
                return this.nodeNumberField;
            }
            set {
                this.nodeNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexNodesTypeNodeStatistics {
        
        private string cardinalityField;
        
        private string totalEntriesField;
        
        private string numSearchesField;
        
        private System.DateTime dateBuiltField;
        
        private bool dateBuiltFieldSpecified;
        
        private indexStateType stateField;
        
        private bool stateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality {
            get {
                return this.cardinalityField;
            }
            set {
                this.cardinalityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string totalEntries {
            get {
                return this.totalEntriesField;
            }
            set {
                this.totalEntriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string numSearches {
            get {
                return this.numSearchesField;
            }
            set {
                this.numSearchesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string buildElapsed { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string filesize { get; set; }
        
        public System.DateTime dateBuilt {
            get {
                return this.dateBuiltField;
            }
            set {
                this.dateBuiltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateBuiltSpecified {
            get {
                return this.dateBuiltFieldSpecified;
            }
            set {
                this.dateBuiltFieldSpecified = value;
            }
        }
        
        public indexStateType state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexesType {
        internal static indexesTypeIndex[] Empty = new indexesTypeIndex[0];

        private string numIndexesField;
        
        private indexesTypeIndex[] indexField;
        
        private indexesTypeIndex[] _all;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numIndexes {
            get {
                return this.numIndexesField;
            }
            set {
                this.numIndexesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("index")]
        public indexesTypeIndex[] index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        #region extended code
        internal indexesTypeIndex[] GetIndexes(bool includeDeleted)
        {
            indexesTypeIndex[] result;
            if (includeDeleted && this._all != null) {
                result = this._all;
            }
            else {
                result = this.index;
                if (result == null) {
                    return indexesType.Empty;
                }
            }
            return result;
        }
        internal int GetOdxIndexCount(bool includeDeleted) {
            if (includeDeleted && this._all != null) {
                return this.GetOdxIndexCount(this._all);
            }
            return this.GetOdxIndexCount(this.index);
        }
        internal int GetNativeIndexCount(bool includeDeleted) {
            if (includeDeleted && this._all != null) {
                return this.GetNativeIndexCount(this._all);
            }
            return this.GetNativeIndexCount(this.index);
        }
        internal void SetTable(tablesTypeTable tbl) {
            indexesTypeIndex[] idxs = this.GetIndexes(false);
            foreach (indexesTypeIndex idx in idxs) {
                idx.Table = tbl;
            }
        }
        internal void AddIndex(indexesTypeIndex idx)
        {
            this.index = this.AddIndex(this.index, idx);
            this.numIndexes = this.index.Length.ToString();
            if (this._all != null) {
                this._all = this.AddIndex(this._all, idx);
            }
        }
        internal void DeleteIndex(indexesTypeIndex idx)
        {
            if (this._all == null) {
                this._all = this.index;
            }
            List<indexesTypeIndex> indexes = this.ToList(this.index);
            indexes.Remove(idx);
            this.index = indexes.ToArray();
            this.numIndexes = indexes.Count.ToString();
        }
        internal void RestoreIndex(indexesTypeIndex idx)
        {
            if (this._all == null) {
                this._all = this.index;
            }
            List<indexesTypeIndex> indexes = this.ToList(this.index);
            int index = 0, _allIndex = 0, indexOfIdx = -1;
            while (index < indexes.Count) {
                // if item isn't deleted
                if (object.ReferenceEquals(this._all[_allIndex], this.index[index])) {
                    // move ahead slots on the index and _all lists
                    index++;
                    _allIndex++;
                }
                else {
                    // item is deleted
                    // this tells us where to insert the idx,
                    // we will do this after the while loop
                    if (object.ReferenceEquals(this._all[_allIndex], idx)) {
                        indexOfIdx = index;
                        break;
                    }
                    // move ahead on the _all index
                    _allIndex++;
                }
            }

            if (indexOfIdx == -1) {
                // insert at the end
                indexes.Add(idx);
            }
            else {
                // insert at indexOfIdx
                indexes.Insert(indexOfIdx, idx);
            }

            this.index = indexes.ToArray();
            this.numIndexes = indexes.Count.ToString();
        }

        internal indexesTypeIndex GetIndex(string name, string ownerTable) {
            indexesTypeIndex foundIndex = null;
            indexesTypeIndex[] idxes = this.GetIndexes(false);
            foreach (indexesTypeIndex idx in idxes) {
                if (idx.name == name) {
                    if ((ownerTable == null && (idx.welnetixSettings == null || idx.welnetixSettings.ownerTableName == null))
                        || (ownerTable != null && idx.welnetixSettings != null && idx.welnetixSettings.ownerTableName == ownerTable)) {
                        foundIndex = idx;
                        break;
                    }
                }
            }
            return foundIndex;
        }

        private int GetOdxIndexCount(indexesTypeIndex[] list)
        {
            int c = 0;
            if (list != null) {
                foreach (indexesTypeIndex item in list) {
                    switch (item.type) {
                        case indexTypeType.NATIVE:
                            // native indexes don't count
                            break;
                        default:
                            c++;
                            break;
                    }
                }
            }
            return c;
        }
        private int GetNativeIndexCount(indexesTypeIndex[] list)
        {
            int c = 0;
            if (list != null) {
                foreach (indexesTypeIndex item in list) {
                    switch (item.type) {
                        case indexTypeType.NATIVE:
                            c++;
                            break;
                    }
                }
            }
            return c;
        }
        
		internal void UpdateStatistics(indexesType source)
        {
            indexesTypeIndex[] idxes = source.GetIndexes(false);
            foreach (indexesTypeIndex srcIdx in idxes) {
                // find the index
                string ownerTable = (srcIdx.welnetixSettings != null ? srcIdx.welnetixSettings.ownerTableName : null);
                indexesTypeIndex dstIdx = this.GetIndex(srcIdx.name, ownerTable);
                if (dstIdx != null) {
                    dstIdx.UpdateStatistics(srcIdx);
                }
            }
        }

        private indexesTypeIndex[] AddIndex(indexesTypeIndex[] source, indexesTypeIndex idx)
        {
            List<indexesTypeIndex> list = this.ToList(source);
            list.Add(idx);
            return list.ToArray();
        }
        private List<indexesTypeIndex> ToList(indexesTypeIndex[] array)
        {
            List<indexesTypeIndex> list = new List<indexesTypeIndex>();
            if (array != null && array.Length > 0) {
                list.AddRange(array);
            }
            return list;
        }
        #endregion
    }
}
