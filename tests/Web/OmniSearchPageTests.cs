/*
 * End-to-end xUnit tests of the OmniSearch page that talk over HTTP to the site started once for
 * the "Web" collection by WebHost. Each test drives its own WebPage, which has its own cookies and
 * so its own session. A test reads control names out of the current Html with Find or Link before
 * each PostBack, because every post-back replaces Html. Some tests write extra pages and
 * configuration copies into the shared site folder under OUT.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Welnetix.Tests.Web
{
    /// <summary>The 006 OmniSearch control on site/Default.aspx over the example environment (customers of examples/sales.sql).</summary>
    [Collection("Web")]
    public class OmniSearchPageTests
    {
        [Fact]
        public void PageRendersDisplayWithThemeAndScripts()
        {
            // Count reads the number before "customers", so 100 is the whole example with no
            // criteria narrowing it.
            var page = new WebPage("Default.aspx");
            Assert.Equal("100", page.Count);
            Assert.Contains("Criteria Tree", page.Html);
            Assert.Contains(">North</label>", page.Html);
            Assert.Contains("href=\"App_Themes/Default/OmniSearch.css\"", page.Html);
            // The theme the control installs answers under the paths the pages use.
            Assert.Equal(200, WebHost.Send(page.Find("src=\"(App_Themes/Default/images/tree_[a-z_]+\\.gif)\"")).Status);
            // Every WebResource.axd script the page references is fetched and joined. The captured
            // src is still HTML-encoded, so &amp; is turned back into & before the request.
            string scripts = "";
            foreach (Match m in Regex.Matches(page.Html, "src=\"/(WebResource\\.axd[^\"]+)\""))
                scripts += WebHost.Send(m.Groups[1].Value.Replace("&amp;", "&")).Body;
            foreach (string function in new[] { "acomKeyUp", "onButtonDown", "changeCriteriaTree", "optionsGetArgs", "showHelp" })
                Assert.Contains("function " + function + "(", scripts);
        }

        [Fact]
        public void CriteriaPostBacksNarrowTheCount()
        {
            var page = new WebPage("Default.aspx");
            // The ticked East box is posted with a null value, which Send leaves out, so East goes
            // back unticked: 100 minus East's 25 gives 75.
            string east = page.Find("name=\"([^\"]+)\" checked=\"checked\"[^>]*/><label[^>]*>East<");
            page.PostBack(east, "", east, null);
            Assert.Equal("75", page.Count);
            // The element with a postback attribute is posted the argument "1:40", which narrows
            // the count from 75 to 30.
            page.PostBack(page.Find("postback=\"__doPostBack\\('([^']+)'"), "1:40");
            Assert.Equal("30", page.Count);
            string city = page.Find("<select name=\"([^\"]+)\"");
            // The select is set to Hillview's option value, which narrows 30 to 6.
            page.PostBack(city, "", city, page.Find("<option value=\"(\\d+)\">Hillview<"));
            Assert.Equal("6", page.Count);

            // A fresh WebPage starts a new session, so the region and city criteria above do not
            // apply here.
            var name = new WebPage("Default.aspx");
            string box = name.Find("name=\"([^\"]+)\" id=\"([^\"]+)\" class=\"txtbox\"");
            // The callback parameter is the text box id, then "~k" and the typed text; the answer
            // must contain the suggestion shown.
            Assert.Contains("kvCustomer 19|1", name.Callback(name.Find("id=\"([^\"]+)\" class=\"txtbox\"") + "~kCustomer 1"));
            name.PostBack(box, "", box, "Customer 7");
            Assert.Equal("1", name.Count);
        }

        [Fact]
        public void CheckBoxListShowsTheCurrentValuesAfterAChangeAndNewSearch()
        {
            var page = new WebPage("Default.aspx");
            string box = page.Find("name=\"([^\"]+)\" id=\"([^\"]+)\" class=\"txtbox\"");
            page.PostBack(box, "", box, "Customer 7");
            // Only the West row is left, counting the single matching customer.
            Assert.Equal("West 1", page.CheckBoxes);
            page.PostBack(page.Link("New Search"));
            Assert.Equal("East 25|North 25|South 25|West 25", page.CheckBoxes);
            string east = page.Find("name=\"([^\"]+)\" checked=\"checked\"[^>]*/><label[^>]*>East<");
            page.PostBack(east, "", east, null);
            // An unticked row keeps its count of 25 but is prefixed with "-".
            Assert.Equal("-East 25|North 25|South 25|West 25", page.CheckBoxes);
            page.PostBack(page.Link("New Search"));
            Assert.Equal("East 25|North 25|South 25|West 25", page.CheckBoxes);
            page.PostBack(page.Link("View Rows"));
            Assert.Equal("100", page.Count);
        }

        [Fact]
        public void NewSearchCountsAgainWithTheNameTextBoxFirst()
        {
            // The example with its Name text box first in the criteria panel: the first control that counts gives the panel's count.
            string site = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site");
            // The copy drops name from after city and places it before search, so name is the
            // first control in the panel.
            File.WriteAllText(Path.Combine(site, "App_Data", "sales-name.xml"), File.ReadAllText(Path.Combine(site, "App_Data", "sales.xml"))
                .Replace("<controlID>city</controlID><controlID>name</controlID>", "<controlID>city</controlID>").Replace("<controlID>search</controlID><controlID>region", "<controlID>name</controlID><controlID>search</controlID><controlID>region"));
            File.WriteAllText(Path.Combine(site, "NameFirst.aspx"), File.ReadAllText(Path.Combine(site, "Default.aspx")).Replace("sales.xml", "sales-name.xml"));
            var page = new WebPage("NameFirst.aspx");
            Assert.Equal("100", page.Count);
            // After New Search the count must still be 100, taken from the name box that now comes
            // first.
            page.PostBack(page.Link("New Search"));
            Assert.Equal("100", page.Count);
        }

        [Fact]
        public void CriteriaTreeNodeAddsItsPanel()
        {
            var page = new WebPage("Default.aspx");
            Assert.DoesNotContain(">Remove<", page.Html);
            // Tree nodes post back through attributes whose quotes are encoded as &#39;, so the
            // pattern matches the encoded form.
            page.PostBack(page.Find("__doPostBack\\(&#39;([^&]+)&#39;,&#39;sel\\|0_0&#39;\\)"), "sel|0_0");
            Assert.Contains(">Remove<", page.Html);
            Assert.Contains(">Fairport</label>", page.Html);
            // The other criteria stay beside it after the next post-back.
            page.PostBack(page.Link("View Rows"));
            Assert.Contains(">Fairport</label>", page.Html);
            Assert.Contains(">East</label>", page.Html);
            Assert.Contains("New Search", page.Html);
        }

        [Fact]
        public void SearchBarResetsSavesAndSetsOptions()
        {
            var page = new WebPage("Default.aspx");
            string east = page.Find("name=\"([^\"]+)\" checked=\"checked\"[^>]*/><label[^>]*>East<");
            page.PostBack(east, "", east, null);
            page.PostBack(page.Find("postback=\"__doPostBack\\('([^']+)'"), "1:40");
            // New Search clears the East and "1:40" criteria, bringing the count back to 100.
            page.PostBack(page.Link("New Search"));
            Assert.Equal("100", page.Count);
            // A city chosen after New Search counts on its own.
            string city = page.Find("<select name=\"([^\"]+)\"");
            page.PostBack(city, "", city, page.Find("<option value=\"(\\d+)\">Hillview<"));
            page.PostBack(page.Link("New Search"));
            // The select keeps its name across post-backs, so the earlier name is reused.
            // Springfield alone gives 20, which shows that Hillview was dropped by the reset.
            page.PostBack(city, "", city, page.Find("<option value=\"(\\d+)\">Springfield<"));
            Assert.Equal("20", page.Count);
            page.PostBack(page.Link("New Search"));

            string saved = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site", "App_Data", "test-search.xml");
            // The file is deleted first so the assertion can only pass on a file this save writes.
            File.Delete(saved);
            page.PostBack(page.Link("Save Search"));
            // The dialog's Search Name field and its Save button are posted with an empty event
            // target.
            page.PostBack("", "", page.Find("Search Name: <input type=\"text\" name=\"([^\"]+)\""), "test-search", page.Find("name=\"([^\"]+)\" value=\"Save\""), "Save");
            Assert.Contains("<displayID>customers</displayID>", File.ReadAllText(saved));

            string options = page.Find("optionsGetArgs\\(&#39;[^&]+&#39;,&#39;([^&]+)opts&#39;");
            // The options callback answers "~g" with "0111". After "~sp1|a0" it answers "1011".
            Assert.Equal("0111", page.Callback(options + "~g"));
            Assert.Equal("ok", page.Callback(options + "~sp1|a0"));
            Assert.Equal("1011", page.Callback(options + "~g"));

            // With two connections and no default, the connection picked in the options connects.
            string site = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site");
            // Without RegexOptions.Singleline the .* does not cross a line break, so only a
            // connection element written on one line is doubled into sales and other.
            string xml = File.ReadAllText(Path.Combine(site, "App_Data", "sales.xml")).Replace("<defaultConnection>sales</defaultConnection>", "");
            xml = Regex.Replace(xml, "(<connection><connectionID>)sales(</connectionID>.*</connection>)", "$1sales$2$1other$2");
            // Each control is tied to the sales connection, while the page has no default
            // connection to fall back on.
            File.WriteAllText(Path.Combine(site, "App_Data", "picked.xml"), Regex.Replace(xml, "(<control>\\s*<controlID>\\w+</controlID>)", "$1<connectionID>sales</connectionID>"));
            File.WriteAllText(Path.Combine(site, "Picked.aspx"), File.ReadAllText(Path.Combine(site, "Default.aspx")).Replace("sales.xml", "picked.xml"));
            page = new WebPage("Picked.aspx");
            Assert.Contains("<option value=\"other\">other</option>", page.Html);
            Assert.Equal("ok", page.Callback(page.Find("optionsGetArgs\\(&#39;[^&]+&#39;,&#39;([^&]+)opts&#39;") + "~snother"));
        }

        [Fact]
        public void ResultSetShowsGridPagesAndForm()
        {
            var page = new WebPage("Default.aspx");
            page.PostBack(page.Link("View Rows"));
            // The first grid page shows Customer 10, and ">" moves to a page starting at Customer
            // 11 without Customer 10.
            Assert.Contains("<td>Customer 10</td>", page.Html);
            page.PostBack(page.Link(">"));
            Assert.Contains("<td>Customer 11</td>", page.Html);
            Assert.DoesNotContain("<td>Customer 10</td>", page.Html);
            page.PostBack(page.Link("Form"));
            // The Form view shows the current row, Customer 11, as an input value.
            Assert.Contains("value=\"Customer 11\"", page.Html);
        }

        [Fact]
        public void MissingConfigurationFileIsReported()
        {
            string site = Path.Combine(Environment.GetEnvironmentVariable("OUT"), "site");
            File.WriteAllText(Path.Combine(site, "Missing.aspx"),
                File.ReadAllText(Path.Combine(site, "Default.aspx")).Replace("sales.xml", "none.xml"));
            // A plain GET with no cookies is sent, because WebPage would fail its 200 assertion on
            // a post-back. The error body must name the missing App_Data path.
            var (status, body) = WebHost.Send("Missing.aspx");
            Assert.Equal(500, status);
            Assert.Contains("App_Data/none.xml", body);
        }
    }
}
