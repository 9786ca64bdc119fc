/*
 * Counts elapsed time on a Windows Forms timer and reports it as text through the Timer event on
 * each tick. The total grows by one interval per tick rather than by reading a clock. Start and
 * the Interval setter both reset the total to zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace Welnetix.Administrator
{
    /// <summary>
    /// WelnetixTimer
    /// Our timer object, its primary function is to provide a timer that can be use to 
    /// update an elapsed text object
    /// </summary>
    [ToolboxItem(false)]
    class WelnetixTimer : IDisposable
    {
        internal class TimerEventArgs : EventArgs
        {
            private String _time;
            public String Time { get { return _time; } set { _time = value; } }
        }

        public event EventHandler<TimerEventArgs> Timer;

        private System.Windows.Forms.Timer _elapsedTimer;
        private TimeSpan _totalElapsed;
        private TimerEventArgs _arg;
        private TimeSpan _interval;
        private bool _disposed = false;

        public double TotalSeconds
        {
            get { return _totalElapsed.TotalSeconds; }
        }
        public int Interval
        {
            set
            {
                // The value is in seconds: 5 gives a 5000 ms tick and adds 5 seconds to the total
                // per tick; setting it also restarts the count.
                _elapsedTimer.Interval = value * 1000;
                _interval = TimeSpan.FromSeconds(value);
                Start();
            }
        }

        public WelnetixTimer()
        {
            _elapsedTimer = new System.Windows.Forms.Timer();
            _elapsedTimer.Interval = 1000;
            _elapsedTimer.Tick += new EventHandler(elapsedTimer_Tick);
            _totalElapsed = TimeSpan.FromMilliseconds(0);
            _interval = TimeSpan.FromMilliseconds(1000);
            _arg = new TimerEventArgs();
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
            // With no subscribers the tick does nothing, so the total does not grow either.
            if (Timer != null)
            {
                // One args object is reused on every tick, so a handler that keeps it will see its
                // Time change on later ticks.
                _arg.Time = WelnetixMethod.FormatTime(_totalElapsed = _totalElapsed.Add(_interval));
                Timer(this, _arg);
            }
        }

        public void Dispose()
        {
            // The flag keeps a second Dispose call from disposing the inner timer again.
            if (!_disposed)
            {
                _elapsedTimer.Dispose();
                _disposed = true;
            }
        }
    }
}
