/*
 * Builds a "please wait" display for an asynchronous request. The constructor stores a message and
 * an image URL, and InstantiateIn adds to the container a full-width table with an optional
 * centred image row above a centred message row.
 */
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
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

        /// <summary>
        /// Creates the client-side code used to display a message that a request is
        /// being processed.
        /// </summary>
        /// <param name="container">The control to insert the ProgressTemplate information.</param>
        public void InstantiateIn(Control container)
        {
            // A null message falls back to the default text, and the field itself is overwritten,
            // so later calls reuse that text.
            if (_message == null)
                _message = "Please wait...";

            HtmlTable table = new HtmlTable();
            table.Width = "100%";
            int row = 0;

            // The image row is added only when a URL is given. The row index then moves to 1, so
            // the message goes in the second row; otherwise it goes in row 0.
            if (_imageUrl != null)
            {
                Image image = new Image();
                image.ImageUrl = _imageUrl;
                table.Rows.Add(new HtmlTableRow());
                table.Rows[row].Cells.Add(new HtmlTableCell());
                table.Rows[row].Cells[0].Align = "center";
                table.Rows[row].Cells[0].Controls.Add(image);
                row++;
            }

            table.Rows.Add(new HtmlTableRow());
            table.Rows[row].Cells.Add(new HtmlTableCell());
            table.Rows[row].Cells[0].Align = "center";
            table.Rows[row].Cells[0].Controls.Add(new LiteralControl(_message));
            container.Controls.Add(table);
        }
    }
}
