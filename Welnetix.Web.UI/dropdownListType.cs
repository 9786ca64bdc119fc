using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data;
using Welnetix.OmniAccess.EA;
namespace Welnetix.Web.UI
{
    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class dropdownListType : OmniSearchBaseControl
    {

        private string tblNameField;

        private string colNameField;

        private controlSQLType displaySQLField;

        private promptType promptField;

        private DropDownEntry[] _entries;

        protected bool _reliableCount = true;

        protected string _currentCriteria;

        protected long _count;

        protected int _selectedIndex;

        protected bool _noCriteria;

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string tblName
        {
            get
            {
                return this.tblNameField;
            }
            set
            {
                this.tblNameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string colName
        {
            get
            {
                return this.colNameField;
            }
            set
            {
                this.colNameField = value;
            }
        }

        /// <remarks/>
        public controlSQLType displaySQL
        {
            get
            {
                return this.displaySQLField;
            }
            set
            {
                this.displaySQLField = value;
            }
        }

        /// <remarks/>
        public promptType prompt
        {
            get
            {
                return this.promptField;
            }
            set
            {
                this.promptField = value;
            }
        }

        public DropDownEntry[] Selection
        {
            get { return _entries; }
            set { _entries = value; }
        }

        [NonSerialized()]
        private DropDownList _dropDownList;

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            if (displaySQL == null)
                throw new Exception("SQL is required to display this control");

            _noCriteria = displaySQL.sql.Text.IndexOf(OmniSearchData.TOKEN_CRITERIA) <= 0;

            _dropDownList = new DropDownList();
            _dropDownList.ID = GetUniqueID(compositeData);
            _dropDownList.AutoPostBack = true;
            _dropDownList.SelectedIndexChanged += new OmniSearchEvent(
               new OmniSearchDelegate(OnSelectedIndexChanged), compositeData, EventType.SelectionChanged).DoEvent;

            GetDropDownEntries(compositeData, panel, control.connectionID, false);

            PopulateDropDownList();

            Control wrapper = _dropDownList;

            if (prompt != null)
                wrapper = prompt.Create(_dropDownList);

            return wrapper;

        }

        public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            if (_entries == null) // this is probably a mistake, being not initialized
                return null;

            if (caller != null && ReferenceEquals(caller, this))
                return null;

            int i;

            for (i = 0; i < _entries.Length; i++)
                if (_entries[i].Selected)
                    break;

            if (i == 0 || i == _entries.Length)
                return null;

            return string.Format(NumericCriteria ? "{0} = {1}" : "{0} = '{1}'", 
               colName != null ? colName : CriteriaColumn, (_entries[i].CriteriaValue ?? string.Empty).Replace("'", "''"));
        }



        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            long count = -1;

            if (_entries != null)
            {
                if (displaySQL.countColumnSpecified && !_noCriteria)
                {
                    if (_reliableCount)
                        _reliableCount = _currentCriteria == compositeData.GetCriteria(this);

                    if(_reliableCount)
                        for (int i = 0; i < _entries.Length; i++)
					        if(_entries[i].Selected)
					        {
						        count = _entries[i].DisplayCount;
						        break;
					        }
                }
                else if (tblName != null)
                {
                    string criteria = compositeData.GetCriteria(null);

                    if(criteria == null)
                        criteria = OmniSearchData.CRITERIA_ALL; // compatibility

                    string sql = string.Format("select count(*) from {0} where {1}", tblName, criteria);

                    using (OdbcDataReader reader = compositeData.ExecuteReader(sql, control.connectionID))
                    {
                        if (reader.Read())
                            count = long.Parse(reader.GetValue(0).ToString());

                        reader.Close();
                    }
                }
            }
   
            return count;
        }

        public override bool HasUserInput(OmniSearchData compositeData)
        {
            return !_entries[0].Selected;
        }

