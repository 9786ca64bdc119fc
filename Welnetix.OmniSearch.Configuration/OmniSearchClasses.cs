using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Welnetix.OmniSearch.Configuration
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "OmniSearch")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[Serializable()]
	public class settingType : OmniSearchControlItem
	{
		public static string powerSearchHelp=string.Empty;
		public static string autoCompleteHelp=string.Empty;
		public static string rollUpHelp=string.Empty;

		[NonSerialized()]
		private Control _content;

		private settingTypeType powerSearchField;

		private settingTypeType autoCompleteField;

		private settingTypeType rollUpField;

		public override Control CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			_content = new Control();
			_content.ID = GetUniqueID(compositeData);

			if (powerSearch != null) _content.Controls.Add((Control)powerSearch.Create(compositeData,_content.ID + "ps"," PowerSearch ",true));
			if (autoComplete != null) _content.Controls.Add((Control)autoComplete.Create(compositeData,_content.ID + "ac"," AutoComplete ",false));
			if (rollUp != null) _content.Controls.Add((Control)rollUp.Create(compositeData,_content.ID + "ru"," RollUp ",true));
			if (compositeData.Setting == null)
				compositeData.Setting = this;
			else if (compositeData.Setting != this)
				throw new Exception("Duplicate setting control");

			return _content;
		}

		public override void UnloadControl()
		{
			_content = null;

			if (powerSearch != null) powerSearch.UnloadControl();
			if (autoComplete != null) autoComplete.UnloadControl();
			if (rollUp != null) rollUp.UnloadControl();
		}

		public override string GetClientID()
		{
			if (_content == null) return null;

			return _content.ClientID;
		}

		public override string RaiseCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args)
		{
			if (autoComplete != null) autoComplete.enabled = !autoComplete.enabled;
			
			return null;
		}

		public settingTypeType powerSearch
		{
			get
			{
				return this.powerSearchField;
			}
			set
			{
				this.powerSearchField = value;
			}
		}

		public settingTypeType autoComplete
		{
			get
			{
				return this.autoCompleteField;
			}
			set
			{
				this.autoCompleteField = value;
			}
		}

		public settingTypeType rollUp
		{
			get
			{
				return this.rollUpField;
			}
			set
			{
				this.rollUpField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "OmniSearch")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[Serializable()]
	public class settingTypeType
	{
		public static string enabledHelp=string.Empty;
		public static string labelHelp=string.Empty;

		[NonSerialized()]
		private CheckBox _checkBox;

		private bool enabledField;

		private labelType labelField;

		public CheckBox Create(OmniSearchData compositeData,string ID,string text,bool autoPostBack)
		{
			_checkBox = new CheckBox();
			_checkBox.ID = ID;
			_checkBox.AutoPostBack = autoPostBack;
			_checkBox.Checked = enabled;

			if (autoPostBack)
				_checkBox.CheckedChanged += new EventHandler(new OmniSearchEvent(OnCheckedChanged,compositeData).DoEvent);
			else
				_checkBox.Attributes["onClick"] = "return " + compositeData.Control.Page.ClientScript.GetCallbackEventReference((Control)compositeData.Control, "acomSetText(this)", "acomSetResult", null);

			bool useDefaultText=true;
			
			if (label != null)
			{
				if (label.locationSpecified)
				{
					if (label.location == locationType.LEFT)
						_checkBox.TextAlign = TextAlign.Left;
					else if (label.location == locationType.RIGHT)
						_checkBox.TextAlign = TextAlign.Right;
				}

				if (label.text != null)
				{
					_checkBox.Text=label.text.Text;
					useDefaultText=false;
				}
			}

			if (useDefaultText)
				_checkBox.Text=text;

			return _checkBox;
		}

		public void UnloadControl()
		{
			if (_checkBox != null)
				_checkBox = null;
		}

		private void OnCheckedChanged(object sender, OmniSearchEventArgs e)
		{
			this.enabled = !this.enabled;
			e.CountChanged = true;
		}

		public bool enabled
		{
			get
			{
				return this.enabledField;
			}
			set
			{
				this.enabledField = value;
			}
		}

		public labelType label
		{
			get
			{
				return this.labelField;
			}
			set
			{
				this.labelField = value;
			}
		}
	}

	[Serializable()]
	public class OmniSearchSqlAttribute
	{
		protected string _sql;
		protected string _selectOptions;
		protected string _itemlist;
		protected string _from;
		protected string _where;
		protected string _criteria;
		protected string _groupBy;
		protected string _having;
		protected string _orderBy;
		protected string _options;
		protected bool  _isModified;
		protected bool  _isSplit;
		protected bool  _isSplitting;

		public string Sql
		{
			get
			{
				if (_isModified || _isSplit) this.Combine();
				return _sql.Replace(OmniSearchData.TOKEN_CRITERIA, Criteria);
			}
		}
		
		public string SelectOptions
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _selectOptions;}
			set
			{
				if (_isSplitting)
				{
					_selectOptions = value;
					return;
				}
 
				if (!_isSplit) this.Split();
				_selectOptions = value;
				_isModified = true;
			}
		}

		public string Itemlist
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _itemlist; }
			set
			{
				if (_isSplitting)
				{
					_itemlist = value;
					return;
				}

				if (!_isSplit) this.Split();
				_itemlist = value;
				_isModified = true;
			}
		}

		public string From
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _from; }
			set
			{
				if (_isSplitting)
				{
					_from = value;
					return;
				}

				if (!_isSplit) this.Split();
				_from = value;
				_isModified = true;
			}
		}

		public string Where
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _where; }
			set
			{
				if (_isSplitting)
				{
					_where = value;
					return;
				}

				if (!_isSplit) this.Split();
				_where = value;
				_isModified = true;
			}
		}

		public string Criteria
		{
			get
			{
				if (!string.IsNullOrEmpty(_criteria)) return _criteria;
				return OmniSearchData.CRITERIA_ALL;
			}
			set { _criteria = value; }
		}

		public string GroupBy
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _groupBy; }
			set
			{
				if (_isSplitting)
				{
					_groupBy = value;
					return;
				}

				if (!_isSplit) this.Split();
				_groupBy = value;
				_isModified = true;
			}
		}

		public string Having
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _having; }
			set
			{
				if (_isSplitting)
				{
					_having = value;
					return;
				}

				if (!_isSplit) this.Split();
				_having = value;
				_isModified = true;
			}
		}
		
		public string OrderBy
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _orderBy; }
			set
			{
				if (_isSplitting)
				{
					_orderBy = value;
					return;
				}

				if (!_isSplit) this.Split();
				_orderBy = value;
				_isModified = true;
			}
		}

		public string Options
		{
			get { if (!_isSplit && !_isSplitting) this.Split(); return _options; }
			set
			{
				if (_isSplitting)
				{
					_options = value;
					return;
				}

				if (!_isSplit) this.Split();
				_options = value;
				_isModified = true;
			}
		}

		internal OmniSearchSqlAttribute(string sql,string criteria)
		{
			_sql        = sql;
			_criteria   = criteria;
			_isSplit    = false;
			_isSplitting= false;
			_isModified = false;
		}

		private void AppendSql(StringBuilder sb,string prefix,string value)
		{
			if (value == null) return;
			sb.Append(prefix);
			sb.Append(value);
		}

		private void Combine()
	    {
		    StringBuilder sb = new StringBuilder();
		    sb.Append("SELECT");
		    AppendSql(sb," ", _selectOptions);
		    AppendSql(sb," ", _itemlist);
		    AppendSql(sb," FROM ", _from);
		    AppendSql(sb," WHERE ", _where);
		    AppendSql(sb," GROUP BY ", _groupBy);
		    AppendSql(sb," HAVING ", _having);
		    AppendSql(sb," ORDER BY ", _orderBy);
		    AppendSql(sb," WITH ", _options);
		    _sql = sb.ToString();
		    _isModified = false;
	    }

		private void Split()
		{
			_isSplitting = true;
			OmniSearchDLSqlParser parser = new OmniSearchDLSqlParser();
 		    string criteria = String.Format("\"{0}\" IS NULL",OmniSearchData.TOKEN_CRITERIA);
			parser.SplitSql(_sql.Replace(OmniSearchData.TOKEN_CRITERIA,criteria),this);
		    if (_where != null)
				_where = _where.Replace(criteria, OmniSearchData.TOKEN_CRITERIA); 
		    _isSplit = true;
			_isSplitting = false;
	    }
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "OmniSearch")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[Serializable()]
	public class powerSearchType : OmniSearchControlItem
	{
		public static string     sliderOrientationHelp = string.Empty;
		public static string     sliderLocationHelp = string.Empty;
		public static string     sliderLengthHelp = string.Empty;
		public static string     defaultTextHelp = string.Empty;
		public static string     hoverHelpHelp = string.Empty;
		public static string     visibleHelp = string.Empty;
		public static string     lowestLabelHelp = string.Empty;
		public static string     highestLabelHelp = string.Empty;
		public static string     settingsHelp = string.Empty;

		protected string _selection = "Exact";
		
		protected string[] _entries;
		protected bool     _initialized;
		protected int      _selectedIndex;
		
		[NonSerialized()]
		private OmniSearchDelegate _parentEvent;
		
		[NonSerialized()]
		private OmniSearchWebSlider _slider;

		[NonSerialized()]
		private panelsTypePanel _parentPanel;

		private orientationType sliderOrientationField;

		private bool sliderOrientationFieldSpecified;

		private locationType sliderLocationField;

		private bool sliderLocationFieldSpecified;

		private int sliderLengthField;

		private bool sliderLengthFieldSpecified;

		private OmniSearchCDATAType defaultTextField;

		private string hoverHelpField;

		private bool visibleField;

		private bool visibleFieldSpecified;

		private string lowestLabelField;

		private string highestLabelField;

		private powerSearchTypeSetting[] settingsField;

		public string Selection
		{
			get 
			{
				if (_parentPanel != null)
				{
					int i = _parentPanel.GetPowerSearchSelectedIndex();
				    if (i <= 0) return null;
				    if (i > _entries.Length) i = _entries.Length;
				    return _entries[i - 1];
				}
				else
			    {
				    return _selection == "Exact" ? null : _selection;
				}			
			}
			set
			{
				if (_parentPanel == null)
					_selection = value == null ? "Exact" : value;
			}
		}

		protected internal int SelectedIndex
		{
			get { return _selectedIndex;}
		}
    		
		public override Control CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			return CreateSlider(compositeData, panel, GetUniqueID(compositeData), null, null);
		}

		public Control CreateSlider(OmniSearchData compositeData, panelsTypePanel panel, string id, OmniSearchDelegate routine, Control content)
		{
			int i;

			if (visibleSpecified && !visible)
			{
				_entries = new string[settings.Length];

				for (i = 0; i < settings.Length; i++)
					_entries[i] = settings[i].criteria.Text;

				_parentPanel = panel;
				
				return (content == null) ? new Control() : content;
			}

			OmniSearchWebSlider.Entry entry;
			List<OmniSearchWebSlider.Entry> values = new List<OmniSearchWebSlider.Entry>();
			powerSearchTypeSetting item;

			values.Add(entry = new OmniSearchWebSlider.Entry());
			entry.Data = "Exact";
			entry.Message = defaultText.Text;
			
			if (settings == null)
			{
				int maxEntries = panel.GetPowerSearchMaxEntryCount();

				for (i = 1; i < maxEntries; i++)
				{
					values.Add(entry = new OmniSearchWebSlider.Entry());
					entry.Data = string.Format("entry{0}", i);
				}
			}
			else
			{
				for (i = 0; i < settings.Length; i++)
				{
					item = settings[i];
					values.Add(entry = new OmniSearchWebSlider.Entry());
					entry.Message = item.text.Text;
					entry.Data = (item.criteria == null) ? string.Format("entry{0}", i) : item.criteria.Text;
				}
			}
			
			_slider = new OmniSearchWebSlider(values.ToArray());
			_slider.Position = _selection;

			if (sliderOrientationSpecified && sliderOrientation == orientationType.VERTICAL)
				_slider.Vertical = true;

			if (sliderLengthSpecified)
				_slider.Length = sliderLength;

			_slider.Type = SliderType.MICRO;
			_slider.MicroLabel = content == null ? false : true;
			
			_slider.ID = id;
			_slider.Changed += new EventHandler(new OmniSearchEvent(OnSliderChanged,compositeData).DoEvent);
			
			_slider.HighestLabel = this.highestLabel;
			_slider.LowestLabel = this.lowestLabel;
			
			_parentEvent = routine;
			
			if (content == null) return _slider;
			
			HtmlTable _table = new HtmlTable();
			
			_table.Rows.Add(new HtmlTableRow());
			_table.Rows[0].Cells.Add(new HtmlTableCell());
			_table.Rows[0].Cells[0].Controls.Add(content);
			
			if (!sliderLocationSpecified) sliderLocation = locationType.RIGHT;
			
			switch (sliderLocation)
			{
				case locationType.BOTTOM:
					_table.Rows.Add(new HtmlTableRow());
					_table.Rows[1].Cells.Add(new HtmlTableCell());
					_table.Rows[1].Cells[0].Controls.Add(_slider);
					break;
				
				case locationType.LEFT:
					_table.Rows[0].Cells.Insert(0, new HtmlTableCell());
					_table.Rows[0].Cells[0].Controls.Add(_slider);
					break;
				
				case locationType.RIGHT:
					_table.Rows[0].Cells.Add(new HtmlTableCell());
					_table.Rows[0].Cells[1].Controls.Add(_slider);
					break;

				case locationType.TOP:
					_table.Rows.Insert(0, new HtmlTableRow());
					_table.Rows[0].Cells.Add(new HtmlTableCell());
					_table.Rows[0].Cells[0].Controls.Add(_slider);
					break;
			}
			
			return _table;
		}

		public override void ResetSearch()
		{
			_selectedIndex = 0;
			_selection = "Exact";
			
			if (_slider != null)
				_slider.Position = _selection; 
		}

		public override bool HasUserInput(OmniSearchData compositeData)
		{
			return _selectedIndex != 0;
		}

		public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
		{
			if (control.targetPanelID != null && !_initialized)
			{
				_initialized = true;
				panelsTypePanel targetPanel = e.CompositeData.FindPanel(control.targetPanelID, false);
				if (targetPanel == null)
					throw new Exception("Unknown panel: " + control.targetPanelID);
				targetPanel.PowerSearchTarget = panel;
			}
		}

		public override void UnloadControl()
		{
		    _slider = null;
		}

		private void OnSliderChanged(object sender, OmniSearchEventArgs e)
		{
			OmniSearchWebSlider slider = sender as OmniSearchWebSlider;
			
			if (slider == null)
				throw new Exception("Unknown object: " + sender);

			_selection	  = slider.Position;
			_selectedIndex = slider.PositionIndex;
		    if (_parentEvent != null)
				_parentEvent(sender, e);
		    else
				e.CountChanged = true;
		}

		public orientationType sliderOrientation
		{
			get
			{
				return this.sliderOrientationField;
			}
			set
			{
				this.sliderOrientationField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool sliderOrientationSpecified
		{
			get
			{
				return this.sliderOrientationFieldSpecified;
			}
			set
			{
				this.sliderOrientationFieldSpecified = value;
			}
		}

		public locationType sliderLocation
		{
			get
			{
				return this.sliderLocationField;
			}
			set
			{
				this.sliderLocationField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool sliderLocationSpecified
		{
			get
			{
				return this.sliderLocationFieldSpecified;
			}
			set
			{
				this.sliderLocationFieldSpecified = value;
			}
		}

		public int sliderLength
		{
			get
			{
				return this.sliderLengthField;
			}
			set
			{
				this.sliderLengthField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool sliderLengthSpecified
		{
			get
			{
				return this.sliderLengthFieldSpecified;
			}
			set
			{
				this.sliderLengthFieldSpecified = value;
			}
		}

		public OmniSearchCDATAType defaultText
		{
			get
			{
				return this.defaultTextField;
			}
			set
			{
				this.defaultTextField = value;
			}
		}

		public string hoverHelp
		{
			get
			{
				return this.hoverHelpField;
			}
			set
			{
				this.hoverHelpField = value;
			}
		}

		public bool visible
		{
			get
			{
				return this.visibleField;
			}
			set
			{
				this.visibleField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool visibleSpecified
		{
			get
			{
				return this.visibleFieldSpecified;
			}
			set
			{
				this.visibleFieldSpecified = value;
			}
		}

		public string lowestLabel
		{
			get
			{
				return this.lowestLabelField;
			}
			set
			{
				this.lowestLabelField = value;
			}
		}

		public string highestLabel
		{
			get
			{
				return this.highestLabelField;
			}
			set
			{
				this.highestLabelField = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItemAttribute("setting", IsNullable = false)]
		public powerSearchTypeSetting[] settings
		{
			get
			{
				return this.settingsField;
			}
			set
			{
				this.settingsField = value;
			}
		}
	}

	[Serializable()]
	public class OmniSearchExportAttribute
	{
		protected string            _filename;
		protected string            _fileOptions;
		protected bool              _overwriteFile;
		protected string            _connectionID;
		protected OmniSearchSqlAttribute   _sqlAttribute;

		[NonSerialized()]
		private OmniSearchData _data;

		public string SelectSql
		{
			get { return _sqlAttribute.Sql; }
		}

		public string ExportSql
		{
			get
			{
				StringBuilder sql = new StringBuilder();

				sql.Append("EXPORT ");
				sql.Append(this.SelectSql);
				string filename = _data == null ? _filename : _data.TranslatePath(_filename);
				sql.Append(String.Format(" TO \"{0}\"", filename));

				if (string.IsNullOrEmpty(FileOptions))
					sql.Append(" WITH TDF");
				else
					sql.Append(string.Format(" WITH {0}", FileOptions));

				if (OverwriteFile) sql.Append(",DELETE");

				return sql.ToString();
			}
		}

		public string SqlSelectOptions
		{ 
		    get{ return _sqlAttribute.SelectOptions;}
		    set{ _sqlAttribute.SelectOptions = value;}
		}
		
		public string SqlItemlist
		{ 
		    get{ return _sqlAttribute.Itemlist;}
		    set{ _sqlAttribute.Itemlist = value;}
		}
		
		public string SqlFrom
		{ 
		    get{ return _sqlAttribute.From;}
		    set{ _sqlAttribute.From = value;}
		}
		
		public string SqlWhere
		{ 
		    get{ return _sqlAttribute.Where;}
		    set{ _sqlAttribute.Where = value;}
		}

		public string Criteria
		{
			get{ return _sqlAttribute.Criteria;}
		}

		public string SqlGroupBy
		{ 
		    get{ return _sqlAttribute.GroupBy;}
		    set{ _sqlAttribute.GroupBy = value;}
		}
		
		public string SqlHaving
		{ 
		    get{ return _sqlAttribute.Having;}
		    set{ _sqlAttribute.Having = value;}
		}
		
		public string SqlOrderBy
		{ 
		    get{ return _sqlAttribute.OrderBy;}
		    set{ _sqlAttribute.OrderBy = value;}
		}
		
		public string SqlOptions
		{ 
		    get{ return _sqlAttribute.Options;}
		    set{ _sqlAttribute.Options = value;}
		}

		public string Filename
		{
			get { return _filename; }
			set { _filename = value; }
		}

		public string FileOptions
		{
			get { return _fileOptions; }
			set { _fileOptions = value; }
		}

		public bool OverwriteFile
		{
			get
			{
				return this._overwriteFile;
			}
			set
			{
				this._overwriteFile = value;
			}
		}

		public string ConnectionID
		{
			get { return _connectionID; }
			set { _connectionID = value; }
		}

		internal OmniSearchData Data
		{
			set { _data = value;}
		}

		public OmniSearchExportAttribute(string sql,string criteria, string filename, string fileOptions,bool overwriteFile, string connectionID)
		{
			_sqlAttribute = new OmniSearchSqlAttribute(sql,criteria);
			_filename = filename;
			_fileOptions = fileOptions;
			_overwriteFile = overwriteFile;
			_connectionID = connectionID;
		}

		internal void SetCriteria(string criteria)
		{
			_sqlAttribute.Criteria = criteria;
		}

		internal long Export(OmniSearchData compositeData)
		{
			return compositeData.ExecuteNonQuery(ExportSql,ConnectionID);
		}
	}

	public class OmniSearchDLSqlParser
	{
		private OmniAccess.OA.DLNode _selectOptionsNode;

		private OmniAccess.OA.DLStatus _status = new OmniAccess.OA.DLStatus();

		internal OmniSearchDLSqlParser()
		{}

		internal static string GetItemName(string sql,int column)
		{
			return new OmniSearchDLSqlParser().GetItem(sql,column);
		}

		public void SplitSql(string sql, OmniSearchSqlAttribute target)
		{
			OmniAccess.OA.DLNode node=null;
			int parseHandle=0;

			if (OmniAccess.OA.OdxDL.ParseSql(sql,@"",_status,ref parseHandle,ref node) != 0)
				ThrowException("Unable to parse sql.");

			if (node.op != OmniAccess.OA.DL_OPcodes.SUBROOT)
				throw new Exception("Unsupported sql: " + sql);

			SplitTree(ref node.left,target);
			SplitTree(ref node.right,target);

			if (parseHandle != 0) OmniAccess.OA.OdxDL.DeleteMemoryHandle(parseHandle,"OmniSearchDLSqlParser.cs",0);
		}

		private void ThrowException(string message)
		{
			throw new Exception(string.Format("{0} {1}",message,_status.ErrorMessage));
		}

		private string FormatSql(IntPtr node)
		{
			StringBuilder sb = new StringBuilder(1024);

			if (OmniAccess.OA.OdxDL.FormatSql(node,"UNFORMATTED",_status,sb.Capacity,sb) != 0)
			{
				sb.Capacity = _status.info + 2;
				if (OmniAccess.OA.OdxDL.FormatSql(node,"UNFORMATTED",_status,sb.Capacity,sb) != 0) ThrowException("Unable to format sql.");
			}

			return sb.ToString();
		}

		private string FormatSql(OmniAccess.OA.DLNode node)
		{
			StringBuilder sb = new StringBuilder(1024);

			if (OmniAccess.OA.OdxDL.FormatSql(node,"UNFORMATTED",_status,sb.Capacity,sb) != 0)
			{
				sb.Capacity = _status.info + 2;
				if (OmniAccess.OA.OdxDL.FormatSql(node,"UNFORMATTED",_status,sb.Capacity,sb) != 0) ThrowException("Unable to format sql.");
			}

			return sb.ToString();
		}

		private void FormatItemList(ref OmniAccess.OA.DLLeaf leaf,OmniSearchSqlAttribute target)
		{
			if (target.Itemlist != null) throw new Exception("Unsupported sql");

		    target.Itemlist = FormatSql(leaf.np);

		    if (_selectOptionsNode != null)
		    {
				leaf.np = IntPtr.Zero;
				target.SelectOptions = FormatSql(_selectOptionsNode);
			}
		}

		private string GetItem(ref OmniAccess.OA.DLLeaf leaf,int column)
		{
			OmniAccess.OA.DLNode node;

			if (leaf.np == IntPtr.Zero) return null;

			node = (OmniAccess.OA.DLNode)Marshal.PtrToStructure(leaf.np,typeof(OmniAccess.OA.DLNode));

			switch (node.op)
		    {
				case OmniAccess.OA.DL_OPcodes.NDISTINCTOP:
				case OmniAccess.OA.DL_OPcodes.DISTINCTOP:
					return GetItem(ref node.left,column);

				case OmniAccess.OA.DL_OPcodes.TOP:
				case OmniAccess.OA.DL_OPcodes.LOP:
				case OmniAccess.OA.DL_OPcodes.UNION:
				case OmniAccess.OA.DL_OPcodes.INTERSECT:
				case OmniAccess.OA.DL_OPcodes.DIFF:
					return GetItem(ref node.right,column);

				default:
					int i = 0;
					OmniAccess.OA.DLNode tmpnode = node;

					while (tmpnode.op == OmniAccess.OA.DL_OPcodes.COLIST)
					{
						tmpnode = (OmniAccess.OA.DLNode)Marshal.PtrToStructure(tmpnode.left.np,typeof(OmniAccess.OA.DLNode));
						i++;
					}

					tmpnode = node;

					while (tmpnode.op == OmniAccess.OA.DL_OPcodes.COLIST)
				    {
						if (column == i)
					    {
							tmpnode = (OmniAccess.OA.DLNode)Marshal.PtrToStructure(tmpnode.right.np,typeof(OmniAccess.OA.DLNode));
							break;
						}

						tmpnode = (OmniAccess.OA.DLNode)Marshal.PtrToStructure(tmpnode.left.np,typeof(OmniAccess.OA.DLNode));
						i--;
					}

					if (column != i) throw new Exception("Incorrect column number: " + column);

					return FormatSql(tmpnode);
			}
		}

		private string GetItem(string sql,int column)
		{
			OmniAccess.OA.DLNode node = null;
			int parseHandle = 0;

			if (OmniAccess.OA.OdxDL.ParseSql(sql,(@""),_status,ref parseHandle,ref node) != 0)
				ThrowException(@"Unable to parse sql.");

			if (node.op != OmniAccess.OA.DL_OPcodes.SUBROOT)
				throw new Exception(@"Unsupported sql: " + sql);
			
			string item = GetItem(ref node.left,column);
			
			if (parseHandle != 0)
				OmniAccess.OA.OdxDL.DeleteMemoryHandle(parseHandle,@"OmniSearchDLSqlParser.cs",0);

			return item;
		}

		private void SplitTree(ref OmniAccess.OA.DLLeaf leaf,OmniSearchSqlAttribute target)
		{
			if (leaf.np == IntPtr.Zero) return;

			OmniAccess.OA.DLNode node = (OmniAccess.OA.DLNode)Marshal.PtrToStructure(leaf.np,typeof(OmniAccess.OA.DLNode));

			switch (node.op)
			{
				case OmniAccess.OA.DL_OPcodes.DISTINCTOP:
				case OmniAccess.OA.DL_OPcodes.NDISTINCTOP:
					FormatItemList(ref leaf,target);
					break;

				case OmniAccess.OA.DL_OPcodes.TOP:
				case OmniAccess.OA.DL_OPcodes.LOP:
				case OmniAccess.OA.DL_OPcodes.UNION:
				case OmniAccess.OA.DL_OPcodes.INTERSECT:
				case OmniAccess.OA.DL_OPcodes.DIFF:
				    if (_selectOptionsNode == null) _selectOptionsNode = node;
					SplitTree(ref node.right,target);
					break;

				case OmniAccess.OA.DL_OPcodes.FROM:
					target.From = FormatSql(node.left.np);
					SplitTree(ref node.right,target);
					break;

				case OmniAccess.OA.DL_OPcodes.GROUPBY:
					target.GroupBy = FormatSql(node.left.np);
					SplitTree(ref node.right,target);
					break;

				case OmniAccess.OA.DL_OPcodes.HAVING:
					target.Having = FormatSql(node.left.np);
					SplitTree(ref node.right,target);
					break;

				case OmniAccess.OA.DL_OPcodes.INTO:
					throw new Exception("INTO clause is not supported");

				case OmniAccess.OA.DL_OPcodes.WHERE:
					target.Where = FormatSql(node.left.np);
					SplitTree(ref node.right,target);
					break;

				case OmniAccess.OA.DL_OPcodes.ORDERBY:
				    target.OrderBy = FormatSql(node.left.np);
					SplitTree(ref node.right,target);
					break;

			    default:
					if (target.Itemlist == null)
					{
						FormatItemList(ref leaf,target);
					}
					else
					{
						if (target.From == null || target.Options != null) throw new Exception("Unsupported sql");
						target.Options = FormatSql(node.left.np);
						this.SplitTree(ref node.right,target);
					}
					break;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "OmniSearch")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[Serializable()]
	public class powerSearchTypeSetting
	{
		public static string textHelp = "Enter the label for the setting.";
		public static string criteriaHelp = "Enter the criteria for this setting.";
		private OmniSearchCDATAType textField;

		private OmniSearchCDATAType criteriaField;

		public OmniSearchCDATAType text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}

		public OmniSearchCDATAType criteria
		{
			get
			{
				return this.criteriaField;
			}
			set
			{
				this.criteriaField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "OmniSearch")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[Serializable()]
	public enum orientationType
	{
		VERTICAL,

		HORIZONTAL,
	}
}
