using System;
using System.IO;
using System.Linq;
using Welnetix.OmniSearch.Configuration;
using Xunit;

namespace Welnetix.Tests.Config
{
    // Through 012's own classes; the jobs that need a view get 004's real one (OmniSearch), and
    // queries go to the ODBC stand-in over examples/sales.xml.
    public class ConfigTests
    {
        static readonly string Sales = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples", "sales.xml");

        // As 004's page does: open on the environment, then show a display.
        static OmniSearchData OpenDisplay(string display)
        {
            var data = new OmniSearchData();
            data.Initialize(Sales, null, null, new Welnetix.OmniSearch.Windows.OmniSearch(), null);
            data.CreateRuntimeControl(display, true);
            return data;
        }

        static OmniSearchData OpenOnEnvironment()
        {
            var data = new OmniSearchData();
            data.Initialize("sales.env", "127.0.0.1", "7001", null, null);
            return data;
        }

        static string[] Ids(config cfg)
        {
            return cfg.displays.Select(d => d.displayID)
                .Concat(cfg.panels.Select(p => p.panelID + ":" + p.panelType))
                .Concat(cfg.controls.Select(c => c.controlID + ":" + c.ItemElementName)).ToArray();
        }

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
                cfg.Write(file, true);
                Assert.Equal(Ids(cfg), Ids(config.Read(file)));
                Assert.Equal(3, config.Read(file).FindPanel("sql_result").tabs.Length);
            }
            finally { File.Delete(file); }
        }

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
        public void DisplayWithoutSearchControlHasDefaultSearchOptions()
        {
            OmniSearchData data = OpenOnEnvironment();
            data.Display = data.Configuration.FindDisplay("sql", true);
            Assert.True(data.SearchOptions.RollUp);
        }

        [Fact]
        public void TextBoxesGiveTheirCriteriaAndedWithQuotesDoubled()
        {
            OmniSearchData data = OpenOnEnvironment();
            config cfg = data.Configuration;
            cfg.AddControl(new controlsTypeControl { controlID = "ac_name", ItemElementName = ItemChoiceType2.textbox, Item = new textboxType { colName = "T1.NAME" } });
            cfg.AddControl(new controlsTypeControl { controlID = "ac_city", ItemElementName = ItemChoiceType2.textbox, Item = new textboxType { criteria = "T1.CITY like '%CRITERIA%*'" } });
            panelsTypePanel panel = cfg.FindPanel("ac_tree");
            panel.controls = new controlIdsType { Items = new object[] { "ac_name", "ac_city" } };
            panel.InitializeControls(cfg, false);
            ((textboxType)cfg.FindControl("ac_name", false).Item).Text = " O'Neil ";
            ((textboxType)cfg.FindControl("ac_city", false).Item).Text = "St. John's";
            var criteria = new System.Text.StringBuilder();
            panel.GetCriteria(data, criteria, null);
            Assert.Equal("T1.NAME = 'O''Neil' and T1.CITY like 'St. John''s*'", criteria.ToString());
        }
    
        [Fact]
        public void SqlDisplayQueriesWithoutSearchControlAndResendsOptionsAfterADisconnect()
        {
            OmniSearchData data = OpenDisplay("sql");
            try
            {
                OmniSearchOdbcStatement stmt = data.ExecuteQuery("select count(*) from customers", null);
                Assert.True(stmt.Read());
                Assert.Equal("100", stmt.GetString(0));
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
                rs.sql = "select T1.* from customers T1 where %CRITERIA%";
                rs.DisplayData = true;
                Assert.True(rs.GetResultData(data));
                Assert.True(rs.GetResultData(data));
                Assert.Equal("select T1.* from customers T1 where %CRITERIA%", rs.sql);
            }
            finally { data.CloseAllConnections(); }
        }
    }
}
