/*
 * Builds a web slider whose entries come from a configured SQL statement with the current search
 * criteria spliced into it, and keeps those entries in step with the criteria. CreateSlider loads
 * the entries when none are cached or the criteria have changed. It then builds a fresh
 * OmniSearchWebSlider and routes its Changed event through OmniSearchEvent to the overridable
 * OnSliderChanged. Later, PerformEventCompleted reloads the entries and pushes them into that
 * slider whenever the criteria text differs from the one last loaded. _slider and _displaySQL are
 * not serialized, so CreateSlider must run before PerformEventCompleted, or before CalculateCount
 * on a count-column SQL, can use them.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welnetix.OmniAccess;
using Welnetix.OmniAccess.EA;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// A control item that is an slider
    /// </summary>
    [Serializable]
    public class OmniSearchBaseSlider : OmniSearchControlItem
    {

        /// <summary>
        /// The slider entry
        /// </summary>
        protected SliderEntry _entry;

        /// <summary>
        /// The current Criteria
        /// </summary>
        protected String _currentCriteria;

        /// <summary>
        /// Slider array entries
        /// </summary>
        protected OmniSearchWebSlider.Entry[] _sliderEntries;

        /// <summary>
        /// The sql to display
        /// </summary>
        [NonSerialized]
        private controlSQLType _displaySQL;

        /// <summary>
        /// The runtime slider
        /// </summary>
        [NonSerialized]
        protected OmniSearchWebSlider _slider;

        /// <summary>
        /// Whether the slider count can be relied on
        /// </summary>
        protected Boolean _reliableCount = true;

        /// <summary>
        /// Get the list of slider entries
        /// </summary>
        public SliderEntry Entry
        {
            get { return _entry; }
            set { _entry = value; }
        }

        #region Control Item Methods

        /// <summary>
        /// Create a runtime control
        /// </summary>
        /// <param name="compositeData">The individual Data</param>
        /// <param name="panel">The panel</param>
        /// <param name="control">The control</param>
        /// <returns>The runtime control</returns>
        public override Control CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            // Returns a new empty Control; the slider itself is built by CreateSlider and can be
            // wrapped by IncludeHelp.
            return new Control();
        }

        /// <summary>
        /// Perform any updates to the control
        /// </summary>
        /// <param name="e">The event Args</param>
        /// <param name="panel">The panel to update</param>
        /// <param name="control">The control to check</param>
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            // Check the criteria has changed
            String criteria = e.CompositeData.GetCriteria(this);
            // This is a plain string comparison, so two null criteria count as unchanged and no
            // reload happens.
            if (_currentCriteria != criteria)
            {
                // Reload the values
                _currentCriteria = criteria;
                // Uses the SQL stored by CreateSlider and throws when the query returns no rows,
                // by which point _currentCriteria has already moved to the new value.
                GetSliderEntries(e.CompositeData, control, _displaySQL);

                // Load the entries
                _slider.Entries = _sliderEntries;
            }
        }

        /// <summary>
        /// Unload the control
        /// </summary>
        public override void UnloadControl()
        {
            // Make garbage collection go faster
            _slider = null;
        }

        #endregion

        /// <summary>
        /// Create the Slider for this control
        /// </summary>
        /// <param name="compositeData">The composite Data</param>
        /// <param name="control">The control</param>
        /// <param name="displaySQL">The sql to display</param>
        /// <param name="range">Whether the slider selects a range</param>
        protected void CreateSlider(OmniSearchData compositeData, controlsTypeControl control,
            controlSQLType displaySQL, Boolean range)
        {
            // Calculate the criteria (do if not already created or different)
            String criteria = compositeData.GetCriteria(this);
            // Entries from an earlier call are reused unless none exist yet or the criteria text
            // changed, so the same criteria are not queried twice.
            if ((_sliderEntries == null) || (_currentCriteria != criteria))
            {
                // Set before loading because GetSliderEntries builds its SQL from
                // _currentCriteria, not from a parameter.
                _currentCriteria = criteria;
                GetSliderEntries(compositeData, control, displaySQL);
            }

            // Create the Slider
            _displaySQL = displaySQL;
            // A new slider is made on every call, even when the cached entries are reused, so the
            // event hookup below is bound to this instance only.
            _slider = new OmniSearchWebSlider(_sliderEntries);
            _slider.ID = GetUniqueID(compositeData);
            // Counts are shown only when the display SQL names a count column, the same test
            // GetSliderEntries uses to fill Entry.Count.
            _slider.ShowCount = displaySQL.countColumnSpecified;
            _slider.Range = range;
            // The Changed handler is DoEvent on an OmniSearchEvent that holds this item's
            // OnSliderChanged and compositeData, adapting the plain EventHandler call to the
            // OmniSearchDelegate signature.
            _slider.Changed += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnSliderChanged), compositeData).DoEvent);
        }

        /// <summary>
        /// Perform the Slider Change event
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The action event args</param>
        protected virtual void OnSliderChanged(Object sender, OmniSearchEventArgs e)
        {
        }

        /// <summary>
        /// Include the help hyperlink
        /// </summary>
        /// <param name="compositeData">The data object</param>
        /// <param name="control">The control</param>
        /// <param name="slider">The control to wrap</param>
        /// <returns>The control with help</returns>
        protected Control IncludeHelp(OmniSearchData compositeData, controlsTypeControl control, OmniSearchWebSlider slider)
        {
            // If showing help, make a table
            if (control.VisibleHelpLink)
            {
                // Builds two single-cell rows, with the right-aligned help link on top and the
                // slider beneath; without a help link the slider is returned unwrapped.
                HtmlTable table = new HtmlTable();

                // Add the help link
                HtmlTableRow firstRow;
                table.Rows.Add(firstRow = new HtmlTableRow());
                HtmlTableCell firstCell;
                firstRow.Cells.Add(firstCell = new HtmlTableCell());
                firstCell.Controls.Add(CreateHelpLink(compositeData, control));
                firstCell.Align = "right";

                // Add the Slider
                table.Rows.Add(firstRow = new HtmlTableRow());
                // firstRow and firstCell are reused here to hold the second row and its cell.
                firstRow.Cells.Add(firstCell = new HtmlTableCell());
                firstCell.Controls.Add(slider);

                // Return table
                return table;
            }

            // Return the slider
            return slider;
        }

        /// <summary>
        /// Calculate the count for the slider
        /// </summary>
        /// <param name="compositeData">The composite Data</param>
        /// <param name="control">The control</param>
        /// <param name="displaySQL">The sql to display</param>
        /// <param name="countSQL">The sql to count</param>
        /// <returns>The calculated count or -1</returns>
        protected Int64 CalculateCount(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL, controlSQLType countSQL)
        {
            // Set to display or calucate count
            Int64 count = -1;
            // There are two count sources: the slider's own counts when the display SQL has a
            // count column, or else a separate count query; with neither, the result stays -1.
            if (displaySQL.countColumnSpecified)
            {
                // Only reliable when no other slider is showing
                _reliableCount = _reliableCount && (_currentCriteria == compositeData.GetCriteria(this));

                // Calucate the display count
                if (_reliableCount)
                {
                    // _reliableCount latches false once the criteria differ from those the entries
                    // were loaded for, and only GetSliderEntries sets it back. For example, with
                    // entries loaded for criteria A and the criteria now B, the result is -1 until
                    // a reload. This needs _slider from CreateSlider.
                    count = _slider.CalculateCount();
                }
            }
            else if ((countSQL != null) && countSQL.countColumnSpecified)
            {
                // Setup and execute the next count sql request
                String nextCriteria = compositeData.GetCriteria(null);
                // A null criteria string is replaced by CRITERIA_ALL, the same fallback
                // GetSliderEntries uses.
                if (nextCriteria == null)
                {
                    nextCriteria = OmniSearchData.CRITERIA_ALL;
                }
                // Every TOKEN_CRITERIA occurrence in the count SQL is replaced by the criteria
                // text.
                String nextSql = countSQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, nextCriteria);

                // Calculate
                OmniSearchDataReader dr = null;
                try
                {
                    dr = compositeData.ExecuteReader(nextSql, control.connectionID);
                    // Only the first row is read; no rows leaves the count at -1.
                    if (dr.Read())
                    {
                        // The count column value goes through ToString, so a value that is not
                        // integer text makes Int64.Parse throw.
                        count = Int64.Parse(dr.GetValue(countSQL.countColumn).ToString());
                    }
                }
                finally
                {
                    if (dr != null)
                    {
                        // Runs even when the query or the parse throws, so a reader that was
                        // opened is always closed.
                        dr.Close();
                    }
                }
            }

            // Return the count
            return count;
        }

        /// <summary>
        /// Get the items for this control
        /// </summary>
        /// <param name="compositeData">The composite Data</param>
        /// <param name="control">The control</param>
        /// <param name="displaySQL">The sql to display</param>
        private void GetSliderEntries(OmniSearchData compositeData, controlsTypeControl control,
            controlSQLType displaySQL)
        {
            // Calculate the entries
            String criteria = (_currentCriteria != null ? _currentCriteria : OmniSearchData.CRITERIA_ALL);
            List<OmniSearchWebSlider.Entry> entries = new List<OmniSearchWebSlider.Entry>();
            // Null criteria fall back to CRITERIA_ALL before the token is replaced in the display
            // SQL.
            String sql = displaySQL.sql.Text.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

            // Force criteria column
            CriteriaColumn = OdxDL.GetSelectItem(sql, String.Empty, displaySQL.criteriaColumns);

            OmniSearchDataReader dr = null;
            try
            {
                dr = compositeData.ExecuteReader(sql, control.connectionID);

                // Check for numeric type criteria
                if (dr.HasRows)
                {
                    // NumericCriteria is set from the criteria column's field type only when rows
                    // exist; an empty result leaves the earlier value.
                    NumericCriteria = IsNumericType(dr.GetFieldType(displaySQL.criteriaColumns));
                }

                // Add all the items to the list
                while (dr.Read())
                {
                    // Create a new item
                    OmniSearchWebSlider.Entry entry = new OmniSearchWebSlider.Entry();
                    if (displaySQL.countColumnSpecified)
                    {
                        // Count is filled only when a count column is specified; otherwise each
                        // entry keeps the count it was created with.
                        entry.Count = Int64.Parse(dr.GetValue(displaySQL.countColumn).ToString());
                    }
                    // Each row's criteria column value becomes the entry's data as text, in the
                    // order the query returns the rows.
                    entry.Data = dr.GetValue(displaySQL.criteriaColumns).ToString();

                    // Add the item
                    entries.Add(entry);
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // There must be at least one item
            if (entries.Count == 0)
            {
                // Thrown after the reader is closed, leaving _sliderEntries holding its earlier
                // array.
                throw new Exception("Slider does not have any entries");
            }
            _sliderEntries = entries.ToArray();
            // Fresh entries match _currentCriteria, so counts taken from them are trusted again.
            _reliableCount = true;
        }
    }
}
