/*
 * Supplies a progress display for a templated control by adding a full-width table with an
 * optional centered image row above a centered message row.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace Welnetix.OmniSearch.Configuration
{
	public class ProgressTemplate : ITemplate
	{
		private string _message;
		private string _imageUrl;

		public ProgressTemplate(string message, string imageUrl)
		{
			_message = message;
			_imageUrl = imageUrl;
		}
		public void InstantiateIn(Control container)
		{
			// A null message is replaced with default text, and that text is kept for later calls.
			if (_message == null)
			{
				_message = "Please wait...";
			}
			HtmlTable table = new HtmlTable();
			table.Width = "100%";
			// Row cursor, so the message lands in row 1 when an image row exists and in row 0
			// otherwise.
			int curRow = 0;
			if (_imageUrl != null)
			{
				Image image = new Image();
				image.ImageUrl = _imageUrl;
				table.Rows.Add(new HtmlTableRow());
				table.Rows[curRow].Cells.Add(new HtmlTableCell());
				table.Rows[curRow].Cells[0].Align = "center";
				table.Rows[curRow].Cells[0].Controls.Add(image);
				curRow++;
			}
			table.Rows.Add(new HtmlTableRow());
			table.Rows[curRow].Cells.Add(new HtmlTableCell());
			table.Rows[curRow].Cells[0].Align = "center";
			table.Rows[curRow].Cells[0].Controls.Add(new LiteralControl(_message));
			container.Controls.Add(table);
		}
	}
}
