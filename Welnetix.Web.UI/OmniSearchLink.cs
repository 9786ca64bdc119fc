/*
 * Builds LinkButton controls whose clicks are routed through OmniSearchEvent to a caller-supplied
 * routine, tagged as EventType.LinkClicked. The instance Create methods remember the button they
 * built, so the Visible and Enabled setters can act on it later, and they reuse one ID across
 * calls.
 */
namespace Welnetix.Web.UI {
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Welnetix.OmniAccess.EA;
    using System;
	using System.Collections.Generic;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.ComponentModel.Design;
	using Welnetix.OmniAccess.DL;

    [System.SerializableAttribute()]
    public class OmniSearchLink {
        
        /// <summary>
        /// Set from compositeData.UniqueControlID on the first Create only, so a button rebuilt by
        /// a later Create keeps the same ID.
        /// </summary>
        protected string _id;
        
        [System.NonSerializedAttribute()]
        System.Web.UI.WebControls.LinkButton _linkButton;
        
        public string ID {
            get {
                return _id;
            }
        }
        
        /// <summary>
        /// Does nothing until Create has stored a button; the same holds for Enabled.
        /// </summary>
        public bool Visible {
            set {
                if (_linkButton != null) {
                    _linkButton.Visible = value;
                }
            }
        }
        
        public bool Enabled {
            set {
                if (_linkButton != null) {
                    _linkButton.Enabled = value;
                }
            }
        }

        public System.Web.UI.WebControls.LinkButton Create(OmniSearchData compositeData, string text, OmniSearchDelegate routine) {
            if (_id == null) {
                _id = compositeData.UniqueControlID;
            }
            return _linkButton = Create(compositeData, _id, text, routine);
        }

        public System.Web.UI.WebControls.LinkButton Create(OmniSearchData compositeData, string image, string cssStyle, string toolTip, OmniSearchDelegate routine) {
            string img = string.Format("<img src=\"{0}\" class=\"{1}\" onMouseOver=\"overImage(this, true)\" onMouseOut=\"overImage(this, false)\" />", image, cssStyle);
            Create(compositeData, img, routine);
            // The static Create adds underline and padding styles to every link; these two
            // removals undo that for image links.
            _linkButton.Style.Remove("text-decoration");
            _linkButton.Style.Remove("padding");
            _linkButton.ToolTip = toolTip;
            return _linkButton;
        }

		public static System.Web.UI.WebControls.LinkButton Create(OmniSearchData compositeData, string id, string text, OmniSearchDelegate routine) {
			System.Web.UI.WebControls.LinkButton link = new System.Web.UI.WebControls.LinkButton();
				link.ID = id;
				link.Text = text;
				// A click calls OmniSearchEvent.DoEvent, which carries the routine and
				// compositeData captured here.
				link.Click += new System.EventHandler(new OmniSearchEvent(routine, compositeData, EventType.LinkClicked).DoEvent);
				link.Style["text-decoration"] = "underline";
				link.Style["padding"] = "8px";
            return link;
        }
    }
}
