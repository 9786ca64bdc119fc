/*
 * Wraps a control in a 3×3 table, places configured label text in the cells around it, and first
 * applies any configured width and height when the control is a WebControl. With no prompt or no
 * labels, the result is the content, or the control when content is null.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchPrompt
	{
		public static object Create(Configuration.promptType prompt, object content, object control)
		{
			// Returns before sizing, so width and height are applied only when a prompt exists.
			if (prompt == null) return content ?? control;

			// Get base attributes
			//
			WebControl wc = control as WebControl;
			if (wc != null)
			{
				if (prompt.widthSpecified)
					wc.Width = prompt.width;
				if (prompt.heightSpecified)
					wc.Height = prompt.height;
			}

			// Build prompt
			//
			if (prompt.label == null) return content ?? control;
			// With no wrapper content, the control itself goes in the centre cell.
			if (content == null) content = control;

			HtmlTable table = new HtmlTable();

			// The centre cell (1,1) holds the content. Left, top, right and bottom map to cells
			// (1,0), (0,1), (1,2) and (2,1), and the corner cells stay empty.
			for (int lp = 0; lp < 3; lp++)
			{
				table.Rows.Add(new HtmlTableRow());
				for (int lp1 = 0; lp1 < 3; lp1++)
					table.Rows[lp].Cells.Add(new HtmlTableCell());
			}
			table.Rows[1].Cells[1].Controls.Add((Control)content);

			foreach (Configuration.labelType label in prompt.label)
			{
				// A label without a location defaults to left, and this value is written back into
				// the configuration object.
				if (!label.locationSpecified) label.location = Configuration.locationType.left;
				HtmlTableCell cell = null;

				switch (label.location)
				{
					case Configuration.locationType.left:
						cell = table.Rows[1].Cells[0];
						break;
					case Configuration.locationType.top:
						cell = table.Rows[0].Cells[1];
						break;
					case Configuration.locationType.right:
						cell = table.Rows[1].Cells[2];
						break;
					case Configuration.locationType.bottom:
						cell = table.Rows[2].Cells[1];
						break;
				}
				// Location values outside the four cases leave cell null, so the label is skipped.
				// Several labels at one location all append into the same cell.
				if (cell != null)
				{
					cell.Controls.Add((Control)new LiteralControl(label.text));
					if (label.widthSpecified)
						cell.Width = label.width.ToString();
					if (label.alignmentSpecified)
					{
						// Only left and right set Align; any other alignment leaves the cell's
						// default.
						switch (label.alignment)
						{
							case Configuration.alignmentType.left: cell.Align = "left"; break;
							case Configuration.alignmentType.right: cell.Align = "right"; break;
						}
					}
				}
			}
			return table;
		}
	}
}
