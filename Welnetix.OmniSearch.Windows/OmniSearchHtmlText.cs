using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows {

	/// <summary>
	/// Extends the Browser Control to implement text specific 
	/// formatting and layout behavior.
	/// </summary>
	[ToolboxItem(false)]
	internal class OmniSearchHtmlText : WebBrowser {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OmniSearchHtmlText() {

			// Setup initial state.
			this.Dock = DockStyle.Fill;
			this.AllowWebBrowserDrop = false;
			this.IsWebBrowserContextMenuEnabled = false;
			this.ScriptErrorsSuppressed = true;
			// Scroll bars stay off until a loaded document proves taller than the control.
			this.ScrollBarsEnabled = false;
			this.TabStop = false;
			// Starts hidden; SetContent shows it only once there is non-blank content to display.
			this.Visible = false;
		}

		/// <summary>
		/// Complete the document load.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e) {
			base.OnDocumentCompleted(e);

			if (this.Document != null) {
				// Matches the page background to the parent so the text blends into the
				// surrounding form.
				this.Document.BackColor = this.Parent.BackColor;
				// Shows scroll bars only when the body's scroll height exceeds the control height,
				// so short results render without them.
				this.ScrollBarsEnabled = this.Document.Body.ScrollRectangle.Height > this.Height;
			}
			else {
				this.ScrollBarsEnabled = false;
			}
		}

		/// <summary>
		/// Set content.
		/// </summary>
		/// <param name="content"></param>
		public void SetContent(string content) {

			// Null check.
			if (!string.IsNullOrWhiteSpace(content)) {

				// Format content.
				StringBuilder sb = new StringBuilder();
				// Wraps the fragment in a full page with fixed small fonts; the bold and larger
				// classes are available to the supplied markup.
				sb.Append("<html><head><style type='text/css'>");
				sb.Append(".bold { font-weight:bold; }");
				sb.Append(".larger { font-size:12px; }");
				sb.Append("body { font-size:11px; font-family: verdana, tahoma, helvetica; }");
				sb.Append("table { font-size:11px; font-family: verdana, tahoma, helvetica; }");
				sb.Append("</style></head><body>");
				sb.Append(content);
				sb.Append("</body></html>");
				content = sb.ToString();

				// Show the browser.
				this.Visible = true;
			}
			else {

				// Browser is empty - hide the control.
				this.Visible = false;
			}

			// Assign content to the browser.
			this.DocumentText = content;
		}

		/// <summary>
		/// Set control focus when the mouse enters.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(System.EventArgs e) {
			
			// Focus the control so it can process the link.
			this.Focus();

			// Focus is taken before the base handler runs, so subscribers to MouseEnter see the
			// control already focused.
			base.OnMouseEnter(e);
		}
	}
}
