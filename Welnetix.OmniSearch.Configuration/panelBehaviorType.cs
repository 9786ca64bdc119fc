using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
	public class panelBehaviorType {
		
		private initialViewType initialViewField;
		
		private bool initialViewFieldSpecified;
		
		private collapseType collapseField;
		
		private bool collapseFieldSpecified;
		
		private pagingType pagingField;
		
		public initialViewType initialView {
			get {
				return this.initialViewField;
			}
			set {
				this.initialViewField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool initialViewSpecified {
			get {
				return this.initialViewFieldSpecified;
			}
			set {
				this.initialViewFieldSpecified = value;
			}
		}
		
		public collapseType collapse {
			get {
				return this.collapseField;
			}
			set {
				this.collapseField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool collapseSpecified {
			get {
				return this.collapseFieldSpecified;
			}
			set {
				this.collapseFieldSpecified = value;
			}
		}
		
		public pagingType paging {
			get {
				return this.pagingField;
			}
			set {
				this.pagingField = value;
			}
		}
	}
}
