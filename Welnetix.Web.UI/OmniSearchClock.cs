/*
 * Times three phases of a request, total, OmniSearch and ODBC, each with its own Stopwatch, and
 * formats the results as text or as an HTML table. Each phase keeps two readings: the current run,
 * held by the running Stopwatch, and a cumulative TimeSpan that Reset() adds finished runs into.
 * Callers bracket work with Start/Stop, either both outer clocks at once or one named clock. They
 * call Reset() between runs to fold current time into the cumulative totals, and GetElapsedTime to
 * report.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
    [Serializable()]
    public class OmniSearchClock
    {
        /// <summary>
        /// Slot numbers into both arrays; the array sizes of 3 must match these three indexes.
        /// </summary>
        private static int TOTAL = 0, OMNISEARCH = 1, ODBC = 2;
        protected Stopwatch[] _current = new Stopwatch[3];
        protected TimeSpan[] _cumulative = new TimeSpan[3];

        public OmniSearchClock()
        {
            // Cumulative totals start at a new Stopwatch's Elapsed, which is zero.
            for (int i = 0; i < this._current.Length; i++) {
                this._current[i] = new Stopwatch();
                this._cumulative[i] = this._current[i].Elapsed;
            }
        }

        /// <summary>
        /// Starts total and OmniSearch together; ODBC is left alone and must be started on its own
        /// with Start(clockTypeType.ODBC).
        /// </summary>
        public void Start()
        {
            this._current[TOTAL].Start();
            this._current[OMNISEARCH].Start();
        }

        /// <summary>
        /// An unlisted type value is ignored rather than rejected.
        /// </summary>
        public void Start(clockTypeType type)
        {
            switch (type) {
                case clockTypeType.ODBC: this._current[ODBC].Start(); break;
                case clockTypeType.OMNISEARCH: this._current[OMNISEARCH].Start(); break;
                case clockTypeType.TOTAL: this._current[TOTAL].Start(); break;
                default: break;
            }
        }

        /// <summary>
        /// Stops in the reverse order of Start(), so the total clock covers the OmniSearch span.
        /// </summary>
        public void Stop()
        {
            this._current[OMNISEARCH].Stop();
            this._current[TOTAL].Stop();
        }

        public void Stop(clockTypeType type)
        {
            switch (type) {
                case clockTypeType.ODBC: this._current[ODBC].Stop(); break;
                case clockTypeType.OMNISEARCH: this._current[OMNISEARCH].Stop(); break;
                case clockTypeType.TOTAL: this._current[TOTAL].Stop(); break;
                default: break;
            }
        }

        /// <summary>
        /// Reset current time and add it to cumulative time, if any
        /// </summary>
        public void Reset()
        {
            Reset(false);
        }

        /// <summary>
        /// With true, only the cumulative totals are zeroed and the running stopwatches keep their
        /// time. With false, each current reading is added to its total and then cleared.
        /// </summary>
        public void Reset(bool cumulative)
        {
            if (cumulative) {
                for (int i = 0; i < this._cumulative.Length; i++)
                    this._cumulative[i] = new TimeSpan(0);
            }
            else {
                for (int i = 0; i < this._cumulative.Length; i++) {
                    this._cumulative[i] += this._current[i].Elapsed;
                    // Stopwatch.Reset also stops the watch, so timing after this needs a fresh
                    // Start.
                    this._current[i].Reset();
                }
            }
        }

        /// <summary>
        /// Without cumulative, the conditional adds the still-zero local, so only the current run
        /// counts. An unknown type yields zero.
        /// </summary>
        public string GetElapsedTime(clockTypeType type, bool cumulative)
        {
            TimeSpan elapsed = new TimeSpan(0);

            switch (type) {
                case clockTypeType.ODBC: elapsed = this._current[ODBC].Elapsed + (cumulative ? this._cumulative[ODBC] : elapsed); break;
                case clockTypeType.OMNISEARCH: elapsed = this._current[OMNISEARCH].Elapsed + (cumulative ? this._cumulative[OMNISEARCH] : elapsed); break;
                case clockTypeType.TOTAL: elapsed = this._current[TOTAL].Elapsed + (cumulative ? this._cumulative[TOTAL] : elapsed); break;
                default: break;
            }

            // The fraction part is a whole-unit count, not a decimal. For example, 1 h 5 min gives
            // "1.5 hours" and 2 s 42 ms gives "2.42 seconds".
            if (elapsed.Hours > 0) {
                return string.Format("{0:0}.{1:0} hours", elapsed.Hours, elapsed.Minutes);
            }
            else if (elapsed.Minutes > 0) {
                return string.Format("{0:0}.{1:0} minutes", elapsed.Minutes, elapsed.Seconds);
            }
            else {
                // Below one second the milliseconds are zero-padded to three digits, so 42 ms
                // gives "0.042 seconds".
                return (elapsed.Seconds >= 1) ? 
                    string.Format("{0:0}.{1:0} seconds", elapsed.Seconds, elapsed.Milliseconds) :
                    string.Format("{0:0}.{1:000} seconds", elapsed.Seconds, elapsed.Milliseconds);
            }
        }

        /// <summary>
        /// Rebuilds the table in place, clearing old rows first, so it can be called again on the
        /// same table. It has four rows: a header, then ODBC, OmniSearch and Total. Column 1 shows
        /// current time and column 2 appears only for cumulative.
        /// </summary>
        public void GetElapsedTime(HtmlTable table, bool cumulative)
        {
            table.Style["border"] = "1px solid";
            table.CellSpacing = 0;
            table.CellPadding = 0;

            table.Rows.Clear();

            int columns = cumulative? 3: 2;

            // Create and initialize table
            for (int row = 0; row < 4; row++) {
                table.Rows.Add(new HtmlTableRow());
                for (int col = 0; col < columns; col++) {
                    table.Rows[row].Cells.Add(new HtmlTableCell());
                    table.Rows[row].Cells[col].Style["padding"] = "5px";
                    // Draws inner grid lines only: the last row gets no bottom border and the last
                    // column no right border, since the table's own border closes the edge.
                    if (row != 3) table.Rows[row].Cells[col].Style["border-bottom"] = "1px solid";
                    if (col + 1 != columns) table.Rows[row].Cells[col].Style["border-right"] = "1px solid";
                }
            }

            table.Rows[0].Cells[0].Controls.Add(new LiteralControl("&nbsp"));
            table.Rows[1].Cells[0].Controls.Add(new LiteralControl("ODBC"));
            table.Rows[2].Cells[0].Controls.Add(new LiteralControl("OmniSearch"));
            table.Rows[3].Cells[0].Controls.Add(new LiteralControl("Total"));

            table.Rows[0].Cells[1].Controls.Add(new LiteralControl("Time"));
            table.Rows[1].Cells[1].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.ODBC, false)));
            table.Rows[2].Cells[1].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.OMNISEARCH, false)));
            table.Rows[3].Cells[1].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.TOTAL, false)));

            if (cumulative) {
                table.Rows[0].Cells[2].Controls.Add(new LiteralControl("Cumulative"));
                table.Rows[1].Cells[2].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.ODBC, true)));
                table.Rows[2].Cells[2].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.OMNISEARCH, true)));
                table.Rows[3].Cells[2].Controls.Add(new LiteralControl(GetElapsedTime(clockTypeType.TOTAL, true)));
            }
        }
    }
}
