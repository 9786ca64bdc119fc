using System;
using System.Collections.Generic;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
	public class controlIdsType {
		
		private object[] itemsField;

        protected IOmniSearchControlID _view;

		[System.Xml.Serialization.XmlElementAttribute("controlID", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("row", typeof(controlIdsTypeRow))]
		public object[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public List<controlsTypeControl> List
		{
			get { return _list; }
		}

		private List<controlsTypeControl> _list = new List<controlsTypeControl>();
		
		public void Initialize(config config, bool clone)
		{
			if (_list.Count == 0 && Items.Length > 0)
			{
				foreach (var row in Items)
				{
					var one = row as string;
					if (one != null)
					{
						_list.Add(config.FindControl((string)one, clone));
					}
					else
					{
						var many = row as controlIdsTypeRow;
						if (many != null)
						{
							foreach (var id in many.controlID)
							{
								_list.Add(config.FindControl(id, clone));
							}
						}
						else
						{
							throw new Exception("Unknown object: " + row.ToString());
						}
					}
				}
			}
		}

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel)
        {
            if (Items.Length == 0 || !(Items[0] is controlIdsTypeRow)) return null;

            if (_view == null) _view = compositeData.View.CreateControlID(this);
            return _view.CreateRuntimeControl(compositeData, panel);
        }

		public controlsTypeControl FindControl(string controlID)
		{
			foreach (var item in _list)
			{
				if (item.controlID == controlID)
				{
					return item;
				}
			}

			return null;
		}
	}
}
