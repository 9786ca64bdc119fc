/*
 * Base for slider controls: it fills the slider's entries by running the configured display SQL
 * with the current criteria substituted, and it rebuilds them only when that criteria string
 * changes. CreateSlider must run before PerformEventCompleted or CalculateCount, because it sets
 * the non-serialized SQL and web slider those methods use. Entries and the criteria they were
 * loaded for are serialized, so a recreated slider can reuse them. Counts come either from a count
 * column in the display SQL or from a separate count query.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Web.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace Welnetix.Web.UI
{
    [Serializable()]
    public class OmniSearchSlider : OmniSearchBaseControl
    {
        #region Member Variables

        /// <summary>
        /// Stays true only while the composite criteria matches the one the entries were loaded
        /// for. Once it differs, CalculateCount keeps returning -1 until GetSliderEntries reloads
        /// the entries.
        /// </summary>
        protected bool _reliableCount = true;
        /// <summary>
        /// The criteria string the current entries were loaded with. Null means they were loaded
        /// with OmniSearchData.CRITERIA_ALL.
        /// </summary>
        protected string _currentCriteria;
        protected OmniSearchWebSlider.Entry[] _entries;

        /// <summary>
        /// These fields are not serialized, so they are valid only after CreateSlider has run on
        /// this instance.
        /// </summary>
        [NonSerialized]
        private controlSQLType _displaySQL;

        [NonSerialized]
        protected OmniSearchWebSlider _content;

        #endregion
        //-----------------------------------------------------------------------------------
        #region Create / Event Handlers

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            // This class should define individual control-specific data or controls, or provide fields and methods to
            // allow other controls to reference this control's data or controls, and none should derive directly from this class 

            return new Control();
        }

        /// <summary>
        /// After a search event, the entries are reloaded and pushed into the existing web slider
        /// only when the criteria seen by this control has changed. Otherwise the slider keeps its
        /// entries and position.
        /// </summary>
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            // Check if our criteria has changed
            string criteria = e.CompositeData.GetCriteria(this);
            if (_currentCriteria != criteria)
            {
                _currentCriteria = criteria;
                GetSliderEntries(e.CompositeData, control, _displaySQL);
                _content.Entries = _entries;
            }
        }

        #endregion
        //-----------------------------------------------------------------------------------
        #region Utility Methods

        protected void CreateSlider(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL, bool range)
        {
            // Check if our criteria has changed
            string criteria = compositeData.GetCriteria(this);
            // Passing this as the caller lets a derived control leave out its own condition
            // (sliderType returns null for itself), so a slider is not filtered by its own
            // selection.
            if (_entries == null || _currentCriteria != criteria)
            {
                _currentCriteria = criteria;
                GetSliderEntries(compositeData, control, displaySQL);
            }

            _displaySQL = displaySQL;

            // A new web slider is built on every call, so the handler below is attached once per
            // instance.
            _content = new OmniSearchWebSlider(_entries);
            _content.ID = GetUniqueID(compositeData);

            // We will only provide counts if they were included in displaySQL

            _content.ShowCount = displaySQL.countColumnSpecified;
            _content.Range = range;

            // The slider's Changed event is routed through OmniSearchEvent as
            // EventType.SliderChanged, which leads to the virtual OnSliderChanged.
            _content.Changed += new EventHandler(
              new OmniSearchEvent(
                  new OmniSearchDelegate(OnSliderChanged), compositeData, EventType.SliderChanged
              ).DoEvent
            );
        }

        protected virtual void OnSliderChanged(object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// When the help link is visible, the slider goes in a two-row table below a right-aligned
        /// help link. Otherwise the slider is returned unwrapped.
        /// </summary>
        protected Control IncludeHelp(OmniSearchData compositeData, controlsTypeControl control, OmniSearchWebSlider slider)
        {
            if (control.VisibleHelpLink == true)
            {
                HtmlTable ret = new HtmlTable();

                HtmlTableRow tr;
                ret.Rows.Add(tr = new HtmlTableRow());

                HtmlTableCell td;
                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(CreateHelpLink(compositeData, control));
                td.Align = "right";

                ret.Rows.Add(tr = new HtmlTableRow());
                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(slider);

                return ret;
            }

            return slider;
        }

        protected long CalculateCount(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL, controlSQLType countSQL)
        {
            long rowCount = -1;

            // The native count is summed by the web slider from the per-entry counts. It is
            // trusted only while the criteria is still the one the entries were loaded for, and
            // once that flag turns false it is not rechecked.
            if (displaySQL.countColumnSpecified)
            {
                // Since we're using the "native" count, it will be reliable 

                if (_reliableCount)
                    _reliableCount = (_currentCriteria == compositeData.GetCriteria(this));

                if (_reliableCount)
                    rowCount = _content.CalculateCount();
            }
            else if (countSQL != null && countSQL.countColumnSpecified)
            {
                // Unlike entry loading, this passes null as the caller, so the count query gets
                // the full composite criteria, including this control's own condition.
                string criteria = compositeData.GetCriteria(null);
                if (criteria == null)
                    criteria = OmniSearchData.CRITERIA_ALL;

                string sql = countSQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

                // Else, use countSQL

                using (OdbcDataReader reader = compositeData.ExecuteReader(sql, control.connectionID))
                {
                    // Only the first row is read. With no row the result stays -1, and a NULL
                    // count throws FormatException because DBNull converts to an empty string.
                    if (reader.Read())
                        rowCount = long.Parse(reader.GetValue(countSQL.countColumn).ToString());

                    reader.Close();
                }
            }

            return rowCount;
        }

        private void GetSliderEntries(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL)
        {
            // With no criteria yet, every row is selected.
            string criteria = (_currentCriteria == null) ? OmniSearchData.CRITERIA_ALL : _currentCriteria;

            List<OmniSearchWebSlider.Entry> entries = new List<OmniSearchWebSlider.Entry>();

            string sql = displaySQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

            CriteriaColumn = OmniSearchDLSqlParser.GetItemName(sql, displaySQL.criteriaColumns);

            using (OdbcDataReader reader = compositeData.ExecuteReader(sql, control.connectionID))
            {
                // Get type type of the criteria column
                if (reader.HasRows)
                    NumericCriteria = IsNumericType(reader.GetFieldType(displaySQL.criteriaColumns));

                while (reader.Read())
                {
                    OmniSearchWebSlider.Entry entry = new OmniSearchWebSlider.Entry();

                    if (displaySQL.countColumnSpecified)
                        entry.Count = long.Parse(reader.GetValue(displaySQL.countColumn).ToString());

                    entry.Data = reader.GetValue(displaySQL.criteriaColumns).ToString();

                    entries.Add(entry);
                }

                reader.Close();
            }

            // A slider cannot be positioned without entries, so an empty result is an error rather
            // than an empty slider.
            if (entries.Count == 0)
                throw new Exception("Slider does not have any entries");

            _entries = entries.ToArray();

            _reliableCount = true;
        }

        #endregion
    }

}
