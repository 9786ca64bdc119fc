#pragma warning disable 1591

namespace Welnetix.OmniAccess.EA {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class databaseNodesTypeNode {
        
        private databasesTypeDatabase _database;

        private databaseNodesTypeNodeStatistics _stat;

        private string nodeNameField;
        
        private string indexDirectoryField;
        
        private indexMaintenanceType indexMaintenanceField;
        
        private bool indexMaintenanceFieldSpecified;
        
        private string physicalField;
        
        private string userField;
        
        private string passwordField;
        
        private databaseNodesTypeNodeStatistics statisticsField;
        
        private string nodeNumberField;
        
        private databaseTypeType typeField;
        
        private databaseSubtypeType subtypeField;

        private bool subtypeFieldSpecified;
        
        private string versionField;

        [System.Xml.Serialization.XmlIgnore]
        public databasesTypeDatabase Database {
            get { return _database; }
            set { _database = value; }
        }

        internal databaseNodesTypeNode() { }

        public databaseNodesTypeNode( databasesTypeDatabase db ) {
            _database = db;
        }

        internal void UpdateStatistics( databaseNodesTypeNode source ) {
            _stat = source.statistics;
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string nodeName {
            get {
                return this.nodeNameField;
            }
            set {
                this.nodeNameField = value;
            }
        }

        public string indexDirectory {
            get {
                return this.indexDirectoryField;
            }
            set {
                this.indexDirectoryField = value;
            }
        }

        public indexMaintenanceType indexMaintenance {
            get {
                return this.indexMaintenanceField;
            }
            set {
                this.indexMaintenanceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indexMaintenanceSpecified {
            get {
                return this.indexMaintenanceFieldSpecified;
            }
            set {
                this.indexMaintenanceFieldSpecified = value;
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

        public string user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }

        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        public databaseNodesTypeNodeStatistics statistics {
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public databaseTypeType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public databaseSubtypeType subtype {
            get {
                return this.subtypeField;
            }
            set {
                this.subtypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool subtypeSpecified {
            get {
                return this.subtypeFieldSpecified;
            }
            set {
                this.subtypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}

#pragma warning restore 1591
