using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
  /// <summary>
  /// OmniSearch HTML debugging utilities
  /// </summary>
  internal class OmniSearchDebug
  {
    //===================================
    // PUBLIC METHODS
    //===================================

    public static void Write(string target, Control source)
    {
      // A null target means debugging is switched off, so nothing is written.
      if (target == null)
        return;
      // Lower-casing makes the switch values case-insensitive; any other value is taken as a file
      // path.
      target = target.ToLower();
      if ((target == "none") || (target == "off") || (target == "false"))
        return;

      OmniSearchDebug debug = new OmniSearchDebug();
      // "screen" and "true" append the dump to the source itself, which only works when the source
      // is an HtmlTable; any other control makes the private overload return without output.
      if ((target == "screen") || (target == "true"))
      {
        debug.Write(source as HtmlTable, source);
        return;
      }

      // The target string is used as a file path and an existing file is overwritten.
      using (StreamWriter writer = new StreamWriter(target))
      {
        writer.WriteLine("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>OmniSearch Debug</title></head><body>");
        // The dump starts at level 0; each nested HtmlTable raises the level by one in the file
        // output.
        debug.Write(writer, source, 0);
        writer.WriteLine("</body></html>");
        writer.Close();
      }
    }

    //===================================
    // PRIVATE METHODS
    //===================================

    /// <summary>
    /// Writes to the screen with a control
    /// </summary>
    private void Write(HtmlTable target, Control source)
    {
      // Screen output has nowhere to go unless the source is an HtmlTable.
      if (target == null)
        return;

      // The dump is built before the new row is added, so the appended debug row is never part of
      // its own dump.
      Control ctl = Write(source, 0);
      int colCountMax = 0;
      // The widest row decides how many columns the debug cell must span to stretch across the
      // table.
      for (int r = 0; r < target.Rows.Count; r++)
      {
        int colCount = 0;
        for (int c = 0; c < target.Rows[r].Cells.Count; c++)
        {
          // A ColSpan of zero or less counts as one column, so a table of plain cells still gets a
          // span equal to its cell count.
          if (target.Rows[r].Cells[c].ColSpan > 0)
            colCount += target.Rows[r].Cells[c].ColSpan;
          else
            colCount++;
        }
        if (colCountMax < colCount)
          colCountMax = colCount;
      }
      HtmlTableRow newRow;
      // The debug row goes after all existing rows, so the original layout stays in place above
      // it.
      target.Rows.Add(newRow = new HtmlTableRow());
      HtmlTableCell newCell;
      newRow.Cells.Add(newCell = new HtmlTableCell());
      newCell.Controls.Add(ctl);
      newCell.ColSpan = colCountMax;
    }

    /// <summary>
    /// Writes to the screen with a control
    /// </summary>
    private Control Write(Control source, int level)
    {
      Control target = null;
      // The checks run in a fixed order and the first type that matches wins; a generic control
      // falls through to WriteControl, which recurses into children.
      if ((target = WriteHtmlTable(source as HtmlTable, level)) == null)
        if ((target = WriteLinkButton(source as LinkButton)) == null)
          if ((target = WriteCheckBox(source as CheckBox)) == null)
            if ((target = WriteTreeView(source as TreeView)) == null)
              if ((target = WriteLiteralControl(source as LiteralControl)) == null)
                if ((target = WriteLiteral(source as Literal)) == null)
                  if ((target = WriteDiv(source as OmniSearchDiv, level)) == null)
                    if ((target = WriteLabel(source as Label)) == null)
                      return WriteControl(source, level);
      return target;
    }

    /// <summary>
    /// Writes to the file
    /// </summary>
    private void Write(StreamWriter writer, Control source, int level)
    {
      // This mirrors the screen version's type order so both outputs describe a control the same
      // way.
      if (WriteHtmlTable(writer, source as HtmlTable, level))
        return;
      if (WriteLinkButton(writer, source as LinkButton))
        return;
      if (WriteCheckBox(writer, source as CheckBox))
        return;
      if (WriteTreeView(writer, source as TreeView))
        return;
      if (WriteLiteralControl(writer, source as LiteralControl))
        return;
      if (WriteLiteral(writer, source as Literal))
        return;
      if (WriteDiv(writer, source as OmniSearchDiv, level))
        return;
      if (WriteLabel(writer, source as Label))
        return;
      // Controls of no listed type are written as a labelled box only when they have children.
      WriteControl(writer, source, level);
    }

    /// <summary>
    /// Writes to the screen
    /// </summary>
    private Control WriteControl(Control source, int level)
    {
      // A leaf of unknown type is shown by its type name, so the screen dump never returns null
      // here.
      if (source.Controls.Count == 0)
        return new LiteralControl(source.ToString());

      // create table
      HtmlTable target = new HtmlTable();
      target.Style["border"] = "1px solid blue";

      // create rows and columns
      HtmlTableRow rowSource = new HtmlTableRow();
      HtmlTableCell cellSource = new HtmlTableCell();
      target.Rows.Add(rowSource);
      rowSource.Cells.Add(cellSource);

      // Write control information
      cellSource.Controls.Add(new LiteralControl(string.Format("{0}: ", source.ToString())));

      // Write controls
      WriteControls(cellSource, source.Controls, level);

      return target;
    }

    /// <summary>
    /// Writes to the file
    /// </summary>
    private void WriteControl(StreamWriter writer, Control source, int level)
    {
      // Unlike the screen version, a childless control of unknown type writes nothing at all to
      // the file.
      if (source.Controls.Count == 0)
        return;

      // Start table
      writer.WriteLine("<table style=\"border:1px solid black\"><tr><td>");

      // Write control information
      writer.WriteLine(string.Format("{0}: ", source.ToString()));

      // Write controls
      WriteControls(writer, source.Controls, level);

      // End table
      writer.WriteLine("</td></tr></table>");
    }

    /// <summary>
    /// Writes to the screen controls
    /// </summary>
    private void WriteControls(HtmlTableCell targetCell, ControlCollection controls, int level)
    {
      for (int i = 0; i < controls.Count; i++)
      {
        // Children are numbered from one, in collection order.
        targetCell.Controls.Add(new LiteralControl(string.Format("<br/>Ctl {0}:", i + 1)));
        // Children are dumped at the caller's level; only HtmlTable raises it.
        Control ctl = Write(controls[i], level);
        if (ctl != null)
          targetCell.Controls.Add(ctl);
      }
    }

    /// <summary>
    /// Writes to the file controls
    /// </summary>
    private void WriteControls(StreamWriter writer, ControlCollection controls, int level)
    {
      for (int i = 0; i < controls.Count; i++)
      {
        writer.WriteLine(string.Format("<br/>Ctl {0}:", i + 1));
        Write(writer, controls[i], level);
      }
    }

    /// <summary>
    /// Writes an HtmlTable to the screen
    /// </summary>
    private Control WriteHtmlTable(HtmlTable source, int level)
    {
      if (source == null) return null;

      // create table
      HtmlTable target = new HtmlTable();
      target.Style["border"] = "1px solid blue";

      // Increment nested level
      level++;

      // create rows and columns
      HtmlTableRow rowSource;
      target.Rows.Add(rowSource = new HtmlTableRow());
      HtmlTableCell cellHeader;
      rowSource.Cells.Add(cellHeader = new HtmlTableCell());
      // The header cell starts with a span of one and widens to the widest row seen, e.g. rows of
      // 2 and 3 cells give a span of 3.
      cellHeader.ColSpan = 1;

      // Write table information
      cellHeader.Controls.Add(new LiteralControl(string.Format("Table: [Level={0}] {1} {2}", level, WriteID(source.ID), WriteCssClass(source.Attributes["class"]))));

      HtmlTableCell cellSource;
      HtmlTableRow rowSourceActual;
      HtmlTableCell cellSourceActual;
      for (int r = 0; r < source.Rows.Count; r++)
      {
        // create row
        target.Rows.Add(rowSource = new HtmlTableRow());

        // Get row
        rowSourceActual = source.Rows[r];

        for (int c = 0; c < rowSourceActual.Cells.Count; c++)
        {
          // create cell
          rowSource.Cells.Add(cellSource = new HtmlTableCell());
          cellSource.VAlign = "top";

          // Get cell
          cellSourceActual = rowSourceActual.Cells[c];

          // Write row information
          if (c == 0)
            cellSource.Controls.Add(new LiteralControl(string.Format("Row {0}: {1} {2}", r + 1, WriteVisible(rowSourceActual.Visible), WriteCssClass(rowSourceActual.Attributes["class"]))));

          // Write column information
          cellSource.Controls.Add(new LiteralControl(string.Format("<br/>Col {0}: {1} {2} {3}", c + 1, WriteCssClass(cellSourceActual.Attributes["class"]), WriteColSpan(cellSourceActual.ColSpan), WriteWidth(cellSourceActual.Width))));

          // Write controls
          WriteControls(cellSource, cellSourceActual.Controls, level);
        }
        // Cells are counted here without their ColSpan, unlike the outer screen overload.
        if (cellHeader.ColSpan < rowSourceActual.Cells.Count)
          cellHeader.ColSpan = rowSourceActual.Cells.Count;
      }

      return target;
    }

    /// <summary>
    /// Writes an HtmlTable to the file
    /// </summary>
    private bool WriteHtmlTable(StreamWriter writer, HtmlTable source, int level)
    {
      if (source == null) return false;

      // Increment nested level
      level++;

      // Start table
      writer.WriteLine("<table style=\"border:1px solid blue\">");

      // Write table information
      writer.WriteLine(string.Format("<tr><td>Table: [{0}] {1} {2}</td></tr>", level, WriteID(source.ID), WriteCssClass(source.Attributes["class"])));

      HtmlTableRow rowSourceActual;
      HtmlTableCell cellSourceActual;
      for (int r = 0; r < source.Rows.Count; r++)
      {
        // Start row
        writer.WriteLine("<tr>");

        // Get row
        rowSourceActual = source.Rows[r];

        for (int c = 0; c < rowSourceActual.Cells.Count; c++)
        {
          // Start cell
          writer.WriteLine("<td valign=\"top\">");

          // Get cell
          cellSourceActual = rowSourceActual.Cells[c];

          // Write row information
          if (c == 0)
            writer.WriteLine(string.Format("Row {0}: {1} {2}", r + 1, WriteVisible(rowSourceActual.Visible), WriteCssClass(rowSourceActual.Attributes["class"])));

          // Write column information
          writer.WriteLine(string.Format("<br/>Col {0}: {1} {2} {3}", c + 1, WriteCssClass(cellSourceActual.Attributes["class"]), WriteColSpan(cellSourceActual.ColSpan), WriteWidth(cellSourceActual.Width)));

          // Write controls
          WriteControls(writer, cellSourceActual.Controls, level);

          // End cell
          writer.WriteLine("</td>");
        }
        // End row
        writer.WriteLine("</tr>");
      }

      // End table
      writer.WriteLine("</table>");

      return true;
    }

    /// <summary>
    /// Formats LinkButton information
    /// </summary>
    private string WriteLinkButtonInfo(LinkButton source)
    {
      return string.Format("LinkButton: {0} [{1}] {2}", WriteID(source.ID), source.Text, WriteCssClass(source.CssClass));
    }

    /// <summary>
    /// Writes a LinkButton as a Literal for the screen
    /// </summary>
    private Control WriteLinkButton(LinkButton source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteLinkButtonInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a LinkButton for the file
    /// </summary>
    private bool WriteLinkButton(StreamWriter writer, LinkButton source)
    {
      if (source != null)
        writer.WriteLine(WriteLinkButtonInfo(source));
      return source != null;
    }

    /// <summary>
    /// Formats CheckBox information
    /// </summary>
    private string WriteCheckBoxInfo(CheckBox source)
    {
      return string.Format("CheckBox: {0} [{1}] {2}", WriteID(source.ID), source.Text, WriteCssClass(source.CssClass));
    }

    /// <summary>
    /// Writes a CheckBox as a Literal for the screen
    /// </summary>
    private Control WriteCheckBox(CheckBox source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteCheckBoxInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a CheckBox for the file
    /// </summary>
    private bool WriteCheckBox(StreamWriter writer, CheckBox source)
    {
      if (source != null)
        writer.WriteLine(WriteCheckBoxInfo(source));
      return source != null;
    }

    /// <summary>
    /// Formats TreeView information
    /// </summary>
    private string WriteTreeViewInfo(TreeView source)
    {
      return string.Format("TreeView: {0} {1}", WriteID(source.ID), WriteCssClass(source.CssClass));
    }

    /// <summary>
    /// Writes a TreeView as a Literal for the screen
    /// </summary>
    private Control WriteTreeView(TreeView source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteTreeViewInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a TreeView for the file
    /// </summary>
    private bool WriteTreeView(StreamWriter writer, TreeView source)
    {
      if (source != null)
        writer.WriteLine(WriteTreeViewInfo(source));
      return source != null;
    }

    /// <summary>
    /// Formats LiteralControl information
    /// </summary>
    private string WriteLiteralControlInfo(LiteralControl source)
    {
      return string.Format("LiteralControl: {0} [{1}]", WriteID(source.ID), source.Text);
    }

    /// <summary>
    /// Writes a LiteralControl as a Literal for the screen
    /// </summary>
    private Control WriteLiteralControl(LiteralControl source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteLiteralControlInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a LiteralControl for the file
    /// </summary>
    private bool WriteLiteralControl(StreamWriter writer, LiteralControl source)
    {
      if (source != null)
        writer.WriteLine(WriteLiteralControlInfo(source));
      return source != null;
    }

    /// <summary>
    /// Formats Literal information
    /// </summary>
    private string WriteLiteralInfo(Literal source)
    {
      return string.Format("Literal: {0} [{1}]", WriteID(source.ID), source.Text);
    }

    /// <summary>
    /// Writes a Literal as a Literal for the screen
    /// </summary>
    private Control WriteLiteral(Literal source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteLiteralInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a Literal for the file
    /// </summary>
    private bool WriteLiteral(StreamWriter writer, Literal source)
    {
      if (source != null)
        writer.WriteLine(WriteLiteralInfo(source));
      return source != null;
    }

    /// <summary>
    /// Writes a div as a table for the screen
    /// </summary>
    private Control WriteDiv(OmniSearchDiv source, int level)
    {
      // create table
      HtmlTable target = null;
      if (source != null)
      {
        target = new HtmlTable();
        target.Style["border"] = "1px solid blue";

        // create rows and columns
        HtmlTableRow rowSource;
        target.Rows.Add(rowSource = new HtmlTableRow());
        HtmlTableCell cellSource;
        rowSource.Cells.Add(cellSource = new HtmlTableCell());

        // Write control information
        cellSource.Controls.Add(new LiteralControl(string.Format("Div: {0}", WriteCssClass(source.CssClass))));

        // Write controls
        WriteControls(cellSource, source.Controls, level);

        // Write Text
        if (source.Text != null)
        {
          target.Rows.Add(rowSource = new HtmlTableRow());
          rowSource.Cells.Add(cellSource = new HtmlTableCell());
          cellSource.Controls.Add(new LiteralControl(source.Text));
        }
      }

      return target;
    }

    /// <summary>
    /// Writes a div for the file
    /// </summary>
    private bool WriteDiv(StreamWriter writer, OmniSearchDiv source, int level)
    {
      if (source == null)
        return false;

      // Start table
      writer.WriteLine("<table style=\"border:1px solid blue\">");

      // Write control information
      writer.WriteLine(string.Format("<tr><td>Div: {0}", WriteCssClass(source.CssClass)));

      // Write controls
      WriteControls(writer, source.Controls, level);
      writer.WriteLine("</td></tr>");

      if (source.Text != null)
        writer.WriteLine(string.Format("<tr><td>{0}</td></tr>", source.Text));

      // End table
      writer.WriteLine("</table>");

      return true;
    }

    /// <summary>
    /// Formats Label information
    /// </summary>
    private string WriteLabelInfo(Label source)
    {
      return string.Format("Label: [{0}]", source.Text);
    }

    /// <summary>
    /// Writes a Label as a Literal for the screen
    /// </summary>
    private Control WriteLabel(Label source)
    {
      Literal target = null;
      if (source != null)
      {
        target = new Literal();
        target.Text = WriteLabelInfo(source);
      }
      return target;
    }

    /// <summary>
    /// Writes a Label for the file
    /// </summary>
    private bool WriteLabel(StreamWriter writer, Label source)
    {
      if (source != null)
        writer.WriteLine(WriteLabelInfo(source));
      return source != null;
    }

    /// <summary>
    /// Display cssClass information
    /// </summary>
    private string WriteCssClass(string cssClass)
    {
      // Empty or missing values return null, which string.Format turns into an empty string so the
      // field simply disappears.
      return (cssClass == null) || (cssClass.Length <= 0) ? null : string.Format("[{0}]", cssClass);
    }

    /// <summary>
    /// Display ID information
    /// </summary>
    private string WriteID(string ID)
    {
      return (ID == null) || (ID.Length <= 0) ? null : string.Format("[{0}]", ID);
    }

    /// <summary>
    /// Display visible information
    /// </summary>
    private string WriteVisible(bool visible)
    {
      // Only hidden rows are marked; visible ones add nothing.
      return visible ? null : "[Hidden]";
    }

    /// <summary>
    /// Display colSpan information
    /// </summary>
    private string WriteColSpan(int colSpan)
    {
      // ColSpan is shown only when positive, since zero or less means no span was set.
      return colSpan > 0 ? string.Format("[ColSpan={0}]", colSpan) : null;
    }

    /// <summary>
    /// Display width information
    /// </summary>
    private string WriteWidth(string width)
    {
      return (width == null) || (width.Length <= 0) ? null : string.Format("[Width={0}]", width);
    }
  }
}
