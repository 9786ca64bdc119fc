using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Welnetix.Administrator.Properties;

namespace Welnetix.Administrator {
  class WelnetixApp : Form {

    NotifyIcon _trayIcon;
    WelnetixAppForm _form;
    int _port;
    object _lock;
    System.Collections.Generic.List<string> _lines;

    public WelnetixApp(int port) {
      _port = port;
      _lines = new System.Collections.Generic.List<string>();
      _lock = new Object();
    }

    public bool Start() {
      try {
        Process p = new Process();
        p.StartInfo = GetWelnetixStartInfo();
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.CreateNoWindow = true;
        p.OutputDataReceived += new DataReceivedEventHandler(OnOutputDataReceived);

        p.Start();

        // The hidden form and its tray icon join the caller's message loop: Mono's X11 driver
        // can't run a second loop beside the main window's (the two take each other's events).
        Initialize();
        CreateHandle();
        // Reading starts only after the tray is set up; early lines are buffered until _form exists.
        p.BeginOutputReadLine();
      }
      catch (Exception e) {
        WelnetixMessageBox.Error(e);
        return false;
      }

      return true;
    }

    /// <summary>
    /// A second welnetix.exe with the same port plus -shutdown is launched to stop the server, then
    /// Close is marshalled onto the form's thread.
    /// </summary>
    public void Stop() {
      if (!IsDisposed) {
        var startInfo = GetWelnetixStartInfo();
        startInfo.Arguments += " -shutdown";
        var process = new Process();
        process.StartInfo = startInfo;
        process.Start();
        Invoke(new MethodInvoker(() => {
          Close();
        }));
      }
    }

    protected override void OnLoad(EventArgs e) {
      this.Visible = false;
      this.ShowInTaskbar = false;

      base.OnLoad(e);
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (_trayIcon != null) {
          _trayIcon.Dispose();
        }

        if (_form != null && !_form.IsDisposed) {
          _form.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Until Initialize creates _form, output is buffered in _lines under _lock. The check is
    /// repeated inside the lock so a line arriving while Initialize runs is either buffered before
    /// the replay or sent to the new form, never both.
    /// </summary>
    private void OnOutputDataReceived(object sender, DataReceivedEventArgs e) {
      if (_form == null) {
        lock (_lock) {
          if (_form == null) {
            _lines.Add(e.Data);
          }
          else {
            _form.AddLine(e.Data);
          }
        }
      }
      else {
        _form.AddLine(e.Data);
      }
    }

    private void Initialize() {
      // The form is created and the buffer replayed under the same lock the output handler uses,
      // so no buffered line is lost or shown twice.
      lock (_lock) {
        _form = new WelnetixAppForm(this);
        foreach (string text in _lines) {
          _form.AddLine(text);
        }
        _lines.Clear();
      }
      _trayIcon = new NotifyIcon();
      _trayIcon.Text = string.Format("Welnetix\nPort: {0}", _port);
      _trayIcon.Icon = Resources.odxnet;
      _trayIcon.ContextMenu = new ContextMenu();

      _trayIcon.ContextMenu.MenuItems.Add("Show", new EventHandler(OnShowClicked));
      _trayIcon.ContextMenu.MenuItems.Add("-");
      _trayIcon.ContextMenu.MenuItems.Add("Terminate", new EventHandler((s, a) => Stop()));

      _trayIcon.Visible = true;
    }

    private void OnShowClicked(object sender, EventArgs e) {
      if (_form.IsDisposed) {
        _form = new WelnetixAppForm(this);
      }

      if (!_form.Visible) {
        _form.ShowDialog();
      }
      else {
        SetForegroundWindow(_form.Handle);
      }
    }

    private ProcessStartInfo GetWelnetixStartInfo() {
      var home = Environment.GetEnvironmentVariable("WELNETIX_HOME");
      // Without WELNETIX_HOME the bare name is resolved through the usual executable search path.
      var binPath = (home != null ? home + @"\bin\" : "") + "welnetix.exe";
      return new ProcessStartInfo(binPath) {
        Arguments = string.Format("-port={0}", _port),
        WindowStyle = ProcessWindowStyle.Hidden,
      };
    }

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);
  }
}
