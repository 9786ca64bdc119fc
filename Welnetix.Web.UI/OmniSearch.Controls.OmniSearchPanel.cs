using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
    /// <summary>
    /// The OmniSearchPanel control is a user interface element used to generate an
    /// OmniSearch user selection interface.  The control is created by first
    /// specifying an OmniSearchEngine control and then defining the control using
    /// nested elements.  During runtime the OmniSearchPanel control is created where
    /// it is defined.
    /// </summary>
    [ToolboxItem(false)]
    [ToolboxData("<{0}:OmniSearchPanel runat=server />")]
    [DefaultProperty("OmniSearchSourceID")]
    [Designer(typeof(OmniSearchDesigner))]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class OmniSearchPanel : CompositeControl, INamingContainer
    {
        /// <summary>
        /// Needs to be the ID of an OmniSearchEngine control that is a sibling under the same
        /// parent.
        /// </summary>
        [Description("Enter the control ID of the OmniSearchSource control")]
        private string _omniSearchSourceID;

        private bool _init;
        private panelsTypePanel _panel;
        private OmniSearchData _compositeData;

        /// <summary>
        /// Defines the OmniSearchSource control to use to render this panel.
        /// </summary>
        public string OmniSearchSourceID
        {
            get { return _omniSearchSourceID; }
            set { _omniSearchSourceID = value; }
        }

        /// <summary>
        /// Resolved lazily and cached. It throws when the ID is missing, when no control has that
        /// ID, or when the control is not an OmniSearchEngine.
        /// </summary>
        private OmniSearchData CompositeData
        {
            get
            {
                if (_compositeData == null)
                {
                    if (string.IsNullOrEmpty(_omniSearchSourceID))
                        throw new Exception("OmniSearchSourceID is not set in OmniSearchPanel: " + this.ID);
                    Control ctrl = this.Parent.FindControl(_omniSearchSourceID);
                    if (ctrl == null)
                        throw new Exception("Unable to find OmniSearchSource control: " + _omniSearchSourceID);
                    OmniSearchEngine engine = ctrl as OmniSearchEngine;
                    if (engine == null)
                        throw new Exception("The control " + _omniSearchSourceID + " is not an OmniSearchEngine control");
                    _compositeData = engine.CompositeData;
                }
                return _compositeData;
            }
        }

        /// <summary>
        /// Called by the ASP.NET Framework when the OmniSearchPanel server control is
        /// rendered.  This method overrides the RenderBeginTag method of the
        /// Control class to render the beginning of the OmniSearchPanel server control.
        /// </summary>
        /// <param name="writer">A System.Web.UI.HtmlTextWriter that represents the output stream
        /// used to render HTML content on the client.
        /// </param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // Writes a plain div with the ClientID in place of the default span, so client script
            // can find the panel by its ID.
            writer.Write(String.Format("<div id=\"{0}\">", this.ClientID));
        }

        /// <summary>
        /// Called by the ASP.NET Framework when the OmniSearchPanel server control is
        /// rendered.  This method overrides the RenderEndTag method of the
        /// Control class to render the end of the OmniSearchPanel server
        /// control.
        /// </summary>
        /// <param name="writer">A System.Web.UI.HtmlTextWriter that represents the output stream
        /// used to render HTML content on the client.
        /// </param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            writer.Write("</div>");
        }

        /// <summary>
        /// The first call to Create registers the panel with the engine; later calls build its
        /// controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnsureChildControls();  // registers the panel first where nothing did before Load (Mono restores child state without it), so Create builds it before the postback events
            Create();
        }

        protected override void CreateChildControls()
        {
            // Create a demo table for display
            if (DesignMode)
            {
                OmniSearchTable table = new OmniSearchTable();
                table.Style["font-size"] = "12px";
                table.BorderColor = "grey";
                table.Header = String.Format("OmniSearchPanel - {0}", this.ID);
                Controls.Add(table);
                table.Style["width"] = "100px";
                OmniSearchTable innerTable;
                table.AddRow().AddColumn(innerTable = new OmniSearchTable());
                innerTable.AddRow().AddColumn(new LiteralControl("Column 1"));
                CheckBoxList cbl;
                innerTable.AddRow().AddColumn(cbl = new CheckBoxList());
                cbl.Items.Add(new ListItem("Criteria a"));
                cbl.Items.Add(new ListItem("Criteria b"));
                cbl.Items.Add(new ListItem("Criteria c"));
                innerTable.AddRow().AddColumn(new LiteralControl("Column 3"));
                innerTable.AddRow().AddColumn(cbl = new CheckBoxList());
                cbl.Items.Add(new ListItem("Criteria d"));
                cbl.Items.Add(new ListItem("Criteria e"));
            }
            else
            {
                Create();
            }
        }

        /// <summary>
        /// Runs in two phases. The first call only registers the panel through AddPanel and sets
        /// _init. Later calls wrap the panel build with the engine's pre- and post-create hooks,
        /// and the hooks must stay in that order around Create.
        /// </summary>
        private void Create()
        {
            if (_init)
            {
                // AddPanel may return null; in that case no controls are added.
                if (_panel != null)
                {
                    CompositeData.PreCreateCompositeControls();
                    Controls.Add(_panel.Create(CompositeData));
                    CompositeData.PostCreateCompositeControls();
                }
            }
            else
            {
                _panel = CompositeData.AddPanel(ID, true);
                _init = true;
            }
        }
    }
}
