/*
 * Creates link controls whose ID is drawn once from OmniSearchData.UniqueControlID and then
 * reused, so a link rebuilt on a later render gets the same ID. The last control created through
 * an instance method is kept, unserialized, so that Visible and Enabled can act on it. Both
 * setters do nothing before any link is made or after UnloadControl. The static Create does the
 * styling and click wiring that the other overloads share.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welnetix.OmniSearch.Configuration
{
	[Serializable]
	public class OmniSearchLinkEx
	{
		protected String _id;
		public String ID { get { return _id; } }

		[NonSerialized]
		private WebControl _link;

		public bool Visible
		{
			set	
			{
				if(_link != null)
				{
					_link.Visible = value;
				}
			}
		}

		public bool Enabled
		{
			set
			{
				if (_link != null)
				{
					_link.Enabled = value;
				}
			}
		}
		public OmniSearchLinkEx() { }

		public LinkButton Create(OmniSearchData compositeData, string text, OmniSearchDelegate routine)
		{
			if (_id == null)
			{
				// generate and store a UNIQUE id for this link
				_id = compositeData.UniqueControlID;
			}
			LinkButton link = Create(compositeData, _id, text, routine);
			_link = link; // store the link reference
			return link;
		}

		public HyperLink CreateHyperLink(OmniSearchData compositeData, string text)
		{
			if (_id == null)
			{
				// generate and store a UNIQUE id for this link
				_id = compositeData.UniqueControlID;
			}
			HyperLink link = new HyperLink();
			link.ID = _id;
			link.Text = text;
			link.Style["text-decoration"] = "underline";
			_link = link; // store the link reference
			return link;
		}

		/// <summary>
		/// Uses the image markup as the button text and removes the underline and padding that the
		/// static Create adds.
		/// </summary>
		public LinkButton Create(OmniSearchData compositeData, string image, string cssStyle, string toolTip,
			OmniSearchDelegate routine)
		{
			string imageData = string.Format("<img src=\"{0}\" class=\"{1}\" onMouseOver=\"overImage(this, true)\" onMouseOut=\"overImage(this, false)\" />",
				image, cssStyle);
			LinkButton button = Create(compositeData, imageData, routine);
			button.Style.Remove("text-decoration");
			button.Style.Remove("padding");
			button.ToolTip = toolTip;
			return button;
		}
		public void UnloadControl()
		{
			_link = null;
		}

		/// <summary>
		/// Stores no reference, so links made directly through this method are not affected by any
		/// instance's Visible or Enabled. A null routine leaves the button with no click handler.
		/// </summary>
		public static LinkButton Create(OmniSearchData compositeData, String id, string text, OmniSearchDelegate routine)
		{
			LinkButton lb;

			lb = new LinkButton();
			lb.ID = id;
			lb.Text = text;
			// Set the consise inline style attribute "text-decoration" to "underline"
			lb.Style["text-decoration"] = "underline";
			// Set padding
			lb.Style["padding"] = "8px";
			// Register event handler
			if (routine != null)
			{
				lb.Click += new EventHandler(new OmniSearchEvent(routine, compositeData).DoEvent);
			}
			return lb;
		}
	}
}
