using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Log window of the tray's server (WelnetixApp): the lines the server writes to its output.
    /// </summary>
    internal class WelnetixAppForm : WelnetixDialog
    {
        private TextBox _log;
        private WelnetixApp _app;

        public WelnetixAppForm(WelnetixApp app)
        {
            _app = app;
            InitializeFont();
            Text = "Welnetix";
            Icon = Properties.Resources.odxnet;
            Size = new Size(600, 400);
            _log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            Controls.Add(_log);
        }

        // Called from the thread that reads the server's output; the end of that output is null.
        // Without a window (never shown, or closed) the line goes through the tray's hidden form,
        // on the same UI thread: under Mono, a text box filled from the reading thread lays its
        // text out with font caches that the UI thread uses at the same time.
        public void AddLine(string text)
        {
            if (text == null) { return; }
            Control owner = IsHandleCreated ? (Control)this : _app;
            if (InvokeRequired && owner.IsHandleCreated)
            {
                owner.BeginInvoke(new MethodInvoker(() => AddLine(text)));
                return;
            }
            lock (_log)
            {
                _log.AppendText(text + Environment.NewLine);
            }
        }
    }
}
