namespace Welnetix.OmniAccess.EA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexesTypeIndex {

        private tablesTypeTable _table;

        private indexNodesType _stat;

        internal indexesTypeIndex() {
        }

        public indexesTypeIndex(tablesTypeTable tbl) {
            this._table = tbl;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tablesTypeTable Table {
            get { return this._table; }
            set { this._table = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name { get; set; }

        public indexCaseType @case { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool caseSpecified { get; set; }

        public indexOptionsType options { get; set; }

        public indexesTypeIndexWelnetixSettings welnetixSettings { get; set; }

        public indexComponentsType indexComponents { get; set; }

        public indexNodesType nodes { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public indexTypeType type { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public dataclassType dataclass { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataclassSpecified { get; set; }

        public void SetType(indexTypeType type, columnsTypeColumn column) {
            this.type = type;
            this.typeSpecified = true;
        }

        internal void UpdateStatistics(indexesTypeIndex source) {
            this._stat = source.nodes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexesTypeIndexWelnetixSettings {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string ownerTableName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string groupNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string groupMasterIndexName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexOptionsType {

        [System.Xml.Serialization.XmlElementAttribute("option")]
        public indexOptionsEnum[] option { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tablesTypeTablePrejoinedTablesPrejoinedTable {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool userRequested { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userRequestedSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class tableNodesType {

        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string numNodes { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("node")]
        public tableNodesTypeNode[] node { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tableNodesTypeNode {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nodeName { get; set; }

        public string physical { get; set; }

        public string partitionBy { get; set; }

        public indexMaintenanceType indexMaintenance { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indexMaintenanceSpecified { get; set; }

        public tableCachingTypeType caching { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cachingSpecified { get; set; }

        public string autoFilter { get; set; }

        public string options { get; set; }

        public tableNodesTypeNodeStatistics statistics { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tableNodesTypeNodeStatistics {

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string filesize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string indexFilesize { get; set; }

        public System.DateTime dateBuilt { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateBuiltSpecified { get; set; }

        public System.DateTime dateModified { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateModifiedSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class environmentNodesType {

        [System.Xml.Serialization.XmlElementAttribute("node")]
        public environmentNodesTypeNode[] node { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class environmentNodesTypeNode {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nodeName { get; set; }

        public string connectionString { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string nodeNumber { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public environmentNodeTypeType type { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexGroupsType {

        [System.Xml.Serialization.XmlElementAttribute("indexGroup")]
        public indexGroupsTypeIndexGroup[] indexGroup { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexGroupsTypeIndexGroup {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string ownerTableName { get; set; }

        public indexGroupsTypeIndexGroupIndexGroupIndexes indexGroupIndexes { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexGroupsTypeIndexGroupIndexGroupIndexes {

        [System.Xml.Serialization.XmlElementAttribute("indexGroupIndex")]
        public indexGroupsTypeIndexGroupIndexGroupIndexesIndexGroupIndex[] indexGroupIndex { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class indexGroupsTypeIndexGroupIndexGroupIndexesIndexGroupIndex {

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tableName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string indexName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string number { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class tablesTypeTableStatistics {

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string cardinality { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class databaseNodesTypeNodeStatistics {

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string numKeywords { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string buildElapsed { get; set; }

        public System.DateTime dateBuilt { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateBuiltSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string tableFilesize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string indexFilesize { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class databasesTypeDatabaseController {

        public string indexDirectory { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class databasesTypeDatabaseStatistics {
    }
}
