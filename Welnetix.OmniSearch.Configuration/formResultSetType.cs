using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.ComponentModel;
using Welnetix.Administrator.Utilities;
using System.Data;
using System.Data.SqlTypes;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml;
using System.Linq;

namespace Welnetix.OmniSearch.Configuration {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class formResultSetType : OmniSearchControlItem {
        
        protected string _criteria = null;
        protected bool _displayData = false;
        protected OmniSearchLink _linkRows = null;
        protected ColumnInfo[] _columnInfo = null;
        protected pagingType _paging = null;

        private string _connectionID = null;
        [NonSerialized]
        private HtmlTable _form = null;
        [NonSerialized]
        private Control _content = null;

        private OmniSearchCDATAType sqlField;
        
        private string exportPanelIDField;
        
        private int widthField;

        private bool widthFieldSpecified;
        
        private int heightField;

        private bool heightFieldSpecified;
        
        private bool autoDisplayField;

        private bool autoDisplayFieldSpecified;

        private formLayoutType layoutField;

        /// <remarks/>
        public OmniSearchCDATAType sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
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
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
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

        /// <remarks/>
        public formLayoutType layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////
        //
        //  Help Strings
        //  
        public static string sqlHelp = string.Empty;
        public static string exportPanelIDHelp = string.Empty;
        public static string widthHelp = string.Empty;
        public static string heightHelp = string.Empty;
        public static string autoDisplayHelp = string.Empty;
        public static string layoutHelp = string.Empty;

        /////////////////////////////////////////////////////////////////////////////////////
        //
        //  Runtime Methods
        //
        /// <summary>
        /// Create the control as it will be viewed by users 
        /// </summary>
        /// <param name="compositeData"></param>
        /// <param name="panel"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        public override Control CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            if (_linkRows == null)
            {
                _linkRows = new OmniSearchLink();

                _displayData = autoDisplay;
                _paging = new pagingType();
                _paging.numPerPage = 1;
            }

            _content = new Control();

            _connectionID = control.connectionID;
            PerformCreate(compositeData);

            return _content;
        }
        public override void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
        {
            if (_displayData)
            {
                // Different criteria? Then reset and "re-search"
                string criteria = e.CompositeData.GetCriteria(null);

                if (criteria != _criteria)
                {
                    _criteria = criteria;

                    _columnInfo = null;
                    PerformCreate(e.CompositeData);
                }

                // Check if we have a search before, or actually there is a record in the search on first time showing it.
                else if (_columnInfo == null && e.CompositeData.GetRowCount() != 0)
                {
                    PerformCreate(e.CompositeData);
                }
            }
        }
        public override void UnloadControl()
        {
            _form = null;
            _content = null;
        }

        /// <summary>
        ///  Fill Designertime properties
        /// </summary>
        /// <param name="items"></param>
        public override void FillPropertyItems(AdministratorPropertyItems items)
        {
            string category = "FormResultSet";

            if (sql == null) sql = new OmniSearchCDATAType();
            items.Add("SqlStatement", sql, "Text", category, sqlHelp);
            items.Add("ExportPanelID", this, "exportPanelID", category, exportPanelIDHelp);
        }

