/*
 * Renders the search control as a composite. At design time it builds a fixed sample layout: a
 * tree of categories and columns beside checkbox lists of criteria. At run time
 * CreateChildControls applies a default theme and links scripts. It then calls CompositeData's
 * pre-create, creation and post-create steps in that order. OnPreRender later lets CompositeData
 * adjust those controls. Rendering wraps everything in two nested div elements.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
  /// <summary>
  /// OmniSearch server control
  /// </summary>
  [DefaultEvent("CountChanged")]
  [ToolboxData("<{0}:OmniSearch runat=server />")]
  [ToolboxBitmap(typeof(global::Welnetix.Web.UI.OmniSearch), "Welnetix.Web.UI.OmniSearch.bmp")]
  [ToolboxItem(true)]
  [Designer(typeof(OmniSearchDesigner))]
  [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
  [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
  public class OmniSearch : OmniSearchEngine
  {
    //==============================
    // MEMBER FIELDS
    //==============================
    [Description("Enter the display ID")]
    private string _displayID;

    //==============================
    // PROPERTIES
    //==============================
    public string DisplayID
    {
      get { return _displayID; }
      // Besides storing the value, a set also raises the inherited _isModified flag, even when the
      // new value equals the old one.
      set { _displayID = value; _isModified = true; }
    }

    //==============================
    // METHODS
    public override void RenderBeginTag(HtmlTextWriter writer)
    {
      // The outer div carries ClientID and the inner one a fixed id; RenderEndTag closes exactly
      // these two, so the tags here and there must change together.
      writer.Write(string.Format("<div id=\"{0}\"><div id=\"omniSearch-main\">", ClientID));
    }

    public override void RenderEndTag(HtmlTextWriter writer)
    {
      writer.Write("</div></div>");
    }

    /// <summary>
    /// Create child controls for this control
    /// </summary>
    protected override void CreateChildControls()
    {
      // The designer gets only the static sample, so nothing below, including Page.Trace and
      // CompositeData, is touched at design time.
      if (DesignMode)
      { 
        CreateDesignModeControls();
        return;
      }

      // TRACE
      Page.Trace.Warn("OmniSearch", "Begin CreateChildControls");

      // Create default theme if not already specified
      CreateDefaultTheme();

      // Link javascript files and pre-create composite controls
      CompositeData.LinkJavascriptFiles();
      // Pre-create runs before CreateOmniSearchControls; post-create runs only after its result
      // has been added to Controls, so it sees the finished tree.
      CompositeData.PreCreateCompositeControls();

      // Create child controls
      Controls.Add(CompositeData.CreateOmniSearchControls());

      // Call post-create after the Div tag is complete
      CompositeData.PostCreateCompositeControls();

      // TRACE
      Page.Trace.Warn("OmniSearch", "End CreateChildControls");
    }

    /// <summary>
    /// Perform any pre-render modifications to the OmniSearchControl
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
      // Skipped in the designer because CompositeData created no controls there.
      if (!DesignMode)
        CompositeData.PreRenderCompositeControls();

      // Base pre-render runs after CompositeData has finished adjusting its controls.
      base.OnPreRender(e);
    }

    /// <summary>
    /// Display design mode control
    /// </summary>
    private void CreateDesignModeControls()
    {
      // Sample layout: a grey, headed main table holds midTable, which holds the two headed panels
      // for available and selected criteria.
      OmniSearchTable mainTable = new OmniSearchTable();
      mainTable.Style["font-size"] = "12px";
      mainTable.BorderColor = "grey";
      mainTable.Header = "OmniSearch - " + ID;

      Controls.Add(mainTable);

      OmniSearchTable midTable;
      mainTable.AddRow().AddColumn(midTable = new OmniSearchTable());
      midTable.Padding = 5;

      OmniSearchTable leftTable = new OmniSearchTable();
      leftTable.BorderColor = "grey";
      leftTable.Header = "Available Column Criteria";
      midTable.AddRow().AddColumn(leftTable);

      OmniSearchTable rightTable = new OmniSearchTable();
      rightTable.BorderColor = "grey";
      rightTable.Header = "Selected Column Criteria";
      rightTable.Style["width"] = "100px";
      midTable.AddColumn(rightTable);

      TreeView tree = new TreeView();
      TreeNode node = new TreeNode("Category 1"); tree.Nodes.Add(node);
      node.ChildNodes.Add(new TreeNode("Column 1"));
      node.ChildNodes.Add(new TreeNode("Column 2"));
      node = new TreeNode("Category 2"); tree.Nodes.Add(node);
      node.ChildNodes.Add(new TreeNode("Column 3"));
      node.ChildNodes.Add(new TreeNode("Column 4"));
      tree.ShowLines = true;
      // Expanded so both categories show their sample columns in the designer.
      tree.ExpandAll();
      leftTable.AddRow().AddColumn(tree);

      OmniSearchTable checkTable;
      // Each sample column gets a name row followed by a CheckBoxList row: Column 1 with criteria
      // a–c, Column 3 with d–e.
      rightTable.AddRow().AddColumn(checkTable = new OmniSearchTable());
      checkTable.AddRow().AddColumn(new LiteralControl("Column 1"));
      CheckBoxList list;
      checkTable.AddRow().AddColumn(list = new CheckBoxList());
      list.Items.Add(new ListItem("Criteria a"));
      list.Items.Add(new ListItem("Criteria b"));
      list.Items.Add(new ListItem("Criteria c"));
      checkTable.AddRow().AddColumn(new LiteralControl("Column 3"));
      checkTable.AddRow().AddColumn(list = new CheckBoxList());
      list.Items.Add(new ListItem("Criteria d"));
      list.Items.Add(new ListItem("Criteria e"));
    }
  }
}
