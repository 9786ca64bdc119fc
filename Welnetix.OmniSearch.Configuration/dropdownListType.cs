namespace Welnetix.OmniSearch.Configuration
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "OmniSearch")]
    public class dropdownListType : OmniSearchControlItem
    {
        private string tblNameField;
        private string colNameField;
        private controlSQLType displaySQLField;
        private promptType promptField;

        private DropDownEntry[] _entries;

        protected IOmniSearchDropDownList _view;

        protected string _currentCriteria;

        protected long _count;
        protected int _selectedIndex;
        protected bool _noCriteria;

        [XmlElementAttribute(DataType = "token")]
        public string tblName
        {
            get
            {
                return tblNameField;
            }
            set
            {
                tblNameField = value;
            }
        }

        [XmlElementAttribute(DataType = "token")]
        public string colName
        {
            get
            {
                return colNameField;
            }
            set
            {
                colNameField = value;
            }
        }

        public controlSQLType displaySQL
        {
            get
            {
                return displaySQLField;
            }
            set
            {
                displaySQLField = value;
            }
        }

        public promptType prompt
        {
            get
            {
                return promptField;
            }
            set
            {
                promptField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public DropDownEntry[] Entries
        {
            get
            {
                return _entries;
            }
        }

        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            if (displaySQL == null)
                throw new Exception("SQL is required to display this control");
            _noCriteria = displaySQL.sql.IndexOf(OmniSearchData.TOKEN_CRITERIA) <= 0;

            GetDropDownEntries(compositeData, panel, control.connectionID, false);
            if (_view == null)
            {
                _view = compositeData.View.CreateDropDownList(this);
            }
            return _view.CreateRuntimeControl(compositeData, panel, control);
        }

        public override string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller)
        {
            if (_entries == null)
                return null;
            if (caller != null && caller == this)
                return null;
            int i;
            for (i = 0; i < _entries.Length; i++)
            {
                if (_entries[i].Selected)
                    break;
            }

            if (i == 0 || i == _entries.Length)
                return null;

            // The entry holds its criteria value with quotes already doubled.
            string value = _entries[i].CriteriaValue;

            return string.Format(NumericCriteria ? "{0} = {1}" : "{0} = '{1}'",
                                 colName != null ? colName : CriteriaColumn, value);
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
                    if (_reliableCount)
                    {
                        for (int i=0; i<_entries.Length; i++)
                        {
                            if (_entries[i].Selected)
                            {
                                count = _entries[i].DisplayCount;
                                break;
                            }
                        }
                    }
                }
                else if (tblName != null)
                {
                    string criteria = compositeData.GetCriteria(null);
                    if (criteria == null)
                        criteria = OmniSearchData.CRITERIA_ALL;
                    string sql = string.Format("select count(*) from {0} where {1}", tblName, criteria);
                    compositeData.View.ExecuteTask(()=>
                    {
                        OmniSearchOdbcStatement rs = compositeData.ExecuteQuery(sql, control.connectionID);
                        if (rs.Read())
                        {
                            count = long.Parse(rs.GetValue(0, true).ToString());
                        }
                    });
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
            {
                if (_entries[i].Selected)
                {
                    _entries[i].Selected = false;
                    break;
                }
            }
            _entries[0].Selected = true;
            _selectedIndex = 0;
            if (_view != null)
                _view.ResetSearch();
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            _view.PerformEventCompleted(e, panel, control);
            if (_noCriteria)
                return;
            string criteria = e.CompositeData.GetCriteria(this);
            if (_currentCriteria != criteria)
            {
                GetDropDownEntries(e.CompositeData, panel, control.connectionID, true);
                _view.PopulateDropDownList(_entries);
                _currentCriteria = criteria;

                _reliableCount = true;                     // now it's real
            }
        }

        public override void UnloadControl()
        {
            if (_view != null)
            {
                _view.UnloadControl();
            }
        }

        protected bool _reliableCount = true;

        private void GetDropDownEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh)
        {
            if (_entries != null && !refresh)
                return;
            List<DropDownEntry> entryList = new List<DropDownEntry>();

            DropDownEntry entry = new DropDownEntry();
            entry.DisplayValue = "-------";
            entryList.Add(entry);

            string criteria = compositeData.GetCriteria(this);
            if (criteria == null)
                criteria = OmniSearchData.CRITERIA_ALL;
            string sql = displaySQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
            CriteriaColumn = compositeData.GetSelectItem(sql, string.Empty, displaySQL.criteriaColumns);
            if (displaySQL.DisplayColumnList.Length > 1)
            {
                throw new Exception("Unable to display more than 1 column in DropDownList");
            }
            compositeData.View.ExecuteTask(() =>
            {
                OmniSearchOdbcStatement statement = compositeData.ExecuteQuery(sql, connectionID);
                if (statement.HasRows)
                {
                    NumericCriteria = IsNumericType(statement.GetFieldType(displaySQL.criteriaColumns));
                }
                while (statement.Read())
                {
                    entry = new DropDownEntry();
                    if (displaySQL.countColumnSpecified)
                    {
                        entry.DisplayCount = long.Parse(statement.GetValue(displaySQL.countColumn, true).ToString());
                    }
                    if (displaySQL.DisplayColumnList.Length > 0)
                    {
                        entry.DisplayValue = statement.GetValue(displaySQL.DisplayColumnList[0], true).ToString();
                    }
                    entry.CriteriaValue = statement.GetValue(displaySQL.criteriaColumns, true).ToString();
                    entryList.Add(entry);
                }
            });
            if (_entries == null)
            {
                entryList[0].Selected = true;        // select "-------" when control created
                _selectedIndex = 0;
            }
            else
            {
                // adjust new index selection. entryList[0] is always "-------" (i.e. no criteria)
                // as we need to keep user selection
                _selectedIndex = 0;
                for (int i = 0; i < _entries.Length; i++)
                {
                    if (_entries[i].Selected)
                    {
                        for (int j = 0; j < entryList.Count; j++)
                        {
                            if (entryList[j].CriteriaValue == _entries[i].CriteriaValue)
                            {
                                entryList[j].Selected = _entries[i].Selected;
                                _selectedIndex = j;
                                break;
                            }
                        }
                        break;
                    }
                }
                entryList[_selectedIndex].Selected = true;
            }
            _entries = entryList.ToArray();
            _currentCriteria = compositeData.GetCriteria(this);
        }

        public void OnSelectedIndexChanged(object sender, OmniSearchEventArgs e)
        {
            _entries[_selectedIndex].Selected = false;
            _selectedIndex = _view.SelectedIndex;
            _entries[_selectedIndex].Selected = true;
            _currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
    }
}
