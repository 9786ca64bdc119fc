namespace Welnetix.OmniSearch.Configuration {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public partial class labelsResultSetType {
        
        private string sqlField;
        
        private object[] linesField;
        
        private bool nextButtonField;
        
        private bool nextButtonFieldSpecified;
        
        private bool prevButtonField;
        
        private bool prevButtonFieldSpecified;
        
        private bool firstButtonField;
        
        private bool firstButtonFieldSpecified;
        
        private bool lastButtonField;
        
        private bool lastButtonFieldSpecified;
        
        private string exportPanelIDField;
        
        private formFormatType formatField;
        
        private bool formatFieldSpecified;
        
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("line", IsNullable=false)]
        public object[] lines {
            get {
                return this.linesField;
            }
            set {
                this.linesField = value;
            }
        }
        
        public bool nextButton {
            get {
                return this.nextButtonField;
            }
            set {
                this.nextButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nextButtonSpecified {
            get {
                return this.nextButtonFieldSpecified;
            }
            set {
                this.nextButtonFieldSpecified = value;
            }
        }
        
        public bool prevButton {
            get {
                return this.prevButtonField;
            }
            set {
                this.prevButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prevButtonSpecified {
            get {
                return this.prevButtonFieldSpecified;
            }
            set {
                this.prevButtonFieldSpecified = value;
            }
        }
        
        public bool firstButton {
            get {
                return this.firstButtonField;
            }
            set {
                this.firstButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool firstButtonSpecified {
            get {
                return this.firstButtonFieldSpecified;
            }
            set {
                this.firstButtonFieldSpecified = value;
            }
        }
        
        public bool lastButton {
            get {
                return this.lastButtonField;
            }
            set {
                this.lastButtonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastButtonSpecified {
            get {
                return this.lastButtonFieldSpecified;
            }
            set {
                this.lastButtonFieldSpecified = value;
            }
        }
        
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
        
        public formFormatType format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool formatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public partial class formLayoutType {
        
        private string cssClassField;
        
        private formLayoutTypeRow[] rowField;
        
        public string cssClass {
            get {
                return this.cssClassField;
            }
            set {
                this.cssClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("row")]
        public formLayoutTypeRow[] row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class formLayoutTypeRow {
        
        private string fillerField;
        
        private formLayoutTypeRowColumn[] columnField;
        
        public string filler {
            get {
                return this.fillerField;
            }
            set {
                this.fillerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("column")]
        public formLayoutTypeRowColumn[] column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class formLayoutTypeRowColumn {
        
        private string fillerField;
        
        private formLayoutTypeRowColumnField[] fieldField;
        
        private string widthField;
        
        private int colspanField;
        
        private bool colspanFieldSpecified;
        
        public string filler {
            get {
                return this.fillerField;
            }
            set {
                this.fillerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("field")]
        public formLayoutTypeRowColumnField[] field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int colspan {
            get {
                return this.colspanField;
            }
            set {
                this.colspanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool colspanSpecified {
            get {
                return this.colspanFieldSpecified;
            }
            set {
                this.colspanFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class formLayoutTypeRowColumnField {
        
        private string selItemField;
        
        private promptType promptField;
        
        public string selItem {
            get {
                return this.selItemField;
            }
            set {
                this.selItemField = value;
            }
        }
        
        public promptType prompt {
            get {
                return this.promptField;
            }
            set {
                this.promptField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public partial class promptType {
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private labelType[] labelField;
        
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public partial class dataResultSetType: OmniSearchControlItem {
        
        private string sqlField;
        
        private string exportPanelIDField;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private bool autoDisplayField;
        
        private bool autoDisplayFieldSpecified;
        
        private initialDisplayType initialDisplayField;
        
        private bool initialDisplayFieldSpecified;
        
        private dataResultSetTypeGrid gridField;
        
        private formLayoutType formField;
        
        public const int DELAY_STATUS = 2;
        
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        public string exportPanelID {
            get {
                return this.exportPanelIDField;
            }
            set {
                this.exportPanelIDField = value;
            }
        }
        
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        public bool autoDisplay {
            get {
                return this.autoDisplayField;
            }
            set {
                this.autoDisplayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool autoDisplaySpecified {
            get {
                return this.autoDisplayFieldSpecified;
            }
            set {
                this.autoDisplayFieldSpecified = value;
            }
        }
        
        public initialDisplayType initialDisplay {
            get {
                return this.initialDisplayField;
            }
            set {
                this.initialDisplayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool initialDisplaySpecified {
            get {
                return this.initialDisplayFieldSpecified;
            }
            set {
                this.initialDisplayFieldSpecified = value;
            }
        }
        
        public dataResultSetTypeGrid grid {
            get {
                return this.gridField;
            }
            set {
                this.gridField = value;
            }
        }
        
        public formLayoutType form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class dataResultSetTypeGrid {
        
        private int numPerPageField;
        
        private bool numPerPageFieldSpecified;
        
        private dataResultSetTypeGridField[] fieldField;
        
        public int numPerPage {
            get {
                return this.numPerPageField;
            }
            set {
                this.numPerPageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numPerPageSpecified {
            get {
                return this.numPerPageFieldSpecified;
            }
            set {
                this.numPerPageFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("field")]
        public dataResultSetTypeGridField[] field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class dataResultSetTypeGridField {
        
        private string selItemField;
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        public string selItem {
            get {
                return this.selItemField;
            }
            set {
                this.selItemField = value;
            }
        }
        
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool widthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public partial class samplingType {
        
        private bool topField;
        
        private bool topFieldSpecified;
        
        private bool skipField;
        
        private bool skipFieldSpecified;
        
        private bool randomField;
        
        private bool randomFieldSpecified;
        
        private bool everyField;
        
        private bool everyFieldSpecified;
        
        private samplingTypeSample[] samplesField;
        
        private samplingTypeSelection selectionField;
        
        public bool top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool topSpecified {
            get {
                return this.topFieldSpecified;
            }
            set {
                this.topFieldSpecified = value;
            }
        }
        
        public bool skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool skipSpecified {
            get {
                return this.skipFieldSpecified;
            }
            set {
                this.skipFieldSpecified = value;
            }
        }
        
        public bool random {
            get {
                return this.randomField;
            }
            set {
                this.randomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool randomSpecified {
            get {
                return this.randomFieldSpecified;
            }
            set {
                this.randomFieldSpecified = value;
            }
        }
        
        public bool every {
            get {
                return this.everyField;
            }
            set {
                this.everyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool everySpecified {
            get {
                return this.everyFieldSpecified;
            }
            set {
                this.everyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("sample", IsNullable=false)]
        public samplingTypeSample[] samples {
            get {
                return this.samplesField;
            }
            set {
                this.samplesField = value;
            }
        }
        
        public samplingTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public partial class samplingTypeSample {
        
        private string tblNameField;
        
        private string[] groupByColsField;
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("colName", DataType="token", IsNullable=false)]
        public string[] groupByCols {
            get {
                return this.groupByColsField;
            }
            set {
                this.groupByColsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("maxCol", typeof(string), DataType="token")]
        [System.Xml.Serialization.XmlElementAttribute("minCol", typeof(string), DataType="token")]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }

    public partial class dataResultSetType
    {
        public dataResultSetType()
        {
           
        }
        #region ----- Public Members -----

        /// <summary>
        /// Determines whether this instance is display data.
        /// </summary>
        [XmlIgnore]
        public bool DisplayData { get; set; }

        /// <summary>
        /// Gets the name of the export file.
        /// </summary>
        /// <value>
        /// The name of the export file.
        /// </value>
        [XmlIgnore]
        public string ExportFile { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [show form].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show form]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool ShowForm { get; private set; }

        /// <summary>
        /// Gets the grid paging.
        /// </summary>
        /// <value>
        /// The grid paging.
        /// </value>
        [XmlIgnore]
        public pagingType GridPaging { get; private set; }

        /// <summary>
        /// Gets the form paging.
        /// </summary>
        /// <value>
        /// The form paging.
        /// </value>
        [XmlIgnore]
        public pagingType FormPaging { get; private set; }

        /// <summary>
        /// Gets the form data.
        /// </summary>
        /// <value>
        /// The form data.
        /// </value>
        [XmlIgnore]
        public ColumnInfo[] FormData { get; private set; }

        /// <summary>
        /// Gets the result columns.
        /// </summary>
        /// <value>
        /// The result columns.
        /// </value>
        [XmlIgnore]
        public List<DataColumn> ResultColumns
        {
            get
            {
                List<DataColumn> columns = new List<DataColumn>();
                foreach (dataResultSetTypeGridField field in this.grid.field)
                {
                    foreach (DataColumn c in this.GridResults[0].GridData.Columns)
                    {
                        if (string.Compare(c.ColumnName, field.selItem, true) == 0)
                        {
                            columns.Add(c);
                            break;
                        }
                    }
                }
                return columns;
            }
        }
        /// <summary>
        /// Gets the result view.
        /// </summary>
        /// <value>
        /// The result view.
        /// </value>
        [XmlIgnore]
        public IOmniSearchDataResult View { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="dataResultSetType"/> is downloading.
        /// </summary>
        /// <value>
        ///   <c>true</c> if downloading; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool Downloading { get; private set; }

        /// <summary>
        /// Gets or sets the SQL window object.
        /// </summary>
        /// <value>
        /// The SQL window object.
        /// </value>
        [XmlIgnore]
        public sqlType SqlWindowObject { get; set; }

        /// <summary>
        /// Gets the grid results.
        /// </summary>
        /// <value>
        /// The grid results.
        /// </value>
        [XmlIgnore]
        public GridResult[] GridResults { get; private set; }
        #endregion

        #region ----- Protected Members -----

        /// <summary>
        /// Gets or sets the criteria.
        /// </summary>
        /// <value>
        /// The criteria.
        /// </value>
        protected String Criteria { get; set; }

        /// <summary>
        /// Gets or sets the connection ID.
        /// </summary>
        /// <value>
        /// The connection ID.
        /// </value>
        string ConnectionID { get; set; }

        /// <summary>
        /// Gets or sets the index of the grid row.
        /// </summary>
        /// <value>
        /// The index of the grid row.
        /// </value>
        int GridRowIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="dataResultSetType"/> is cancelled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if cancelled; otherwise, <c>false</c>.
        /// </value>
        bool Cancelled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="dataResultSetType"/> is hold.
        /// </summary>
        /// <value>
        ///   <c>true</c> if hold; otherwise, <c>false</c>.
        /// </value>
        bool Hold { get; set; }
        #endregion
        #region ----- Display Members -----

        /// <summary>
        /// Creates the runtime control.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        /// <param name="panel">The panel.</param>
        /// <param name="control">The control.</param>
        /// <returns>
        /// The grid, form and custom controls
        /// </returns>
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            if (GridPaging == null)
            {
                this.DisplayData = this.autoDisplay;
                GridPaging = new pagingType();
                if (grid != null && grid.numPerPageSpecified)
                    GridPaging.numPerPage = grid.numPerPage;

                FormPaging = new pagingType();
                FormPaging.numPerPage = 1;

                // Checks for empty settings
                if (grid == null && form == null)
                {
                    grid = new dataResultSetTypeGrid();
                    form = new formLayoutType();
                    this.ShowForm = (this.initialDisplay == initialDisplayType.FORM);
                }
                else if (grid == null)
                {
                    this.ShowForm = true;
                }
                else if (form == null)
                {
                    this.ShowForm = false;
                }
                else
                {
                    this.ShowForm = (this.initialDisplay == initialDisplayType.FORM);
                }
            }
            this.ConnectionID = control.connectionID;
            this.GridRowIndex = 0;

            // Create the view if it doesn't exist
            if (this.View == null)
                this.View = compositeData.View.CreateDataResult(this);

            return this.View.CreateRuntimeControl(compositeData, panel, control);
        }

        /// <summary>
        /// Precedes the rendering.
        /// </summary>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        /// <param name="control">The control.</param>
        public override void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
        {
            if (this.DisplayData && this.SqlWindowObject == null)
            {
                // Look for a criteria change
                String criteria = e.CompositeData.GetCriteria(null);
                if (criteria != this.Criteria)
                {
                    this.Criteria = criteria;
                    this.FormData = null;
                    this.GridResults = null;
                    this.GridPaging.Reset();
                    this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
                }
                else if ((this.ShowForm && this.FormData == null) || (!this.ShowForm && this.GridResults == null))
                {
                    this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
                }
            }
        }

        /// <summary>
        /// Clean-up process.
        /// </summary>
        public override void UnloadControl()
        {
            if (View != null)
                View.UnloadControl();
        }

        /// <summary>
        /// Resets the search.
        /// </summary>
        public override void ResetSearch()
        {
            base.ResetSearch();
            this.Criteria = null;
            this.FormData = null;
            this.GridResults = null;
            if (this.GridPaging != null)
                this.GridPaging.Reset();
        }
        #endregion

        #region ----- Download Members -----
        /// <summary>
        /// Gets the result data.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        /// <returns>
        /// True if data was retrieved, otherwise false
        /// </returns>
        public bool GetResultData(OmniSearchData compositeData)
        {
            bool hasRows = false;
            if (this.SqlWindowObject != null)
            {
                hasRows = this.GetGridData(compositeData, null);
            }
            else if (!String.IsNullOrWhiteSpace(this.sql))
            {
                if (this.DisplayData || !String.IsNullOrWhiteSpace(this.ExportFile))
                {
                    String criteria = this.Criteria;
                    if (String.IsNullOrWhiteSpace(criteria) && !String.IsNullOrWhiteSpace(this.ExportFile))
                    {
                        criteria = compositeData.GetCriteria(null);
                    }
                    if (String.IsNullOrWhiteSpace(criteria))
                        criteria = OmniSearchData.CRITERIA_ALL;

                    if (this.Criteria != null && compositeData.GetRowCount() == 0)
                    {
                        this.GridResults = null;
                        this.FormData = null;
                    }
                    else
                    {
                        if (this.ShowForm)
                        {
                            hasRows = this.GetFormData(compositeData, criteria);
                        }
                        else
                        {
                            hasRows = this.GetGridData(compositeData, criteria);
                        }
                    }
                }
            }
            return hasRows;
        }

        /// <summary>
        /// Creates the result view.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        /// <param name="hasRows">if set to <c>true</c> [has rows].</param>
        public void CreateResultView(OmniSearchData compositeData, bool hasRows)
        {
            if (View != null)
                View.CreateResultView(compositeData, hasRows);
        }

        /// <summary>
        /// Exports the query results.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        public void ExportQuery(OmniSearchData compositeData)
        {
            if (View != null)
                View.ExportQuery(compositeData);
        }

        /// <summary>
        /// Cancels the current download.
        /// </summary>
        public void CancelDownload(int index = 0)
        {
            this.Cancelled = true;

            System.Threading.Thread.Sleep(1000);
            if (this.Cancelled)
            {
                this.GridResults[index].Statement.Cancel();
            }
        }

        public void HoldDownload()
        {
            this.Hold = true;
        }

        public void ResumeDownload(bool cancelled)
        {
            this.Cancelled = cancelled;
            this.Hold = false;
        }

        public void DownloadGridData(bool all, int index, System.Action<int> setRowCount)
        {
            if (this.Downloading)
                return;

            // Create a thread here
            this.Downloading = true;
            this.Cancelled = this.Hold = false;
            Task.Factory.StartNew(() =>
            {
                bool updateView = false;
                var timer = new System.Timers.Timer(2000);
                timer.Elapsed += new System.Timers.ElapsedEventHandler((s, e) =>
                {
                    timer.Stop();
                    this.SqlWindowObject.UpdateResultView();
                    updateView = true;
                });

                try
                {
                    var gridResult = this.GridResults[index];
                    timer.Start();
                    for (int count = 0; all || count < GridPaging.numPerPage; ++count)
                    {
                        gridResult.FetchData();
                        if (!gridResult.MoreRows)
                        {
                            this.Downloading = false;
                            this.SqlWindowObject.UpdateResultView();
                            break;
                        }

                        // Hold the download until the user decides what to do
                        while (this.Hold == true && this.Cancelled == false)
                        {
                            System.Threading.Thread.Sleep(500);
                        }

                        if (this.Cancelled)
                        {
                            this.Cancelled = false;
                            break;
                        }

                        if (all && updateView && gridResult.GridData.Rows.Count % 1000 == 0)
                        {
                            this.SqlWindowObject.UpdateResultView();
                        }
                    }
                    setRowCount(gridResult.GridData.Rows.Count);
                }
                catch (Exception)
                {
                }
                finally
                {
                    this.Downloading = false;
                    this.SqlWindowObject.UpdateResultView();

                    timer.Stop();
                    timer.Dispose();
                }

            });
        }
        #endregion

        /// <summary>
        /// Gets the grid data.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        /// <param name="criteria">The criteria.</param>
        /// <returns>True if records were retrieved, otherwise false</returns>
        private bool GetGridData(OmniSearchData compositeData, String criteria)
        {
            // Clear out any current results
            if (this.GridResults != null)
            {
                this.GridResults = null;
            }
            if (this.SqlWindowObject != null)
            {
                compositeData.View.ExecuteTask(new Action(() =>
                {
                    OmniSearchOdbcStatement[] results = compositeData.ExecuteMultipleQueries(this.sql, this.ConnectionID,
                        (int line, String msg, bool visible) =>
                        {
                            if (!visible)
                            {
                                String timing = this.SqlWindowObject.DisplayTimer(visible);
                                if (!String.IsNullOrWhiteSpace(timing) &&
                                    msg.IndexOf("*E*") == -1) // Errors already have line numbers
                                {
                                    msg = String.Format("{0} in {1}.", msg, timing);
                                }
                            }
                            SqlWindowObject.DisplayProgress(line, msg, false);
                            if (visible)
                            {
                                this.SqlWindowObject.DisplayTimer(visible);
                            }
                        });
                    this.GridResults = new GridResult[results.Length];
                    for (int i = 0; i < results.Length; ++i)
                    {
                        this.GridResults[i] = new GridResult(results[i], this.GridPaging.numPerPage);
                        if (!results[i].HasError)
                        {
                            int rows = this.GridResults[i].GridData.Rows.Count;
                            String rowMsg;
                            if (this.GridResults[i].MoreRows)
                                rowMsg = String.Format(" First {0} rows returned.", rows);
                            else
                                rowMsg = String.Format(" {0} row{1} returned.", rows, (rows == 1 ? "" : "s"));
                            this.SqlWindowObject.DisplayProgress(i, rowMsg, true);
                        }
                    }
                }));
            }
            else
            {
                compositeData.View.ExecuteTask(new Action(() =>
                {
                    // Remove white space and update the select statement to reflect criteria
                    String newSql = this.sql.TrimStart().Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

                    // Add in the paging statement if this is not an export
                    if (String.IsNullOrWhiteSpace(this.ExportFile))
                    {
                        int index = newSql.IndexOf(" ");
                        newSql = String.Format("{0} top {1} skip {2} {3}",
                            newSql.Substring(0, index), this.GridPaging.numPerPage, GridPaging.Row, newSql.Substring(index));
                    }

                    // Get the data
                    OmniSearchOdbcStatement odbc = compositeData.ExecuteQuery(newSql, this.ConnectionID);
                    if (odbc.HasRows)
                    {
                        this.GridResults = new GridResult[] { new GridResult(odbc, odbc.ResultSet) };
                        if (this.GridResults[0].GridData.Rows.Count < this.GridPaging.numPerPage)
                            this.GridPaging.SetLastPage(false);
                    }
                    else
                        this.GridPaging.SetLastPage(true);
                    this.GridPaging.NewPage = false;
                }));
            }
            return (this.GridResults != null && this.GridResults[0].GridData.Rows.Count != 0);
        }

        private void CopyValues(object[] target, object[] source)
        {
            int length = Math.Min(target.Length, source.Length);
            for (int i = 0; i < target.Length; ++i)
            {
                target[i] = null;
            }
            for (int i = 0; i < length; ++i)
            {
                object value = source[i];
                if (value is String)
                    value = ((String)value).Trim();
                target[i] = value;
            }
        }

        /// <summary>
        /// Gets the form data.
        /// </summary>
        /// <param name="compositeData">The composite data.</param>
        /// <param name="criteria">The criteria.</param>
        /// <returns>True if records were retrieved, otherwise false</returns>
        private bool GetFormData(OmniSearchData compositeData, String criteria)
        {
            // Reset the paging if there is new criteria
            if (this.FormData == null)
            {
                this.FormPaging.Reset();
                if (this.Criteria != null)
                    this.FormPaging.Count = compositeData.GetRowCount();
            }

            // Allow for jumps from grid to form
            if (this.GridRowIndex > 0)
            {
                this.FormPaging.Page = this.GridRowIndex;
                this.GridRowIndex = 0;
            }

            if (this.FormPaging.NewPage || this.FormData == null)
            {
                // Remove white space and update the select statement to reflect page and criteria
                String newSql = this.sql.TrimStart();
                int index = newSql.IndexOf(" ");
                newSql = String.Format("{0} top 1 skip {1} {2}",
                    newSql.Substring(0, index), this.FormPaging.Page - 1, newSql.Substring(index)).Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

                // Get the data
                compositeData.View.ExecuteTask(new Action(() =>
                {
                    OmniSearchOdbcStatement odbc = compositeData.ExecuteQuery(newSql, this.ConnectionID);
                    List<ColumnInfo> form = new List<ColumnInfo>();
                    foreach (System.Data.DataRow metaData in odbc.GetSchemaTable().Rows)
                    {
                        ColumnInfo info = new ColumnInfo();
                        info.Name = metaData.ItemArray[0].ToString();
                        info.Size = (int)metaData.ItemArray[2];
                        form.Add(info);
                    }

                    if (odbc.Read())
                    {
                        for (int i = 0; i < form.Count; ++i)
                        {
                            form[i].Content = odbc.GetValue(i, true).ToString();
                        }
                        this.FormData = form.ToArray();
                    }
                    else
                        this.FormPaging.SetLastPage(true);
                    this.FormPaging.NewPage = false;
                }));
            }
            return (this.FormData != null && this.FormData.Length != 0);
        }
        #region ----- Event Handlers -----
        /// <summary>
        /// Called when a request is made to hide grid results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        public void OnHideRowsClicked(object sender, OmniSearchEventArgs e)
        {
            this.DisplayData = false;
            this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
        }

        /// <summary>
        /// Called when a request is made to go to the other result type.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        public void OnLinkPageClicked(object sender, OmniSearchEventArgs e)
        {
            this.ShowForm = !this.ShowForm;
            if (this.ShowForm)
            {
                GridRowIndex = GridPaging.Row + 1;
                FormPaging.NewPage = true;
            }
            else
            {
                int page = FormPaging.Page / GridPaging.numPerPage;
                if (FormPaging.Page % GridPaging.numPerPage != 0)
                    page++;
                if (GridPaging.Page != page)
                {
                    GridPaging.Page = page;
                    GridPaging.NewPage = true;
                }
            }
            this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
        }

        /// <summary>
        /// Called when a request is made to view grid results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        public void OnViewRowsClicked(object sender, OmniSearchEventArgs e)
        {
            this.DisplayData = true;
            this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
        }

        /// <summary>
        /// Called when a request is made to export grid results.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        public void OnExportRowsClicked(object sender, OmniSearchEventArgs e)
        {
            this.ExportFile = (String)e.Tag;
            this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
            this.ExportFile = null;
        }

        /// <summary>
        /// Called when paging changes for a result type.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OmniSearchEventArgs"/> instance containing the event data.</param>
        public void OnPageChanged(object sender, OmniSearchEventArgs e)
        {
            this.View.CreateResultView(e.CompositeData, this.GetResultData(e.CompositeData));
        }
        #endregion

        /// <summary>
        /// A column definition.
        /// </summary>
        [Serializable]
        public class ColumnInfo
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public String Name { get; set; }
            /// <summary>
            /// Gets or sets the size.
            /// </summary>
            /// <value>
            /// The size.
            /// </value>
            public int Size { get; set; }
            /// <summary>
            /// Gets or sets the content.
            /// </summary>
            /// <value>
            /// The content.
            /// </value>
            public String Content { get; set; }       
        }

        /// <summary>
        /// Defines a grid result.
        /// </summary>
        public class GridResult
        {
            /// <summary>
            /// Gets or sets the statement.
            /// </summary>
            /// <value>
            /// The statement.
            /// </value>
            public OmniSearchOdbcStatement Statement { get; set; }

            /// <summary>
            /// Gets or sets the grid data.
            /// </summary>
            /// <value>
            /// The grid data.
            /// </value>
            public DataTable GridData { get; set; }

            /// <summary>
            /// Gets a value indicating whether [more rows].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [more rows]; otherwise, <c>false</c>.
            /// </value>
            public bool MoreRows { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="GridResult"/> class.
            /// </summary>
            /// <param name="stmt">The SQL statement.</param>
            /// <param name="gridData">The grid data.</param>
            public GridResult(OmniSearchOdbcStatement stmt, DataTable gridData)
            {
                Statement = stmt;
                GridData = gridData;
                // The table holds a whole page, read to its end; further rows come by paging.
                MoreRows = false;
            } 

            /// <summary>
            /// Initializes a new instance of the <see cref="dataResultSetType.GridResult"/> class.
            /// </summary>
            /// <param name="stmt">The SQL statement.</param>
            /// <param name="numPerPage">The maximum number per page or total rows to return.</param>
            public GridResult(OmniSearchOdbcStatement stmt, int numPerPage)
            {
                Statement = stmt;
                GridData = new DataTable();

                // Set up the columns if there are any
                if (!Statement.HasError && Statement.ColumnCount != 0)
                {
                    
                    DataTable schemaTable = this.Statement.GetSchemaTable();
                    for (int i = 0; i < schemaTable.Rows.Count; ++i)
                    {
                        DataRow schema = schemaTable.Rows[i];
                        DataColumn column = new DataColumn();
                        column.ColumnName = String.Format("COLUMN_{0}", i);
                        column.Caption = Convert.ToString(schema["ColumnName"]);
                        column.DataType = (Type)schema["DataType"];
                        this.GridData.Columns.Add(column);
                    }
                    MoreRows = true;
                    while (MoreRows && numPerPage > GridData.Rows.Count)
                    {
                        FetchData();
                    }
                }
            }

            /// <summary>
            /// Fetches the data.
            /// </summary>
            public void FetchData()
            {
                if (Statement.Read())
                {
                    DataRow row = GridData.NewRow();
                    for (int i = 0; i < GridData.Columns.Count; ++i)
                    {
                        row[i] = this.CopyValue(Statement.GetValue(i, true));
                    }
                    GridData.Rows.Add(row);
                }
                else
                    MoreRows = false;
            }

            private object CopyValue(object value)
            {
                if (value == null || value.GetType() == typeof(DBNull))
                    return DBNull.Value;
                return value.ToString().TrimEnd(new char[] { ' ' });
            }
        }
    }
}
