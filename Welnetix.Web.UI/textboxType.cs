using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Odbc;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Web.UI
{
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "OmniSearch")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class textboxType : OmniSearchBaseControl
    {
        private string tblNameField;

        private string colNameField;

        private promptType promptField;

        private powerSearchType powerSearchField;

        private string _selection;

        protected long _count;

        protected string _currentCriteria;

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

        /// <remarks/>
        public powerSearchType powerSearch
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

        public string Selection
        {
            set { _selection = value; }
            get { return _selection; }
        }

        [NonSerialized()]
        private TextBox _textBox;

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            _textBox = promptType.CreateTextBox(compositeData, GetUniqueID(compositeData), _selection,
               new OmniSearchDelegate(OnTextChanged));

            Control wrapper = _textBox;

            if (prompt != null)
                wrapper = prompt.Create(_textBox);

            if (powerSearch != null)
                wrapper = powerSearch.CreateSlider(compositeData, panel, _textBox.ID + "ps",
                    new OmniSearchDelegate(OnSliderChanged), wrapper);

            if (control.VisibleHelpLink)
            {
                LinkButton helpLink = CreateHelpLink(compositeData, control);

                HtmlTable table = wrapper as HtmlTable;

                if (table == null)
                {
                    table = new HtmlTable();
                    table.Rows.Add(new HtmlTableRow());
                    table.Rows[0].Cells.Add(new HtmlTableCell());
                    table.Rows[0].Cells[0].Controls.Add(wrapper);
                    wrapper = table;
                }

                HtmlTableCell cell;

                HtmlTableRow row = new HtmlTableRow();
                row.Cells.Add(cell = new HtmlTableCell());
                cell.Controls.Add(helpLink);

                table.Rows.Insert(0, row);

                // just in case we have different number of colums in each row of the table
                int colspan = 1;
                for (int i = 0; i < table.Rows.Count; i++)
                    if (colspan < table.Rows[i].Cells.Count)
                        colspan = table.Rows[i].Cells.Count;

                cell.ColSpan = colspan;
                cell.Align = "right";

            }


            return wrapper;

        }


        public override string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            if (string.IsNullOrEmpty(_selection))
                return base.GetCriteria(compositeData, caller);

            string selection = _selection.Replace("'", "''");

            if (powerSearch == null)
                return string.Format("{0}.{1} = '{2}'", tblName, colName, selection);

            string format = powerSearch.Selection;

            if (format == null)
                return string.Format("{0}.{1} = '{2}'", tblName, colName, selection);

            return format.Replace(OmniSearchData.TOKEN_CRITERIA, selection);
        }

        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            string newCriteria = compositeData.GetCriteria(null);

            if (_currentCriteria != newCriteria || (newCriteria == null && _count == 0)) // recalculate
            {
                _currentCriteria = newCriteria;

                if (newCriteria == null)
                    return _count = base.GetRowCount(compositeData, control);

                _count = -1; // we don't know the count

                string sql = string.Format("select count(*) from {0} where {1}", tblName, newCriteria);

                using (OdbcDataReader reader = compositeData.ExecuteReader(sql, control.connectionID))
                {

                    if (reader.Read())
                        _count = long.Parse(reader.GetValue(0).ToString());

                    reader.Close();
                }
            }

            return _count;

        }

        public override bool HasUserInput(OmniSearchData compositeData)
        {
            return !string.IsNullOrEmpty(_selection);
        }

        public override void ResetSearch()
        {
            base.ResetSearch();

            _selection = null;

            if (_textBox != null)
                _textBox.Text = _selection;
        }

        public int GetPowerSearchEntryCount()
        {
            if (powerSearch == null)
                return 0;

            return powerSearch.visibleSpecified && !powerSearch.visible ? (powerSearch.settings == null ? 0 : powerSearch.settings.Length) + 1 : 0;
        }

        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            control.SetAutoHelp(e.CompositeData, _textBox, "onFocus", "onBlur", false);
        }

        private void OnSliderChanged(object sender, OmniSearchEventArgs e)
        {
            e.CountChanged = true;
        }

        private void OnTextChanged(object sender, OmniSearchEventArgs e)
        {

            TextBox textBox = sender as TextBox;


            if (textBox == null)
                throw new Exception("Invalid object: " + sender);

            _selection = textBox.Text;

            e.CountChanged = true;

        }
    }
}
