/*
 * Hosts a configurable search interface as an ASP.NET composite control. It keeps an
 * OmniSearchData object in session under a per-instance key that travels in control state. That
 * object builds the runtime child controls from the XML configuration and calls back into this
 * class through the IOmniSearchView factory and helper methods. The lifecycle overrides run in
 * order: OnInit registers for control state, CreateChildControls copies theme files, registers
 * scripts and adds the generated content, OnPreRender completes pending work once, and OnUnload
 * releases it. Most entry points time themselves with the shared clock, trace their begin and end,
 * and log and rethrow any exception. In the designer a fixed sample layout is shown instead.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;
using System.Reflection;
using System.ComponentModel.Design;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.WebControls
{
	[
	AspNetHostingPermission(SecurityAction.Demand, Level=AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal),
	DefaultEvent("CountChanged"),
	ToolboxData("<{0}:OmniSearch runat=server />"),
	ToolboxItem(true),
	Designer(typeof(OmniSearchDesigner)),
	ToolboxBitmap(typeof(OmniSearch), "Welnetix.OmniSearch.WebControls.Resources.OmniSearch.bmp")
]
	public class OmniSearch : CompositeControl, IOmniSearchView, ICallbackEventHandler
	{
		/// <summary>
		/// Theme name; it picks the App_Themes folder of the default stylesheet and is passed to
		/// the data object when it is initialized.
		/// </summary>
		string _theme = "Default";
		string _xmlConfigurationFile;
		string _xmlID;
		string _cssStyleSheet;
		string _debugFile;
		/// <summary>
		/// Holds the reply from RaiseCallbackEvent until ASP.NET asks for it through
		/// GetCallbackResult in the same callback request.
		/// </summary>
		string _searchResult;
		/// <summary>
		/// Backing field of CompositeData; null until first use in each request, then the object
		/// shared through session.
		/// </summary>
		OmniSearchData _compositeData;
		/// <summary>
		/// Session key for the data object; carried across postbacks in control state so each
		/// instance finds its own data again.
		/// </summary>
		string _controlStateID;
		/// <summary>
		/// Root of the generated runtime controls; SetFocus() searches it for the control that last
		/// had focus.
		/// </summary>
		Control _content;
        /// <summary>
        /// Makes PreRenderControl do its work at most once per request, although both
        /// CreateChildControls and OnPreRender call it.
        /// </summary>
        bool _preRenderDone = false;
        /// <summary>
        /// Set when SetFocus(object) has placed focus, so PreRenderControl then leaves the posted
        /// last-focus element alone.
        /// </summary>
        bool _focusIsSet = false;

		/// <summary>
		/// Raised through ExecuteCountChangedEvent, with the timing clock paused while handlers
		/// run.
		/// </summary>
		public event EventHandler CountChanged;

		[
		Description("Enter the OmniSearch XML Configuration filename"),
		Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(UITypeEditor))
	]
		public string XmlConfigurationFile
		{
            get {return _xmlConfigurationFile;}
            set { _xmlConfigurationFile = value; }
		}

		[Description("Enter the XML Display ID")]
		public string XmlDisplayID
		{
            get { return _xmlID; }
            set { _xmlID = value; }
		}

		[
		Description("Enter the theme for the OmniSearch controls"),
		DefaultValue("Default")
	]
		public string Theme
		{
            get { return _theme; }
            set { _theme = value; }
		}

		[
		Description("Enter the stylesheet filename for the OmniSearch controls")
	]
		public string CssStyleSheet
		{
            get {return _cssStyleSheet;}
            set { _cssStyleSheet = value; }
		}

		[Description("Enter the debug filename")]
		public string DebugFile
		{
            get { return _debugFile; }
            set { _debugFile = value; }
		}

		[Browsable(false)]
		public long RowCount
		{
            // Read from the session data, so reading it creates and initializes that data if it
            // does not exist yet.
            get { return CompositeData.RowCount; }
		}

		[Browsable(false)]
		public string Criteria
		{
            get { return CompositeData.Criteria; }
		}

        /// <summary>
        /// Lets the data layer read literal text through a plain object; anything that is not a
        /// LiteralControl yields an empty string.
        /// </summary>
        public string GetLiteralText(object obj)
		{
			LiteralControl lit = obj as LiteralControl;

			if(lit == null) return string.Empty;

			return lit.Text;
		}

		/// <summary>
		/// Counterpart of GetLiteralText; anything other than a LiteralControl is ignored.
		/// </summary>
		public void SetLiteralText(object obj, string text)
		{
			LiteralControl lit = obj as LiteralControl;

			if(lit != null) lit.Text = text;
		}

        /// <summary>
        /// ASP.NET calls RaiseCallbackEvent first and then this method, so it returns the value
        /// stored by that call.
        /// </summary>
        public string GetCallbackResult()
        {
            return _searchResult;
        }

        public void RaiseCallbackEvent(string args)
        {
            // Passes the raw callback argument to the data object and keeps its reply for
            // GetCallbackResult.
            _searchResult = CompositeData.RaiseCallbackEvent(args);
        }

		/// <summary>
		/// Factory methods of the view: each wraps one configuration element in its matching
		/// web-control class, so the data object can build the tree without creating web controls
		/// itself.
		/// </summary>
		public IOmniSearchDisplay CreateDisplay(displaysTypeDisplay display)
		{
			return new OmniSearchDisplay(display);
		}

		public IOmniSearchPanel CreatePanel(panelsTypePanel panel)
		{
			return new OmniSearchPanel(panel);
		}

		public IOmniSearchControl CreateControl(controlsTypeControl control)
		{
			return new OmniSearchControl(control);
		}

		public IOmniSearchControlID CreateControlID(controlIdsType controlID)
		{
			return new OmniSearchControlID(controlID);
		}

		public IOmniSearchSearch CreateSearch(searchType search)
		{
			return new OmniSearchSearch(search);
		}

		public IOmniSearchCriteriaTree CreateCriteriaTree(criteriaTreeType criteriaTree)
		{
			return new OmniSearchCriteriaTree(criteriaTree);
		}

		public IOmniSearchProgress CreateProgress(progressType progress)
		{
			return new OmniSearchProgress(progress);
		}

		public IOmniSearchCheckBoxList CreateCheckBoxList(checkboxListType checkboxList)
		{
			return new OmniSearchCheckBoxList(checkboxList);
		}

		public IOmniSearchSlider CreateSlider(OmniSearchSliderData sliderData)
		{
			return new OmniSearchSlider(sliderData);
		}

		public IOmniSearchDataResult CreateDataResult(dataResultSetType dataResultSet)
		{
			return new OmniSearchDataResultSet(dataResultSet);
		}

		public IOmniSearchGeoCheckBoxList CreateGeoCheckBoxList(geoCheckboxListType geoCheckboxList)
		{
			return new OmniSearchGeoCheckBoxList(geoCheckboxList);
		}

		public IOmniSearchTextBox CreateTextBox(textboxType textBox)
		{
			return new OmniSearchTextBox(textBox);
		}

		public IOmniSearchDropDownList CreateDropDownList(dropdownListType dropdownList)
		{
			return new OmniSearchDropDownList(dropdownList);
		}

		public IOmniSearchTrace CreateTrace(traceType trace)
		{
			return new OmniSearchTrace(trace);
		}

		public IOmniSearchContent CreateContent(contentType content)
		{
			return new OmniSearchContent(content);
		}

		public IOmniSearchControlView CreateControlView(controlViewType controlView)
		{
			return new OmniSearchControlView(controlView);
		}

		public IOmniSearchPaging CreatePaging(pagingType paging)
		{
			return new OmniSearchPaging(paging);
		}

		public IOmniSearchTab CreateTab(tabsTypeTab tab)
		{
			return new OmniSearchTab(tab);
		}

		public IOmniSearchPlan CreatePlan(planType plan)
		{
			return new OmniSearchPlan(plan);
		}

		public IOmniSearchSql CreateSql(sqlType sql)
		{
			return new OmniSearchSql(sql);
		}

        [Browsable(false)]
        public string TotalTime
        {
            // Formatted elapsed total time from the shared clock; the two properties below read
            // other clock types from the same clock.
            get { return CompositeData.Clock.GetElapsedTime(OmniSearchClockType.Total, false); }
        }

        [Browsable(false)]
        public string OmniSearchTime
        {
            get { return CompositeData.Clock.GetElapsedTime(OmniSearchClockType.Overhead, false); }
        }

        [Browsable(false)]
        public string ODBCTime
        {
            get { return CompositeData.Clock.GetElapsedTime(OmniSearchClockType.ODBC, false); }
        }

        /// <summary>
        /// Resolves the target file, then asks the data object to write the current search under
        /// the configured display ID.
        /// </summary>
        public void SaveSearch(string directory, string xmlFilename, bool overwrite)
        {
            try
            {
                CompositeData.Clock.Start();
                WriteTrace("Begin Save Search");

                string fullFilename;
                // With no directory the filename is used as given. Otherwise ".xml" is appended:
                // directory "~/Saved" and name "q1" become the mapped folder plus "/q1.xml".
                if (string.IsNullOrEmpty(directory))
                    fullFilename = TranslatePath(xmlFilename);
                else
                    fullFilename = string.Format("{0}/{1}.xml", TranslatePath(directory), xmlFilename);

                CompositeData.PerformSaveSearch(fullFilename, _xmlID, overwrite);
            }
            catch (Exception e)
            {
                WriteException(e);
                // Rethrown after logging so the caller still sees the failure; the finally block
                // still writes the end trace and stops the clock.
                throw;
            }
            finally
            {
                WriteTrace("End Save Search");
                CompositeData.Clock.Stop();
            }
        }

        /// <summary>
        /// Builds the path the same way as SaveSearch, then loads the stored search; readOnly is
        /// passed through unchanged.
        /// </summary>
        public void LoadSearch(string directory, string xmlFilename, bool readOnly)
        {
            try
            {
                CompositeData.Clock.Start();
                WriteTrace("Begin Load Search");

                string fullFilename;
                if (string.IsNullOrEmpty(directory))
                    fullFilename = TranslatePath(xmlFilename);
                else
                    fullFilename = string.Format("{0}/{1}.xml", TranslatePath(directory), xmlFilename);

                CompositeData.PerformLoadSearch(fullFilename, readOnly);
            }
            catch (Exception e)
            {
                WriteException(e);
                throw;
            }
            finally
            {
                WriteTrace("End Load Search");
                CompositeData.Clock.Stop();
            }
        }

		public void ExecuteCountChangedEvent()
		{
			try
			{
				WriteTrace("Begin OnCountChanged event");

				// Pausing keeps time spent in page handlers out of the clock; the finally block
				// resumes it even when a handler throws.
				CompositeData.Clock.Pause();

				if(CountChanged != null)
				{
					CountChanged(this, EventArgs.Empty);
				}
			}
			catch(Exception e)
			{
				WriteException(e);
				throw;
			}
			finally
			{
				CompositeData.Clock.Resume();
				WriteTrace("End OnCountChanged event");
			}
		}

		public void WriteDebugOutput(string filename, object content)
		{
			// Only Control content can be written; any other object reaches the writer as null.
			OmniSearchDebug.Write(filename, content as Control);
		}

        /// <summary>
        /// On a first load CreateChildControls calls this, so the later OnPreRender call does
        /// nothing. On a postback only OnPreRender reaches it, after the control events have run.
        /// </summary>
        public void PreRenderControl() 
        {
            if (!_preRenderDone)
            {
                _preRenderDone = true;

                CompositeData.PerformEventCompleted(true);

                // Restores the last focused element only if nothing set focus explicitly during
                // this request.
                if (!_focusIsSet)
                    SetFocus();
            }
        }
        
		/// <summary>
		/// With a ScriptManager present, focus goes through it so it also applies to partial
		/// updates; otherwise Control.Focus is used. Non-controls are ignored and do not count as
		/// focus set.
		/// </summary>
		public void SetFocus(object obj)
		{
            Control control = obj as Control;
            if (control != null)
            {
                ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
                if (scriptManager != null)
                    scriptManager.SetFocus(control);
                else
                    control.Focus();

                _focusIsSet = true;
            }
		}

		/// <summary>
		/// Status hooks of the view; this web version does nothing with them.
		/// </summary>
		public void UpdateStatus(string msg)
		{
		}

		public void CheckStatus()
		{
		}

        /// <summary>
        /// Runs the task at once on the calling thread.
        /// </summary>
        public void ExecuteTask(Action task)
        {
            task();
        }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			if(!DesignMode)
			{
				try
				{
					WriteTrace("Begin OnInit");
					// Registering makes ASP.NET call SaveControlState and LoadControlState, which
					// carry the session key across postbacks.
					Page.RegisterRequiresControlState(this);
				}
				catch(Exception err)
				{
					WriteException(err);
					throw;
				}
				finally
				{
					WriteTrace("End OnInit");
				}
			}
		}

		/// <summary>
		/// Saves the session key. When the base class has state of its own, the two are combined in
		/// a Pair; otherwise the bare string is saved.
		/// </summary>
		protected override object SaveControlState()
		{
			object s = base.SaveControlState();

			if(s == null)
			{
				s = this.ControlStateID;
			}
			else
			{
				s = new Pair(s, this.ControlStateID);
			}

			return s;
		}

		/// <summary>
		/// Reverses SaveControlState: a Pair holds the base state and the key, while a plain string
		/// is the key alone.
		/// </summary>
		protected override void LoadControlState(object savedState)
		{
			if(savedState != null)
			{
				Pair p = savedState as Pair;

				if(p != null)
				{
					base.LoadControlState(p.First);

					this.ControlStateID = (string)p.Second;
				}
				else
				{
					this.ControlStateID = (string)savedState;
				}
			}
		}

		/// <summary>
		/// Generated on first read as "OmniSearch_", the ID, "_" and the current ticks, so separate
		/// instances and separate first visits get their own session entries.
		/// </summary>
		string ControlStateID
		{
            get
            {
                if (_controlStateID == null)
                    _controlStateID = string.Format("OmniSearch_{0}_{1}", this.ID, DateTime.Now.Ticks);

                return _controlStateID;
            }
            set { _controlStateID = value; }
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// The designer gets a fixed sample layout and never touches Page, Session or the
			// configuration.
			if (DesignMode)
			{
				CreateDesignModeControls();

				return;
			}

			try
			{
				CompositeData.Clock.Start();
				WriteTrace("Begin CreateChildControls");

                // Copies theme files into App_Themes when they are absent and registers the script
                // includes before the content is built.
                CreateDefaultTheme();
				
                LinkJavascriptFiles();

				// Also decides whether completion runs here, on a first load, or waits for
				// OnPreRender on a postback.
				bool isFirstLoad = !Page.IsPostBack;

				// Control tree built by the data object for the configured display ID; the return
				// value is cast to Control before it is added.
				_content = (Control)CompositeData.CreateRuntimeControl(_xmlID, isFirstLoad);

				Controls.Add(_content);

                if (isFirstLoad)
                    PreRenderControl();
			}
			catch(Exception e)
			{
				WriteException(e);
				throw;
			}
			finally
			{
				WriteTrace("End CreateChildControls");
				CompositeData.Clock.Stop();
			}
		}

		protected override void OnPreRender (EventArgs e)
		{
			if(!this.DesignMode)
			{
				try
				{
					CompositeData.Clock.Start();
					WriteTrace("Begin OnPreRender");

                    // Runs the once-only completion unless CreateChildControls already did it on a
                    // first load.
                    PreRenderControl();
				}
				catch(Exception err)
				{
					WriteException(err);
					throw;
				}
				finally
				{
					WriteTrace("End OnPreRender");
					CompositeData.Clock.Stop();
				}
			}

			base.OnPreRender (e);
		}

		protected override void OnUnload (EventArgs e)
		{
			if(!this.DesignMode)
			{
				try
				{
					CompositeData.Clock.Start();
					WriteTrace("Begin OnUnload");

					// Lets the data object release per-request references before the page goes
					// away.
					CompositeData.UnloadControl();
				}
				catch(Exception err)
				{
					WriteException(err);
					throw;
				}
				finally
				{
					WriteTrace("End OnUnload");
					CompositeData.Clock.Stop();
				}
			}

			base.OnUnload (e);
		}

		/// <summary>
		/// Replaces the default wrapper element with two nested divs: the outer one carries
		/// ClientID, and the inner one has a fixed id.
		/// </summary>
		public override void RenderBeginTag (HtmlTextWriter writer)
		{
			writer.Write(string.Format("<div id=\"{0}\"><div id=\"omniSearch-main\">", this.ClientID));
		}

		public override void RenderEndTag (HtmlTextWriter writer)
		{
			writer.Write("</div></div>");
		}

        /// <summary>
        /// Only app-relative paths starting with "~" are mapped to disk. Null, empty and other
        /// paths return unchanged: "~/cfg/s.xml" becomes a physical path, "C:/cfg/s.xml" stays as
        /// it is.
        /// </summary>
        string TranslatePath(string filename)
        {
            if (string.IsNullOrEmpty(filename) || filename[0] != '~')
                return filename;

            return this.Page.Request.MapPath(filename);
        }

		OmniSearchData CompositeData
		{
			get 
            {
                if (_compositeData == null)
                {
                    // Reuses the object stored under this instance's key by an earlier request;
                    // when there is none, a new one is stored.
                    _compositeData = (OmniSearchData)this.Page.Session[this.ControlStateID];

                    if (_compositeData == null)
                    {
                        this.Page.Session[this.ControlStateID] = _compositeData = new OmniSearchData();
                    }

                    // Runs at the first access in every request and binds the session object to
                    // this control instance, its configuration file and its theme.
                    _compositeData.Initialize(TranslatePath(_xmlConfigurationFile), this, _theme, null);

                    // A fresh binding resets the request's once-only flags.
                    _preRenderDone = false;
                    _focusIsSet = false;
                }

                return _compositeData;
            }
		}

		/// <summary>
		/// Builds a static preview with sample tree nodes and checkbox lists for the design
		/// surface; no configuration is read.
		/// </summary>
		void CreateDesignModeControls()
		{
			OmniSearchTable outer = new OmniSearchTable();

			outer.Style["font-size"] = "12px";
			outer.BorderColor = "grey";
			outer.Header = "OmniSearch - " + this.ID;

			Controls.Add(outer);

			OmniSearchTable mainTable;

			outer.AddRow().AddColumn(new Control[]{mainTable = new OmniSearchTable()});

			mainTable.Padding = 5;

			OmniSearchTable left = new OmniSearchTable();

			left.BorderColor = "grey";
			left.Header = "Available Column Criteria";

			mainTable.AddRow().AddColumn(new Control[]{left});

			OmniSearchTable right = new OmniSearchTable();

			right.BorderColor = "grey";
			right.Header = "Selected Column Criteria";
			right.Style["width"] = "100px";

			mainTable.AddColumn(new Control[]{right});

			TreeView tree = new TreeView();

			TreeNode parent = new TreeNode("Category 1");

			tree.Nodes.Add(parent);

			parent.ChildNodes.Add(new TreeNode("Column 1"));
			parent.ChildNodes.Add(new TreeNode("Column 2"));

			parent = new TreeNode("Category 2");

			tree.Nodes.Add(parent);

			parent.ChildNodes.Add(new TreeNode("Column 3"));
			parent.ChildNodes.Add(new TreeNode("Column 4"));

			tree.ShowLines = true;

			tree.ExpandAll();

			left.AddRow().AddColumn(new Control[]{tree});

			OmniSearchTable innerRight;

			right.AddRow().AddColumn(new Control[]{innerRight = new OmniSearchTable()});

			innerRight.AddRow().AddColumn(new Control[]{new LiteralControl("Column 1")});

			CheckBoxList list;

			innerRight.AddRow().AddColumn(new Control[]{list = new CheckBoxList()});

			list.Items.Add(new ListItem("Criteria a"));
			list.Items.Add(new ListItem("Criteria b"));
			list.Items.Add(new ListItem("Criteria c"));

			innerRight.AddRow().AddColumn(new Control[]{new LiteralControl("Column 3")});

			innerRight.AddRow().AddColumn(new Control[]{list = new CheckBoxList()});

			list.Items.Add(new ListItem("Criteria d"));
			list.Items.Add(new ListItem("Criteria e"));
		}

        /// <summary>
        /// Embedded theme resources, each with its path relative to App_Themes; the first row also
        /// serves as the marker that the theme was already copied.
        /// </summary>
        static string[,] _resourceNames = new string[,]
        {   
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.OmniSearch.css","Default/OmniSearch.css" },
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.down_arrow.gif","Default/images/down_arrow.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.grid_th_background_1.jpg","Default/images/grid_th_background_1.jpg"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.grid_th_background_2.jpg","Default/images/grid_th_background_2.jpg"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.omniSearch-p-ttl-topL.gif","Default/images/omniSearch-p-ttl-topL.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.omniSearch-p-ttl-topR.gif","Default/images/omniSearch-p-ttl-topR.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.panel_collapse.gif","Default/images/panel_collapse.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.panel_expand.gif","Default/images/panel_expand.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.panel_expand_active.gif","Default/images/panel_expand_active.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.panel_help.gif","Default/images/panel_help.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.progress.gif","Default/images/progress.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.search-topCap.gif","Default/images/search-topCap.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tab_left.gif","Default/images/tab_left.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tab_left_on.gif","Default/images/tab_left_on.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tab_right.gif","Default/images/tab_right.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tab_right_on.gif","Default/images/tab_right_on.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.textbox-background.gif","Default/images/textbox-background.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tree_collapse.gif","Default/images/tree_collapse.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tree_expand.gif","Default/images/tree_expand.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tree_item.gif","Default/images/tree_item.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.tree_visited_item.gif","Default/images/tree_visited_item.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.Default.images.up_arrow.gif","Default/images/up_arrow.gif"},
            {"Welnetix.OmniSearch.WebControls.App_Themes.OmniSearch-common.css","OmniSearch-common.css"}
        };

        void CreateDefaultTheme()
        {
            string root = this.Page.MapPath("~/App_Themes");

            // If the first target file exists, the whole copy is skipped, even when other files
            // are absent.
            if (File.Exists(string.Format("{0}/{1}", root, _resourceNames[0, 1]))) return;

            Assembly assembly = Assembly.GetAssembly(this.GetType());

            if (assembly == null) return;

            // Length counts both columns of the table, so halving it gives the rows: 46 cells give
            // 23 files.
            int length = _resourceNames.Length / 2;

            for (int i = 0; i < length; i++)
            {
                // A resource that is not found returns null and is skipped.
                Stream stream = assembly.GetManifestResourceStream(_resourceNames[i, 0]);

                if (stream != null)
                {
                    // Creates the target subfolder first, e.g. "Default/images" for
                    // "Default/images/tab_left.gif".
                    int j = _resourceNames[i, 1].LastIndexOf('/');

                    if (j != -1)
                    {
                        string dir = string.Format("{0}/{1}", root, _resourceNames[i, 1].Substring(0, j));

                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                    }

                    BinaryReader r = new BinaryReader(stream);
                    BinaryWriter w = new BinaryWriter(File.Create(string.Format("{0}/{1}", root, _resourceNames[i, 1])));

                    // Reads the whole resource in one call, sized by the stream length.
                    w.Write(r.ReadBytes((int)stream.Length));
                    w.Flush();
                    
                    w.Close();
                    r.Close();
                }
            }
        }

		internal void SetStyleSheet(OmniSearchData compositeData, string cssStyleSheet)
		{
            if (string.IsNullOrEmpty(cssStyleSheet))
			{
                // The default follows the theme: "Blue" gives "App_Themes/Blue/OmniSearch.css".
                cssStyleSheet = string.Format("App_Themes/{0}/OmniSearch.css", _theme);
			}

            // The common stylesheet link is added only when it is missing and is never changed
            // afterwards.
            HtmlLink link = FindHtmlLink(compositeData.CommonCssID);

            if (link == null)
            {
                CreateHtmlLink(compositeData.CommonCssID, "App_Themes/OmniSearch-common.css");
            }

            // The theme link is created, or repointed if it is already in the header, so a later
            // call switches the stylesheet.
            link = FindHtmlLink(compositeData.CssID);

            if (link == null)
            {
                CreateHtmlLink(compositeData.CssID, cssStyleSheet);
            }
            else
            {
                link.Href = cssStyleSheet;
            }
		}

        void SetFocus()
        {
            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
            if (scriptManager != null && scriptManager.EnablePartialRendering)
            {
                // On submit, the script registered in LinkJavascriptFiles fills __LASTFOCUS with
                // the id of the active element.
                string lastFocusID = Page.Request["__LASTFOCUS"];
                if (lastFocusID != null)
                {
                    // Drops everything up to and including the first underscore before searching
                    // _content: "ctl00_price" is looked up as "price". With no underscore, IndexOf
                    // gives -1 and the whole id is used.
                    Control control = _content.FindControl(lastFocusID.Substring(lastFocusID.IndexOf('_') + 1));
                    if (control != null)
                    {
                        scriptManager.SetFocus(control);
                    }
                }
            }
        }

        void RegisterScript(string key, string resourceName)
        {
            // Each key is registered once, so several instances on one page share one script tag;
            // the URL points at an embedded resource of this assembly.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered(key))
            {
                Page.ClientScript.RegisterClientScriptInclude(
                    key,
                    Page.ClientScript.GetWebResourceUrl(this.GetType(), string.Format("Welnetix.OmniSearch.WebControls.Resources.{0}", resourceName)));
            }
        }

		void LinkJavascriptFiles()
		{
            RegisterScript("omniSearchWebSliderScript", "OmniSearchWebSlider.js");
            RegisterScript("omniSearchAutoCompleteScript", "OmniSearchAutoComplete.js");
            RegisterScript("omniSearchExtrasScript", "OmniSearchExtras.js");

            Type type = this.GetType();

            // Uses a fixed type and key, so the page emits this startup script only once, however
            // many instances it holds.
            Page.ClientScript.RegisterStartupScript(type, "omniSearchCriteriaTree", "<script language=javascript>changeCriteriaTree();</script>");

            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
            // Last-focus tracking matters only for partial-page updates, where SetFocus() later
            // reads the posted value.
            if (scriptManager != null && scriptManager.EnablePartialRendering)
            {
                if (!Page.ClientScript.IsOnSubmitStatementRegistered(type, "omniSearchSetFocus"))
                    Page.ClientScript.RegisterOnSubmitStatement(type, "omniSearchSetFocus", "try{document.getElementById('__LASTFOCUS').value=document.activeElement.id;} catch(e) {}");
            }
		}

		void WriteTrace(string msg)
		{
			WriteTrace(this.ToString(), msg);
		}

		void WriteTrace(string category, string msg)
		{
			// The category gets the control ID in parentheses: with ID "search1" it ends in
			// "(search1)".
			category = string.Format("{0}({1})", category, this.ID);

			Page.Trace.Warn(category, msg);

			msg = string.Format("{0} {1}", category, msg);

			// Reads the field rather than CompositeData, so tracing never creates or initializes
			// the session data; until that data exists, the static writer receives null.
			if (_compositeData != null)
			{
				_compositeData.WriteDebug(msg);
			}
			else
			{
				OmniSearchData.WriteDebug(null, msg);
			}
		}

		void WriteException(Exception e)
		{
			// Uses the field for the same reason as WriteTrace, so logging an exception never
			// creates session data.
			if(_compositeData != null)
			{
				_compositeData.WriteException(e);
			}
			else
			{
				OmniSearchData.WriteException(null, e);
			}
		}

		private HtmlLink FindHtmlLink(string htmlID)
		{
			HtmlLink link = null;

			// Searches only direct children of the page header; a match by ID that is not an
			// HtmlLink gives null.
			foreach(Control c in this.Page.Header.Controls)
			{
				if(c.ID == htmlID)
				{
					link = c as HtmlLink;

					break;
				}
			}

			return link;
		}

		private void CreateHtmlLink(string id, string hRef)
		{
			HtmlLink link = new HtmlLink();

			link.EnableViewState = false;

			link.ID = id;
			link.Attributes["rel"] = "stylesheet";
			link.Attributes["type"] = "text/css";
			link.Href = hRef;

			// The header check comes before the add and gives a clear message when the page head
			// lacks runat="server".
			if(this.Page.Header == null)
			{
				throw new Exception("Header with runat=\"server\" is required to use OmniSearch.");
			}

			this.Page.Header.Controls.Add(link);
		}
	}
}
