using System;
using System.Xml.Serialization;

namespace Welnetix.OmniAccess.EA
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
	public class nodesTypeNode {
    
		private string nameField;
    
		private string serverField;
    
		private string indexPrefixField;
    
		private indexMaintenanceType indexMaintenanceField;
    
		private bool indexMaintenanceFieldSpecified;
    
		private string partitionByField;
    
		private string dbmsPhysicalField;
    
		private string dbmsUserField;
    
		private string dbmsPasswordField;
    
		private nodesTypeNodeStatistics statisticsField;
    
		private applicationType applicationField;
    
		private documentationType documentationField;
    
		private string numberField;
    
		private databaseNodeTypeType typeField;
    
		private databaseTypeType dbmsTypeField;
    
		private databaseSubtypeType dbmsSubtypeField;
    
		private bool dbmsSubtypeFieldSpecified;
    
		private string dbmsVersionField;

        private databasesTypeDatabase _database;

        private nodesTypeNodeStatistics _stat;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="token")]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="token")]
		public string server {
			get {
				return this.serverField;
			}
			set {
				this.serverField = value;
			}
		}
    
		/// <remarks/>
		public string indexPrefix {
			get {
				return this.indexPrefixField;
			}
			set {
				this.indexPrefixField = value;
			}
		}
    
		/// <remarks/>
		public indexMaintenanceType indexMaintenance {
			get {
				return this.indexMaintenanceField;
			}
			set {
				this.indexMaintenanceField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool indexMaintenanceSpecified {
			get {
				return this.indexMaintenanceFieldSpecified;
			}
			set {
				this.indexMaintenanceFieldSpecified = value;
			}
		}
    
		/// <remarks/>
		public string partitionBy {
			get {
				return this.partitionByField;
			}
			set {
				this.partitionByField = value;
			}
		}
    
		/// <remarks/>
		public string dbmsPhysical {
			get {
				return this.dbmsPhysicalField;
			}
			set {
				this.dbmsPhysicalField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="token")]
		public string dbmsUser {
			get {
				return this.dbmsUserField;
			}
			set {
				this.dbmsUserField = value;
			}
		}
    
		/// <remarks/>
		public string dbmsPassword {
			get {
				return this.dbmsPasswordField;
			}
			set {
				this.dbmsPasswordField = value;
			}
		}
    
		/// <remarks/>
		public nodesTypeNodeStatistics statistics {
			get {
				return this.statisticsField;
			}
			set {
				this.statisticsField = value;
			}
		}
    
		/// <remarks/>
		public applicationType application {
			get {
				return this.applicationField;
			}
			set {
				this.applicationField = value;
			}
		}
    
		/// <remarks/>
		public documentationType documentation {
			get {
				return this.documentationField;
			}
			set {
				this.documentationField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
		public string number {
			get {
				return this.numberField;
			}
			set {
				this.numberField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public databaseNodeTypeType type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public databaseTypeType dbmsType {
			get {
				return this.dbmsTypeField;
			}
			set {
				this.dbmsTypeField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public databaseSubtypeType dbmsSubtype {
			get {
				return this.dbmsSubtypeField;
			}
			set {
				this.dbmsSubtypeField = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dbmsSubtypeSpecified {
			get {
				return this.dbmsSubtypeFieldSpecified;
			}
			set {
				this.dbmsSubtypeFieldSpecified = value;
			}
		}
    
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
		public string dbmsVersion {
			get {
				return this.dbmsVersionField;
			}
			set {
				this.dbmsVersionField = value;
			}
		}

        [XmlIgnore]
        public databasesTypeDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }
        internal nodesTypeNode() { }
        public nodesTypeNode(databasesTypeDatabase db)
        {
            _database = db;
        }

        internal void UpdateStatistics(nodesTypeNode source)
        {
            _stat = source.statistics;
        }

	}
}
