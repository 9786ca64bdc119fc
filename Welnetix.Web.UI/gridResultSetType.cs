namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Data.Odbc;
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class gridResultSetType : OmniSearchBaseControl {
        
        private contentType contentField;
        
        private ICDATAType sqlField;
        
        private pagingType pagingField;
        
        private string exportPanelIDField;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        private bool autoDisplayField;
        
        private bool autoDisplayFieldSpecified;
        
        /// <remarks/>
        public contentType content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        /// <remarks/>
        public ICDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        /// <remarks/>
        public pagingType paging {
            get {
                return this.pagingField;
            }
            set {
                this.pagingField = value;
            }
        }
        
        /// <remarks/>
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
        
        /// <remarks/>
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool autoDisplay {
            get {
                return this.autoDisplayField;
            }
            set {
                this.autoDisplayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoDisplaySpecified {
            get {
                return this.autoDisplayFieldSpecified;
            }
            set {
                this.autoDisplayFieldSpecified = value;
            }
        }

        protected String _criteria;
        protected DataTable _data;
        protected Boolean _displayData;
        protected OmniSearchLink _linkRows;

        private String _connectionID;

        [System.NonSerializedAttribute()]
        private GridView _grid;
        [System.NonSerializedAttribute()]
        private Control _content;

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (_linkRows == null) {
                _linkRows = new OmniSearchLink();
                _displayData = autoDisplay;
            }
            _content = new Control();
            _grid = new GridView();
            _grid.ID = GetUniqueID(compositeData);
            _grid.RowStyle.Wrap = false;
            _grid.AlternatingRowStyle.Wrap = false;
            if (paging == null) paging = new pagingType();
            _connectionID = control.connectionID;
            PerformCreate(compositeData);
            return _content;
        }

        public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            // We only need to rebuild the result set on post if the controls rendered need to change when the data changes
            // If the result set is not displayed then we do not need to refresh
            if (_displayData) {
                // If the data criteria is different then we must create a new table
                String newCriteria = e.CompositeData.GetCriteria(null);
                if (newCriteria != _criteria) {
                    _criteria = newCriteria;
                    _data = null;
                    PerformCreate(e.CompositeData);
                } else
                    if (_data == null && e.CompositeData.GetRowCount() != 0)
                        PerformCreate(e.CompositeData);
            }
        }

        private void PerformCreate(OmniSearchData compositeData) {
            _content.Controls.Clear();
            Panel panGrid = new Panel(); panGrid.CssClass = "omniSearch-cGrid-grid";
            if (_displayData) {
                // If data is missing then we must get it from the data source
                if (compositeData.GetRowCount() == 0) {
                    _data = null;
                } else {
                    String criteria = (_criteria == null) ? OmniSearchData.CRITERIA_ALL : _criteria;
                    if (_data == null) {
                        // Only get the full count on the data change to avoid multiple queries
                        paging.Reset();
                        String sqlCount = String.Format("{0} WITH EXPLAIN_TABLES,MDK_RETRIEVAL_THRESHOLD=100", sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria));
                        OdbcDataReader reader = compositeData.ExecuteReader(sqlCount, _connectionID);
                        reader.Close();
                        paging.Count = compositeData.GetReliableQueryCount(_connectionID);
                    }
                    if (paging.NewPage || _data == null) {
                        // Get the proper rows from the database
                        String sqlRows = sql.Text.TrimStart();
                        int topIndex = sqlRows.IndexOf(" ");
                        int offset = (paging.Page - 1) * paging.numPerPage;
                        sqlRows = String.Format("{0} top {1} skip {2} {3}", sqlRows.Substring(0, topIndex), paging.numPerPage, offset, sqlRows.Substring(topIndex)).Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
                        using (OdbcDataReader reader = compositeData.ExecuteReader(sqlRows, _connectionID)) {
                            if (reader.HasRows) {
                                _data = new DataTable();
                                _data.Load(reader);
                                if (_data.Rows.Count < paging.numPerPage) paging.SetLastPage(false);
                            } else paging.SetLastPage(true);
                            reader.Close();
                        }
                    }                  
                }
                // Now, create the output content depending on whether data was found or not
                if (_data == null) {
                    _content.Controls.Add(panGrid);
                    panGrid.Controls.Add(new LiteralControl("No rows selected"));
                } 
                else {
                    _content.Controls.Add(CreateShowHideLink(compositeData, "Hide Rows", new OmniSearchDelegate(OnHideRowsClicked)));
                    // Paging can either be created above or below the grid
                    if (!paging.pageControlLocationSpecified) paging.pageControlLocation = locationType.TOP;
                    if (paging.pageControlLocation == locationType.TOP) _content.Controls.Add(paging.Create(compositeData, "omniSearch-cGrid-paging", new OmniSearchDelegate(OnPageChanged)));
                    // BUILD THE GRID CONTROL
                    _content.Controls.Add(panGrid);
                    panGrid.Controls.Add(_grid);
                    if (widthSpecified) {
                        if (width <= 0) throw new Exception("Invalid grid width specified");
                        panGrid.Width = new Unit(width, UnitType.Pixel);
                        panGrid.ScrollBars = ScrollBars.Auto;
                    }
                    _grid.DataSource = _data;
                    _grid.DataBind();
                    // Create the paging links
                    if (paging.pageControlLocation == locationType.BOTTOM) _content.Controls.Add(paging.Create(compositeData, "omniSearch-cGrid-paging", new OmniSearchDelegate(OnPageChanged)));
                }
            }
            else {
                _content.Controls.Add(CreateShowHideLink(compositeData, "View Rows", new OmniSearchDelegate(OnViewRowsClicked)));
                _content.Controls.Add(panGrid);
            }
        }

        private void OnViewRowsClicked(object sender, OmniSearchEventArgs e) {
            _displayData = true;
            PerformCreate(e.CompositeData);
        }

        private void OnHideRowsClicked(object sender, OmniSearchEventArgs e) {
            _displayData = false;
            PerformCreate(e.CompositeData);
        }

        private OmniSearchDiv CreateShowHideLink(OmniSearchData compositeData, String text, OmniSearchDelegate routine) {
            OmniSearchDiv div = new OmniSearchDiv("omniSearch-cGrid-viewRows");
            div.Controls.Add(_linkRows.Create(compositeData, text, routine));
            return div;
        }

        private void OnPageChanged(object sender, OmniSearchEventArgs e) {
            PerformCreate(e.CompositeData);
        }
    }
}
