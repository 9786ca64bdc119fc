/*
 * Holds a panel's title, visibility and tab index in a serializable form. TabIndexSpecified
 * follows XmlSerializer's "Specified" pattern, so TabIndex is written only when it is nonzero.
 * IsDefault is true only when all three values are unchanged.
 */
using System;

namespace Welnetix.Web.UI
{
	[Serializable]
	public class OmniSearchPanelData
	{
		#region Declaration
		protected string _title;
		protected bool _visible = true;
		protected int _tabIndex;
		#endregion Declaration

		#region Properties
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}
		public int TabIndex
		{
			get { return _tabIndex; }
			set { _tabIndex = value; }
		}
		[System.Xml.Serialization.XmlIgnore]
		public bool TabIndexSpecified
		{
			get { return _tabIndex != 0; }
			// Left empty on purpose, so reading XML cannot change the flag; it always comes from
			// the tab index.
			set { }
		}
		public bool IsDefault
		{
			get { return _title == null && _visible && _tabIndex == 0; }
		}
		#endregion Properties
	}
}
