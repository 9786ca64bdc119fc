using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Welnetix.OmniSearch.WebControls
{
	/// <summary>
	/// Smart-tag items of the designer: the configuration file and the display to show.
	/// </summary>
	internal class OmniSearchDesignerActionList : DesignerActionList
	{
		public OmniSearchDesignerActionList(OmniSearchDesigner designer)
			: base(designer.Component)
		{
		}

		private OmniSearch Composite
		{
			get { return (OmniSearch)Component; }
		}

		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string XmlConfigurationFile
		{
			get { return Composite.XmlConfigurationFile; }
			set { SetProperty("XmlConfigurationFile", value); }
		}

		public string XmlDisplayID
		{
			get { return Composite.XmlDisplayID; }
			set { SetProperty("XmlDisplayID", value); }
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			items.Add(new DesignerActionPropertyItem("XmlConfigurationFile", "XML Configuration File"));
			items.Add(new DesignerActionPropertyItem("XmlDisplayID", "XML Display ID"));
			return items;
		}

		/// <summary>
		/// Sets the property through its descriptor, so the designer records the change.
		/// </summary>
		private void SetProperty(string name, object value)
		{
			TypeDescriptor.GetProperties(Composite)[name].SetValue(Composite, value);
		}
	}
}
