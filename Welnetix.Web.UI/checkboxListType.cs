namespace Welnetix.Web.UI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class checkboxListType : OmniSearchBaseControl {
        
        CheckBoxEntry[] _entries;
        
        protected string _currentCriteria;
        
        protected string _targetPanelID;
        
        protected int _selectedIndex;
        
        protected bool _selectAll;
        
        [System.NonSerializedAttribute()]
        OmniSearchWebCheckBoxList _checkBoxList;
        
        private controlSQLType displaySQLField;
        
        private controlSQLType countSQLField;
        
        private checkboxListTypeExplicitValues explicitValuesField;
        
        private int labelWidthField;
        
        private bool labelWidthFieldSpecified;
        
        private controlViewType controlViewField;
        
        private string dynamicPanelIDField;

        public CheckBoxEntry[] Selection {
            get {
                return this._entries;
            }
            set {
                this._entries = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType displaySQL {
            get {
                return this.displaySQLField;
            }
            set {
                this.displaySQLField = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType countSQL {
            get {
                return this.countSQLField;
            }
            set {
                this.countSQLField = value;
            }
        }
        
        /// <remarks/>
        public checkboxListTypeExplicitValues explicitValues {
            get {
                return this.explicitValuesField;
            }
            set {
                this.explicitValuesField = value;
            }
        }
        
        /// <remarks/>
        public int labelWidth {
            get {
                return this.labelWidthField;
            }
            set {
                this.labelWidthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool labelWidthSpecified {
            get {
                return this.labelWidthFieldSpecified;
            }
            set {
                this.labelWidthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public controlViewType controlView {
            get {
                return this.controlViewField;
            }
            set {
                this.controlViewField = value;
            }
        }
        
        /// <remarks/>
        public string dynamicPanelID {
            get {
                return this.dynamicPanelIDField;
            }
            set {
                this.dynamicPanelIDField = value;
            }
        }
        
        public override System.Web.UI.Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (this.explicitValues != null) {
                throw new System.Exception("Explicit Values is not implemented");
            }
            if (this.displaySQL == null) {
                throw new System.Exception("SQL is required to display this control");
            }
            _targetPanelID = control.targetPanelID;
            if (this.dynamicPanelID != null && _targetPanelID == null) {
                if (panel.Parent == null) {
                    throw new System.Exception("No target panel");
                }
                _targetPanelID = panel.Parent.panelID;
            }
            if (this.controlView == null) {
                this.controlView = new controlViewType();
            }
            GetCheckBoxEntries(compositeData, panel, control.connectionID, false);
            _checkBoxList = new OmniSearchWebCheckBoxList();
            _checkBoxList.ID = GetUniqueID(compositeData);
            _checkBoxList.AutoPostBack = true;
            _checkBoxList.LabelWidth = this.labelWidth;
            _checkBoxList.LabelCssClass = OmniSearchData.ControlValueCss;
            _checkBoxList.CountCssClass = OmniSearchData.ControlCountCss;
            _checkBoxList.SelectedIndexChanged += new System.EventHandler(new OmniSearchEvent(OnCheckBoxListClicked, compositeData, EventType.CheckBoxListClicked).DoEvent);
            if (_entries != null) {
                PopulateCheckBoxList();
            }
            System.Web.UI.Control container = new System.Web.UI.Control();
            container.Controls.Add(_checkBoxList);
            System.Web.UI.HtmlControls.HtmlTableCell linkCell = this.controlView.CreateLinks(compositeData, this);
            if (control.VisibleHelpLink) {
                System.Web.UI.WebControls.LinkButton link = CreateHelpLink(compositeData, control);
                if (linkCell == null) {
                    linkCell = new System.Web.UI.HtmlControls.HtmlTableCell();
                    linkCell.Align = "center";
                }
                linkCell.Controls.Add(link);
            }
            if (linkCell != null) {
                System.Web.UI.HtmlControls.HtmlTable linkTable = new System.Web.UI.HtmlControls.HtmlTable();
                linkTable.Align = "center";
                linkTable.Rows.Add(new System.Web.UI.HtmlControls.HtmlTableRow());
                linkTable.Rows[0].Cells.Add(linkCell);
                container.Controls.Add(linkTable);
            }
            return container;
        }
        
        public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller) {
            if (_entries == null || _selectAll) {
                return null;
            }
            if (caller != null && ReferenceEquals(caller, this)) {
                return null;
            }
            if (_targetPanelID == null) {
                return FormatCriteria(_entries);
            }
            panelsTypePanel targetPanel = compositeData.FindPanel(_targetPanelID, false);
            if (targetPanel == null) {
                return FormatCriteria(_entries);
            }
            string booleanOperator = ((caller != null) && (0 <= _selectedIndex) && (_selectedIndex < _entries.Length) && _entries[_selectedIndex].Selected ? caller.BooleanOperator : null);
            System.Text.StringBuilder targetCriteria = new System.Text.StringBuilder();
            System.Text.StringBuilder sb;
            if (booleanOperator != null) {
                sb = new System.Text.StringBuilder();
                targetPanel.GetTargetCriteria(sb, _entries[_selectedIndex].CriteriaValue, caller);
                if (0 < sb.Length) {
                    targetCriteria.Append(sb);
                }
            }
            System.Text.StringBuilder criteria = new System.Text.StringBuilder();
            int criteriaCount = 0;
            bool multipleGroups = false;
            for (int entry = 0; entry < _entries.Length; entry++) {
                if ((entry != _selectedIndex) || (booleanOperator == null)) {
                    if (_entries[entry].Selected) {
                        sb = new System.Text.StringBuilder();
                        targetPanel.GetTargetCriteria(sb, _entries[entry].CriteriaValue, caller);
                        string valueText = (NumericCriteria ? _entries[entry].CriteriaValue : string.Format("'{0}'", EscapeQuotes(_entries[entry].CriteriaValue)));
                        if (0 == sb.Length) {
                            if (0 < criteria.Length) {
                                criteria.Append(",");
                            }
                            criteria.Append(valueText);
                            criteriaCount++;
                        }
                        else {
                            if (0 < targetCriteria.Length) {
                                targetCriteria.Append(" or ");
                                multipleGroups = true;
                            }
                            targetCriteria.Append(string.Format("({0} = {1} and ({2}))", CriteriaColumn, valueText, sb.ToString()));
                        }
                    }
                }
            }
            if (0 < criteria.Length) {
                if (0 < targetCriteria.Length) {
                    targetCriteria.Append(" or ");
                    multipleGroups = true;
                }
                targetCriteria.Append(string.Format((1 == criteriaCount ? "{0} = {1}" : "{0} in ({1})"), CriteriaColumn, criteria.ToString()));
            }
            if (booleanOperator != null) {
                string entriesCrit = (NumericCriteria
                    ? string.Format("{0} = {1}", CriteriaColumn, _entries[_selectedIndex].CriteriaValue)
                    : string.Format("{0} = '{1}'", CriteriaColumn, EscapeQuotes(_entries[_selectedIndex].CriteriaValue)));
                if (0 < targetCriteria.Length) {
                    targetCriteria.Insert(0, string.Format("{0} {1} (", entriesCrit, booleanOperator));
                    targetCriteria.Append(")");
                }
                else {
                    targetCriteria.Append(entriesCrit);
                }
            }
            else if (multipleGroups) {
                targetCriteria.Insert(0, "(");
                targetCriteria.Append(")");
            }
            if (0 < targetCriteria.Length) {
                return targetCriteria.ToString();
            }
            return null;
        }

        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control) {
            long rowCount = -1;
            if (_entries != null) {
                if (this.displaySQL.countColumnSpecified) {
                    if (_reliableCount) {
                        _reliableCount = (_currentCriteria == compositeData.GetCriteria(this));
                    }
                    if (_reliableCount) {
                        rowCount = CalculateRowCount(_entries);
                    }
                }
                else if (countSQL != null && countSQL.countColumnSpecified) {
                    string criteria = compositeData.GetCriteria(null);
                    if (criteria == null) {
					    criteria = OmniSearchData.CRITERIA_ALL;
                    }
					
					string sql = countSQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
					using (System.Data.Odbc.OdbcDataReader dataReader = compositeData.ExecuteReader(sql, control.connectionID)) {
					    if (dataReader.Read()) {
						    rowCount = long.Parse(dataReader.GetValue(this.countSQL.countColumn).ToString());
					    }
					    dataReader.Close();
				    }
                }
            }
            return rowCount;
        }

        public override bool HasUserInput(OmniSearchData compositeData) {
            return _selectAll || !(string.IsNullOrEmpty(GetCriteria(compositeData, null)));
        }
        
        public override void ResetSearch() {
            base.ResetSearch();
            if (_checkBoxList != null) {
                for (int itemIndex = 0; itemIndex < _checkBoxList.Items.Count; itemIndex++) {
                    _checkBoxList.Items[itemIndex].Selected = false;
                }
            }
            _entries = null;
        }
        
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            if (!this.displaySQL.countColumnSpecified) {
                return;
            }
            string crit = e.CompositeData.GetCriteria(this);
            if (_entries == null || _currentCriteria != crit) {
                GetCheckBoxEntries(e.CompositeData, panel, control.connectionID, true);
                PopulateCheckBoxList();
                _currentCriteria = crit;
                _reliableCount = true;
            }
            else if ((_targetPanelID != null) && (_entries != null) && (0 <= _selectedIndex) && (_selectedIndex < _entries.Length) && _entries[_selectedIndex].Selected) {
                panelsTypePanel targetPanel = e.CompositeData.FindPanel(_targetPanelID, false);
                if (targetPanel != null && displaySQL.countColumnSpecified) {
                    long count = targetPanel.GetTargetRowCount(_entries[_selectedIndex].CriteriaValue);
                    if (0 <= count) {
                        _entries[_selectedIndex].DisplayCount = count;
                    }
                    _checkBoxList.Items[_selectedIndex].Count = _entries[_selectedIndex].DisplayCount;
                }
            }
        }
        
        public override void OnSelectAllClicked(object sender, OmniSearchEventArgs e) {
            _selectAll = false;
            for (int index = 0; index < _checkBoxList.Items.Count; ++index) {
                _entries[index].Selected = _checkBoxList.Items[index].Selected = true;
            }
            _currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        public override void OnSelectNoneClicked(object sender, OmniSearchEventArgs e) {
            _selectAll = false;
            for (int index = 0; index < _checkBoxList.Items.Count; ++index) {
                _entries[index].Selected = _checkBoxList.Items[index].Selected = false;
            }
            _currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        public override void OnSelectInvertClicked(object sender, OmniSearchEventArgs e) {
            _selectAll = false;
            for (int index = 0; index < _checkBoxList.Items.Count; ++index) {
                _entries[index].Selected = _checkBoxList.Items[index].Selected = !_checkBoxList.Items[index].Selected;
            }
			_currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
        
        static string EscapeQuotes(string value) {
            return (value == null ? null : value.Replace("'", "''"));
        }
        
        string FormatCriteria(CheckBoxEntry[] entries) {
			int selectionCount = 0;
            System.Text.StringBuilder criteria = new System.Text.StringBuilder();
			string formatString = (NumericCriteria ? "{0}" : "'{0}'");
            for(int n=0; n < entries.Length; ++n) {
                if(entries[n].Selected) {
					if (0 < selectionCount) {
						criteria.Append(",");
					}
					criteria.Append(string.Format(formatString, (NumericCriteria ? entries[n].CriteriaValue : EscapeQuotes(entries[n].CriteriaValue))));
					selectionCount++;
                }
            }
			switch(selectionCount) {
				case 0:
					return null;
				case 1:
					return string.Format("{0} = {1}", CriteriaColumn, criteria.ToString());
			}
			return string.Format("{0} in ({1})", CriteriaColumn, criteria.ToString());
		}
		
		long CalculateRowCount(CheckBoxEntry[] entries) {
			long rowCount = 0;
			for(int n=0; n < entries.Length; ++n) {
			    if(entries[n].Selected) {
			        rowCount += entries[n].DisplayCount;
			    }
			}
			return rowCount;
		}
		
		void GetCheckBoxEntries(OmniSearchData compositeData, panelsTypePanel panel, string connectionID, bool refresh) {
		    if (_entries != null && !refresh) { 
                return;
            }
            System.Collections.Generic.List<CheckBoxEntry> entries = new System.Collections.Generic.List<CheckBoxEntry>();
            string criteria =  compositeData.GetCriteria(this);
            if (criteria == null) {
                criteria = OmniSearchData.CRITERIA_ALL;
            }
            string sql = this.displaySQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
            CriteriaColumn = OmniSearchDLSqlParser.GetItemName(sql, this.displaySQL.criteriaColumns);
			using (System.Data.Odbc.OdbcDataReader dataReader = compositeData.ExecuteReader(sql, connectionID)) {
                if (dataReader.HasRows)
                {
                    NumericCriteria = OmniSearchBaseControl.IsNumericType(dataReader.GetFieldType(this.displaySQL.criteriaColumns));
                }
                while (dataReader.Read()) {
                    CheckBoxEntry entry = new CheckBoxEntry();
                    if (this.displaySQL.countColumnSpecified) {
                        entry.DisplayCount = long.Parse(dataReader.GetValue(this.displaySQL.countColumn).ToString());
                    }
                    entry.DisplayValue = dataReader.GetValue(this.displaySQL.displayColumns).ToString();
                    entry.CriteriaValue = dataReader.GetValue(this.displaySQL.criteriaColumns).ToString();
                    entries.Add(entry);
                }
                dataReader.Close();
            }
            if (_entries != null) {
                for (int oldEntry = 0; oldEntry < _entries.Length; oldEntry++) {
                    for (int newEntry = 0; newEntry < entries.Count; newEntry++) {
                        if (entries[newEntry].CriteriaValue == _entries[oldEntry].CriteriaValue) {
                            entries[newEntry].Selected = _entries[oldEntry].Selected;
                            break;
                        }
                    }
                }
            }
            else if (controlView.CheckAllValues) {
                for (int entry = 0; entry < entries.Count; entry++) {
                    entries[entry].Selected = true;
                }
                _selectAll = true;
            }
            _entries = entries.ToArray();
            _currentCriteria = compositeData.GetCriteria(this);
		}

	    protected bool _reliableCount = true;

		void PopulateCheckBoxList() {
			_checkBoxList.Items.Clear();
            for (int n = 0; n < _entries.Length; ++n) {
                OmniSearchWebListItem item = displaySQL.countColumnSpecified ? 
                    new OmniSearchWebListItem(_entries[n].DisplayValue,   _entries[n].DisplayCount,   _entries[n].CriteriaValue) :
                    new OmniSearchWebListItem(_entries[n].DisplayValue,  _entries[n].CriteriaValue);
                item.Selected = _entries[n].Selected;

                _checkBoxList.Items.Add(item);
            }

            int columnCount;
            int rowCount;
            this.controlView.CalcSize(_checkBoxList.Items.Count, out columnCount, out rowCount);
            _checkBoxList.ColumnCount = columnCount;
            _checkBoxList.RowCount = rowCount;
		}
		
        void OnCheckBoxListClicked(object sender, OmniSearchEventArgs e) {
		    _selectAll = false;
            
            OmniSearchWebCheckBoxList cbl = sender as OmniSearchWebCheckBoxList;
            if(cbl == null) {
				throw new System.Exception("Unknown object: " + sender.ToString());
			}
            if(cbl.Items.Count != _entries.Length) {
                throw new System.Exception("Internal Error (selection data corrupted)");
            }
            _selectedIndex = -1;
            for(int index = 0; index < cbl.Items.Count; ++index) {
                if(cbl.Items[index].Selected) {
                    if (!_entries[index].Selected) {
                        _entries[index].Selected = true;
                        _selectedIndex = index;
                        break;
                    }
                    else if (_selectedIndex == -1) {
                        _selectedIndex = index;
                    }
                }
                else if(_entries[index].Selected) {
                    _entries[index].Selected = false;
                }
            }
            if (dynamicPanelID != null) {
                cbl.BoldSelection = true;
                panelsTypePanel targetPanel = e.CompositeData.FindPanel(_targetPanelID, true);
                if (_selectedIndex != -1) {
                    targetPanel.AddPanel(e.CompositeData, dynamicPanelID, 
                                         _entries[_selectedIndex].DisplayValue,
                                         _entries[_selectedIndex].CriteriaValue, 
                                         _entries[_selectedIndex].DisplayCount,
                                         false);
                }
            }
            _currentCriteria = e.CompositeData.GetCriteria(this);
            e.CountChanged = true;
        }
    }
}
