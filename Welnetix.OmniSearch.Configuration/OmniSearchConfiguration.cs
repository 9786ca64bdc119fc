namespace Welnetix.OmniSearch.Configuration {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class autoCompleteType {
        
        private string tblNameField;
        
        private string colNameField;
        
        private int initialRowsField;

        private bool initialRowsFieldSpecified;
        
        private valueCaseType valueCaseField;

        private bool valueCaseFieldSpecified;

        private sortTypeType sortTypeField;

        private bool sortTypeFieldSpecified;
        
        private sortOrderType sortOrderField;

        private bool sortOrderFieldSpecified;
        
        private long minKeystrokesField;

        private bool minKeystrokesFieldSpecified;
        
        private bool displayCountField;

        private bool displayCountFieldSpecified;

        private string _fullCriteria;

        private string _currentCriteria;

        private string _currentKeyword;

        private System.Collections.Generic.List<string> _keywords;

        private System.Collections.Generic.List<long> _counts;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        /// <remarks/>
        public int initialRows {
            get {
                return this.initialRowsField;
            }
            set {
                this.initialRowsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool initialRowsSpecified {
            get {
                return this.initialRowsFieldSpecified;
            }
            set {
                this.initialRowsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public valueCaseType valueCase {
            get {
                return this.valueCaseField;
            }
            set {
                this.valueCaseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valueCaseSpecified {
            get {
                return this.valueCaseFieldSpecified;
            }
            set {
                this.valueCaseFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public sortTypeType sortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sortTypeSpecified {
            get {
                return this.sortTypeFieldSpecified;
            }
            set {
                this.sortTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public sortOrderType sortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sortOrderSpecified {
            get {
                return this.sortOrderFieldSpecified;
            }
            set {
                this.sortOrderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long minKeystrokes {
            get {
                return this.minKeystrokesField;
            }
            set {
                this.minKeystrokesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minKeystrokesSpecified {
            get {
                return this.minKeystrokesFieldSpecified;
            }
            set {
                this.minKeystrokesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool displayCount {
            get {
                return this.displayCountField;
            }
            set {
                this.displayCountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayCountSpecified {
            get {
                return this.displayCountFieldSpecified;
            }
            set {
                this.displayCountFieldSpecified = value;
            }
        }

        /// <remarks/>
        private bool DescendingSort {
            get {
                if (!this.sortOrderSpecified) {
                    return this.SortPopularity;
                }
                return this.sortOrder == sortOrderType.DESCENDING;
            }
        }

        /// <remarks/>
        public int RowPerPage {
            get {
                if ((!this.initialRowsSpecified || (this.initialRows <= 0))) {
                    this.initialRows = OmniSearchData.ACOM_INITIAL_ROWS;
                }
                return this.initialRows;
            }
        }

        /// <remarks/>
        private bool SortPopularity {
            get {
                return (!this.sortTypeSpecified || (this.sortType == sortTypeType.POPULARITY));
            }
        }

        /// <remarks/>
        public KeywordList GetAllKeywords(OmniSearchData compositeData, controlsTypeControl control, string table, string fullCriteria, string keyword) {
            if (string.IsNullOrEmpty(this._currentCriteria) || !keyword.StartsWith(_currentCriteria, System.StringComparison.CurrentCultureIgnoreCase) || fullCriteria != this._fullCriteria) {
                this.GetKeywordList(compositeData, control, table, fullCriteria, keyword);
                this._fullCriteria = fullCriteria;
                this._currentCriteria = keyword;
            }
            this._currentKeyword = keyword;
            bool showCount = this.ShowCount(compositeData);
            KeywordList keys = new KeywordList(this.valueCase);
            for (int i = 0; i < this._keywords.Count; i++) {
                if (this._keywords[i].StartsWith(keyword, System.StringComparison.CurrentCultureIgnoreCase)) {
                    if (showCount) {
                        keys.Add(this._keywords[i], this._counts[i], true);
                    }
                    else {
                        keys.Add(this._keywords[i], true);
                    }
                }
            }
            return keys;
        }

        /// <remarks/>
        public string GetKeywords(OmniSearchData compositeData, controlsTypeControl control, string table, string fullCriteria, string keyword) {
            if (string.IsNullOrEmpty(this._currentCriteria) || !keyword.StartsWith(this._currentCriteria, System.StringComparison.CurrentCultureIgnoreCase) || fullCriteria != this._fullCriteria) {
                this.GetKeywordList(compositeData, control, table, fullCriteria, keyword);
                this._fullCriteria = fullCriteria;
                this._currentCriteria = keyword;
            }
            this._currentKeyword = keyword;
            KeywordList curKeywords = new KeywordList(this.valueCase);
            if (this._keywords.Count != 0) {
                this.GetPage(curKeywords, null);
            }
            return curKeywords.Write();
        }

        /// <remarks/>
        public string ScrollKeywords(OmniSearchData compositeData, controlsTypeControl control, char code, string keyword) {
            KeywordList curKeywords = new KeywordList(this.valueCase);
            switch (code) {
                case 'd':
                case 'u':
                    this.GetPage(curKeywords, keyword);
                    break;
                case 'p':
                    this.GetPrevPage(curKeywords, keyword);
                    break;
                case 'n':
                    this.GetNextPage(curKeywords, keyword);
                    break;
                case 'h':
                    this.GetPage(curKeywords, null);
                    break;
                case 'e':
                    this.GetLastPage(curKeywords);
                    break;
            }
            return curKeywords.Write();
        }

        /// <remarks/>
        private bool ShowCount(OmniSearchData compositeData) {
            return (this.displayCount && (compositeData.SearchOptions == null || compositeData.SearchOptions.AutoCompleteCount));
        }

        /// <remarks/>
        private void GetKeywordList(OmniSearchData compositeData, controlsTypeControl control, string table, string fullCriteria, string keyword) {
            if (this._keywords == null) {
                this._keywords = new System.Collections.Generic.List<string>();
                this._counts = new System.Collections.Generic.List<long>();
            }
            else {
                this._keywords.Clear();
                this._counts.Clear();
            }
            System.Text.StringBuilder kwQuery = new System.Text.StringBuilder();
            kwQuery.Append("select ");
            kwQuery.Append(this.colName);
            if (this.SortPopularity || this.ShowCount(compositeData)) {
                kwQuery.Append(",count(*)");
            }
            kwQuery.Append(string.Format(" from {0} where ", string.IsNullOrEmpty(this.tblName) ? table : this.tblName));
            if (!string.IsNullOrEmpty(fullCriteria)) {
                kwQuery.Append(fullCriteria);
                kwQuery.Append(" and ");
            }
            kwQuery.Append(string.Format("{0}='{1}*' group by {0} ", this.colName, keyword.Replace("'", "''")));
            if (this.SortPopularity) {
                kwQuery.Append("order by 2 ");
                if (this.DescendingSort) {
                    kwQuery.Append("desc ");
                }
            }
            else if (this.DescendingSort) {
                kwQuery.Append("order by 1 desc ");
            }
            kwQuery.Append(" WITH OPT=DISTINCT_KEY");
            try {
                using (OmniSearchOdbcStatement statement = new OmniSearchOdbcStatement(compositeData.GetConnection(control.connectionID, null).Odbc, 0)) {
                    statement.ExecuteQuery(kwQuery.ToString(), false);
                    while (statement.Read()) {
                        this._keywords.Add(statement.GetString(0, true).Trim());
                        if (this.SortPopularity || this.ShowCount(compositeData)) {
                            this._counts.Add(statement.GetInt64(1));
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
        }

        /// <remarks/>
        private void GetPage(KeywordList list, string startKeyword) {
            int num = 0;
            bool first = true;
            int max = this.RowPerPage*2;
            for (int i = 0; i < this._keywords.Count; i++) {
                string kw = this._keywords[i];
                if (kw.StartsWith(this._currentKeyword, System.StringComparison.CurrentCultureIgnoreCase)) {
                    if (startKeyword != null) {
                        if (!startKeyword.Equals(kw, System.StringComparison.CurrentCultureIgnoreCase)) {
                            if (list.Count == this.RowPerPage) {
                                list.PrevPage = true;
                                list.RemoveAt(0);
                            }
                            list.Add(kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), false);
                            list.Arrows = true;
                            continue;
                        }
                        startKeyword = null;
                    }
                    if (num == max) {
                        list.NextPage = true;
                        break;
                    }
                    if ((first && (num == this.RowPerPage))) {
                        first = false;
                        list.Arrows = true;
                    }
                    list.Add(kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), first);
                    num++;
                }
            }
        }

        /// <remarks/>
        private void GetNextPage(KeywordList list, string startKeyword) {
            int index = 0;
            int max = this.RowPerPage*2;
            int keywordLimit = this.RowPerPage*3;
            for (int i = 0; i < this._keywords.Count; i++) {
                string kw = this._keywords[i];
                if (kw.StartsWith(this._currentKeyword, System.StringComparison.CurrentCultureIgnoreCase)) {
                    if (startKeyword != null) {
                        if (!startKeyword.Equals(kw, System.StringComparison.CurrentCultureIgnoreCase)) {
                            list.PrevPage = true;
                            continue;
                        }
                        startKeyword = null;
                    }
                    if (index == keywordLimit) {
                        list.NextPage = true;
                        break;
                    }
                    list.Add(kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), ((index > this.RowPerPage) && (index < max)));
                    index++;
                }
            }
            list.Arrows = true;
            list.Adjust(this.RowPerPage);
        }

        /// <remarks/>
        private void GetPrevPage(KeywordList list, string startKeyword) {
            int index = 0;
            int max = this.RowPerPage*2;
            for (int i = 0; i < this._keywords.Count; i++) {
                string kw = this._keywords[i];
                if (kw.StartsWith(this._currentKeyword, System.StringComparison.CurrentCultureIgnoreCase)) {
                    if (startKeyword != null) {
                        if (!startKeyword.Equals(kw, System.StringComparison.CurrentCultureIgnoreCase)) {
                            if (list.Count == max) {
                                list.PrevPage = true;
                                list.RemoveAt(0);
                            }

                            if (list.Count >= this.RowPerPage) {
                                list[list.Count-this.RowPerPage].Visible = false;
                            }
                            list.Add(kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), true);
                            continue;
                        }
                        startKeyword = null;
                    }
                    if (index == this.RowPerPage) {
                        list.NextPage = true;
                        break;
                    }
                    list.Add(kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), false);
                    index++;
                }
            }
            list.Arrows = true;
        }

        /// <remarks/>
        private void GetLastPage(KeywordList list) {
            int index = 0;
            int max = this.RowPerPage*2;
            bool first = true;
            for (int i = (this._keywords.Count-1); i >= 0; i--) {
                string kw = this._keywords[i];
                if (kw.StartsWith(this._currentKeyword, System.StringComparison.CurrentCultureIgnoreCase)) {
                    if ((first && (index == this.RowPerPage))) {
                        first = false;
                    }
                    list.Insert(0, kw, ((this._counts.Count == 0) ? 0 : this._counts[i]), first);
                    index++;
                    if (index == max) {
                        break;
                    }
                }
            }
            list.Arrows = true;
            list.PrevPage = true;
        }

        /// <remarks/>
        public class Keyword {
            
            /// <remarks/>
            public string Value;
            
            /// <remarks/>
            public long Count;

            /// <remarks/>
            public bool Visible;

            /// <remarks/>
            public Keyword(string value, long count, bool visible, valueCaseType valueCase) {
                this.Count = count;
                this.Visible = visible;
                switch (valueCase) {
                    case valueCaseType.PROPER:
                        this.Value = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(value.ToLower());
                        break;
                    case valueCaseType.UPPER:
                        this.Value = value.ToUpperInvariant();
                        break;
                    case valueCaseType.LOWER:
                        this.Value = value.ToLowerInvariant();
                        break;
                    default:
                        this.Value = value;
                        break;
                }
            }

            /// <remarks/>
            public string Format() {
                if (this.Count == 0) {
                    return string.Format("k{0}{1}~", this.Visible ? 'v' : 'h', this.Value);
                }
                return string.Format("k{0}{1}|{2:N0}~", this.Visible ? 'v' : 'h', this.Value, this.Count);
            }

            /// <remarks/>
            public override string ToString() {
                if (this.Count == 0) {
                    return this.Value;
                }
                return string.Format("{0}   {1} ", this.Value, this.Count);
            }
        }
        
        /// <remarks/>
        public class KeywordList : System.Collections.Generic.List<Keyword> {
            
            /// <remarks/>
            private valueCaseType _valueCase;
            
            /// <remarks/>
            public bool PrevPage;
            
            /// <remarks/>
            public bool NextPage;

            /// <remarks/>
            public bool Arrows;
            
            /// <remarks/>
            public KeywordList(valueCaseType valueCase) {
                this._valueCase = valueCase;
            }
            
            /// <remarks/>
            public void Insert(int index, string value, long count, bool visible) {
                this.Insert(index, new Keyword(value, count, visible, this._valueCase));
            }
            
            /// <remarks/>
            public void Add(string value, long count, bool visible) {
                this.Add(new Keyword(value, count, visible, this._valueCase));
            }
            
            /// <remarks/>
            public void Add(string value, bool visible) {
                this.Add(new Keyword(value, 0, visible, this._valueCase));
            }

            /// <remarks/>
            public string Write() {
                if (this.Count == 0) {
                    return null;
                }
                System.Text.StringBuilder buff = new System.Text.StringBuilder();
                for (int i = 0; i < this.Count; i++) {
                    Keyword kw = this[i];
                    buff.Append(kw.Format());
                }
                if (this.Arrows) {
                    buff.Append("u<img src='App_Themes/Default/images/up_arrow.gif'>~");
                    buff.Append("d<img src='App_Themes/Default/images/down_arrow.gif'>~");
                }
                if (this.PrevPage) {
                    buff.Append("p~");
                }
                if (this.NextPage) {
                    buff.Append("n~");
                }
                if (buff.Length > 0) {
                    buff.Length--;
                }
                return buff.ToString();
            }
            
            /// <remarks/>
            public void Adjust(int count) {
                int firstVisible = -1;
                // count number of visible keywords
                for (int i = 0; i < this.Count; i++) {
                    if (this[i].Visible) {
                        if (firstVisible == -1)
                            firstVisible = i;
                        count--;
                    }
                }
                // running low... enable a few more keywords...
                for (; count != 0; count--) {
                    this[firstVisible - count].Visible = true;
                }
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class textboxType : OmniSearchControlItem {
        
        private string tblNameField;
        
        private string colNameField;
        
        private string tblJoinField;
        
        private string criteriaField;
        
        private promptType promptField;
        
        private autoCompleteType autoCompleteField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        /// <remarks/>
        public string tblJoin {
            get {
                return this.tblJoinField;
            }
            set {
                this.tblJoinField = value;
            }
        }
        
        /// <remarks/>
        public string criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }
        
        /// <remarks/>
        public promptType prompt {
            get {
                return this.promptField;
            }
            set {
                this.promptField = value;
            }
        }
        
        /// <remarks/>
        public autoCompleteType autoComplete {
            get {
                return this.autoCompleteField;
            }
            set {
                this.autoCompleteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public string Text {
            get {
                if (this._entry != null) {
                    return this._entry.Text;
                }
                return null;
            }
            set {
                if (this._entry == null) {
                    this._entry = new TextBoxEntry();
                }
                this._entry.Text = value;
            }
        }

        /// <remarks/>
        private string CriteriaValue {
            get {
                if (this._entry != null) {
                    return this._entry.CriteriaValue;
                }
                return null;
            }
        }

        /// <remarks/>
        protected IOmniSearchTextBox _view;
        
        /// <remarks/>
        protected string _currentCriteria;
        
        /// <remarks/>
        protected searchTypeOptionsValues _searchOptions;

        /// <remarks/>
        protected TextBoxEntry _entry;
        
        /// <remarks/>
        private bool _ignoreCriteriaRequest;

        /// <remarks/>
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control) {
            if (this._view == null) {
                this._view = compositeData.View.CreateTextBox(this);
            }
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }

        /// <remarks/>
        public override void ResetSearch() {
            base.ResetSearch();
            this._entry = null;
            if (this._view != null) {
                this._view.ResetSearch();
            }
        }

        /// <remarks/>
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) {
            if (this._view != null) {
                this._view.PerformEventCompleted(e, panel, control);
            }
        }

        /// <remarks/>
        public override string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller) {
            if (string.IsNullOrEmpty(this.CriteriaValue) || this._ignoreCriteriaRequest) {
                return base.GetCriteria(compositeData, caller);
            }
            if (((this.criteria != null) 
                        && !string.IsNullOrEmpty(this.criteria))) {
                return this.criteria.Replace(OmniSearchData.TOKEN_CRITERIA, this.CriteriaValue);
            }
            if (string.IsNullOrEmpty(this.colName)) {
                return base.GetCriteria(compositeData, caller);
            }
            return string.Format("{0} = '{1}'", this.colName, this.CriteriaValue);
        }

        /// <remarks/>
        public override string GetClientID() {
            if (this._view == null) {
                return null;
            }
            return this._view.ClientID;
        }

        /// <remarks/>
        public override string RaiseCallbackEvent(OmniSearchData compositeData, controlsTypeControl control, string args) {
            if (!string.IsNullOrEmpty(args)) {
                args = args.Trim();
            }
            if (((this.autoComplete != null) 
                        && !string.IsNullOrEmpty(args))) {
                char code = args[0];
                string kwd = args.Substring(1);
                if ((code == 'k')) {
                    this._ignoreCriteriaRequest = true;
                    string criteria = compositeData.GetCriteria(null);
                    this._ignoreCriteriaRequest = false;
                    return this.autoComplete.GetKeywords(compositeData, control, this.tblName, criteria, kwd);
                }
                else {
                    return this.autoComplete.ScrollKeywords(compositeData, control, code, kwd);
                }
            }
            return base.RaiseCallbackEvent(compositeData, control, args);
        }

        /// <remarks/>
        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control) {
            string curCriteria = compositeData.GetCriteria(null);
            bool changed = ((this._entry == null) || (curCriteria != this._currentCriteria));
            if (compositeData.SearchOptions != null) {
                if (this._searchOptions == null) {
                    this._searchOptions = new searchTypeOptionsValues();
                    changed = true;
                }
                else if (!changed) {
                    changed = !this._searchOptions.Same(compositeData.SearchOptions);
                }
                this._searchOptions.Copy(compositeData.SearchOptions);
            }
            if (this._entry == null) {
                this._entry = new TextBoxEntry();
            }
            if (changed) {
                this._currentCriteria = curCriteria;
                if (string.IsNullOrEmpty(curCriteria)) {
                    this._entry.Count = base.GetRowCount(compositeData, control);
                }
                else {
                    this._entry.Count = -1;
                    string sql = string.Format("select count(*) from {0} where {1}", string.IsNullOrEmpty(this.tblJoin) ? this.tblName : this.tblJoin, curCriteria);
                    compositeData.View.ExecuteTask(() => {
                                                var statement = compositeData.ExecuteQuery(sql, control.connectionID);
                                                    if (statement.Read()) {
                                                        this._entry.Count = long.Parse(statement.GetValue(0, true).ToString());
                                                    }
                                                });
                }
            }
            return this._entry.Count;
        }

        /// <remarks/>
        public override bool HasUserInput(OmniSearchData compositeData) {
            return !string.IsNullOrEmpty(this.Text);
        }

        /// <remarks/>
        public override void UnloadControl() {
            if (this._view != null) {
                this._view.UnloadControl();
            }
        }

        /// <remarks/>
        public autoCompleteType.KeywordList GetAutoCompleteKeywords(OmniSearchData compositeData, controlsTypeControl control, string args) {
            if (!string.IsNullOrEmpty(args)) {
                args = args.Trim();
            }
            autoCompleteType.KeywordList keywords;
            if (((this.autoComplete != null) 
                        && !string.IsNullOrEmpty(args))) {
                this._ignoreCriteriaRequest = true;
                string criteria = compositeData.GetCriteria(null);
                this._ignoreCriteriaRequest = false;
                keywords = this.autoComplete.GetAllKeywords(compositeData, control, this.tblName, criteria, args);
            }
            else {
                keywords = new autoCompleteType.KeywordList(valueCaseType.ORIGINAL);
            }
            return keywords;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class rangeCalendarType {
        
        private string tblNameField;
        
        private string colNameField;
        
        private rangeCalendarTypeSelection selectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string colName {
            get {
                return this.colNameField;
            }
            set {
                this.colNameField = value;
            }
        }
        
        /// <remarks/>
        public rangeCalendarTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class rangeCalendarTypeSelection {
        
        private System.DateTime startValueField;
        
        private System.DateTime stopValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime startValue {
            get {
                return this.startValueField;
            }
            set {
                this.startValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime stopValue {
            get {
                return this.stopValueField;
            }
            set {
                this.stopValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class rangeSliderType : OmniSearchSliderData {
        
        private controlSQLType displaySQLField;
        
        private controlSQLType countSQLField;
        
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
        protected override void Initialize() {
            this._displaySQL = this.displaySQL;
            this._countSQL = this.countSQL;
            this._isRange = true;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class controlSQLType {
        
        private string sqlField;
        
        private string sampledCountsField;
        
        private string displayColumnsField;
        
        private int criteriaColumnsField;
        
        private int countColumnField;

        private bool countColumnFieldSpecified;

        private int[] _displayColumnList;

        /// <remarks/>
        public string sql {
            get {
                return this.sqlField;
            }
            set {
                this.sqlField = value;
            }
        }
        
        /// <remarks/>
        public string sampledCounts {
            get {
                return this.sampledCountsField;
            }
            set {
                this.sampledCountsField = value;
            }
        }
        
        /// <remarks/>
        public string displayColumns {
            get {
                return this.displayColumnsField;
            }
            set {
                this.displayColumnsField = value;
            }
        }
        
        /// <remarks/>
        public int criteriaColumns {
            get {
                return this.criteriaColumnsField;
            }
            set {
                this.criteriaColumnsField = value;
            }
        }
        
        /// <remarks/>
        public int countColumn {
            get {
                return this.countColumnField;
            }
            set {
                this.countColumnField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countColumnSpecified {
            get {
                return this.countColumnFieldSpecified;
            }
            set {
                this.countColumnFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int[] DisplayColumnList {
            get {
                if (this._displayColumnList == null) {
                    string[] list = this.displayColumns.Split(',');
                    this._displayColumnList = new int[list.Length];
                    for (int i = 0; (i < list.Length); i++) {
                        int value;
                        if (!int.TryParse(list[i], out value)) {
                            throw new System.Exception(("Invalid number for displayColumns: " + list[i]));
                        }
                        this._displayColumnList[i] = value;
                    }
                }
                return this._displayColumnList;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class sliderType : OmniSearchSliderData {
        
        private controlSQLType displaySQLField;
        
        private controlSQLType countSQLField;
        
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
        protected override void Initialize() {
            this._displaySQL = this.displaySQL;
            this._countSQL = this.countSQL;
            this._isRange = false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class radiusSearchType {
        
        private string tblNameField;
        
        private promptType latitudeField;
        
        private promptType longitudeField;
        
        private promptType distanceField;
        
        private string distanceFunctionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string tblName {
            get {
                return this.tblNameField;
            }
            set {
                this.tblNameField = value;
            }
        }
        
        /// <remarks/>
        public promptType latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        /// <remarks/>
        public promptType longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        /// <remarks/>
        public promptType distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        /// <remarks/>
        public string distanceFunction {
            get {
                return this.distanceFunctionField;
            }
            set {
                this.distanceFunctionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class dropCheckboxListType {
        
        private dropCheckboxListTypeStandardSearch standardSearchField;
        
        private dropCheckboxListTypeSampledSearch sampledSearchField;
        
        private controlViewType controlViewField;
        
        private dropCheckboxListTypeSelection selectionField;
        
        /// <remarks/>
        public dropCheckboxListTypeStandardSearch standardSearch {
            get {
                return this.standardSearchField;
            }
            set {
                this.standardSearchField = value;
            }
        }
        
        /// <remarks/>
        public dropCheckboxListTypeSampledSearch sampledSearch {
            get {
                return this.sampledSearchField;
            }
            set {
                this.sampledSearchField = value;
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
        public dropCheckboxListTypeSelection selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class dropCheckboxListTypeStandardSearch {
        
        private controlSQLType dropdownField;
        
        private controlSQLType checkboxListField;
        
        /// <remarks/>
        public controlSQLType dropdown {
            get {
                return this.dropdownField;
            }
            set {
                this.dropdownField = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType checkboxList {
            get {
                return this.checkboxListField;
            }
            set {
                this.checkboxListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class dropCheckboxListTypeSampledSearch {
        
        private controlSQLType dropdownField;
        
        private controlSQLType checkboxListField;
        
        /// <remarks/>
        public controlSQLType dropdown {
            get {
                return this.dropdownField;
            }
            set {
                this.dropdownField = value;
            }
        }
        
        /// <remarks/>
        public controlSQLType checkboxList {
            get {
                return this.checkboxListField;
            }
            set {
                this.checkboxListField = value;
            }
        }
    }
}
