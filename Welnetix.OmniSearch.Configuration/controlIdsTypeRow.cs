using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class controlIdsTypeRow {
		
		private string[] controlIDField;
		
		[System.Xml.Serialization.XmlElementAttribute("controlID")]
		public string[] controlID {
			get {
				return this.controlIDField;
			}
			set {
				this.controlIDField = value;
			}
		}
	}
}
