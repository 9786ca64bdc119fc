/*
 * Wraps one link control for the data layer, so it can later be shown, hidden or disabled through
 * this object. The ID comes once from the data object's UniqueControlID and is reused by every
 * later Create call, so a re-created link keeps the same control ID.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchLink
	{
		protected string _id;
		private WebControl _link;

		public string ID
		{
			get { return _id; }
		}

		/// <summary>
		/// Setters only; they do nothing until a link has been created.
		/// </summary>
		public bool Visible
		{
			set
			{
				if (_link != null)
					_link.Visible = value;
			}
		}

		public bool Enabled
		{
			set
			{
				if (_link != null)
					_link.Enabled = value;
			}
		}

		public OmniSearchLink() { }

		public LinkButton Create(OmniSearchData compositeData, string text, OmniSearchDelegate routine)
		{
			if (_id == null)
				_id = compositeData.UniqueControlID;

			LinkButton link =  Create(compositeData, _id, text, routine);

			_link = link;

			return link;
		}

		public HyperLink CreateHyperLink(OmniSearchData compositeData, string text)
		{
			if (_id == null)
				_id = compositeData.UniqueControlID;

			HyperLink link = new HyperLink();

			link.ID = _id;
			link.Text = text;

			link.Style["text-decoration"] = "underline";

			_link = link;

			return link;
		}

		/// <summary>
		/// Static form that takes an explicit ID. The click is routed through an OmniSearchEvent
		/// holding the routine and the data object; with no routine the button gets no click
		/// handler.
		/// </summary>
		static public LinkButton Create(OmniSearchData compositeData, string id, string text, OmniSearchDelegate routine)
		{
			LinkButton link = new LinkButton();

			link.ID = id;
			link.Text = text;

			link.Style["text-decoration"] = "underline";
			link.Style["padding"] = "8px";

			if(routine != null)
				link.Click += new EventHandler(new OmniSearchEvent(routine, compositeData).DoEvent);

			return link;
		}

		/// <summary>
		/// Image button: the img markup becomes the button text, and the underline and padding
		/// meant for text links are removed.
		/// </summary>
		public LinkButton Create(OmniSearchData compositeData, string image, string cssStyle, string toolTip, OmniSearchDelegate routine)
		{
            string link = string.Format("<img src=\"{0}\" class=\"{1}\" onMouseOver=\"overImage(this, true)\" onMouseOut=\"overImage(this, false)\" />", image, cssStyle);

			LinkButton button = this.Create(compositeData, link, routine);

			button.Style.Remove("text-decoration");
			button.Style.Remove("padding");

			button.ToolTip = toolTip;

			return button;
		}

		/// <summary>
		/// Drops the reference, so later Visible and Enabled sets do nothing until a Create method
		/// runs again.
		/// </summary>
		public void UnloadControl()
		{
			_link = null;
		}
	}
}
