/*
 * Counts elapsed time in fixed steps and reports it as formatted text. A WinForms timer raises
 * Tick on the UI thread. Each tick adds the configured interval to a running total, formats it
 * with Method.FormatTime and raises the Timer event, passing one argument object that is reused.
 * Setting Interval or calling Start resets the total to zero, while Stop pauses ticking without
 * clearing it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;



namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class WelnetixTimer : IDisposable
    {
        public event EventHandler<WelnetixTimerEventArgs> Timer;
        private Timer _elapsedTimer = null;
        private TimeSpan _totalElapsed;
        private WelnetixTimerEventArgs _arg = null;
        private TimeSpan _interval;
        private bool _disposed = false;

        public double TotalSeconds { get { return _totalElapsed.TotalSeconds; } }
        /// <summary>
        /// Takes whole seconds and restarts the count, so a value of 5 gives a tick every 5000 ms
        /// that adds 5 seconds each time.
        /// </summary>
        public int Interval { set { _elapsedTimer.Interval = value * 1000; _interval = TimeSpan.FromSeconds(value); Start(); } }

        public WelnetixTimer()
        {
            _elapsedTimer = new Timer();
            _elapsedTimer.Interval = 1000;
            _elapsedTimer.Tick += new EventHandler(elapsedTimer_Tick);
            _totalElapsed = TimeSpan.FromMilliseconds(0);
            _interval = TimeSpan.FromMilliseconds(1000);
            _arg = new WelnetixTimerEventArgs();
        }

        public void Start()
        {
            _totalElapsed = TimeSpan.FromMilliseconds(0);
            _elapsedTimer.Enabled = true;
        }

        public void Stop()
        {
            _elapsedTimer.Enabled = false;
        }


        private void elapsedTimer_Tick(object sender, EventArgs e)
        {
            // With no subscribers the total does not advance, so time is counted only while a
            // handler is attached.
            if (Timer != null)
            {
                // The total grows by the configured interval on each tick rather than by measured
                // clock time.
                _arg.Time = Method.FormatTime(_totalElapsed = _totalElapsed.Add(_interval));
                Timer(this, _arg);
            }
        }
        /// <summary>
        /// Calls after the first do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _elapsedTimer.Dispose();
                _disposed = true;
            }
        }
    }
}
