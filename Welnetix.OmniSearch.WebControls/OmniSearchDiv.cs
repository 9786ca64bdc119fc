/*
 * Renders a div with hand-written markup: id, CSS class, style entries and other attributes, then
 * either the Text string or the child controls. The constructors can add one child control and set
 * the class.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welnetix.OmniSearch.Configuration;
using System.Web.UI.WebControls;

namespace Welnetix.OmniSearch.WebControls
{
	public class OmniSearchDiv : WebControl
	{
		private string _text;

		public string Text
		{
            get { return _text; }
            set { _text = value; }
		}

		public OmniSearchDiv() { }

		public OmniSearchDiv(Control control, string cssClass)
		{
			Create(control, cssClass);
		}

		public OmniSearchDiv(Control control)
		{
			Create(control, null);
		}

		public OmniSearchDiv(string cssClass)
		{
			Create(null, cssClass);
		}

		private void Create(Control control, string cssClass)
		{
			if(control != null)
			{
				Controls.Add(control);
			}

			if(cssClass != null)
			{
				CssClass = cssClass;
			}
		}

		/// <summary>
		/// Writes the server ID as given, not ClientID. When Text is not null, it replaces the
		/// children entirely.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			output.Write("<div");

			if(ID != null)
			{
				output.Write(" id=\"{0}\"", ID);
			}

			if(!string.IsNullOrEmpty(CssClass))
			{
				output.Write(" class=\"{0}\"", CssClass);
			}

			if(Style.Keys.Count > 0)
			{
				output.Write(" style=\"");

				foreach(string key in Style.Keys)
				{
					output.Write(" {0}: {1};", key, Style[key]);
				}

				output.Write("\"");
			}

			if(Attributes.Keys.Count > 0)
			{
				foreach(string key in Attributes.Keys)
				{
					// The "style" key is skipped because the Style entries were already written
					// above.
					if(key != "style")
					{
						output.Write(" {0}=\"{1}\"", key, Attributes[key]);
					}
				}
			}

			output.Write(">");

			if(_text == null)
			{
				foreach(Control control in Controls)
				{
					control.RenderControl(output);
				}
			}
			else
			{
				output.Write(_text);
			}

			output.Write("</div>");
		}

		/// <summary>
		/// Left empty because Render writes its own opening and closing tags.
		/// </summary>
		public override void RenderBeginTag (HtmlTextWriter writer)
		{
		}

		public override void RenderEndTag (HtmlTextWriter writer)
		{
		}
	}
}
