/*
 * Carries the formatted elapsed time that WelnetixTimer sets before each Timer event.
 */
using System;

namespace Welnetix.Administrator.Panels
{
    public class WelnetixTimerEventArgs : EventArgs
    {
        private string _time;
        public string Time { get { return _time; } set { _time = value; } }
    }

}
