using System;
using System.Diagnostics;
using System.Globalization;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// OmniSearchClock Class
    /// </summary>
    [Serializable]
    public class OmniSearchClock
    {
        /// <summary>
        /// Indexed by OmniSearchClockType: Total, Overhead and ODBC.
        /// </summary>
        private Stopwatch[] _current;
        /// <summary>
        /// Keeps the time from before each Reset, which GetElapsedTime adds back in cumulative
        /// mode.
        /// </summary>
        private TimeSpan[] _cumulative;
        private DateTime _start;
        /// <summary>
        /// Nesting depth of Start/Stop; only the outermost pair starts and stops the timers. An
        /// extra Stop drives it negative, and the timers then never stop again.
        /// </summary>
        private int _usage;
        /// <summary>
        /// Nesting depth of StartODBC/StopODBC, counted apart from _usage.
        /// </summary>
        private int _odbcUsage;

        /// <summary>
        /// Default OmniSearchClock.
        /// </summary>
        public OmniSearchClock()
        {
            // Set current/cumulative spans
            //
            this._current = new Stopwatch[3];
            this._cumulative = new TimeSpan[3];
            this._start = DateTime.MinValue;
            for (int i = 0; i < this._current.Length; i++)
            {
                this._current[i] = new Stopwatch();
                // A new Stopwatch reads zero, so every cumulative span starts at zero.
                this._cumulative[i] = this._current[i].Elapsed;
            }

            // Set counters to zero - counter keeps track
            // of nested time stamp usage
            //
            this._usage = 0;
            this._odbcUsage = 0;
        }

        /// <summary>
        /// Starts the clock
        /// </summary>
        public void Start()
        {
            // Start things for the first time
            //
            if (this._usage == 0)
            {
                // Start client side timer
                //
                this._current[(int)OmniSearchClockType.Total].Start();

                // Start overhead counter
                //
                this._current[(int)OmniSearchClockType.Overhead].Start();
            }

            // Increment usage counter on clock
            //
            this._usage++;
        }

        /// <summary>
        /// Stops the clock.
        /// </summary>
        public void Stop()
        {
            // Decrement usage counter on clock
            //
            this._usage--;

            // Check to stop timers
            //
            if (this._usage == 0)
            {
                // Stop overhead counter
                //
                this._current[(int)OmniSearchClockType.Overhead].Stop();

                // Stop total counter
                //
                this._current[(int)OmniSearchClockType.Total].Stop();
            }
        }

        /// <summary>
        /// Pauses the clock - stops timer but keeps
        /// reference.
        /// </summary>
        public void Pause()
        {
            if (this._usage != 0)
            {
                // Outside Start/Stop the overhead timer is already stopped, so Pause does nothing.
                this._current[(int)OmniSearchClockType.Overhead].Stop();
            }
        }

        /// <summary>
        /// Resumes the clock - starts timing again after
        /// pause.
        /// </summary>
        public void Resume()
        {
            if (this._usage != 0)
            {
                this._current[(int)OmniSearchClockType.Overhead].Start();
            }
        }

        /// <summary>
        /// Starts the clock
        /// </summary>
        public void StartODBC()
        {
            // Start things for the first time
            //
            if (this._odbcUsage == 0)
            {
                // Pause overhead - all ODBC time counts as
                // database time not client time
                //
                this._current[(int)OmniSearchClockType.Overhead].Stop();

                // Start database timer
                //
                this._current[(int)OmniSearchClockType.ODBC].Start();

                // Record date of very first ODBC request
                //
                if (this._start == DateTime.MinValue)
                {
                    // The start time is kept across nested and later calls, and cleared only by
                    // Reset.
                    this._start = DateTime.Now;
                }
            }

            // Increment usage counter on clock
            //
            this._odbcUsage++;
        }
        /// <summary>
        /// Stops the clock.
        /// </summary>
        public void StopODBC()
        {
            // Decrement usage counter on clock
            //
            this._odbcUsage--;

            // Check to stop timers
            //
            if (this._odbcUsage == 0)
            {
                // Stop database counter
                //
                this._current[(int)OmniSearchClockType.ODBC].Stop();

                // Continue with overhead timer
                //
                this._current[(int)OmniSearchClockType.Overhead].Start();
            }
        }

        /// <summary>
        /// Resets all the timers
        /// </summary>
        public void Reset()
        {
            // Ensure all times are reset
            //
            for (int i = 0; i < this._cumulative.Length; i++)
            {
                // Add in whats been accumulated on the current structure
                //
                this._cumulative[i] += this._current[i].Elapsed;

                // Reset all times
                //
                this._current[i].Reset();

                // Reset start as well
                //
                this._start = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets starting time
        /// </summary>
        /// <returns>Returns string formatted with starting date.</returns>
        public string GetStartingTime()
        {
            if (this._start != DateTime.MinValue)
            {
                // Invariant culture with a 12-hour clock, for example 03/07/2011 02:05:09 PM.
                return this._start.ToString("MM/dd/yyyy hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
            }

            return String.Empty;
        }

        /// <summary>
        /// Get elapsed time in formatted string.
        /// </summary>
        /// <param name="type">Timer for which to get results.</param>
        /// <param name="cumulative">true - get all processing since reset,
        /// false - since last start</param>
        /// <returns>String containing description of elapsed time</returns>
        public string GetElapsedTime(OmniSearchClockType type, bool cumulative)
        {
            TimeSpan ts = this._current[(int)type].Elapsed;
            if (cumulative)
            {
                // Cumulative mode adds the time kept from before the last Reset.
                ts += this._cumulative[(int)type];
            }
            return OmniSearchClock.FormatElapsed(ts);
        }

        /// <summary>
        /// Formats timespan into string.
        /// </summary>
        /// <param name="ts">Timespan to format.</param>
        /// <returns>Friendly string of time elapsed.</returns>
        public static string FormatElapsed(TimeSpan ts)
        {
            string time;
            // Only hours are shown, so days are dropped. The second number is the raw next unit,
            // not a decimal fraction: 1h 5m shows as "1.5 hours".
            if (ts.Hours > 0)
            {
                time = String.Format("{0:0}.{1:0} hours", ts.Hours, ts.Minutes);
            }
            else if (ts.Minutes > 0)
            {
                time = String.Format("{0:0}.{1:0} minutes", ts.Minutes, ts.Seconds);
            }
            else if (ts.Seconds >= 1)
            {
                // Milliseconds appear unpadded, so 2s 50ms reads "2.50 seconds".
                time = String.Format("{0:0}.{1:0} seconds", ts.Seconds, ts.Milliseconds);
            }
            else
            {
                // Under a second, milliseconds are padded to three digits, for example 0.045
                // seconds.
                time = String.Format("{0:0}.{1:000} seconds", ts.Seconds, ts.Milliseconds);
            }
            return time;
        }
    }
}
