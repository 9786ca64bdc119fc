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

        public WelnetixAppForm(WelnetixApp app)
        {
            InitializeFont();
            Text = "Welnetix";
            Icon = Properties.Resources.odxnet;
            Size = new Size(600, 400);
            _log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            Controls.Add(_log);
        }

        // Called from the thread that reads the server's output; the end of that output is null.
        // Without a window (never shown, or closed) the line goes straight to the text box, as on
        // .NET, where InvokeRequired is false then; Mono's stays true once a window was made.
        public void AddLine(string text)
        {
            if (text == null) { return; }
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(() => AddLine(text)));
                return;
            }
            lock (_log)
            {
                _log.AppendText(text + Environment.NewLine);
            }
        }
    }
}
