using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// OmniSearchSliderData Class
    /// </summary>
    [Serializable]
    public class OmniSearchSliderData : OmniSearchControlItem
    {
        //
        // Cachable member data - views are created on demand if null
        //
        protected SliderEntry _selectedEntry = null;
        /// <summary>
        /// Null until the first load; CreateRuntimeControl treats null as "not loaded yet" and runs
        /// the display query.
        /// </summary>
        protected SliderEntry[] _sliderEntries = null;
        protected controlSQLType _displaySQL = null;
        protected controlSQLType _countSQL = null;
        /// <summary>
        /// Never assigned in this class, so GetCriteria builds a single-value condition unless a
        /// derived class sets it.
        /// </summary>
        protected bool _isRange = false;
        /// <summary>
        /// Cleared once the criteria seen by CalculateCount differs from the criteria the entries
        /// were loaded with, and only set again by a fresh load.
        /// </summary>
        protected bool _reliableCount = true;
        protected IOmniSearchSlider _view = null;
        /// <summary>
        /// Criteria the current entries were loaded under; a change in it is what triggers a
        /// reload.
        /// </summary>
        protected string _currentCriteria = null;

        /// <summary>
        /// Gets or sets selectedEntry.
        /// </summary>
        [XmlIgnore()]
        public SliderEntry SelectedEntry
        {
            get
            {
                return this._selectedEntry;
            }
            set
            {
                 this._selectedEntry = value;
            }
        }

        /// <summary>
        /// Gets sliderEntries.
        /// </summary>
        [XmlIgnore()]
        public SliderEntry[] SliderEntries
        {
            get
            {
                return this._sliderEntries;
            }
        }

        /// <summary>
        /// Gets displaySQL.
        /// </summary>
        [XmlIgnore()]
        public controlSQLType DisplaySQL
        {
            get
            {
                return this._displaySQL;
            }
        }

        /// <summary>
        /// Gets countSQL.
        /// </summary>
        [XmlIgnore()]
        public controlSQLType CountSQL
        {
            get
            {
                return this._countSQL;
            }
        }
        /// <summary>
        /// Gets isRange.
        /// </summary>
        [XmlIgnore()]
        public bool IsRange
        {
            get
            {
                return this._isRange;
            }
        }

        #region Runtime Methods

        /// <summary>
        /// Create controls at omnisearch runtime.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="panel">Panel name.</param>
        /// <param name="control">Control data.</param>
        /// <returns>Runtime control object created by the view.</returns>
        public override object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            //
            // Create/Cache view
            //
            if (this._view == null)
            {
                // The view is created once and kept across calls, so later entry reloads reach it
                // through SetEntries.
                this._view = compositeData.View.CreateSlider(this);
            }

            // Runs before the entries are loaded, so a derived class can adjust the SQL or
            // settings first.
            this.Initialize();

            //
            // Get slider list if it doesn't already exist
            //
            string cachableCriteria = compositeData.GetCriteria(this);
            // Reloads when nothing is cached or when the criteria supplied by other controls has
            // changed since the last load.
            if (this._sliderEntries == null || this._currentCriteria != cachableCriteria)
            {
                // Save current criteria
                //
                this._currentCriteria = cachableCriteria;

                // Get entries
                //
                GetSliderEntries(compositeData, control, this._displaySQL);
            }

            // The view is handed the cached entries in their current state, whether fresh or
            // reused.
            return this._view.CreateRuntimeControl(compositeData, panel, control);
        }

        /// <summary>
        /// This method is called after any postback event has completed its processing.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <param name="panel">Panel being displayed.</param>
        /// <param name="control">Control definition.</param>
        public override void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            // Check if this control uses criteria from another control
            //
            string newCriteria = e.CompositeData.GetCriteria(this);

            // Check if criteria has changed, this catches callback
            // and/or postbacks
            //
            if (this._currentCriteria != newCriteria)
            {
                // Save current criteria
                //
                this._currentCriteria = newCriteria;

                // Get entries
                //
                GetSliderEntries(e.CompositeData, control, this._displaySQL);

                // Reset view
                //
                this._view.SetEntries(this._sliderEntries);
            }

            // After a reset the view starts again from the whole range
            //
            if (this._selectedEntry == null && this._view != null)
            {
                this._view.ResetSearch();
            }
        }

        /// <summary>
        /// Cleanup after control has been perform its job.
        /// </summary>
        public override void UnloadControl()
        {
            if (this._view != null)
            {
                this._view.UnloadControl();
            }
        }

        /// <summary>
        /// Reset omnisearch to default state: nothing is selected until the event completes, when
        /// the view puts the slider back on the whole range of the entries loaded by then.
        /// </summary>
        public override void ResetSearch()
        {
            base.ResetSearch();
            this._selectedEntry = null;
        }

        /// <summary>
        /// Gets the row count for the control.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="control">Control definition.</param>
        /// <returns>Row count.</returns>
        public override long GetRowCount(OmniSearchData compositeData, controlsTypeControl control)
        {
            // If a selection has been made 
            //
            if (this._selectedEntry != null)
            {
                // With a count column in the display query the per-entry counts are summed in the
                // view; otherwise the count query is run.
                return this.CalculateCount(compositeData, control, this._displaySQL, this._countSQL);
            }

            // -1 means "no count", because nothing is selected yet.
            return -1;
        }

        /// <summary>
        /// Gets the criteria for this slider control.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="caller">Control to which this will be supplying criteria.</param>
        /// <returns>Criteria against which to compare.</returns>
        public override string GetCriteria(OmniSearchData compositeData, OmniSearchControlItem caller)
        {
            // No entry is currently selected: return null
            //
            if (this._selectedEntry == null || this == caller)
            {
                // A control never filters its own list, so it gives no criteria when asked for
                // itself.
                return null;
            }

            // Entry is range
            //
            if (this._isRange)
            {
                // A range needs both ends; if either is missing the slider adds no condition.
                if (this._selectedEntry.StartPosition == null || this._selectedEntry.StopPosition == null)
                {
                    return null;
                }
                
                // Numeric columns are written bare and text columns are quoted. For example, for a
                // text column, O'Neil and Smith give: col between 'O''Neil' and 'Smith'.
                return String.Format(this.NumericCriteria ? "{0} between {1} and {2}": "{0} between '{1}' and '{2}'", this.CriteriaColumn, this.EscapeValue(this._selectedEntry.StartPosition), this.EscapeValue(this._selectedEntry.StopPosition));
            }

            // Entry is single value
            //
            return String.Format(this.NumericCriteria ? "{0} = {1}" : "{0} = '{1}'", this.CriteriaColumn, this.EscapeValue(this._selectedEntry.StartPosition));
        }

        /// <summary>
        /// Sets the control to the state given.
        /// </summary>
        /// <param name="data">State to which to set control.</param>
        public void SetData(OmniSearchSliderControlData data)
        {
            //
            // Set current state
            //
            this._selectedEntry.StartRange = data.StartRange;
            // Throws NullReferenceException if no entry has been selected; this method only fills
            // an existing entry.
            this._selectedEntry.StopRange = data.StopRange;
            this._selectedEntry.StartPosition = data.StartPosition;
            this._selectedEntry.StopPosition = data.StopPosition;
        }

        /// <summary>
        /// Sets the control to the state given.
        /// </summary>
        /// <param name="data">State to which to set control.</param>
        /// <param name="e">Will also set count changed attribute when setting values.</param>
        public void SetData(OmniSearchSliderControlData data, OmniSearchEventArgs e)
        {
            this.SetData(data);

            // Reset cached criteria
            //
            this._currentCriteria = e.CompositeData.GetCriteria(this);

            // Notify omnisearch that dependent lists may need reloading
            //
            e.CountChanged = true;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Override in user class.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Escapes quotes in a textual criteria value and checks that a
        /// numeric criteria value is a number.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>Value to place in the criteria.</returns>
        private string EscapeValue(string value)
        {
            if (value == null)
            {
                // Null passes through, and String.Format writes it as an empty value.
                return value;
            }
            if (this.NumericCriteria)
            {
                double number;
                // The value is parsed with the invariant culture, then with the current culture,
                // and NaN or Infinity are refused.
                // This keeps anything that is not a plain number out of an unquoted SQL literal.
                if (!Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    if (!Double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number) ||
                        Double.IsNaN(number) || Double.IsInfinity(number))
                    {
                        throw new FormatException("Slider value is not numeric");
                    }
                    return number.ToString("R", CultureInfo.InvariantCulture);
                }
                if (Double.IsNaN(number) || Double.IsInfinity(number))
                {
                    throw new FormatException("Slider value is not numeric");
                }
                // Invariant text is returned as is, not the parsed double, so the literal keeps
                // its own formatting.
                return value;
            }
            // Doubling single quotes keeps the value inside the quoted SQL literal.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Gets the count of selected entry in grid.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="control">Control definition.</param>
        /// <param name="displaySQL">SQL to execute to get list of data.</param>
        /// <param name="countSQL">SQL to execute to get entry count.</param>
        /// <returns>Count for the selected entry.</returns>
        private long CalculateCount(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL, controlSQLType countSQL)
        {
            string sql;
            // Stays -1 when neither count source applies or the query returns no row.
            long count = -1;

            // Check for count column in display data.
            //
            if (displaySQL.countColumnSpecified)
            {
                if (this._reliableCount)
                {
                    // Once the criteria has drifted from the one the entries were loaded under,
                    // the cached counts are stale, and the flag stays false until the next reload.
                    this._reliableCount = (this._currentCriteria == compositeData.GetCriteria(this));
                }

                // If count is reliable then just use count from view
                //
                if (this._reliableCount && this._view != null)
                {
                    // The view sums the counts cached on the entries, so no query is needed.
                    count = this._view.CalculateCount();
                }
            }

            // Use SQL to calculate count
            //
            else if (countSQL != null && countSQL.countColumnSpecified)
            {
                // Get criteria
                //
                string criteria = compositeData.GetCriteria(null);
                if (criteria == null)
                {
                    // With no criteria from any control, the all-rows criteria is used so the
                    // token in the SQL is still replaced.
                    criteria = OmniSearchData.CRITERIA_ALL;
                }

                // Build sql
                //
                sql = countSQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

                //
                // Create task and start it
                //
                compositeData.View.ExecuteTask(new Action(() =>
                {
                    // Runs inside ExecuteTask, and `count` is captured by the lambda. The value is
                    // only read after ExecuteTask returns, so it must run the action before
                    // returning.
                    OmniSearchOdbcStatement odbc = compositeData.ExecuteQuery(sql, control.connectionID);

                    // Get row
                    //
                    if (odbc.Read())
                    {
                        // Throws if the column is null or does not parse as Int64.
                        count = Int64.Parse(odbc.GetValue(countSQL.countColumn, true).ToString());
                    }
                }));
            }

            return count;
        }

        /// <summary>
        /// Gets the entries that form the slider control.
        /// </summary>
        /// <param name="compositeData">OmniSearch data.</param>
        /// <param name="control">Control definition.</param>
        /// <param name="displaySQL">SQL to execute to get entries.</param>
        private void GetSliderEntries(OmniSearchData compositeData, controlsTypeControl control, controlSQLType displaySQL)
        {
            // Loading with no criteria uses the all-rows criteria, so the query stays valid.
            string criteria = this._currentCriteria == null? OmniSearchData.CRITERIA_ALL: this._currentCriteria;
            List<SliderEntry> entries = new List<SliderEntry>();

            // Build SQL
            //
            string sql  = displaySQL.sql.Replace(OmniSearchData.TOKEN_CRITERIA, criteria);

            //
            // Reset criteria column
            //
            this.CriteriaColumn = compositeData.GetSelectItem(sql, String.Empty, displaySQL.criteriaColumns);

            // Get list of items
            //
            compositeData.View.ExecuteTask(new Action(() =>
            {
                OmniSearchOdbcStatement odbc = compositeData.ExecuteQuery(sql, control.connectionID);
                //
                // Check if there are rows to check if data is numeric
                //
                if (odbc.HasRows)
                {
                    // The column type is only read when rows exist; with no rows the earlier
                    // numeric setting stays, but the empty check below throws anyway.
                    this.NumericCriteria = OmniSearchControlItem.IsNumericType(odbc.GetFieldType(displaySQL.criteriaColumns));
                }

                // Get entries
                //
                while (odbc.Read())
                {
                    // Gather information for entry
                    //
                    SliderEntry entry = new SliderEntry();

                    //
                    // Cache count
                    //
                    if (displaySQL.countColumnSpecified)
                    {
                        entry.Count = Int64.Parse(odbc.GetValue(displaySQL.countColumn, true).ToString());
                    }

                    //
                    // Cache data
                    //
                    entry.Data = odbc.GetValue(displaySQL.criteriaColumns, true).ToString();

                    // Cache entry
                    //
                    entries.Add(entry);
                }
            }));

            // Ensure that results are non-zero
            //
            if (entries.Count == 0)
            {
                // An empty list is an error, and the old entries and reliability flag are left as
                // they were.
                throw new Exception("Slider does not have any entries");
            }

            this._sliderEntries = entries.ToArray();
            // A new load makes the cached counts match the current criteria again.
            this._reliableCount = true;
        }

        #endregion
    }
}
