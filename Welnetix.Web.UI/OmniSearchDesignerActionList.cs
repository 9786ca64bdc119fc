/*
 * Supplies the smart-tag panel that edits an OmniSearch control at design time. Each property
 * reads its value straight from the control, and each setter passes the new value to SetProperty.
 * SetProperty writes it through the control's property descriptor instead of assigning it
 * directly. GetSortedActionItems builds the list of panel entries from these properties. The
 * DirectAccess value decides which set of source settings appears under "Mode". Theme and
 * Stylesheet are always listed under "Misc".
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Welnetix.Web.UI
{
	public class OmniSearchDesignerActionList : DesignerActionList
	{
		#region Properties
		/// <summary>
		/// Casts the component given to the base constructor, so it throws if the designer's
		/// component is not an OmniSearch.
		/// </summary>
		public OmniSearch Composite
		{
			get
			{
				return (OmniSearch)this.Component;
			}
		}

		public bool DirectAccess
		{
			get
			{
				return this.Composite.DirectAccess;
			}
			set
			{
				this.SetProperty("DirectAccess", value);
			}
		}

		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string XmlConfigurationFile
		{
			get
			{
				return this.Composite.XmlConfigurationFile;
			}
			set
			{
				this.SetProperty("XmlConfigurationFile", value);
			}
		}

		public string XmlConfigurationID
		{
			get
			{
				return this.Composite.XmlConfigurationID;
			}
			set
			{
				this.SetProperty("XmlConfigurationID", value);
			}
		}

		public string DisplayID
		{
			get
			{
				return this.Composite.DisplayID;
			}
			set
			{
				this.SetProperty("DisplayID", value);
			}
		}

		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string DataSourceFile
		{
			get
			{
				return this.Composite.DataSourceFile;
			}
			set
			{
				this.SetProperty("DataSourceFile", value);
			}
		}

		/// <summary>
		/// Uses a custom editor type for picking a table name instead of a plain text box.
		/// </summary>
		[Editor(typeof(OmniSearchTableNameEditor), typeof(UITypeEditor))]
		public string TableName
		{
			get
			{
				return this.Composite.TableName;
			}
			set
			{
				this.SetProperty("TableName", value);
			}
		}

		public OmniSearchTemplates.templateChoicesEnum DisplayFormat
		{
			get
			{
				return this.Composite.DisplayFormat;
			}
			set
			{
				this.SetProperty("DisplayFormat", value);
			}
		}

		public string Stylesheet
		{
			get
			{
				return this.Composite.Stylesheet;
			}
			set
			{
				this.SetProperty("Stylesheet", value);
			}
		}

		public string Theme
		{
			get
			{
				return this.Composite.Theme;
			}
			set
			{
				this.SetProperty("Theme", value);
			}
		}
		#endregion Properties

		#region Methods
		public OmniSearchDesignerActionList(OmniSearchDesigner parent)
			: base(parent.Component)
		{
			// Makes the smart-tag panel open on its own when it is created.
			this.AutoShow = true;
		}

		/// <summary>
		/// Each item's first argument must match a public property name of this class, because the
		/// panel binds the item to that property by name.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection collection = new DesignerActionItemCollection();

			collection.Add(new DesignerActionPropertyItem("DirectAccess", "Direct Access", "Mode"));

			// Both branches add three items, so the panel always shows six entries. For example,
			// with DirectAccess true it shows DirectAccess, DataSourceFile, TableName and
			// DisplayFormat under "Mode", then Theme and Stylesheet.
			if (this.Composite.DirectAccess)
			{
				collection.Add(new DesignerActionPropertyItem("DataSourceFile", "Datasource File", "Mode"));
				collection.Add(new DesignerActionPropertyItem("TableName", "Table Name", "Mode"));
				collection.Add(new DesignerActionPropertyItem("DisplayFormat", "Display Format", "Mode"));
			}
			else
			{
				collection.Add(new DesignerActionPropertyItem("XmlConfigurationFile", "XML Configuration File", "Mode"));
				collection.Add(new DesignerActionPropertyItem("XmlConfigurationID", "XML Configuration ID", "Mode"));
				collection.Add(new DesignerActionPropertyItem("DisplayID", "Display ID", "Mode"));
			}

			collection.Add(new DesignerActionPropertyItem("Theme", "Theme", "Misc"));
			collection.Add(new DesignerActionPropertyItem("Stylesheet", "Stylesheet", "Misc"));

			return collection;
		}

		private void SetProperty(string name, object value)
		{
			// Looks the property up by name on the control. An unknown name gives null, and the
			// value is then dropped without an error.
			PropertyDescriptor property = TypeDescriptor.GetProperties(this.Composite)[name];

			if (property != null)
			{
				property.SetValue(this.Composite, value);
			}
		}
		#endregion Methods
	}
}
