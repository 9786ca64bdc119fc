/*
 * Exercises the query configuration model through OmniSearchData: loading the template for an
 * environment, trimming it to one display, writing and reading it back, building criteria text
 * from textbox, check-box-list and slider controls, and running statements on a display that has
 * been opened. Every test starts from one of three openers. OpenOnEnvironment fills only the
 * configuration for a host, port and environment name. OpenOnSales opens on the example sales file
 * with a real OmniSearch window, and OpenDisplay then builds a display's runtime controls on top
 * of it. Tests that query close all connections in finally, so no session outlives the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;
using Xunit;

namespace Welnetix.Tests.Config
{
    // Through 012's own classes; the jobs that need a view get 004's real one (OmniSearch), and
    // queries go to the ODBC stand-in over examples/sales.xml.
    public class ConfigTests
    {
        /// <summary>
        /// The example file sits in an examples folder beside the directory WELNETIX_HOME names,
        /// not inside it, because GetDirectoryName takes the parent of the home path.
        /// </summary>
        static readonly string Sales = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples", "sales.xml");

        // As 004's page does: open on the environment, then show a display.
        static OmniSearchData OpenOnSales()
        {
            var data = new OmniSearchData();
            // The sales file serves as the connection, with no host or port, and a new OmniSearch
            // window is the view that building a display needs.
            data.Initialize(Sales, null, null, new Welnetix.OmniSearch.Windows.OmniSearch(), null);
            return data;
        }

        /// <summary>
        /// Opens on the sales file, then creates the named display's runtime controls, so the
        /// returned data can run queries for that display.
        /// </summary>
        static OmniSearchData OpenDisplay(string display)
        {
            OmniSearchData data = OpenOnSales();
            data.CreateRuntimeControl(display, true);
            return data;
        }

        static OmniSearchData OpenOnEnvironment()
        {
            var data = new OmniSearchData();
            data.Initialize("sales.env", "127.0.0.1", "7001", null, null);
            return data;
        }

        /// <summary>
        /// Depth-first search in control order: each child is tested before its own descendants, so
        /// the first match wins. Returns null when nothing in the subtree matches, and the parent
        /// itself is never tested.
        /// </summary>
        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T t = c as T;
                if (t != null && match(t)) return t;
                t = Find(c, match);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>
        /// Flattens a configuration into comparable strings: display ids, then "panelID:panelType",
        /// then "controlID:ItemElementName". A round trip that lost, reordered or retyped any panel
        /// or control changes the array.
        /// </summary>
        static string[] Ids(config cfg)
        {
            return cfg.displays.Select(d => d.displayID)
                .Concat(cfg.panels.Select(p => p.panelID + ":" + p.panelType))
                .Concat(cfg.controls.Select(c => c.controlID + ":" + c.ItemElementName)).ToArray();
        }

        /// <summary>
        /// Expects the template's connection string to be "[host:port]" followed by the environment
        /// file, and its displays to come in the order active_count, power_search, sql.
        /// </summary>
        [Fact]
        public void OpeningOnAnEnvironmentFillsTheTemplate()
        {
            config cfg = OpenOnEnvironment().Configuration;
            Assert.Equal("[127.0.0.1:7001]sales.env", cfg.connections.connection[0].connectionString);
            Assert.Equal(new[] { "active_count", "power_search", "sql" }, cfg.displays.Select(d => d.displayID));
        }

        [Fact]
        public void ConfigWrittenAndReadBackKeepsDisplaysPanelsAndControls()
        {
            config cfg = OpenOnEnvironment().Configuration;
            string file = Path.GetTempFileName();
            try
            {
                // Overwrite is true because GetTempFileName has already created the file. The
                // panel sql_result must also come back with its three tabs, which Ids does not
                // cover.
                cfg.Write(file, true);
                Assert.Equal(Ids(cfg), Ids(config.Read(file)));
                Assert.Equal(3, config.Read(file).FindPanel("sql_result").tabs.Length);
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// FindDisplay with true is expected to prune the configuration in place: afterwards only
        /// that display remains, and panels and controls shrink to the ones it uses, in template
        /// order. The dynamic panel is kept for both displays.
        /// </summary>
        [Theory]
        [InlineData("sql", "dynamic sql_input sql_result", "sql_criteria sql_resultset sql_history sql_plan")]
        [InlineData("active_count", "ac_tree dynamic ac_result", "search ac_result ac_history ac_plan")]
        public void FindDisplayKeepsOnlyThatDisplaysPanelsAndControls(string display, string panels, string controls)
        {
            config cfg = OpenOnEnvironment().Configuration;
            Assert.Equal(display, cfg.FindDisplay(display, true).displayID);
            Assert.Single(cfg.displays);
            Assert.Equal(panels, string.Join(" ", cfg.panels.Select(p => p.panelID)));
            Assert.Equal(controls, string.Join(" ", cfg.controls.Select(c => c.controlID)));
        }

        [Fact]
        public void TextBoxesGiveTheirCriteriaAndedWithQuotesDoubled()
        {
            OmniSearchData data = OpenOnEnvironment();
            config cfg = data.Configuration;
            // ac_name gives only a column, so its criterion is the column equal to the quoted
            // text. ac_city gives a template instead, and %CRITERIA% is replaced inside the quotes
            // the template already holds.
            cfg.AddControl(new controlsTypeControl { controlID = "ac_name", ItemElementName = ItemChoiceType2.textbox, Item = new textboxType { colName = "T1.NAME" } });
            cfg.AddControl(new controlsTypeControl { controlID = "ac_city", ItemElementName = ItemChoiceType2.textbox, Item = new textboxType { criteria = "T1.CITY like '%CRITERIA%*'" } });
            panelsTypePanel panel = cfg.FindPanel("ac_tree");
            // Replaces the panel's control list with the two new ids, then initializes them
            // against cfg before any text is set.
            panel.controls = new controlIdsType { Items = new object[] { "ac_name", "ac_city" } };
            panel.InitializeControls(cfg, false);
            ((textboxType)cfg.FindControl("ac_name", false).Item).Text = " O'Neil ";
            ((textboxType)cfg.FindControl("ac_city", false).Item).Text = "St. John's";
            var criteria = new System.Text.StringBuilder();
            panel.GetCriteria(data, criteria, null);
            // Worked: " O'Neil " is trimmed and its quote doubled, giving 'O''Neil'. "St. John's"
            // becomes St. John''s inside the template, which keeps its trailing *. The two
            // criteria are joined with " and ".
            Assert.Equal("T1.NAME = 'O''Neil' and T1.CITY like 'St. John''s*'", criteria.ToString());
        }

        [Fact]
        public void SqlDisplayQueriesWithoutSearchControlAndResendsOptionsAfterADisconnect()
        {
            OmniSearchData data = OpenDisplay("sql");
            try
            {
                // The sql display has no search control, yet a plain statement runs; the sales
                // example holds 100 customers.
                OmniSearchOdbcStatement stmt = data.ExecuteQuery("select count(*) from customers", null);
                Assert.True(stmt.Read());
                Assert.Equal("100", stmt.GetString(0));
                // Dropping every connection makes the next statement reconnect. $STATEMENTINFO
                // then returns the session options one row each, and POWERSEARCH=ON among them
                // shows that the options were sent again on the new connection.
                data.CloseAllConnections();
                stmt = data.ExecuteQuery("$STATEMENTINFO", null);
                string info = "";
                while (stmt.Read()) info += stmt.GetString(0) + "\n";
                Assert.Contains("POWERSEARCH=ON;", info);
            }
            finally { data.CloseAllConnections(); }
        }

        [Fact]
        public void BatchSplitsOnSemicolonsOutsideQuotesOnly()
        {
            OmniSearchData data = OpenDisplay("sql");
            try
            {
                // The semicolon inside 'a;b' belongs to a literal, so the batch yields two
                // statements rather than three; the second one counts the 400 orders.
                OmniSearchOdbcStatement[] stmts = data.ExecuteMultipleQueries("select count(*) from customers where name = 'a;b'; select count(*) from orders", null, null);
                Assert.Equal(2, stmts.Length);
                Assert.True(stmts[1].Read());
                Assert.Equal("400", stmts[1].GetString(0));
            }
            finally { data.CloseAllConnections(); }
        }

        [Fact]
        public void ResultSetPagesKeepTheirSql()
        {
            OmniSearchData data = OpenDisplay("active_count");
            try
            {
                var rs = (dataResultSetType)data.Configuration.FindControl("ac_result", false).Item;
                // The %CRITERIA% placeholder must still be in sql after two fetches in a row, so
                // each fetch is built from the same unsubstituted text.
                rs.sql = "select T1.* from customers T1 where %CRITERIA%";
                rs.DisplayData = true;
                Assert.True(rs.GetResultData(data));
                Assert.True(rs.GetResultData(data));
                Assert.Equal("select T1.* from customers T1 where %CRITERIA%", rs.sql);
            }
            finally { data.CloseAllConnections(); }
        }

        [Fact]
        public void CheckBoxListAndSliderGiveCriteriaForChosenValues()
        {
            OmniSearchData data = OpenOnSales();
            config cfg = data.Configuration;
            var region = new controlsTypeControl { controlID = "ps_1" };
            // Builds each control's data over a customers column: a check-box list on region and a
            // slider on id. Both ids are listed after search in ps_search before power_search is
            // created from that panel.
            controlsTypeControl.CreateControlData(region, ControlType.CheckBoxList, 1, "customers", "region", "Region");
            var id = new controlsTypeControl { controlID = "ps_2" };
            controlsTypeControl.CreateControlData(id, ControlType.Slider, 1, "customers", "id", "Id");
            cfg.AddControl(region);
            cfg.AddControl(id);
            cfg.FindPanel("ps_search").controls = new controlIdsType { Items = new object[] { "search", "ps_1", "ps_2" } };
            try
            {
                var root = (Control)data.CreateRuntimeControl("power_search", true);
                // All regions start checked; the user unchecks two.
                Find<CheckBox>(root, c => c.Text.StartsWith("South")).Checked = false;
                Find<CheckBox>(root, c => c.Text.StartsWith("West")).Checked = false;
                // Worked: two of the four regions are unchecked, leaving 'East' and 'North' in the
                // in-list. At 25 customers a region, that gives 50 rows.
                Assert.Equal("T1.region in ('East','North')", region.GetCriteria(data, null));
                Assert.Equal(50, data.GetRowCount());

                var slider = (sliderType)id.Item;
                // The chosen value goes onto a fresh OmniSearchSliderControlData built over the
                // slider's own entries and is handed back through SetData. The criterion is an
                // equality on id.
                var chosen = new OmniSearchSliderControlData(slider.SliderEntries);
                chosen.SetValue(41);
                slider.SetData(chosen);
                Assert.Equal("T1.id = 41", slider.GetCriteria(data, null));
            }
            finally { data.CloseAllConnections(); }
        }
    }
}
