using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Security.Permissions;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design; 
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;

namespace Welnetix.Web.UI
{
    /// <summary>
    /// OmniSearch Control for searching against the welnetix database using a web interface
    /// </summary>
    [ToolboxItem(false)]
    [ToolboxData("<{0}:OmniSearchEngine runat=server />")]
    [DefaultEvent("CountChanged")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [Designer(typeof(OmniSearchDesigner))]
    public class OmniSearchEngine : CompositeControl, INamingContainer
    {
        #region Resource properties
        /// <summary>
        /// Each row pairs a manifest resource name with its path under ~/App_Themes. Row 0 must
        /// stay the stylesheet, because CreateDefaultTheme treats its presence as proof that every
        /// file was already copied.
        /// </summary>
        private static string[,] _resourceNames = new string[,] {
            { "Welnetix.Web.UI.App_Themes.Default.OmniSearch.css", "Default/OmniSearch.css" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.grid_th_background_1.jpg", "Default/Images/grid_th_background_1.jpg" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.grid_th_background_2.jpg", "Default/Images/grid_th_background_2.jpg" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.omniSearch-p-ttl-topL.gif", "Default/Images/omniSearch-p-ttl-topL.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.omniSearch-p-ttl-topR.gif", "Default/Images/omniSearch-p-ttl-topR.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.panel_collapse.gif", "Default/Images/panel_collapse.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.panel_expand.gif", "Default/Images/panel_expand.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.panel_expand_active.gif", "Default/Images/panel_expand_active.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.panel_help.gif", "Default/Images/panel_help.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.progress.gif", "Default/Images/progress.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.search-topCap.gif", "Default/Images/search-topCap.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tab_left.gif", "Default/Images/tab_left.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tab_left_on.gif", "Default/Images/tab_left_on.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tab_right.gif", "Default/Images/tab_right.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tab_right_on.gif", "Default/Images/tab_right_on.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.texbox-background.gif", "Default/Images/textbox-background.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tree_collapse.gif", "Default/Images/tree_collapse.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tree_expand.gif", "Default/Images/tree_expand.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tree_item.gif", "Default/Images/tree_item.gif" },
            { "Welnetix.Web.UI.App_Themes.Default.Images.tree_visited_item.gif", "Default/Images/tree_visited_item.gif" },
            { "Welnetix.Web.UI.App_Themes.OmniSearch-common.css", "OmniSearch-common.css" }
        };
        #endregion

        #region Overriden Browsable(false) Properties

        [Browsable(false)]
        public override string AccessKey{get{return base.AccessKey;} set{base.AccessKey=value;}}
        [Browsable(false)]
        public override System.Drawing.Color BackColor{get{return base.BackColor;} set{base.BackColor=value;}}
        [Browsable(false)]
        public override System.Drawing.Color BorderColor{get{return base.BorderColor;} set{base.BorderColor=value;}}
        [Browsable(false)]
        public override BorderStyle BorderStyle{get{return base.BorderStyle;} set{base.BorderStyle=value;}}
        [Browsable(false)]
        public override Unit BorderWidth{get{return base.BorderWidth;} set{base.BorderWidth=value;}}
        [Browsable(false)]
        public override string CssClass{get{return base.CssClass;} set{base.CssClass=value;}}
        [Browsable(false)]
        public override bool EnableTheming{get{return base.EnableTheming;} set{base.EnableTheming=value;}}
        [Browsable(false)]
        public override FontInfo Font{get{return base.Font;}}
        [Browsable(false)]
        public override System.Drawing.Color ForeColor{get{return base.ForeColor;} set{base.ForeColor=value;}}
        [Browsable(false)]
        public override Unit Height{get{return base.Height;} set{base.Height=value;}}
        [Browsable(false)]
        public override string SkinID{get{return base.SkinID;} set{base.SkinID=value;}}
        [Browsable(false)]
        public override Unit Width{get{return base.Width;} set{base.Width=value;}}

        #endregion

        #region Event support
        public event EventHandler CountChanged;
        [Description("Event that will be triggered whenever there is a change in the qualify count")]
        public virtual void OnCountChanged(EventArgs e) 
        {
            // The null check prevents a NullReferenceException when no handler is attached.
            if (CountChanged != null)
            {
                CountChanged(this, e);  // fire everybody that's wating on the count to be changed.
            }
        }
        #endregion

        #region Public Properties
        private string _stylesheet = null;
        /// <summary>
        /// Property to get or set the stylesheet for this panel
        /// </summary>
        [Description("Enter the stylesheet filename for the OmniSearch Panel control")]
        public string Stylesheet{get{return _stylesheet;} set{_stylesheet=value;_isModified=true;}}

        private string _theme = "Default";
        [Description("Enter the theme for the OmniSearch control")]
        [DefaultValue("Default")]
        public string Theme { get { return _theme; } set { _theme = value; _isModified = true; } }

        private bool _directAccess = false;

        /// <summary>
        /// Tells the session whether the access fileset is direct (i.e. shared files on the sever) or indirect (i.e. served via the OmniAccess service)
        /// </summary>
        [Browsable(false)]
        public bool DirectAccess{get{return _directAccess;} set{_directAccess=value;}}

        private string _xmlConfigFile = null;

        /// <summary>
        /// OmniSearch configuration XML filename
        /// Local or remote file containing the OmniSearch configuration that corresponds to the ID being called from the schema
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Enter the OmniSearch configuration filename")]
        public string XmlConfigurationFile{get{return _xmlConfigFile;} set{_xmlConfigFile=value; _isModified=true;}}

        private string _xmlConfigID = null;
        /// <summary>
        /// OmniSearch configuration ID to use
        /// Particular ID to use when grabbing a configuration from the XML configuration file
        /// </summary>
        [Description("Enter the configuration ID")]
        public string XmlConfigurationID{get{return _xmlConfigID;} set{_xmlConfigID=value; _isModified=true;}}

        private string _dsnFile = null;
        /// <summary>
        /// Welnetix DSN Filename
        /// Identifies the Welnetix DataSource Name (DSN) filename (local or remote network URL) that the OmniSearch Panel will utilize to access the Welnetix data
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Enter the Welnetix DataSource filename")]
        public string DataSourceFile{get{return _dsnFile;} set{_dsnFile=value; _isModified=true;}}

        private string _tableName = null;
        /// <summary>
        /// Table name of the table to use in OmniSearch
        /// Identifies the table name as defined in the specified DSN to use
        /// </summary>
        [Description("Enter the table name")]
        [Editor(typeof(OmniSearchTableNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TableName { get { return _tableName; } set { _tableName = value; _isModified = true; } }

        /// <summary>
        /// Display format of searched results
        /// </summary>
        private OmniSearchTemplates.templateChoicesEnum _displayFormat = OmniSearchTemplates.templateChoicesEnum.QUICKSEARCH;

        [Description("Enter the display format")]
        public OmniSearchTemplates.templateChoicesEnum DisplayFormat { get { return _displayFormat; } set { _displayFormat = value; _isModified = true; } }

        [Browsable(false)]
        public long RowCount { get { return CompositeData.RowCount; } }


        [Browsable(false)]
        public string Sql { get { return CompositeData.Sql; } }

        [Browsable(false)]
        public OmniSearchExportAttribute ExportAttribute{get{return CompositeData.ExportAttribute;}}
        #endregion
        
        #region Public and Protected Methods

        protected bool _isModified = false;
        /// <summary>
        /// Refreshes the internal OmniSearch control
        /// </summary>
        public void Refresh()
        {
            // This clears the flag before CompositeData is read, since the getter would otherwise
            // throw.
            _isModified = false;
            CompositeData.Refresh();
        }

        public void ResetSearch()
        {
            CompositeData.ResetSearch();
        }

        /// <summary>
        /// Exports the current search results
        /// </summary>
        public long ExportSearch()
        {
            return CompositeData.ExportSearch();
        }
        public void SaveSearch(string xmlFilename, bool overwrite)
        {
            // The filename is translated first, so a "~/..." path is saved under the application
            // root.
            CompositeData.SaveSearch(TranslatePath(xmlFilename),overwrite);
        }
        public void SaveSearch(string xmlFilename)
        {
            // By default an existing file is not overwritten.
            SaveSearch(xmlFilename, false);
        }
        public XmlDocument SaveSearch()
        {
            return CompositeData.SaveSearch();
        }

        /// <summary>
        /// Suppresses rendering of the control's outer tag
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }
        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        public string TranslatePath(string filename)
        {
            // Only paths beginning with '~' are mapped to physical paths. Other paths pass through
            // unchanged. An empty string throws IndexOutOfRangeException here.
            if (filename[0] != '~')
                return filename;

            return Page.Request.MapPath(filename);
        }
        #endregion
        #region Property accessors not shared by design-time control
        private OmniSearchData _compositeData;
        protected internal OmniSearchData CompositeData
        {

            get
            {
                if (_compositeData == null)
                {
                    // The data object lives in session under a per-control key, so search state
                    // survives postbacks for this user. The first access on a request reattaches
                    // it to the current control instance.
                    _compositeData = (OmniSearchData)Page.Session[ControlStateID];
                    if (_compositeData == null)
                        Page.Session[ControlStateID] = _compositeData = new OmniSearchData();
                    _compositeData.Composite = this;
                    // A freshly bound session object counts as up to date, so setters that ran
                    // before this first access do not force a Refresh.
                    _isModified = false; // clear modification flag
                }
                // Any designer property set after the data was bound makes every CompositeData
                // access throw until Refresh clears the flag.
                if (_isModified) // ugly fix until the instantiation and compositedata gets messed
                    throw new Exception("A refresh is required before executing the method");
                return _compositeData;
            }
        }
        private string _controlStateID;
        private string ControlStateID
        {
            get
            {
                // The key is made from a new unique identifier on the first request and is then
                // carried in control state.
                if (_controlStateID == null)
                    _controlStateID = string.Format(
                    "OmniSearchControlID{0}", Guid.NewGuid().ToString("N"));
                return _controlStateID;
            }
            //must provide a set accessor to make ViewState
            //serialize this property
            set { _controlStateID = value; }
        }
        #endregion
        #region Control Life-cycle methods for run-time support only
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Without this registration SaveControlState is never called, a new session key is
            // minted on every request, and the search state is lost.
            Page.RegisterRequiresControlState(this);
        }
        protected override object SaveControlState()
        {
            object obj = base.SaveControlState();

            // Control state holds either the bare ID string or a Pair of base state and ID, and
            // LoadControlState accepts both shapes.
            if (obj == null)
                obj = ControlStateID;
            else
                obj = new Pair(obj, ControlStateID);
            return obj;
        }
        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                Pair stateTuple = savedState as Pair;
                if (stateTuple != null)
                {
                    base.LoadControlState(stateTuple.First);
                    ControlStateID = (string)stateTuple.Second;
                }
                else
                    ControlStateID = (string)savedState;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Derived OmniSearch instances are skipped here and rely on CreateChildControls alone,
            // so Create is not run twice for them.
            if (!(this is OmniSearch))
                Create();
        }
        /// <summary>
        /// Create the composite control (both design and run-time)
        /// </summary>
        protected override void CreateChildControls()
        {
            //internal designer sees only user controls, hence the need for this solution
            if (DesignMode)  // display something indicative at design-time
            {
                Label label = new Label();
                label.BackColor = System.Drawing.SystemColors.Control;
                label.BorderStyle = BorderStyle.Ridge;
                label.BorderWidth = 1;
                label.Text = string.Format("<b>OmniSearchSource</b> - {0}", ID);
                label.Style["font-family"] = "Arial, Helvetica, sans-serif, Verdana";
                label.Style["font-size"] = "11px";
                label.Style["Padding"] = "5px";
                Controls.Add(label);
            }
            else // runtime mode (design flattens the tree)
                Create(); // external control creator
            
        }

        private bool       _init;
        private panelsTypePanel _tracePanel = null;
        private void Create()
        {
            // The first call only copies the theme and registers the trace panel. Later calls link
            // scripts, set the stylesheet and add the trace panel's controls.
            if (_init)
            {
                CompositeData.LinkJavascriptFiles();
                // An empty or null Stylesheet falls back to the data object's default.
                CompositeData.SetStyleSheet(string.IsNullOrEmpty(_stylesheet) ? CompositeData.DefaultStyleSheet : _stylesheet);
                if (_tracePanel != null)
                {
                    CompositeData.PreCreateCompositeControls();
                    Controls.Add(_tracePanel.Create(CompositeData));
                    CompositeData.PostCreateCompositeControls();
                }
                return;
            }
            CreateDefaultTheme();
            if(CompositeData.GlobalTracing)
            {
                _tracePanel = CompositeData.CreateExternalTracePanel();
                _tracePanel.External = true;
                CompositeData.AddPanel(_tracePanel);
            }
            
            _init = true;
        }

        /// <summary>
        /// Overriding the default behavior of the osc:omnisearch control, which relied on an external file
        /// in the root web application for css styling and embedded stylesheet
        /// </summary>
        protected void CreateDefaultTheme()
        {
            string root = Page.MapPath("~/App_Themes");
            // Copying happens only when the first file is missing. A partly copied set whose first
            // file exists is left as it is.
            if (File.Exists(string.Format("{0}/{1}", root, _resourceNames[0, 1])))    // Copy the files if the 1st one does not exist
                return;

            // GetType() resolves to this control's assembly, which holds the embedded theme
            // resources.
            Assembly assembly = Assembly.GetAssembly(GetType());   // .GetExecutingAssembly is not reliable within a .dll
            if (assembly == null)
                return;

            // Length counts every element of the 2-D array, so 21 rows × 2 = 42, and 42 / 2 gives
            // 21 rows.
            int j = _resourceNames.Length / 2;
            for (int i = 0; i < j; i++)
            {
                Stream stream = assembly.GetManifestResourceStream(_resourceNames[i, 0]);
                // Resources missing from the assembly are skipped silently.
                if (stream == null)
                    continue;
                // Only the part before the last '/' is a directory, for example "Default/Images".
                // A bare name such as "OmniSearch-common.css" needs no folder.
                int idx = _resourceNames[i, 1].LastIndexOf('/');
                if (idx != -1)
                {
                    string dir = string.Format("{0}/{1}", root, _resourceNames[i, 1].Substring(0, idx));
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(File.Create(string.Format("{0}/{1}", root, _resourceNames[i, 1])));
                // The whole resource is read in one call, so its length must fit in an int.
                writer.Write(reader.ReadBytes((int)stream.Length));
                writer.Flush(); writer.Close(); reader.Close();
            }
        }


        #endregion
    }
}
