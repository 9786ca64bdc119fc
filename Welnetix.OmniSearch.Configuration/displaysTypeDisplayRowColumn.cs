using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class displaysTypeDisplayRowColumn {
		
		private string cssClassField;
		
		private string panelIDField;
		
		private int spanField;
		
		private bool spanFieldSpecified;
		
		public string cssClass {
			get {
				return this.cssClassField;
			}
			set {
				this.cssClassField = value;
			}
		}
		
		public string panelID {
			get {
				return this.panelIDField;
			}
			set {
				this.panelIDField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int span {
			get {
				return this.spanField;
			}
			set {
				this.spanField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool spanSpecified {
			get {
				return this.spanFieldSpecified;
			}
			set {
				this.spanFieldSpecified = value;
			}
		}
	}
}
