/*
 * Builds a trace panel and fills it after the page's search events have run. Create lays out an
 * outer table, and traceType1 chooses which parts go in it: a bordered SQL box holding a bulleted
 * list, a clock table, or both. Both parts are left empty at first. PerformPostEventCompleted
 * later fills them from the composite data's Trace and Clock, passing the cumulative setting. The
 * two controls live only in non-serialized fields, so Create must run before
 * PerformPostEventCompleted on the same instance.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welnetix.Web.UI
{
    public partial class traceType : OmniSearchBaseControl
    {
        #region Member Variables

        /// <summary>
        /// Not serialized with the control, so after deserialization these fields are null until
        /// Create builds them again.
        /// </summary>
        [NonSerialized]
        private BulletedList _sqlContent;

        [NonSerialized]
        private HtmlTable _clockContent;

        #endregion
        //-----------------------------------------------------------------------------------
        #region Create()

        public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            // Tracing is switched back on, since Check turned it off.
            compositeData.Trace.Active = true;

            // Each part that is shown gets its own row in this outer table, SQL first and then the
            // clock.
            HtmlTable ret = new HtmlTable();
            ret.CellSpacing = 5;

            // tr and td act as cursors: each assignment inside an Add call creates the new row or
            // cell and points at it in one step.
            HtmlTableRow tr;
            HtmlTableCell td;

            // ALL shows both parts; SQL and CLOCK show one part each.
            if (traceType1 == traceTypeType.ALL || traceType1 == traceTypeType.SQL)
            {
                // A one-row box: the left cell holds the "SQL" label, and the right cell holds the
                // list, with a left border that divides the two.
                HtmlTable sqlTable = new HtmlTable();
                sqlTable.Style["border"] = "1px solid";
                sqlTable.CellPadding = 0;
                sqlTable.CellSpacing = 0;

                ret.Rows.Add(tr = new HtmlTableRow());
                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(sqlTable);

                sqlTable.Rows.Add(tr = new HtmlTableRow());
                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(new LiteralControl("SQL"));
                td.Style["padding"] = "5px";

                // Kept in a field so PerformPostEventCompleted can fill it after the event queries
                // have run.
                _sqlContent = new BulletedList();
                _sqlContent.BulletStyle = BulletStyle.Circle;

                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(_sqlContent);
                td.Style["border-left"] = "1px solid";
                td.Style["padding"] = "20px 20px 0px 0px";
            }

            if (traceType1 == traceTypeType.ALL || traceType1 == traceTypeType.CLOCK)
            {
                // Left empty here; GetElapsedTime fills it once the events are complete.
                _clockContent = new HtmlTable();

                ret.Rows.Add(tr = new HtmlTableRow());
                tr.Cells.Add(td = new HtmlTableCell());
                td.Controls.Add(_clockContent);
            }

            // The CSS class goes on the outer table only; the inner tables are styled inline.
            ret.Attributes["class"] = OmniSearchData.ControlContentCss;

            return ret;
        }

        #endregion
        //-----------------------------------------------------------------------------------
        #region Event Handlers

        public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
        {
            // Both checks must match those in Create, or the list or table filled here is null.
            if (traceType1 == traceTypeType.ALL || traceType1 == traceTypeType.SQL)
                e.CompositeData.Trace.GetSql(_sqlContent, cumulative);

            if (traceType1 == traceTypeType.ALL || traceType1 == traceTypeType.CLOCK)
                e.CompositeData.Clock.GetElapsedTime(_clockContent, cumulative);
        }

        #endregion
        //-----------------------------------------------------------------------------------
    }
}