        /////////////////////////////////////////////////////////////////////////////////////
        //
        //  Private methods
        //
        /// <summary>
        /// Build the content for the current display state.
        /// </summary>
        /// <param name="compositeData"></param>
        private void PerformCreate(OmniSearchData compositeData)
        {
            _content.Controls.Clear();

            if (_displayData)
            {
                if (_criteria == null)
                {
                    _criteria = compositeData.GetCriteria(null);
                }

                // If there is criteria that has been determined to have zero rows, then don't search
                if (_criteria != null && compositeData.GetRowCount() == 0)
                {
                    _columnInfo = null;
                }
                else
                {
                    // Based on the criteria, perform a quick search (like limit 1)
                    string criteria = (_criteria == null ? OmniSearchData.CRITERIA_ALL : _criteria);

                    // On the initial pass get the count.
                    if (_columnInfo == null)
                    {
                        _paging.Reset();

                        if (_criteria != null)
                        {
                            _paging.Count = compositeData.GetRowCount();
                        }
                    }
                    
                    if (_paging.NewPage || _columnInfo == null)
                    {
                        {
                            string sql = this.sql.Text.TrimStart();
                            int pos = sql.IndexOf(" ");
                            sql = string.Format("{0} top 1 skip {1} {2}",
                                                    sql.Substring(0, pos),
                                                    ((_paging.Page - 1) * _paging.numPerPage),
                                                    sql.Substring(pos)).Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

                            OmniSearchDataReader reader = null;
                            try
                            {
                                reader = compositeData.ExecuteReader(sql, _connectionID);

                                List<ColumnInfo> columnInfo = new List<ColumnInfo>();
                                DataTable schema = reader.GetSchemaTable();
                                foreach (DataRow row in schema.Rows)
                                {
                                    ColumnInfo ci = new ColumnInfo();
                                    ci.Name = row.ItemArray[0].ToString();
                                    ci.Size = (int)row.ItemArray[2];
                                    columnInfo.Add(ci);
                                }

                                if (reader.Read())
                                {
                                    for (int i = 0; i < columnInfo.Count; i++)
                                    {
                                        columnInfo[i].Content = reader.GetValue(i).ToString();
                                    }
                                    _columnInfo = columnInfo.ToArray();
                                }
                                else
                                {
                                    _paging.SetLastPage(true);
                                }

                                _paging.NewPage = false;
                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Close();
                                }
                            }
                        }
                    }
                }

                // Note, have to test right above.
                if (_columnInfo == null || _columnInfo.Length == 0)
                {
                    _content.Controls.Add(new LiteralControl("No rows selected"));
                }
                else
                {
                    FillForm(compositeData);
                }
            }
            else
            {
                OmniSearchDiv div = new OmniSearchDiv("omniSearch-cForm-viewRows");
                div.Controls.Add(_linkRows.Create(compositeData, "View Rows", new OmniSearchDelegate(OnViewRowsClicked)));

                _content.Controls.Add(div);
            }
        }

        /// <summary>
        /// Display the row on a form
        /// </summary>
        /// <param name="compositeData"></param>
        private void FillForm(OmniSearchData compositeData)
        {
            _form = new HtmlTable();
            _content.Controls.Add(_form);

            // Containment panel
            Panel formDiv = new Panel();
            formDiv.CssClass = "omniSearch-cForm-form";
            formDiv.Controls.Add(_form);

            // Hide link and paging
            _content.Controls.Add(new OmniSearchDiv(_linkRows.Create(compositeData, "Hide Rows", new OmniSearchDelegate(OnHideRowsClicked)), "omniSearch-cForm-viewRows"));
            _content.Controls.Add(_paging.Create(compositeData, "omniSearch-cForm-paging", new OmniSearchDelegate(OnPageChanged)));

            _content.Controls.Add(formDiv);
            if (layout == null)
            {
                FillDefaultForm(compositeData);
            }
            else
            {
                FillLayoutForm(compositeData);
            }

            // Panel styles, Dimensions
            if (widthSpecified && width > 0)
            {
                formDiv.Width = new Unit(width, UnitType.Pixel);
                formDiv.ScrollBars = ScrollBars.Auto;
            }
            if (heightSpecified && height > 0)
            {
                formDiv.Height = new Unit(height, UnitType.Pixel);
                formDiv.ScrollBars = ScrollBars.Auto;
            }
        }

        /// <summary>
        /// Create a layout defined via a layout xml.
        /// </summary>
        /// <param name="compositeData"></param>
        private void FillLayoutForm(OmniSearchData compositeData)
        {
            if (string.IsNullOrEmpty(layout.cssClass) == false)
            {
                _form.Attributes["class"] = layout.cssClass;
            }

            // Each row specified in the xml config
            foreach (formLayoutTypeRow row in layout.row)
            {
                HtmlTableRow htmlRow = new HtmlTableRow();
                _form.Rows.Add(htmlRow);

                // A dummy row?
                if (row.column == null || row.column.Length == 0)
                {
                    HtmlTableCell htmlCell = new HtmlTableCell();
                    htmlRow.Cells.Add(htmlCell);

                    // This will get the browsers to display empty rows 
                    // (HTML usually will auto-hide empty rows)
                    htmlCell.Controls.Add(new LiteralControl("&nbsp"));
                }
                else
                {
                    // Col defined in the specified row
                    foreach (formLayoutTypeRowColumn col in row.column)
                    {
                        HtmlTableCell htmlCell = new HtmlTableCell();
                        htmlRow.Cells.Add(htmlCell);

                        if (col.width != null)
                        {
                            htmlCell.Width = col.width;
                        }
                        if (col.colspanSpecified)
                        {
                            htmlCell.ColSpan = col.colspan;
                        }

                        // A dummy row?
                        if (col.field == null || col.field.Length == 0)
                        {
                            htmlCell.Controls.Add(new OmniSearchDiv(new LiteralControl("&nbsp"), "omniSearch-cForm-firstLabel"));
                        }
                        else
                        {
                            // Fields specified in the the specified row
                            foreach (formLayoutTypeRowColumnField field in col.field)
                            {
                                // Validate for columns in the corresponding sql settings
                                // Query for the valid column
                                var columnFields = _columnInfo.Where(a => string.Compare(a.Name, field.selItem, true) == 0).ToList();

                                // Invalid field?
                                if (columnFields.Count() == 0)
                                {
                                    throw new Exception("Invalid colName in FormResultSet: " + field.selItem);
                                }

                                ColumnInfo thisField = (ColumnInfo)columnFields[0];

                                // Label display
                                OmniSearchDiv div = new OmniSearchDiv(htmlCell.Controls.Count == 0 ? "omniSearch-cForm-firstLabel" : "omniSearch-cForm-label");
                                htmlCell.Controls.Add(div);
                                if (field.prompt == null || field.prompt.label == null || field.prompt.label.Length == 0)
                                {
                                    div.Controls.Add(new LiteralControl("&nbsp"));
                                }
                                else
                                {
                                    labelType label = field.prompt.label[0];
                                    if (label.widthSpecified)
                                    {
                                        div.Style.Add("width", label.width.ToString() + " px");
                                    }
                                    if (label.alignmentSpecified)
                                    {
                                        switch (label.alignment)
                                        {
                                            case alignmentType.LEFT: div.Style.Add("align", "left"); break;
                                            case alignmentType.RIGHT: div.Style.Add("align", "right"); break;
                                            case alignmentType.CENTER: div.Style.Add("align", "center"); break;
                                        }
                                    }
                                    div.Controls.Add(new LiteralControl(label.text.Text));
                                }

                                // Field content display

                                OmniSearchDiv divData = new OmniSearchDiv("omniSearch-cForm-value");
                                htmlCell.Controls.Add(divData);

                                TextBox textBox = new TextBox();
                                textBox.ReadOnly = true;
                                textBox.MaxLength = textBox.Columns = thisField.Size;
                                textBox.Text = thisField.Content;

                                if (field.prompt != null)
                                {
                                    if (field.prompt.widthSpecified) textBox.Width = field.prompt.width;
                                    if (field.prompt.heightSpecified) textBox.Height = field.prompt.height;
                                }

                                divData.Controls.Add(textBox);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Create a layout without xml configuration.
        /// </summary>
        /// <param name="compositeData"></param>
        private void FillDefaultForm(OmniSearchData compositeData)
        {
            foreach (ColumnInfo colInfo in _columnInfo)
            {
                // Label display
                HtmlTableCell cell = new HtmlTableCell();
                cell.Controls.Add(new LiteralControl(colInfo.Name));

                // Field content display
                HtmlTableCell cell2 = new HtmlTableCell();

                TextBox textBox;
                cell2.Controls.Add(textBox = new TextBox());
                textBox.ReadOnly = true;
                textBox.MaxLength = textBox.Columns = colInfo.Size;
                textBox.Text = colInfo.Content;

                HtmlTableRow thisRow = new HtmlTableRow();
                thisRow.Cells.Add(cell);
                thisRow.Cells.Add(cell2);

                _form.Rows.Add(thisRow);
            }
        }

        /// <summary>
        /// View rows link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnViewRowsClicked(object sender, OmniSearchEventArgs e)
        {
            _displayData = true;
            PerformCreate(e.CompositeData);
        }
        /// <summary>
        /// Hide rows link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHideRowsClicked(object sender, OmniSearchEventArgs e)
        {
            _displayData = false;
            PerformCreate(e.CompositeData);
        }
        /// <summary>
        /// Page changed event from the included paging object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPageChanged(object sender, OmniSearchEventArgs e)
        {
            PerformCreate(e.CompositeData);
        }

        //
        //  Temporary save the data that's being used to display.
        //
        [Serializable]
        public class ColumnInfo
        {
            private string _name;
            private int _size;
            private string _content;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public int Size
            {
                get { return _size; }
                set { _size = value; }
            }
            public string Content
            {
                get { return _content; }
                set { _content = value; }
            }
            public ColumnInfo()
            {
            }
        }
    }
}
