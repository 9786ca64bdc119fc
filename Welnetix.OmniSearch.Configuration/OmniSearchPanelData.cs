/*
 * Serializable panel settings: title, visibility and tab index, with visibility starting true and
 * the others unset.
 */
using System;
namespace Welnetix.OmniSearch.Configuration
{
	[System.SerializableAttribute()]
	public class OmniSearchPanelData
	{
		protected string _title;
		protected bool _visible = true;
		protected int _tabIndex;
		public string Title
		{
			get
			{
				return this._title;
			}
			set
			{
				this._title = value;
			}
		}
		public bool Visible
		{
			get
			{
				return this._visible;
			}
			set
			{
				this._visible = value;
			}
		}
		public int TabIndex
		{
			get
			{
				return this._tabIndex;
			}
			set
			{
				this._tabIndex = value;
			}
		}
		/// <summary>
		/// XmlSerializer uses this flag to omit TabIndex when it is zero; the setter discards its
		/// value.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TabIndexSpecified
		{
			get
			{
				return (this._tabIndex != 0);
			}
			set
			{
			}
		}
		public bool IsDefault
		{
			get
			{
				// True only while all three values still match their initial state: null title,
				// visible, tab index 0.
				return ((((this._title == null)
							 && (this._visible && (this._tabIndex == 0)))));
			}
		}
	}
}
