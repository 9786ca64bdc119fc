/*
 * Provides a base ASP.NET composite control that routes the page lifecycle into overridable hooks:
 * OnInit calls InitControl, OnLoad calls LoadControl, CreateChildControls calls
 * CreateRuntimeModeControls with the shared OmniSearchData, OnPreRender calls PreRenderControl,
 * OnUnload calls UnloadControl, and the begin and end tag overrides call the render hooks. In
 * design mode each lifecycle override only calls the base (plus a placeholder label for child
 * creation), so no data is fetched and nothing is traced. The OmniSearchData object comes from
 * GetCompositeData on first use and is cached; its Clock is started and stopped around child
 * creation, pre-render and unload, and paused while CountChanged handlers run. Every runtime
 * lifecycle step writes begin and end trace lines, and any exception is logged and then rethrown.
 * Helpers map "~" paths to physical paths and find or add stylesheet links in the page header.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI.HtmlControls;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// The base class for other ASP.NET composite(s) in the Composite Search toolset.
    /// </summary>
    public class OmniSearchComposite : CompositeControl, INamingContainer
    {
        // Note that this object is used and held at the top level.

        protected string _xmlID;
        /// <summary>
        /// Cached result of GetCompositeData; it stays null until CompositeData is first read,
        /// which lets WriteTrace and WriteException check it without forcing its creation.
        /// </summary>
        private OmniSearchData _compositeData = null;
        /// <summary>
        /// Set to true at runtime at the start of CreateChildControls, before the base creation
        /// runs, so it is already true if child creation later throws; design mode never sets it.
        /// </summary>
        private bool _created = false;

        /* Hide the external attributes that we dont need
         */
        [Browsable(false)]
        public override string AccessKey
        {
            get
            {
                return base.AccessKey;
            }
            set
            {
                base.AccessKey = value;
            }
        }
        /// <summary>
        /// Like AccessKey above, Browsable(false) only hides these style properties from the
        /// designer's property grid; each override passes straight through to the base, so values
        /// set in markup or code still take effect.
        /// </summary>
        [Browsable(false)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        [Browsable(false)]
        public override System.Drawing.Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }
        [Browsable(false)]
        public override System.Web.UI.WebControls.BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        [Browsable(false)]
        public override System.Web.UI.WebControls.Unit BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }
        [Browsable(false)]
        public override string CssClass
        {
            get
            {
                return base.CssClass;
            }
            set
            {
                base.CssClass = value;
            }
        }
        [Browsable(false)]
        public override bool EnableTheming
        {
            get
            {
                return base.EnableTheming;
            }
            set
            {
                base.EnableTheming = value;
            }
        }
        /// <summary>
        /// Only a getter is overridden because the base Font property is read-only; its
        /// sub-properties can still be changed through the returned FontInfo.
        /// </summary>
        [Browsable(false)]
        public override System.Web.UI.WebControls.FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }
        [Browsable(false)]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        [Browsable(false)]
        public override System.Web.UI.WebControls.Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }
        [Browsable(false)]
        public override string SkinID
        {
            get
            {
                return base.SkinID;
            }
            set
            {
                base.SkinID = value;
            }
        }
        [Browsable(false)]
        public override System.Web.UI.WebControls.Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }


        /// <summary>
        /// Backing delegate for CountChanged; the explicit add and remove accessors let
        /// OnCountChanged test it for null and invoke it directly.
        /// </summary>
        private EventHandler _countChanged = null;
        public event EventHandler CountChanged
        {
            add { _countChanged += value; }
            remove { _countChanged -= value; }
        }

        /// <summary>
        /// Raises CountChanged, substituting this control when sender is null; with no subscribers
        /// it does nothing beyond the trace and clock calls. The clock is paused before the
        /// handlers and resumed in finally, so it resumes even when a handler throws, and the
        /// exception is logged and rethrown with its original stack. Reading CompositeData here
        /// calls GetCompositeData on first use.
        /// </summary>
        [Description("Event that will be triggered whenever there is a change in the qualify count")]
        public virtual void OnCountChanged(object sender, EventArgs e)
        {
            try
            {
                WriteTrace("Begin OnCountChanged event");
                CompositeData.Clock.Pause();
                if (_countChanged != null)
                {
                    if (sender == null) sender = this;
                    _countChanged(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                CompositeData.Clock.Resume();
                WriteTrace("End OnCountChanged event");
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////
        //
        //          Public Properties
        //
        /// <summary>
        /// Get the composite data.
        /// </summary>
        public OmniSearchData CompositeData
        {
            // The first read calls GetCompositeData and caches the result. The base
            // GetCompositeData throws, so a descendant must override it; CreateChildControls,
            // OnPreRender, OnUnload and OnCountChanged all read this property at runtime. If the
            // override returns null, the next read calls it again.
            get
            {
                if (_compositeData == null)
                {
                    _compositeData = GetCompositeData();
                }
                return _compositeData;
            }
        }

        /// <summary>
        /// Get if it's created already
        /// </summary>
        internal bool Created
        {
            get { return _created; }
        }

        protected void EnsureChildEntries()
        {
        }

        /// <summary>
        /// Hides the base method so other classes in this assembly can force child creation; an
        /// invisible control skips the call and builds no children.
        /// </summary>
        internal void EnsureChildControls()
        {
            // Make this function available to composite objects. 
            if (this.Visible == true)
            {
                // Theoretically this only needs to be called at the top level, but child methods like OmniSearchDataSource.OnDataBinding 
                // need to have child controls available for data binding, but the BaseCompositeProperty.EnsureChildControls is never 
                // called like with ASP.NET controls at the child levels.
                base.EnsureChildControls();
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////
        //
        //          Protected Overrides for CompositeControl
        //
        /// <summary>
        /// OnInit must be overridden and must call InitControl
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // In design mode only the base runs: no InitControl, no trace and no data access. The
            // other lifecycle overrides follow the same pattern.
            if (this.DesignMode)
            {
                base.OnInit(e);
                return;
            }

            try
            {
                // InitControl does not do very much in the base object. Be kind to overrides in descendents
                // and call base.InitControl()
                WriteTrace("Begin OnInit");
                // The base runs first, so Init event handlers fire before InitControl.
                base.OnInit(e);
                InitControl();
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                WriteTrace("End OnInit");
            }
        }

        /// <summary>
        /// OnLoad must be overridden and must call LoadControl
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            try
            {
                // LoadControl does not do very much in the base object. Be kind to overrides in descendents
                // and call base.LoadControl()
                WriteTrace("Begin OnLoad");
                // The base runs first, so Load event handlers fire before LoadControl.
                base.OnLoad(e);
                LoadControl();
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                WriteTrace("End OnLoad");
            }
        }

        /// <summary>
        /// CreateChildControls calls CreateDesignModeControls in design mode
        /// or CreateRuntimeModeControls at runtime.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (this.DesignMode)
            {
                // Design mode shows only the placeholder label from CreateDesignModeControls;
                // CreateRuntimeModeControls and the clock are never used there.
                base.CreateChildControls();
                CreateDesignModeControls();
                return;
            }

            try
            {
                // This is the real meat. After this function the values of the properties are 
                // tracked with ASP.NET ViewState functionality.
                CompositeData.Clock.Start();
                // The Clock.Start call above has already forced GetCompositeData, so the data
                // object exists before the flag is set, and the same object is passed to
                // CreateRuntimeModeControls.
                _created = true;
                WriteTrace("Begin CreateChildControls");
                base.CreateChildControls();
                CreateRuntimeModeControls(CompositeData);
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                WriteTrace("End CreateChildControls");
                // Stopped in finally, so the Start above is always matched even when creation
                // throws; OnPreRender and OnUnload pair their calls the same way.
                CompositeData.Clock.Stop();
            }
        }

        /// <summary>
        /// OnPreRender must be overridden and must call PreRenderControl
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            if (this.DesignMode)
            {
                base.OnPreRender(e);
                return;
            }

            try
            {
                // Composite(s) has some properties that can change (and have changed lead up to this point) and 
                // should be detected before anything renders to the output. Override PreRenderControl and keep
                // in mind that the UI information may have already been sent to the browser based on prior property values.
                CompositeData.Clock.Start();
                WriteTrace("Begin OnPreRender");
                // PreRenderControl runs before base.OnPreRender, so its changes are in place
                // before PreRender event handlers run.
                PreRenderControl();
                base.OnPreRender(e);
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                WriteTrace("End OnPreRender");
                CompositeData.Clock.Stop();
            }
        }

        /// <summary>
        /// RenderBeginTag must be overridden and must call RenderControlBeginTag
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // Replaces the WebControl outer tag; the base hooks write nothing, so no wrapping
            // element is rendered unless a descendant writes one.
            RenderControlBeginTag(writer);
        }

        /// <summary>
        /// RenderEndTag must be overridden and must call RenderControlEndTag
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            RenderControlEndTag(writer);
        }

        /// <summary>
        /// OnUnload must be overridden and must call UnloadControl.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnload(EventArgs e)
        {
            if (this.DesignMode)
            {
                base.OnUnload(e);
                return;
            }

            try
            {
                // This function happens after the child(ren) post back to the parent and all of the 
                // post processing has occured.
                CompositeData.Clock.Start();
                WriteTrace("Begin OnUnload");
                // UnloadControl runs before base.OnUnload raises the Unload event.
                UnloadControl();
                base.OnUnload(e);
            }
            catch (System.Exception ex)
            {
                WriteException(ex);
                throw;
            }
            finally
            {
                WriteTrace("End OnUnload");
                CompositeData.Clock.Stop();
            }
        }


        /// <summary>
        /// Translate ~/ to absolute path
        /// </summary>
        /// <param name="filename"></param>
        public string TranslatePath(string filename)
        {
            // Null, empty, or any path not starting with '~' comes back unchanged;
            // "~/search/a.xml" is mapped through the current request to a physical path on the
            // server, so Page and its Request must be available.
            if (string.IsNullOrEmpty(filename) || filename[0] != '~')
                return filename;

            return Page.Request.MapPath(filename);
        }

        /// <summary>
        ///  Trace Write
        /// </summary>
        public void WriteTrace(string msg)
        {
            // Uses the control's full type name from ToString as the category.
            WriteTrace(ToString(), msg);
        }
        public void WriteTrace(string category, string msg)
        {
            // The category becomes, for a control with ID "search1",
            // "Welnetix.OmniSearch.Configuration.OmniSearchComposite(search1)". Page must be set,
            // so tracing only works once the control is on a page.
            category = string.Format("{0}({1})", category, this.ID);

            Page.Trace.Warn(category, msg);

            // Also write to the debug output.
            msg = string.Format("{0} {1}", category, msg);
            // Uses the cached data object when it exists and otherwise the static overload with
            // null, so tracing never triggers GetCompositeData.
            if (_compositeData != null)
            {
                _compositeData.WriteDebug(msg);
            }
            else
            {
                OmniSearchData.WriteDebug(null, msg);
            }
        }

        public HtmlLink FindHtmlLink(string htmlID)
        {
            // Searches only the direct children of Page.Header and returns the first whose ID
            // matches; a null ID, no match, or a match that isn't an HtmlLink all give null.
            HtmlLink link = null;
            if (htmlID != null)
            {
                foreach (Control child in Page.Header.Controls)
                {
                    if (child.ID == htmlID)
                    {
                        link = ((child as HtmlLink));
                        break;
                    }
                }
            }
            return link;
        }
        public void CreateHtmlLink(string id, string hRef)
        {
            // Adds a stylesheet link to the page header without checking for an existing control
            // with the same ID; FindHtmlLink can be called first to avoid adding it twice. View
            // state is off, so the link's attributes aren't saved across postbacks.
            HtmlLink link = new HtmlLink();

            link.EnableViewState = false;
            link.ID = id;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            link.Href = hRef;

            Page.Header.Controls.Add(link);
        }

        public virtual void SaveSearch(string xmlFilename, bool overwrite)
        {
        }
        public virtual void LoadSearch(string xmlFilename, bool readOnly)
        {
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////
        //
        //  Virtual Functions
        //
        protected virtual OmniSearchData GetCompositeData()
        {
            // Descendants must override this; the base throws, which makes any read of
            // CompositeData fail.
            throw (new Exception("Method not implemented (GetCompositeData)"));
        }
        protected virtual void InitControl()
        {
            // To prevent infinite loops, be kind to overrides and call base.InitControl()
        }
        protected virtual void LoadControl()
        {
            // To prevent infinite loops, be kind to overrides and call base.LoadControl()
        }
        protected virtual void CreateDesignModeControls()
        {
            // To prevent infinite loops, be kind to overrides and call base.CreateDesignModeControls()
            string typeName = ToString().Substring(ToString().LastIndexOf('.') + 1);
            // typeName keeps the text after the last '.', so
            // "Welnetix.OmniSearch.Configuration.OmniSearchComposite" gives "OmniSearchComposite";
            // the label shows it in bold followed by the control ID as a designer placeholder.
            Label label = new Label();
            label.BackColor = System.Drawing.Color.WhiteSmoke;
            label.BorderStyle = BorderStyle.Ridge;
            label.BorderWidth = 1;
            label.Text = string.Format("<b>{0}</b> - {1}", typeName, ID);
            label.Style["font-family"] = "Arial, Helvetica, sans-serif, Verdana";
            label.Style["font-size"] = "11px";
            label.Style["Padding"] = "5px";

            Controls.Add(label);
        }
        /// <summary>
        /// Receives the same object that CompositeData returns; the base adds no controls.
        /// </summary>
        protected virtual void CreateRuntimeModeControls(OmniSearchData compositeData)
        {
            // To prevent infinite loops, be kind to overrides and call base.CreateRuntimeModeControls()
        }
        protected virtual void PreRenderControl()
        {
            // To prevent infinite loops, be kind to overrides and call base.PreRenderControl()
        }
        protected virtual void RenderControlBeginTag(HtmlTextWriter writer)
        {
            // To prevent infinite loops, be kind to overrides and call base.RenderControlBeginTag()
        }
        protected virtual void RenderControlEndTag(HtmlTextWriter writer)
        {
            // To prevent infinite loops, be kind to overrides and call base.RenderControlEndTag()
        }
        protected virtual void UnloadControl()
        {
            // To prevent infinite loops, be kind to overrides and call base.UnloadControl()
        }
        /// <summary>
        /// Default mechanism of fetching the criteria; can be overridden in special circumstances.
        /// The base implementation returns no criteria.
        /// </summary>
        /// <param name="compositeData"></param>
        /// <param name="caller"></param>
        /// <returns></returns>
        protected virtual string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller)
        {
            // To prevent infinite loops, be kind to overrides and call base.GetCriteria()
            return null;
        }

        /// <summary>
        /// Get the row count; the base implementation returns -1.
        /// </summary>
        /// <param name="compositeData"></param>
        protected virtual long GetRowCount(OmniSearchData compositeData)
        {
            // To prevent infinite loops, be kind to overrides and call base.GetRowCount()
            // Just setup the default case
            return -1;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////
        //
        //  Private "Ease of Use" functions
        //
        /// <summary>
        /// Write the exception to the console
        /// </summary>
        protected void WriteException(System.Exception e)
        {
            // Like WriteTrace, falls back to the static overload, so reporting an exception never
            // calls GetCompositeData, which may be the very call that failed.
            if (_compositeData != null)
            {
                _compositeData.WriteException(e);
            }
            else
            {
                OmniSearchData.WriteException(null, e);
            }
        }
    }
}
