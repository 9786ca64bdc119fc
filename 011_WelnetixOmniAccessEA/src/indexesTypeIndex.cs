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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class environmentNodesType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welnetix")]
    public class indexGroupsType {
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class databasesTypeDatabaseStatistics {
    }
}
