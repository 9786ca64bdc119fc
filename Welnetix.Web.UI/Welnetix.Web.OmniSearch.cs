/*
 * Holds the state behind an OmniSearch web control: a lazily loaded configuration, the panels in
 * use, one cached ODBC command per connection ID, a timing clock and a SQL trace. The owning
 * OmniSearchEngine resets clock, trace and flags with PreCreateCompositeControls, builds the
 * content with CreateOmniSearchControls, and finishes with PostCreateCompositeControls, which on
 * first load also runs the once-per-cycle pre-render step. Panels and controls call back in to run
 * SQL, find panels and build criteria. After each action, PerformEventCompleted rebuilds the
 * combined criteria from every panel, recounts rows and raises the count-changed event. Literal
 * text registered with AddReplacementText has its %TOKEN% placeholders filled in just before
 * rendering.
 */
using System;
using System.Collections.Generic;

namespace Welnetix.Web.UI
{
    /// <summary>
    /// Serializable, but the engine, content control, ODBC commands and replacement literals are
    /// marked NonSerialized. After deserialization, Composite must be set again before any member
    /// that uses the engine is called.
    /// </summary>
    [Serializable]
    public class OmniSearchData
    {
        // *****************************************************************************
        public static String PanelTitleCss = "omniSearch-p-ttl omniSearch-p-ttlX";
        public static String PanelTopTextCss = "omniSearch-p-topTxt omniSearch-p-topTxtX";
        public static String PanelHelpTextCss = "omniSearch-p-hlpTxt omniSearch-p-hlpTxtX";
        public static String PanelCenterTextCss = "omniSearch-p-ctrTxt omniSearch-p-ctrTxtX";
        public static String PanelContentCss = "omniSearch-p-con omniSearch-p-conX";
        public static String PanelBottomTextCss = "omniSearch-c-btmTxt omniSearch-c-btmTxtX";
        public static String PanelTabTopLeftTitle = "omniSearch-tab-topL-ttl";
        public static String PanelTabTopTitle = "omniSearch-tab-top-ttl";
        public static String PanelTabTopRightTitle = "omniSearch-tab-topR-ttl";
        public static String PanelTabSeparator = "omniSearch-tab-sep";
        public static String PanelTabActive = "omniSearch-tab-act";
        public static String PanelTabBody = "omniSearch-tab-bdy";
        public static String PanelTabBottom = "omniSearch-tab-btm";
        public static String ControlTitleCss = "omniSearch-c-ttl omniSearch-c-ttlX";
        public static String ControlTopTextCss = "omniSearch-c-topTxt omniSearch-c-topTxtX";
        public static String ControlHelpTextCss = "omniSearch-c-hlpTxt omniSearch-c-hlpTxtX";
        public static String ControlContentCss = "omniSearch-c-con omniSearch-c-conX";
        public static String ControlCenterTextCss = "omniSearch-c-ctrTxt omniSearch-c-ctrTxtX";
        public static String ControlBottomTextCss = "omniSearch-c-btmTxt omniSearch-c-btmTxtX";
        public static String ControlValueCss = "omniSearch-c-val omniSearch-c-valX";
        public static String ControlCountCss = "omniSearch-c-cnt omniSearch-c-cntX";
        public static String CloseHelpCss = "omniSearch-close-hlp";
        /// <summary>
        /// Panel ID under which CreateExternalTracePanel looks for an existing trace panel before
        /// it creates one.
        /// </summary>
        public static String OmniSearchTracePanel = "OmniSearch_TracePanel";

        // *****************************************************************************
        public static String TOKEN_CRITERIA = "%CRITERIA%";
        /// <summary>
        /// Placeholders in literal text that PerformTokenReplacement fills in. %CRITERIA% is
        /// substituted only in the SQL of the sqlResultSet control, by the Sql property.
        /// </summary>
        public static String TOKEN_DISPLAYVALUE = "%DISPLAYVALUE%";
        public static String TOKEN_VALUE = "%VALUE%";
        public static String TOKEN_LATITUDE = "%LATITUDE%";
        public static String TOKEN_LONGITUDE = "%LONGITUDE%";
        public static String TOKEN_DISTANCE = "%DISTANCE%";
        public static String TOKEN_COUNT = "%COUNT%";
        public static String TOKEN_ODBC_TIME = "%ODBC_TIME%";
        public static String TOKEN_OMNISEARCH_TIME = "%OMNISEARCH_TIME%";
        public static String TOKEN_TOTAL_TIME = "%TOTAL_TIME%";
        public static String TOKEN_CUMULATIVE_ODBC_TIME = "%CUMULATIVE_ODBC_TIME%";
        public static String TOKEN_CUMULATIVE_OMNISEARCH_TIME = "%CUMULATIVE_OMNISEARCH_TIME%";
        public static String TOKEN_CUMULATIVE_TOTAL_TIME = "%CUMULATIVE_TOTAL_TIME%";
        /// <summary>
        /// Has no closing part, so it matches only the opening of a %COUNT_STRING(zero,one,many)
        /// token. ReplaceCountString then parses the argument list up to the next ')'.
        /// </summary>
        public static String TOKEN_COUNT_STRING = "%COUNT_STRING(";  // Token to look for
        /// <summary>
        /// An always-true and an always-false SQL predicate. CRITERIA_NONE replaces %CRITERIA% when
        /// no panel contributed any criteria, so an empty search returns no rows instead of every
        /// row.
        /// </summary>
        public static String CRITERIA_ALL = "1 = 1";
        public static String CRITERIA_NONE = "1 = 0";

