/*
 * Drives the Web UI pages through WebPage by loading a page, reading its HTML and posting values
 * back, then checks the rendered row counts, grid rows and check boxes. Each test chains its
 * postbacks on one WebPage, so every assertion depends on the state the earlier postbacks left
 * behind. Control names are always read from the HTML with regex capture groups rather than
 * written into the test. The check-box list test writes its own configuration and page into the
 * site folder under OUT before loading them.
 */
using System;
using System.IO;
using Welnetix.Tests.Web;
using Xunit;

namespace Welnetix.Tests.WebUI
{
    /// <summary>013's controls on the site/WebUI*.aspx pages in the host of the Web tests, over examples/webui/sales.dsn.</summary>
    [Collection("Web")]
    public class PageTests
    {

        /// <summary>
        /// Captures the digits inside the span that follows the "Rows:" cell, so a cell rendered as
        /// &lt;span id="x"&gt;25&lt; yields "25".
        /// </summary>
        static string Rows(WebPage page) => page.Find("Rows:</td><td><span id=\"[^\"]+\">(\\d+)<");

        [Fact]
        public void WizardConfigurationRendersAndTextCriteriaSetTheCount()
        {
            var page = new WebPage("WebUI.aspx");
            Assert.Contains("<td>Region</td><td><input type=\"text\"", page.Html);
            // With no criteria entered, the wizard-configured page counts 0 rows.
            Assert.Equal("0", Rows(page));
            string region = page.Find("<td>Region</td><td><input [^>]*name=\"([^\"]+)\"");
            // The text box is posted as its own target along with its new value, and East alone
            // counts 25 rows.
            page.PostBack(region, "", region, "East");
            Assert.Equal("25", Rows(page));
            Assert.Contains("<td>Customer 2</td>", page.Html);
            string city = page.Find("<td>city</td><td><input [^>]*name=\"([^\"]+)\"");
            // Adding city Hillview to East gives 5 rows, so the second criterion narrows the first
            // rather than replacing it.
            page.PostBack(city, "", city, "Hillview");
            Assert.Equal("5", Rows(page));
        }

        [Fact]
        public void DirectModeBuildsActiveCountsFromTheDatasource()
        {
            var page = new WebPage("WebUIDirect.aspx");
            // Follows the Region link by posting the target and the sel|0 argument taken from its
            // __doPostBack call, which opens the region check boxes with their counts.
            page.PostBack(page.Find("__doPostBack\\(&#39;([^&]+)&#39;,&#39;sel\\|0&#39;\\)\">Region<"), "sel|0");
            Assert.Matches("East</label></td><td[^>]*>25<", page.Html);
            Assert.Contains("<td>Customer 2</td>", page.Html);
            string east = page.Find("name=\"([^\"]+)\" checked=\"checked\"[^>]*/><label[^>]*>East<");
            // Posting the checked East box with a null value unchecks it, so Customer 2 from the
            // East results drops out and Customer 1 remains.
            page.PostBack(east, "", east, null);
            Assert.DoesNotContain("<td>Customer 2</td>", page.Html);
            Assert.Contains("<td>Customer 1</td>", page.Html);
        }

        [Fact]
        public void EnginePanelsRenderWhereThePagePutsThem()
        {
            var page = new WebPage("WebUIPanels.aspx");
            // Newlines are stripped because Regex "." does not match them, and the pattern
            // requires the search panel's cell to be followed directly by the count panel's cell.
            Assert.Matches("<td><div id=\"search\">.*</div></td>\\s*<td><div id=\"count\">", page.Html.Replace("\n", ""));
            string city = page.Find("<td>city</td><td><input [^>]*name=\"([^\"]+)\"");
            page.PostBack(city, "", city, "Hillview");
            // Hillview on its own counts 20 here, against 5 when it is combined with East.
            Assert.Equal("20", Rows(page));
            Assert.Contains("<td>Customer 3</td>", page.Html);
        }

        [Fact]
        public void CheckBoxListShowsTheCurrentValuesAfterAChangeAndNewSearch()
        {
            // The export page's configuration with a check-box list of the regions beside its Region text box.
            string site = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site");
            // Inserts a region check-box list ahead of the count control, with column 0 shown and
            // used as the criteria and column 1 as the count.
            File.WriteAllText(Path.Combine(site, "App_Data", "webui-list.xml"), File.ReadAllText(Path.Combine(site, "App_Data", "webui-tools.xml")).Replace("<control><countResultSet>",
                "<control><checkboxList><displaySQL><sql>select region, count(*) from customers where %CRITERIA% group by region</sql><displayColumns>0</displayColumns>" +
                "<criteriaColumns>0</criteriaColumns><countColumn>1</countColumn></displaySQL></checkboxList></control><control><countResultSet>"));
            File.WriteAllText(Path.Combine(site, "WebUIList.aspx"), File.ReadAllText(Path.Combine(site, "WebUIExport.aspx")).Replace("webui-tools.xml", "webui-list.xml"));
            var page = new WebPage("WebUIList.aspx");
            // The export page with no criteria counts all 100 rows.
            Assert.Equal("100", Rows(page));
            string region = page.Find("<td>Region</td><td><input [^>]*name=\"([^\"]+)\"");
            page.PostBack(region, "", region, "West");
            // The list's SQL includes %CRITERIA%, so after West is typed only West's box remains.
            Assert.Equal("West 25", page.CheckBoxes);
            page.PostBack(page.Link("New Search"));
            Assert.Equal("East 25|North 25|South 25|West 25", page.CheckBoxes);
            string east = page.Find("name=\"([^\"]+)\" checked=\"checked\"[^>]*/><label[^>]*>East<");
            page.PostBack(east, "", east, null);
            // Unchecking East leaves 100 − 25 = 75 rows.
            Assert.Equal("75", Rows(page));
            page.PostBack(page.Link("New Search"));
            // New Search clears the criteria, so all four regions and the full count return.
            Assert.Equal("East 25|North 25|South 25|West 25", page.CheckBoxes);
            Assert.Equal("100", Rows(page));
        }

        [Fact]
        public void ExportWritesTheQualifyingRowsAndSaveSearchKeepsTheCriteria()
        {
            string data = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site", "App_Data");
            // Removes any earlier saved search so that the final read sees only this run's save.
            File.Delete(Path.Combine(data, "webui-search.xml"));
            var page = new WebPage("WebUIExport.aspx");
            string region = page.Find("<td>Region</td><td><input [^>]*name=\"([^\"]+)\"");
            page.PostBack(region, "", region, "North");
            // The Export button is posted by name and value with an empty event target.
            page.PostBack("", "", page.Find("name=\"([^\"]+)\" value=\"Export\""), "Export");
            Assert.Contains(">25 rows has been exported<", page.Html);
            string[] lines = File.ReadAllLines(Path.Combine(data, "customers.txt"));
            // One tab-separated line per exported row, matching the 25 North rows the page
            // reports.
            Assert.Equal(25, lines.Length);
            Assert.Equal("Customer 4\tFairport", lines[0]);

            page.PostBack(page.Link("Save Search"));
            // Fills in the search name and presses Save, and the name becomes the file name
            // webui-search.xml.
            page.PostBack("", "", page.Find("Search Name: <input type=\"text\" name=\"([^\"]+)\""), "webui-search", page.Find("name=\"([^\"]+)\" value=\"Save\""), "Save");
            Assert.Contains("<Selection>North</Selection>", File.ReadAllText(Path.Combine(data, "webui-search.xml")));
        }
    }
}
