/*
 * Adapts Windows Forms events of several handler signatures to one OmniSearchDelegate bound to
 * shared search data. Each DoEvent overload matches one event delegate type and funnels into
 * ExecuteEvent. ExecuteEvent wraps the arguments, runs the routine, then reports completion to the
 * search data, and shows any exception in an error dialog instead of letting it reach the event
 * source. BackgroundTask is a BackgroundWorker whose running work can be stopped by aborting its
 * thread.
 */
using System;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchEvent
    {
        private OmniSearchDelegate _routine;
        private OmniSearchData _compositeData;

        public OmniSearchEvent(OmniSearchDelegate routine, OmniSearchData compositeData)
        {
            _routine = routine;
            _compositeData = compositeData;
        }

        public void DoEvent(object sender, EventArgs e)
        {
            ExecuteEvent(sender, e);
        }

        public void DoEvent(object sender, TreeNodeMouseClickEventArgs e)
        {
            ExecuteEvent(sender, e);
        }

        public void DoEvent(object sender, DataGridViewCellEventArgs e)
        {
            ExecuteEvent(sender, e);
        }

        public void DoEvent(object sender, MouseEventArgs e)
        {
            // Only left-button clicks run the routine; other buttons are ignored.
            if (e.Button == MouseButtons.Left)
            {
                ExecuteEvent(sender, e);
            }
        }

        public void DoEvent(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ExecuteEvent(sender, e);
        }

        private void ExecuteEvent(object sender,  EventArgs e)
        {
            try
            {
                OmniSearchEventArgs searchEventArgs = new OmniSearchEventArgs(_compositeData, e);
                _routine(sender, searchEventArgs);
                // Completion is reported only when the routine returns normally; an exception
                // skips this step and goes to the error dialog.
                _compositeData.PerformEventCompleted(searchEventArgs.CountChanged);
            }
            catch (Exception ex)
            {
                OmniSearchDlgMessage.ShowError(null, ex);
            }
        }

        public class BackgroundTask : System.ComponentModel.BackgroundWorker
        {
            private bool _isCancelled = false;
            private System.Threading.Thread _thread = null;

            public bool IsCancelled
            {
                get { return _isCancelled; }
            }

            /// <summary>
            /// Records the worker thread so Abort can reach it. A ThreadAbortException marks the
            /// work cancelled and is reset so it is not re-raised at the end of the catch. An
            /// ordinary exception is thrown in its place, which the BackgroundWorker reports as the
            /// error of the completed work.
            /// </summary>
            protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
            {
                _thread = System.Threading.Thread.CurrentThread;
                try
                {
                    base.OnDoWork(e);
                    _thread = null;
                }
                catch (System.Threading.ThreadAbortException)
                {
                    e.Cancel = true;
                    System.Threading.Thread.ResetAbort();

                    throw new Exception("User cancelled");
                }
                finally
                {
                    _thread = null;
                }
            }

            public void Abort()
            {
                // After the work finishes the thread reference is cleared, so a late Abort only
                // sets the cancelled flag. The reference is read once, as the worker may clear it
                // meanwhile.
                System.Threading.Thread thread = _thread;
                if (thread != null)
                {
                    thread.Abort();
                    _thread = null;
                }
                _isCancelled = true;
            }
        }
    }
}