        // *****************************************************************************
        // Properties
        // *****************************************************************************
        public String CommonStyleSheet
        {
            // A fixed relative path, independent of the theme, so the common sheet is shared by
            // all themes.
            get { return "App_Themes/OmniSearch-common.css"; }
        }

        // *****************************************************************************
        public String DefaultStyleSheet
        {
            // Theme-specific paths are built from the engine's Theme. For example, Theme "Blue"
            // gives "App_Themes/Blue/OmniSearch.css". The getter dereferences _composite, so
            // Composite must already be set.
            get { return String.Format("App_Themes/{0}/OmniSearch.css", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultCollapseImage
        {
            get { return String.Format("App_Themes/{0}/images/tree_collapse.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultExpandImage
        {
            get { return String.Format("App_Themes/{0}/images/tree_expand.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultNoExpandImage
        {
            get { return String.Format("App_Themes/{0}/images/tree_item.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultSelectedImage
        {
            get { return String.Format("App_Themes/{0}/images/tree_visited_item.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultMinimizeImage
        {
            get { return String.Format("App_Themes/{0}/images/minimize.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultMaximizeImage
        {
            get { return String.Format("App_Themes/{0}/images/maximize.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultPanelHelpImage
        {
            get { return String.Format("App_Themes/{0}/images/panel_help.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultPanelCloseImage
        {
            get { return String.Format("App_Themes/{0}/images/panel_close.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultPanelCollapseImage
        {
            get { return String.Format("App_Themes/{0}/images/panel_collapse.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultPanelExpandImage
        {
            get { return String.Format("App_Themes/{0}/images/panel_expand.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public String DefaultProgressImage
        {
            get { return String.Format("App_Themes/{0}/images/progress.gif", _composite.Theme); }
        }

        // *****************************************************************************
        public long RowCount
        {
            // The value last computed by PerformEventCompleted, not a live count. It stays 0 until
            // the first event completes.
            get { return _rowCount; }
        }

        // *****************************************************************************
        public String Criteria
        {
            // Null when no panel produced criteria. That is the form GetCriteria returns for an
            // empty builder.
            get { return _criteria; }
        }

        // *****************************************************************************
        public String Sql
        {
            get
            {
                // Uses the first sqlResultSet control found across the panels, in panel order.
                controlsTypeControl controlData = FindControl(ItemChoiceType2.sqlResultSet);
                if (controlData == null)
                    return null;
                // Inserts the current criteria into every %CRITERIA% in the configured SQL. For
                // example, "select * from t where %CRITERIA%" with no criteria becomes "select *
                // from t where 1 = 0".
                return ((sqlResultSetType)controlData.Item).sql.Text.Replace(TOKEN_CRITERIA, (Criteria == null ? CRITERIA_NONE : Criteria));
            }
        }

        // *****************************************************************************
        public OmniSearchExportAttribute ExportAttribute
        {
            get
            {
                // Unlike Sql, which returns null, this throws when no export control or attribute
                // exists. ExportSearch therefore fails loudly when exporting is not configured.
                controlsTypeControl controlData = FindControl(ItemChoiceType2.exportResultSet);
                if (controlData == null)
                    throw new Exception("No Export Resultset control");
                OmniSearchExportAttribute exportAttribute = ((exportResultSetType)controlData.Item).ExportAttribute;
                if (exportAttribute == null)
                    throw new Exception("No Export Attributes");

                // The attribute is pushed the current criteria and this object on every read, so
                // an export always sees the latest search state.
                exportAttribute.SetCriteria((Criteria == null ? CRITERIA_NONE : Criteria));
                exportAttribute.CompositeData = this;
                return exportAttribute;
            }
        }

        // *****************************************************************************
        public String UniqueControlID
        {
            get
            {
                // Reading this property has a side effect: each read advances the counter and
                // yields a new ID. With engine ID "Search1", successive reads give "Search1_1",
                // then "Search1_2". Store the value if it is needed twice.
                _controlCount++;
                return String.Format("{0}_{1}", _composite.ID, _controlCount);
            }
        }

        // *****************************************************************************
        public configsConfig Configuration
        {
            get
            {
                // Loaded once, then cached. _configuration is not NonSerialized, so the cached
                // value is kept when this object is serialized.
                if (_configuration == null)
                {
                    // Two sources exist. Without an XML configuration file, a default
                    // configuration is generated from the data source file and table name. With
                    // one, the entry named by XmlConfigurationID is read from that file.
                    if (String.IsNullOrEmpty(_composite.XmlConfigurationFile))
                    {
                        if (String.IsNullOrEmpty(_composite.DataSourceFile))
                            throw new Exception("No Datasource file");
                        if (String.IsNullOrEmpty(_composite.TableName))
                            throw new Exception("No table name");

                        String errorMsg = null;
                        configs configs = null;
                        // The template call reports failure through its return value and errorMsg.
                        // That message is thrown unchanged.
                        if (!new OmniSearchTemplates().DefaultConfigsTemplate(_composite.TranslatePath(_composite.DataSourceFile), _composite.TableName, _composite.DisplayFormat, ref configs, ref errorMsg))
                            throw new Exception(errorMsg);

                        if ((configs == null) || (configs.config == null) || (configs.config.Length == 0))
                            throw new Exception("No configuration");

                        // Only the first generated config entry is used.
                        _configuration = configs.config[0];
                    }
                    else
                    {
                        _configuration = configs.Read(_composite.TranslatePath(_composite.XmlConfigurationFile), _composite.XmlConfigurationID);
                    }
                }
                return _configuration;
            }
        }

        // *****************************************************************************
        public bool GlobalTracing
        {
            // Tracing is off when the configuration has no global section.
            get { return ((Configuration.global != null) && Configuration.global.tracing); }
        }

        // *****************************************************************************
        public OmniSearchClock Clock
        {
            get { return _clock; }
        }

        // *****************************************************************************
        public OmniSearchTrace Trace
        {
            get { return _trace; }
        }

        // *****************************************************************************
        public OmniSearchEngine Composite
        {
            set { _composite = value; }
        }

        // *****************************************************************************
        protected OmniSearchClock _clock = new OmniSearchClock();
        /// <summary>
        /// Created once with the object and reset, not replaced, by PreCreateCompositeControls and
        /// RecreatePanelControls. Timings can therefore accumulate across calls.
        /// </summary>
        protected OmniSearchTrace _trace = new OmniSearchTrace();

        // Fields
        protected long _rowCount;
        protected String _criteria;
        /// <summary>
        /// Counter behind UniqueControlID. It is never reset, so IDs stay unique for this object's
        /// lifetime.
        /// </summary>
        protected int _controlCount;
        protected configsConfig _configuration;
        [NonSerialized]
        private OmniSearchEngine _composite;
        /// <summary>
        /// Panels in use, in the order they were added. Row count, criteria and control lookups all
        /// take the first match in this order.
        /// </summary>
        protected List<panelsTypePanel> _panelList = new List<panelsTypePanel>();
        /// <summary>
        /// Header link IDs assigned by SetStyleSheet on first use. Later calls find the existing
        /// links through them.
        /// </summary>
        protected String _commonCssID;
        protected String _cssID;
        [NonSerialized]
        private System.Web.UI.Control _content;
        [NonSerialized]
        private Dictionary<String, System.Data.Odbc.OdbcCommand> _commandList = new Dictionary<String, System.Data.Odbc.OdbcCommand>();
        [NonSerialized]
        private List<System.Web.UI.LiteralControl> _replacementText;
        /// <summary>
        /// Guards for the pre-render step. _preRenderDone makes PreRenderCompositeControls run
        /// once, and _focusIsSet stops automatic focus from overriding an explicit SetFocus call.
        /// </summary>
        private bool _focusIsSet;
        private bool _preRenderDone;
        
        // *******************************************************************************
        // Main interface used by all composite controls.
        // *******************************************************************************
        protected internal OmniSearchData()
        {
        }

        // *******************************************************************************
        public void PreCreateCompositeControls()
        {
            // Starts timing a fresh build.
            _clock.Reset();
            _clock.Start();

            // Both flags are cleared so a repeated build runs pre-render and focus handling again.
            _trace.Reset();

            // In case this gets called again
            _preRenderDone = _focusIsSet = false;
        }

        // *******************************************************************************
        public void PostCreateCompositeControls()
        {
            // Finishes creation before the clock stops, so the first-load pre-render work is
            // included in the timing.
            PerformCreateCompleted();

            _clock.Stop();
        }

        // *******************************************************************************
        public void PreRenderCompositeControls()
        {
            // Can be reached both from PerformCreateCompleted on first load and from the engine's
            // own pre-render. The flag makes the second call a no-op.
            if (_preRenderDone)
                return;
            else
                _preRenderDone = true;

            // The order matters. Criteria and row count are refreshed first, so the token pass
            // sees the current count and timings, and focus is restored last.
            PerformEventCompleted(new OmniSearchEventArgs(this, EventType.Initialized, true));
            PerformTokenReplacement();
            if (!_focusIsSet)
                SetFocus();
        }

        // *******************************************************************************
        public System.Web.UI.Control CreateOmniSearchControls()
        {
            // Fails early when the configuration defines no displays, before any panel is built.
            if (Configuration.displays == null)
                throw new Exception("No controls to display");

            // Only call for Search Composite
            CreatePanelControls();
            // Null when the engine is not an OmniSearch, because CreatePanelControls then builds
            // nothing.
            return _content;
        }

        // *******************************************************************************
        public void Refresh()
        {
            _clock.Start();
            // The clock is started and stopped around the rebuild, so its time is added to the
            // running totals.
            RecreatePanelControls();
            _clock.Stop();
        }

        // *******************************************************************************
        public void SaveSearch(String xmlFilename, bool overwrite)
        {
            _clock.Start();

            // Only called from OmniSearch
            OmniSearch search = _composite as OmniSearch;
            // Writes nothing when the engine is not an OmniSearch, but SaveSearchCalled is still
            // raised.
            if (search != null)
                Configuration.SaveSearch(search.DisplayID, _panelList).Write(xmlFilename, overwrite);
            PerformEventCompleted(new OmniSearchEventArgs(this, EventType.SaveSearchCalled));

            _clock.Stop();
        }

        // *******************************************************************************
        public System.Xml.XmlDocument SaveSearch()
        {
            _clock.Start();

            System.Xml.XmlDocument xdoc = null;

            // Only called from OmniSearch
            OmniSearch search = _composite as OmniSearch;
            // xdoc stays null when the engine is not an OmniSearch, and the caller receives null.
            if (search != null)
                xdoc = Configuration.SaveSearch(search.DisplayID, _panelList).Write();
            PerformEventCompleted(new OmniSearchEventArgs(this, EventType.SaveSearchCalled));

            _clock.Stop();
            return xdoc;
        }

        // *******************************************************************************
        public void ReadSearch(String filename, bool readOnly)
        {
        }

        // *******************************************************************************
        public void ResetSearch()
        {
            _clock.Start();

            // Each panel clears its own state first. The completed event then recomputes criteria
            // and row count from the cleared panels.
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                _panelList[panelIdx].ResetSearch(this);
            PerformEventCompleted(new OmniSearchEventArgs(this, EventType.ResetSearchCalled, true));

            _clock.Stop();
        }

        // *******************************************************************************
        public long ExportSearch()
        {
            _clock.Start();
            // Reading ExportAttribute throws when no export control is configured. The clock then
            // stays running and no event is raised.
            long count = ExportAttribute.Export(this);
            PerformEventCompleted(new OmniSearchEventArgs(this, EventType.ExportSearchCalled));
            _clock.Stop();

            return count;
        }

        // *****************************************************************************
        // Data Interface by controls and panels
        // *****************************************************************************
        public panelsTypePanel FindPanel(String panelID, bool mustExist)
        {
            // Each panel's FindPanel is asked in turn, and the first non-null answer wins.
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
            {
                panelsTypePanel panel = _panelList[panelIdx].FindPanel(panelID);
                if (panel != null)
                    return panel;
            }
            // mustExist selects the empty-result behaviour: an exception naming the panel, or
            // null.
            if (mustExist)
                throw new Exception("No panel: " + panelID);
            else
                return null;
        }

        // *****************************************************************************
        public panelsTypePanel AddPanel(String panelID, bool external)
        {
            // A panel already in use is reused, so the same ID never appears twice in _panelList.
            panelsTypePanel p = FindPanel(panelID, false);
            if (p == null)
            {
                // A new panel's definition comes from the configuration by ID.
                p = Configuration.FindPanel(panelID);
                _panelList.Add(p);
            }

            // Cannot change once set
            if (!p.External)
            if (external)
                p.External = external;
            return p;
        }

        // *****************************************************************************
        public void AddPanel(panelsTypePanel panel)
        {
            // Used when modifying the configuration on-the-fly
            _panelList.Add(panel);
        }

        // *****************************************************************************
        public panelsTypePanel CreateExternalTracePanel()
        {
            // At most one trace panel is created. It is marked External so RecreatePanelControls
            // keeps it.
            panelsTypePanel p = FindPanel(OmniSearchTracePanel, false);
            if (p == null)
            {
                p = panelsTypePanel.CreateTracePanel(this);
                p.External = true;
                _panelList.Add(p);
            }
            return p;
        }

        // *****************************************************************************
        // Data Interface by controls and panels
        // *****************************************************************************
        public System.Data.Odbc.OdbcDataReader ExecuteReader(String sql, String connectionID)
        {
            // Every statement is recorded in the trace and in the page trace before it runs.
            _trace.Add(sql);

            WritePageTrace("OmniSearch Data Access", "Begin Query: " + sql);

            // The ODBC clock covers both the execution and any connection opening inside
            // GetOdbcCommand. The finally block stops it even when the query throws.
            _clock.Start(clockTypeType.ODBC);
            try
            {
                // The reader is returned open and comes from the shared cached command for this
                // connection. The caller must close it.
                return GetOdbcCommand(sql, connectionID).ExecuteReader();
            }
            catch (Exception ex)
            {
                // Rethrown with the failing SQL appended to the message. The original exception
                // type is replaced by Exception.
                throw new Exception(String.Format("{0}. SQL: {1}", ex.Message, sql));
            }
            finally
            {
                _clock.Stop(clockTypeType.ODBC);
                WritePageTrace("OmniSearch Data Access", "End Query");
            }
        }

        // *****************************************************************************
        public Int64 GetReliableQueryCount(String connectionID)
        {
            // Not supported on non-orion, incorrect results before Orion 3.0
            String sql = "select $COUNT_IS_RELIABLE,$EXPECTED_COUNT from $EXPLAIN_PLAN_SUMMARY";

            _trace.Add(sql);

            WritePageTrace("OmniSearch Data Access", "Begin Query: " + sql);

            _clock.Start(clockTypeType.ODBC);
            Int64 count = 0;
            System.Data.Odbc.OdbcDataReader reader = null;
            try
            {
                reader = GetOdbcCommand(sql, connectionID).ExecuteReader();
                if (reader.Read())
                {
                    int reliable = reader.GetInt32(0);
                    if (reliable == 1)
                        count = Int64.Parse(reader.GetValue(1).ToString());
                }
                reader.Close();
            }
            catch (Exception)
            {   // Not supported on non-orion
            }
            finally
            {
                // The finally block closes the reader on every path, including when Read or the
                // parse throws.
                if (reader != null)
                    reader.Close();
                _clock.Stop(clockTypeType.ODBC);
                WritePageTrace("OmniSearch Data Access", "End Query");
            }
            return count;
        }

        // *****************************************************************************
        public int ExecuteNonQuery(String sql, String connectionID)
        {
            // Same tracing, timing and error wrapping as ExecuteReader. It returns the driver's
            // affected-row count.
            _trace.Add(sql);

            WritePageTrace("OmniSearch Data Access", "Begin Execute SQL: " + sql);

            _clock.Start(clockTypeType.ODBC);
            try
            {
                return GetOdbcCommand(sql, connectionID).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("{0}. SQL: {1}", ex.Message, sql));
            }
            finally
            {
                _clock.Stop(clockTypeType.ODBC);
                WritePageTrace("OmniSearch Data Access", "End Execute");
            }
        }

        // *****************************************************************************
        // Misc.
        // *****************************************************************************
        public String TranslatePath(String filename)
        {
            return _composite.TranslatePath(filename);
        }

        // *****************************************************************************
        public void WritePageTrace(String category, String message)
        {
            // Writes through Page.Trace.Warn, so these messages appear highlighted in ASP.NET page
            // tracing when tracing is enabled.
            _composite.Page.Trace.Warn(category, message);
        }

        // *****************************************************************************
        public void SetStyleSheet(String cssStyleSheet)
        {
            // The common sheet is added to the page header once and never changed.
            System.Web.UI.HtmlControls.HtmlLink link = FindHtmlLink(_commonCssID);
            if (link == null)
                CreateHtmlLink(_commonCssID = UniqueControlID, CommonStyleSheet);
            // The theme sheet link is created on first call. Later calls only retarget its Href,
            // so the header never gains duplicate links.
            link = FindHtmlLink(_cssID);
            if (link == null)
                CreateHtmlLink(_cssID = UniqueControlID, cssStyleSheet);
            else
                link.Href = cssStyleSheet;
        }

        // *****************************************************************************
        public void AddReplacementText(System.Web.UI.LiteralControl lit)
        {
            // The list is created on first use and set back to null after replacement, so literals
            // added after a pass wait for the next one.
            if (_replacementText == null)
                _replacementText = new List<System.Web.UI.LiteralControl>();
            _replacementText.Add(lit);
        }

        // *****************************************************************************
        public void LinkJavascriptFiles()
        {
            // The engine's runtime type is used both as the resource assembly anchor and as the
            // script registration key.
            Type type = _composite.GetType();

            // Register headers after control loaded (Load);
            if (!_composite.Page.ClientScript.IsClientScriptIncludeRegistered("omniSearchWebSliderScript"))
                _composite.Page.ClientScript.RegisterClientScriptInclude("omniSearchWebSliderScript",
                    _composite.Page.ClientScript.GetWebResourceUrl(type, "Welnetix.Web.UI.OmniSearchWebSlider.js"));

            if (!_composite.Page.ClientScript.IsClientScriptIncludeRegistered("omniSearchExtrasScript"))
                _composite.Page.ClientScript.RegisterClientScriptInclude("omniSearchExtrasScript",
                    _composite.Page.ClientScript.GetWebResourceUrl(type, "Welnetix.Web.UI.OmniSearchExtras.js"));

            // Registered on every call, but the type and key pair keep it to one startup call per
            // page.
            _composite.Page.ClientScript.RegisterStartupScript(type, "omniSearchCriteriaTree",
               "<script language=javascript>changeCriteriaTree();</script>");

            System.Web.UI.ScriptManager sm = System.Web.UI.ScriptManager.GetCurrent(_composite.Page);
            // With partial rendering, the ID of the focused element is copied into __LASTFOCUS on
            // submit. SetFocus() reads it back after the async postback.
            if ((sm != null) && sm.EnablePartialRendering)
                if (!_composite.Page.ClientScript.IsOnSubmitStatementRegistered(type, "omniSearchSetFocus"))
                    _composite.Page.ClientScript.RegisterOnSubmitStatement(type, "omniSearchSetFocus",
                        "try{document.getElementById('__LASTFOCUS').value=document.activeElement.id;} catch(e) {}");
        }

        // *****************************************************************************
        public long GetRowCount()
        {
            // The first panel that reports a non-negative count decides the total, and the later
            // panels are not asked. Negative answers mean "no count" from that panel. When no
            // panel answers, the result is 0, not -1.
            long rowCount = -1;
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
            {
                Int64 rows = _panelList[panelIdx].GetRowCount(this);
                if (rows >= 0)
                {
                    rowCount = rows;
                    break;
                }
            }
            if (rowCount == -1)
                rowCount = 0;

            return rowCount;
        }

        // *****************************************************************************
        public String GetCriteria(OmniSearchBaseControl caller)
        {
            // Each panel appends its own part to the shared builder in panel order. caller is
            // passed through unchanged, and the internal refresh passes null.
            System.Text.StringBuilder newCriteria = new System.Text.StringBuilder();
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                _panelList[panelIdx].GetCriteria(this, newCriteria, caller);
            // An empty builder becomes null, which Sql and ExportAttribute turn into
            // CRITERIA_NONE.
            return (newCriteria.Length == 0 ? null : newCriteria.ToString());
        }

        // *****************************************************************************
        public void SetFocus()
        {
            System.Web.UI.ScriptManager sm = System.Web.UI.ScriptManager.GetCurrent(_composite.Page);
            if ((sm != null) && sm.EnablePartialRendering)
            {
                // Restores the focus recorded by the onsubmit script from LinkJavascriptFiles. It
                // does nothing without a partial-rendering ScriptManager or when no value was
                // posted.
                String id = _composite.Page.Request["__LASTFOCUS"];
                if (id != null)
                {
                    // Drops everything up to and including the first underscore. For example,
                    // "Search1_Box" becomes "Box", which is then looked up inside _content. An ID
                    // without an underscore is used whole, because IndexOf returns -1.
                    id = id.Substring(id.IndexOf('_') + 1);
                    System.Web.UI.Control c = _content.FindControl(id);
                    if (c != null)
                        sm.SetFocus(c);
                }
            }

        }

        // *****************************************************************************
        public void SetFocus(System.Web.UI.Control control)
        {
            // Uses the ScriptManager when present so focus also applies after partial postbacks.
            // Otherwise it falls back to the control's own Focus.
            System.Web.UI.ScriptManager sm = System.Web.UI.ScriptManager.GetCurrent(_composite.Page);
            if (sm != null)
                sm.SetFocus(control);
            else
                control.Focus();
            // Marks focus as explicitly set, so the pre-render step does not replace it with the
            // restored focus.
            _focusIsSet = true;
        }

        // *****************************************************************************
        // Private Methods
        // *****************************************************************************
        private System.Data.Odbc.OdbcCommand GetOdbcCommand(String sql, string connectionID)
        {
            // A null ID selects the configured default connection. A null sql happens only during
            // connect-on-load, which just opens the connection.
            if (connectionID == null)
                connectionID = Configuration.connections.defaultConnection;
            if (connectionID == null)
                throw new Exception("Connection ID is required.");

            System.Data.Odbc.OdbcCommand cmd = null;
            // A command is built only for an ID not seen before. Later calls reuse it and swap in
            // the new SQL text.
            if (!_commandList.TryGetValue(connectionID, out cmd))
            {
                if (Configuration.connections == null)
                    throw new Exception("No connection information");

                String connection;
                foreach (connectionsTypeConnection conType in Configuration.connections.connection)
                {
                    if (conType.connectionID == connectionID)
                    {
                        // The connection string depends on the data source type. A FILE source
                        // uses a file DSN with the named driver, and any other type uses a plain
                        // DSN. For example, datasourceName "Sales" gives "DSN=Sales".
                        if (conType.datasourceType == datasourceTypeType.FILE)
                            connection = String.Format("DRIVER={{Welnetix}};FILEDSN={0}", conType.datasourceName);
                        else
                            connection = String.Format("DSN={0}", conType.datasourceName);
                        cmd = new System.Data.Odbc.OdbcCommand(sql, new System.Data.Odbc.OdbcConnection(connection));
                        _commandList.Add(connectionID, cmd);
                        break;
                    }
                }
                // Reached only when no configured connection matched the ID, because a match
                // always sets cmd.
                if (cmd == null)
                    throw new Exception("Invalid connection ID: " + connectionID);
            }
            else
            {
                cmd.CommandText = sql;
            }

            // The connection is opened lazily and kept open for later calls. The open time is also
            // charged to the ODBC clock.
            if (cmd.Connection.State != System.Data.ConnectionState.Open)
            {
                _clock.Start(clockTypeType.ODBC);
                cmd.Connection.Open();
                _clock.Stop(clockTypeType.ODBC);
            }

            return cmd;
        }

        // *****************************************************************************
        private void PerformCreateCompleted()
        {
            // Completion runs only after every panel reports Created. Until then, each call
            // returns without doing anything.
            bool created = true;
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                if (!_panelList[panelIdx].Created)
                {
                    created = false;
                    break;
                }
            if (created)
            {
                // On first load only, the default connection may be opened immediately when the
                // configuration asks for connect-on-load. The pre-render step is then run
                // directly.
                if (!_composite.Page.IsPostBack)
                {
                    if (Configuration.connections.defaultConnection != null && 
                       (Configuration.connections.defaultConnectionTypeSpecified && Configuration.connections.defaultConnectionType==defaultConnectionTypeType.CONNECTONLOAD))
                        GetOdbcCommand(null, null);
                    PreRenderCompositeControls();
                }
                // The trace check runs on postbacks as well, but only once all panels are created.
                _trace.Check();
            }
        }

        // *****************************************************************************
        private void PerformEventCompleted(OmniSearchEventArgs e)
        {
            // Criteria are rebuilt before the panels handle the event, so their handlers see the
            // current search.
            _criteria = GetCriteria(null);
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                _panelList[panelIdx].PerformEventCompleted(e);
            // The row count is taken after the panels' handlers and before the post-event pass, so
            // that pass sees the new count.
            _rowCount = GetRowCount();
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                _panelList[panelIdx].PerformPostEventCompleted(e);
            if (e.CountChanged)
            {
                WritePageTrace("OmniSearch", "Begin OnCountChanged event");
                // The OmniSearch clock is paused while the user's OnCountChanged handler runs, so
                // handler time is not counted as OmniSearch time.
                _clock.Stop(clockTypeType.OMNISEARCH);
                _composite.OnCountChanged(EventArgs.Empty);
                _clock.Start(clockTypeType.OMNISEARCH);
                WritePageTrace("OmniSearch", "End OnCountChanged event");
            }

            // Inefficient, but for debug only
            if (Configuration.global != null)
                OmniSearchDebug.Write(Configuration.global.debug, _content);
        }

        // *****************************************************************************
        private void PerformTokenReplacement()
        {
            // Do not replace during OnLoad event.  Do it later so we can do more advanced replacements
            if (_replacementText == null)
                return;

            foreach (System.Web.UI.LiteralControl lit in _replacementText)
            {
                // Scans from one '%' to the next. Each matched token is replaced throughout the
                // text with String.Replace, not just at this position. The index then moves one
                // past the '%', and the scan ends when no '%' remains.
                int tokenIdx = 0;
                while (tokenIdx >= 0)
                {
                    tokenIdx = lit.Text.IndexOf('%', tokenIdx);
                    if (tokenIdx != -1)
                    {
                        String remainder = lit.Text.Substring(tokenIdx);
                        // The checks are ordered, and the first prefix that matches wins. A '%'
                        // that starts no known token is skipped unchanged.
                        if (remainder.StartsWith(TOKEN_COUNT))
                            lit.Text = lit.Text.Replace(TOKEN_COUNT, RowCount.ToString("N0"));
                        else if (remainder.StartsWith(TOKEN_ODBC_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_ODBC_TIME, Clock.GetElapsedTime(clockTypeType.ODBC, false));
                        else if (remainder.StartsWith(TOKEN_OMNISEARCH_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_OMNISEARCH_TIME, Clock.GetElapsedTime(clockTypeType.OMNISEARCH, false));
                        else if (remainder.StartsWith(TOKEN_TOTAL_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_TOTAL_TIME, Clock.GetElapsedTime(clockTypeType.TOTAL, false));
                        else if (remainder.StartsWith(TOKEN_CUMULATIVE_ODBC_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_CUMULATIVE_ODBC_TIME, Clock.GetElapsedTime(clockTypeType.ODBC, true));
                        else if (remainder.StartsWith(TOKEN_CUMULATIVE_OMNISEARCH_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_CUMULATIVE_OMNISEARCH_TIME, Clock.GetElapsedTime(clockTypeType.OMNISEARCH, true));
                        else if (remainder.StartsWith(TOKEN_CUMULATIVE_TOTAL_TIME))
                            lit.Text = lit.Text.Replace(TOKEN_CUMULATIVE_TOTAL_TIME, Clock.GetElapsedTime(clockTypeType.TOTAL, true));
                        else if (remainder.StartsWith(TOKEN_COUNT_STRING))
                            lit.Text = ReplaceCountString(lit.Text, tokenIdx);
                        // Advancing one character also steps past a '%' whose token was replaced
                        // with text that no longer starts there.
                        tokenIdx++;
                    }
                }
            }

            // No need to keep this
            _replacementText = null;
        }

        // *****************************************************************************
        private void CreatePanelControls()
        {
            // Only called from OmniSearch
            OmniSearch search = _composite as OmniSearch;
            // Builds nothing for an engine that is not an OmniSearch, which leaves _content as it
            // was.
            if (search != null)
            {
                displaysTypeDisplay display = Configuration.GetDisplay(search.DisplayID);
                // The display named by the engine's DisplayID builds the whole control tree.
                // GlobalTracing is passed so the display can include tracing.
                _content = display.CreatePanelControls(this, GlobalTracing);
            }
        }

        // *****************************************************************************
        private void RecreatePanelControls()
        {
            // Reset status/times.
            _clock.Reset(true);
            // The clock and trace are reset with true before the rebuild, and
            // PerformCreateCompleted checks the trace again afterwards.
            _trace.Reset(true);

            // Recreate panels
            int idx;
            // Internal panels are dropped and re-added by the rebuild, while external ones stay
            // but are marked not created. The idx-- keeps the loop from skipping the element that
            // shifts into the removed slot. For example, [A(external), B, C] becomes [A].
            for (idx = 0; idx < _panelList.Count; idx++)
            {
                if (_panelList[idx].External)
                    _panelList[idx].Created = false;
                else
                    _panelList.RemoveAt(idx--);
            }

            // Remove old controls
            for (idx = 0; idx < _composite.Controls.Count; idx++)
                if (_composite.Controls[idx] == _content)
                    break;
            if (idx == _composite.Controls.Count)
                throw new Exception("Unable to replace controls");
            CreatePanelControls();
            // The new content goes into the old slot, so its order among the engine's children is
            // kept.
            _composite.Controls.RemoveAt(idx);
            _composite.Controls.AddAt(idx, _content);

            // External panels are rebuilt after the new content is in place.
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
                if (_panelList[panelIdx].External)
                    _panelList[panelIdx].Recreate(this);

            // Runs again once every panel reports Created, which refreshes criteria and count on
            // first load.
            PerformCreateCompleted();
        }

        // *****************************************************************************
        private controlsTypeControl FindControl(ItemChoiceType2 type)
        {
            controlsTypeControl ctlData = null;
            for (int panelIdx = 0; panelIdx < _panelList.Count; panelIdx++)
            {
                // Takes the first panel, in list order, that holds a control of the requested
                // type. Null means none has one.
                ctlData = _panelList[panelIdx].FindControl(type);
                if (ctlData != null)
                    break;
            }
            return ctlData;
        }

        // *****************************************************************************
        private String ReplaceCountString(String text, int start)
        {
            // The token ends at the first ')' after its start. A missing ')' leaves the text
            // unchanged.
            int end = text.IndexOf(')', start);
            if (end == -1)
                return text;
           
            // %COUNT_STRING(xxx,xxx,xxx)
            String match = text.Substring(start + TOKEN_COUNT_STRING.Length, end - start - TOKEN_COUNT_STRING.Length);
            String[] formats = match.Split(',');
            // Any count other than three arguments leaves the token in place.
            if (formats.Length != 3)
                return text;
            // Picks the format by RowCount: 0 takes the first, 1 the second, anything else the
            // third. For example, RowCount 5 with "(No rows,One row,%COUNT% rows)" gives "5 rows".
            int useWhich = ((RowCount == 0) ? 0 : ((RowCount == 1) ? 1 : 2));
            String replace = formats[useWhich].Replace(TOKEN_COUNT, RowCount.ToString("N0"));
            // Double quotes are stripped, so formats may be written quoted, as in "No rows".
            replace = replace.Replace("\"", "");     // Remove any double-quotes that may be left over

            // Only this one token is replaced. Other %COUNT_STRING( tokens are handled when the
            // scan reaches them.
            return text.Substring(0, start) + replace + text.Substring(end + 1);
        }

        // *****************************************************************************
        private System.Web.UI.HtmlControls.HtmlLink FindHtmlLink(String htmlID)
        {
            System.Web.UI.HtmlControls.HtmlLink link = null;
            // A null ID, as before SetStyleSheet first runs, finds nothing without searching. A
            // control with the ID that is not a link also gives null.
            if (htmlID != null)
                foreach (System.Web.UI.Control ctl in _composite.Page.Header.Controls)
                    if (ctl.ID == htmlID)
                    {
                        link = ctl as System.Web.UI.HtmlControls.HtmlLink;
                        break;
                    }
            return link;
        }

        // *****************************************************************************
        private void CreateHtmlLink(String id, String hRef)
        {
            System.Web.UI.HtmlControls.HtmlLink link = new System.Web.UI.HtmlControls.HtmlLink();
            // ViewState is turned off. The ID and Href are set on every build, so nothing needs to
            // survive in ViewState.
            link.EnableViewState = false;
            link.ID = id;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            link.Href = hRef;
            _composite.Page.Header.Controls.Add(link);
        }
    }
}