        public override void ResetSearch()
        {
            for (int i = 0; i < _entries.Length; i++)
                if (_entries[i].Selected)
                {
                    _entries[i].Selected = false;
                    break;
                }

            _entries[0].Selected = true;
            _selectedIndex = 0;

            if (_dropDownList != null)
                _dropDownList.SelectedIndex = 0;
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            control.SetAutoHelp(e.CompositeData, _dropDownList, "onFocus", "onBlur", false);

            if (_noCriteria)
                return;

            string criteria = e.CompositeData.GetCriteria(this);

            if (_currentCriteria != criteria)
            {
                GetDropDownEntries(e.CompositeData, panel, control.connectionID, true);
                PopulateDropDownList();

                _currentCriteria = criteria;
                _reliableCount = true; // since we have changed the list, force new count
            }
        }

        private void GetDropDownEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh)
        {
            if (_entries != null && !refresh)
                return;

            List<DropDownEntry> entries = new List<DropDownEntry>();

            DropDownEntry dummy = new DropDownEntry();
            dummy.DisplayValue = "-------";
            entries.Add(dummy);

            string criteria = compositeData.GetCriteria(this);

            if (criteria == null)
                criteria = OmniSearchData.CRITERIA_ALL; // criteria arg is null for one search group search;

            string sql = displaySQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

            CriteriaColumn = OmniSearchDLSqlParser.GetItemName(sql, displaySQL.criteriaColumns);

            using (OdbcDataReader reader = compositeData.ExecuteReader(sql, connectionID))
            {
                if(reader.HasRows)
                    NumericCriteria = IsNumericType(reader.GetFieldType(displaySQL.criteriaColumns));

                while (reader.Read())
                {
                    DropDownEntry entry = new DropDownEntry();

                    if (displaySQL.countColumnSpecified)
                        entry.DisplayCount = long.Parse(reader.GetValue(displaySQL.countColumn).ToString());

                    entry.DisplayValue = reader.GetValue(displaySQL.displayColumns).ToString();
                    entry.CriteriaValue = reader.GetValue(displaySQL.criteriaColumns).ToString();

                    entries.Add(entry);
                }

                reader.Close();
            }

            if (_entries != null)
            {
                for (int i = 0; i < _entries.Length; i++)
				    if (_entries[i].Selected)
				    {
					    for (int j = 0; j < entries.Count; j++)
						    if (entries[j].CriteriaValue == _entries[i].CriteriaValue)
						    {
							    entries[j].Selected = _entries[i].Selected;
							    _selectedIndex = j;
							    break;
						    }

					    break; // if used customized control, it has purged our selection..
                    }

            }
            else
            {
                entries[0].Selected = true;
                _selectedIndex = 0;
            }

            if (_selectedIndex >= entries.Count || !entries[_selectedIndex].Selected)
            {
                entries[0].Selected = true;
                _selectedIndex = 0;
            }

            _entries = entries.ToArray();
            _currentCriteria = compositeData.GetCriteria(this);

        }

        private void PopulateDropDownList()
        {
            _dropDownList.Items.Clear();

            for (int i = 0; i < _entries.Length; i++)
            {
               ListItem item = new ListItem(_entries[i].DisplayValue);
               item.Selected = _entries[i].Selected;
               _dropDownList.Items.Add(item);
            }

        }

        private void OnSelectedIndexChanged(object sender, OmniSearchEventArgs e)
        {
            DropDownList dropDown = sender as DropDownList;

            if (dropDown == null)
                throw new Exception("Unknown object: " + sender.ToString());

            if (dropDown.Items.Count != _entries.Length)
                throw new Exception("Internal Error (selection data corrupted)");

            _entries[_selectedIndex].Selected = false; // unselect current

            _entries[dropDown.SelectedIndex].Selected = true; // select selected

            _selectedIndex = dropDown.SelectedIndex; // update the selected index

            _currentCriteria = e.CompositeData.GetCriteria(this);

            e.CountChanged = true;
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class geoCheckboxListTypeAdvancedView {

        private controlViewType topViewField;

        private controlViewType bottomViewField;

        /// <remarks/>
        public controlViewType topView
        {
            get
            {
                return this.topViewField;
            }
            set
            {
                this.topViewField = value;
            }
        }

        /// <remarks/>
        public controlViewType bottomView
        {
            get
            {
                return this.bottomViewField;
            }
            set
            {
                this.bottomViewField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class geoCheckboxListTypeRadiusSearch {

        private labelType[] labelField;

        private ICDATAType distanceFunctionField;

        private int widthField;

        private bool widthFieldSpecified;

        /// <remarks/>
        [XmlElementAttribute("label")]
        public labelType[] label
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

        /// <remarks/>
        public ICDATAType distanceFunction
        {
            get
            {
                return this.distanceFunctionField;
            }
            set
            {
                this.distanceFunctionField = value;
            }
        }

        /// <remarks/>
        public int width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool widthSpecified
        {
            get
            {
                return this.widthFieldSpecified;
            }
            set
            {
                this.widthFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class checkboxListTypeExplicitValues {

        private string tblNameField;

        private string colNameField;

        private checkboxListTypeExplicitValuesValues valuesField;

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string tblName
        {
            get
            {
                return this.tblNameField;
            }
            set
            {
                this.tblNameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string colName
        {
            get
            {
                return this.colNameField;
            }
            set
            {
                this.colNameField = value;
            }
        }

        /// <remarks/>
        public checkboxListTypeExplicitValuesValues values
        {
            get
            {
                return this.valuesField;
            }
            set
            {
                this.valuesField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class checkboxListTypeExplicitValuesValues {

        private ICDATAType displayValueField;

        private string criteriaValueField;

        /// <remarks/>
        public ICDATAType displayValue
        {
            get
            {
                return this.displayValueField;
            }
            set
            {
                this.displayValueField = value;
            }
        }

        /// <remarks/>
        public string criteriaValue
        {
            get
            {
                return this.criteriaValueField;
            }
            set
            {
                this.criteriaValueField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class panelBehaviorType {

        private initialViewType initialViewField;

        private bool initialViewFieldSpecified;

        private collapseType collapseField;

        private bool collapseFieldSpecified;

        private pagingType pagingField;

        /// <remarks/>
        public initialViewType initialView
        {
            get
            {
                return this.initialViewField;
            }
            set
            {
                this.initialViewField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool initialViewSpecified
        {
            get
            {
                return this.initialViewFieldSpecified;
            }
            set
            {
                this.initialViewFieldSpecified = value;
            }
        }

        /// <remarks/>
        public collapseType collapse
        {
            get
            {
                return this.collapseField;
            }
            set
            {
                this.collapseField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool collapseSpecified
        {
            get
            {
                return this.collapseFieldSpecified;
            }
            set
            {
                this.collapseFieldSpecified = value;
            }
        }

        /// <remarks/>
        public pagingType paging
        {
            get
            {
                return this.pagingField;
            }
            set
            {
                this.pagingField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class connectionsType {

        private connectionsTypeConnection[] connectionField;

        private string defaultConnectionField;

        private defaultConnectionTypeType defaultConnectionTypeField;

        private bool defaultConnectionTypeFieldSpecified;

        /// <remarks/>
        [XmlElementAttribute("connection")]
        public connectionsTypeConnection[] connection
        {
            get
            {
                return this.connectionField;
            }
            set
            {
                this.connectionField = value;
            }
        }

        /// <remarks/>
        public string defaultConnection
        {
            get
            {
                return this.defaultConnectionField;
            }
            set
            {
                this.defaultConnectionField = value;
            }
        }

        /// <remarks/>
        public defaultConnectionTypeType defaultConnectionType
        {
            get
            {
                return this.defaultConnectionTypeField;
            }
            set
            {
                this.defaultConnectionTypeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool defaultConnectionTypeSpecified
        {
            get
            {
                return this.defaultConnectionTypeFieldSpecified;
            }
            set
            {
                this.defaultConnectionTypeFieldSpecified = value;
            }
        }
    }
}
