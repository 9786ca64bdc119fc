using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welnetix.Administrator;
using Welnetix.OmniAccess;
using Xunit;

namespace Welnetix.Tests.Admin
{
    // The main window (Xvfb) connected to the local host, with a copy of examples/sales.xml in a
    // fresh folder: where the environment and query tests start.
    public abstract class AdminWindow : IDisposable
    {
        protected readonly string _dir = Path.Combine(Path.GetTempPath(), "admin-" + Guid.NewGuid().ToString("N"));
        protected readonly AdministratorForm _form;
        protected string EnvPath { get { return Path.Combine(_dir, "sales.xml"); } }

        protected AdminWindow()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            File.Copy(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("WELNETIX_HOME")), "examples", "sales.xml"), EnvPath);
            Program.MainForm = _form = new AdministratorForm();
            _form.Show();
            Application.DoEvents();
            Explorer.SelectedNode = (WelnetixTreeNode)Explorer.Nodes[0];
            Menu("Host/Connect").PerformClick();
        }

        public void Dispose()
        {
            _form.Dispose();
            if (OdxNS.IsOdxNetRunning(System.Net.Dns.GetHostName(), WelnetixConnection.DEFAULT_ADMIN_PORT))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Environment.GetEnvironmentVariable("WELNETIX_HOME") + "/bin/welnetix.exe",
                    "-port=7555 -shutdown") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            }
        }

        protected static IEnumerable<Control> All(Control c) { return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All)); }
        protected static T Find<T>(Control root, string name = null) where T : Control { return All(root).OfType<T>().FirstOrDefault(c => name == null || c.Name == name); }
        protected static void Click(Form f, string button) { All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick(); }
        private protected WelnetixTreeView Explorer { get { return Find<WelnetixTreeView>(_form); } }

        protected ToolStripItem Menu(string path, ToolStripItemCollection items = null)
        {
            ToolStripItem item = null;
            foreach (string text in path.Split('/'))
            {
                item = (items ?? _form.MainMenuStrip.Items).Cast<ToolStripItem>().First(i => i.Text.Replace("&", "") == text);
                items = (item as ToolStripDropDownItem)?.DropDownItems;
            }
            return item;
        }

        // Pumps the message loop until the condition holds (background work reports through BeginInvoke).
        protected static void Until(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.True(done());
        }

        // Runs an action that opens modal windows; each window is handed to the handler once. The
        // search control's status popup, shown while a slow step runs, closes by itself.
        protected static void WithDialogs(Action action, Action<Form> handler)
        {
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, a) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Name != "OmniSearchDlgStatus" && seen.Add(f)).ToArray()) { handler(f); }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
        }

        // File > Open > Environment... on the local host.
        private protected WelnetixTreeNodeEnvironment Open()
        {
            WithDialogs(() => Menu("File/Open/Environment...").PerformClick(), f =>
            {
                if (f is WelnetixDialogOpen) { Find<TextBox>(f, "textBoxFilename").Text = EnvPath; Click(f, "OK"); }
            });
            // Without a window manager the closed dialog would stay the active form.
            _form.Activate();
            return (WelnetixTreeNodeEnvironment)Explorer.SelectedNode;
        }
    }
}
