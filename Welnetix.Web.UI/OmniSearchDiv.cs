/*
 * A WebControl that writes its own div tag and does not use the base class's tag rendering. Either
 * a fixed text string or its child controls go inside. A child control and a CSS class can be
 * supplied through the internal constructors.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Data.Odbc;


namespace Welnetix.Web.UI
{
    public class OmniSearchDiv : WebControl
    {

        #region attribute
        private string _text;
        public string Text { get { return _text; } set { _text = value; } }
        #endregion

        #region constructor
        protected internal OmniSearchDiv() { }
        protected internal OmniSearchDiv(Control control, string cssClass) { Create(control, cssClass); }
        protected internal OmniSearchDiv(Control control) { Create(control, null); }
        protected internal OmniSearchDiv(string cssClass) { Create(null, cssClass); }
        #endregion

        #region generator
        /// <summary>
        /// A null control or class is skipped, so the matching constructors leave those parts
        /// unset.
        /// </summary>
        private void Create(Control control, string cssClass) { 
            if (control != null) Controls.Add(control);
            if (cssClass != null) CssClass = cssClass;
        }
        #endregion

        #region rendering
        protected override void Render(HtmlTextWriter output)
        {
            // The ID is written as set on the control, not as a naming-container ClientID, and
            // values are written without HTML encoding.
            output.Write("<div");
            if (ID != null) output.Write(" id=\"{0}\"", ID);
            if (!String.IsNullOrEmpty(CssClass)) output.Write(" class=\"{0}\"", CssClass);
            if (Style.Keys.Count > 0) 
            {
                output.Write(" style=\"");
                foreach (string key in Style.Keys) output.Write(" {0}: {1};", key, Style[key]);
                output.Write("\"");
            }
            if (Attributes.Keys.Count > 0) foreach (string key in Attributes.Keys) output.Write(" {0}=\"{1}\"", key, Attributes[key]);
            output.Write(">");
            // A non-null Text takes priority: children are then not rendered at all. Otherwise
            // each child renders in collection order.
            if (_text == null) 
                for (int i = 0; i < Controls.Count; i++) 
                    Controls[i].RenderControl(output);
            else output.Write(_text);
            output.Write("</div>");
        }

        /// <summary>
        /// Left empty so no second tag pair appears; Render above writes the element itself.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer) { }
        public override void RenderEndTag(HtmlTextWriter writer) { }

        #endregion
    }
}
