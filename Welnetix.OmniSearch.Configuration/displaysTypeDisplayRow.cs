using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class displaysTypeDisplayRow {
		
		private string cssClassField;
		
		private displaysTypeDisplayRowColumn[] columnField;
		
		public string cssClass {
			get {
				return this.cssClassField;
			}
			set {
				this.cssClassField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("column")]
		public displaysTypeDisplayRowColumn[] column {
			get {
				return this.columnField;
			}
			set {
				this.columnField = value;
			}
		}
	}
}
