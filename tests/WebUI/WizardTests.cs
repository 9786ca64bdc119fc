/*
 * Runs the wizard's entry point in-process, answering its prompts from a scripted console, then
 * reads the XML it writes through configs.Read and checks its panels and controls. The answers
 * come in order: datasource, table, template choice, output path. Each test writes into its own
 * temporary directory, which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Welnetix.Web.UI;
using Xunit;

namespace Welnetix.Tests.WebUI
{
    /// <summary>
    /// The OmniSearch Wizard (015) run as its Main with standard input and output redirected,
    /// on the example datasource examples/webui/sales.dsn.
    /// </summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "webui-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// WELNETIX_HOME must be set, because Path.Combine throws on a null part.
        /// </summary>
        private readonly string _dsn = Path.GetFullPath(Path.Combine(Environment.GetEnvironmentVariable("WELNETIX_HOME"), "../examples/webui/sales.dsn"));

        public WizardTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        private static string RunWizard(params string[] answers)
        {
            // The real console streams are kept so that the finally block can restore them even
            // when Main throws.
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                // One answer per line, with a trailing newline so the last answer is terminated
                // too.
                Console.SetIn(new StringReader(string.Join("\n", answers) + "\n"));
                Console.SetOut(output);
                // Main receives an empty argument array and takes everything from the redirected
                // input.
                Assembly.Load("OmniSearchWizard").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        [Fact]
        public void QuickSearchHasOneTextboxPerSingleColumnIndex()
        {
            string output = RunWizard(_dsn, "customers", "q", Path.Combine(_dir, "quick"));

            Assert.Contains("OmniSearchWizard", output);
            Assert.Contains("License information unavailable", output);
            // The output path was given without an extension, and the wizard adds .xml.
            string file = Path.Combine(_dir, "quick.xml");
            Assert.Contains("Successful write of new Default Template: " + file, output);

            configsConfig config = configs.Read(file, null);
            Assert.Equal(_dsn, config.connections.connection[0].datasourceName);
            // The cast throws on any control that is not a text box, so this also checks that
            // panel 0 holds only text boxes.
            textboxType[] boxes = config.panels[0].controls.Select(c => (textboxType)c.Item).ToArray();
            Assert.Equal(new[] { "region", "city", "name" }, boxes.Select(t => t.colName));
            Assert.All(boxes, t => Assert.Equal("customers", t.tblName));
            Assert.Equal(new[] { "Region", "city", "name" }, boxes.Select(t => t.prompt.label[0].text.Text));
            Assert.Equal("select * from customers where %CRITERIA%", ((gridResultSetType)config.panels[2].controls[0].Item).sql.Text);
        }

        [Fact]
        public void ActiveCountsListsFewValuesAsCheckboxesAndNeedsAUniqueIndex()
        {
            // The table is given schema-qualified, but the generated SQL uses the bare name
            // customers.
            RunWizard(_dsn, "sales.customers", "A", Path.Combine(_dir, "active.xml"));

            configsConfig config = configs.Read(Path.Combine(_dir, "active.xml"), null);
            // region (4 values) gets counts, city (unknown cardinality) a textbox; name has no unique index.
            Assert.Equal(new[] { "columns", "criteria", "results", "region", "city" }, config.panels.Select(p => p.panelID));
            // The tree's nodes refer to the dynamic panels region and city by ID, and those are
            // panels 3 and 4.
            Assert.Equal(new[] { "region", "city" }, ((criteriaTreeType)config.panels[0].controls[0].Item).trees.tree[0].nodes.Select(n => n.dynamicPanelID));
            checkboxListType list = (checkboxListType)config.panels[3].controls[0].Item;
            Assert.Equal("select region, count(*) from customers where %CRITERIA% group by region", list.displaySQL.sql.Text);
            Assert.Equal("city", ((textboxType)config.panels[4].controls[0].Item).colName);
        }

        [Fact]
        public void PromptsRefuseBadAnswersAndExitQuits()
        {
            string existing = Path.Combine(_dir, "existing.xml");
            // A pre-existing output file that the wizard has to refuse to overwrite.
            File.WriteAllText(existing, "keep");

            // The empty answer, the missing .dsn, the template "x" and the existing file are each
            // refused in turn before EXIT quits.
            string output = RunWizard("", Path.Combine(_dir, "none.dsn"), _dsn, "customers", "x", "T", existing, "EXIT");

            Assert.Contains("Please enter a valid Datasource or type exit", output);
            Assert.Contains("Datasource file does not exist.  Please try again", output);
            Assert.Contains("Please enter a valid template choice", output);
            Assert.Contains("Output File already exists.  Please try again", output);
            Assert.DoesNotContain("Successful write", output);
            Assert.Equal("keep", File.ReadAllText(existing));
            // The existing file is unchanged and no other file was created.
            Assert.Equal(new[] { "existing.xml" }, Directory.GetFiles(_dir).Select(Path.GetFileName));
        }
    }
}
