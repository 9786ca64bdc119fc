using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class globalTypeLine {
		
		private string timestampField;
		
		private string elapsedField;
		
		private string sqlField;
		
		public string timestamp {
			get {
				return this.timestampField;
			}
			set {
				this.timestampField = value;
			}
		}
		
		public string elapsed {
			get {
				return this.elapsedField;
			}
			set {
				this.elapsedField = value;
			}
		}
		
		public string sql {
			get {
				return this.sqlField;
			}
			set {
				this.sqlField = value;
			}
		}
	}
}
