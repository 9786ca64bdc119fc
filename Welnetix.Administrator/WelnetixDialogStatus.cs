/*
 * Shows a small modal status window with a spinner, a message, the elapsed time and a Cancel
 * button while a caller-supplied action runs on a background worker. ShowDialog starts the worker
 * once the window is shown and blocks in the modal loop. When the worker completes, the window
 * closes and a task error or a cancellation is rethrown to the caller. Cancel only raises a flag
 * that the task can poll through IsCancelled. Five timer ticks after a cancel, the timer aborts
 * the worker thread and closes the window. UpdateMessage and SetTitle may be called from the
 * task's thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Welnetix.Library;

namespace Welnetix.Administrator
{
    internal class WelnetixDialogStatus : WelnetixDialog
    {
        /// <summary>
        /// Background worker that keeps the thread running the task so that the dialog can abort
        /// it, and turns that abort into an ordinary "User cancelled" error.
        /// </summary>
        private class BackgroundTask : BackgroundWorker
        {
            private bool _isCancelled;
            private Thread _thread;
            /// <summary>
            /// Guards _thread, so that Abort and the end of OnDoWork cannot overlap: the thread is
            /// aborted only while it is still running the task.
            /// </summary>
            private readonly object _sync = new object();
            public bool IsCancelled
            {
                get { return _isCancelled; }
            }
            protected override void OnDoWork(DoWorkEventArgs e)
            {
                // The worker thread is kept so Abort can target it. It is cleared once the task
                // finishes, so a late Abort finds null and only sets the flag.
                _thread = Thread.CurrentThread;
                Exception error = null;
                try
                {
                    // The inner catch passes an abort on to the outer catch. It stores any other
                    // task error, so _thread is still cleared before that error is rethrown.
                    try
                    {
                        base.OnDoWork(e);
                    }
                    catch (ThreadAbortException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    lock (_sync)
                    {
                        _thread = null;
                    }
                }
                catch (ThreadAbortException)
                {
                    // The outer catch also covers an abort that arrives after the task returns but
                    // before the lock clears _thread. ResetAbort keeps the abort from ending the
                    // worker, and the new exception reaches RunWorkerCompleted as its Error.
                    e.Cancel = true;
                    Thread.ResetAbort();
                    throw new Exception("User cancelled");
                }
                if (error != null)
                {
                    // Rethrown with its own stack trace, which the error box shows.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                }
            }

            public void Abort()
            {
                lock (_sync)
                {
                    if (_thread != null)
                    {
                        _thread.Abort();
                        _thread = null;
                    }
                }
                _isCancelled = true;
            }
        }

        private bool _isCancelled;
        private BackgroundTask _mainTask;
        private IContainer components;
        private Label labelStatus;
        private Button buttonCancel;
        private PictureBox boxSpinner;
        private TableLayoutPanel tlpContent;
        private int _cancelSecond;
        private System.Windows.Forms.Timer timer;
        private DateTime _startTime;
        private Label labelTimer;

        public bool IsCancelled { get { return _isCancelled; } }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style &= ~0x80000;
                return cp;
            }
        }

        public WelnetixDialogStatus()
            : this(null)
        {
        }

        public WelnetixDialogStatus(string title)
        {
            InitializeComponent();
            InitializeFont();
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            if (!String.IsNullOrWhiteSpace(title))
            {
                SetTitle(OdxDL.TrimFileName(title, 50));
            }
        }

        /// <summary>
        /// Marshalled synchronously to the UI thread when called from the task. With no args the
        /// text is set literally, so a message holding braces, such as "{x}", is not passed to
        /// String.Format.
        /// </summary>
        public void UpdateMessage(string format, params object[] args)
        {
            if (labelStatus.InvokeRequired)
            {
                labelStatus.Invoke((MethodInvoker)(() => { UpdateMessage(format, args); }));
                return;
            }
            if (args.Length == 0)
            {
                labelStatus.Text = format;
                return;
            }
            labelStatus.Text = String.Format(format, args);
        }

        public void SetTitle(string format, params object[] args)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => { SetTitle(format, args); }));
                return;
            }
            if (args.Length == 0)
            {
                Text = format;
                return;
            }
            Text = String.Format(format, args);
        }

        public void ShowDialog(Action task)
        {
            ShowDialog((IWin32Window)Form.ActiveForm, task);
        }

        /// <summary>
        /// The timer starts before base.ShowDialog because that call blocks until Close. The worker
        /// starts once the dialog is shown, so a window that the task shows comes up above it.
        /// Afterwards a task error wins over cancellation. Either way the caller gets an exception.
        /// </summary>
        public void ShowDialog(IWin32Window owner, Action task)
        {
            Exception ex = null;
            _mainTask = new BackgroundTask();
            _mainTask.DoWork += delegate
            {
                task();
            };
            // Runs on the UI thread, because RunWorkerAsync is called from the Shown handler
            // there. The captured ex is read after base.ShowDialog returns.
            _mainTask.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs a)
            {
                ex = a.Error;
                timer.Stop();
                // Closing ends the modal loop, so base.ShowDialog returns. Mono drops a Close while
                // another modal form is the active window, as the dialog that opened this one is
                // until a window manager activates it; DialogResult ends the loop either way.
                DialogResult = DialogResult.Cancel;
                Close();
            };
            _startTime = DateTime.Now;
            timer.Start();
            Shown += delegate { _mainTask.RunWorkerAsync(); };
            base.ShowDialog(owner);
            // Null here when timer_Tick has already aborted and disposed the worker.
            if (_mainTask != null)
            {
                _mainTask.Dispose();
                _mainTask = null;
            }
            if (ex != null)
            {
                // Wrapped with the original error as the inner exception, keeping its message.
                throw new Exception(ex.Message, ex);
            }
            else if (_isCancelled)
            {
                throw new Exception("User cancelled");
            }
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CenterToParent();
        }

        /// <summary>
        /// Does not stop the task. It sets the flag that the task can read through IsCancelled and
        /// starts the countdown in timer_Tick. Update and DoEvents repaint the label at once.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "Cancelling...";
            labelStatus.Update();
            _isCancelled = true;
            buttonCancel.Enabled = false;
            Application.DoEvents();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            TimeSpan ts = DateTime.Now.Subtract(_startTime);

            // The elapsed time appears only after 5 seconds. For example, 00:00:07.1234567 is cut
            // at its last dot to 00:00:07; a value with no dot is shown as it is.
            if (ts.TotalSeconds > 5)
            {
                String elapsed = ts.ToString();
                int index = elapsed.LastIndexOf('.');
                labelTimer.Text = index > 0 ? elapsed.Substring(0, index) : elapsed;
            }

            // _cancelSecond grows only after Cancel, so without a cancel the method returns here.
            // With the 1000 ms interval, the task gets about five seconds to end on its own before
            // it is aborted.
            if (_isCancelled) { _cancelSecond++; }
            if (_cancelSecond < 5) { return; }

            timer.Stop();
            if (_isCancelled && _mainTask != null)
            {
                _mainTask.Abort();
                _mainTask.Dispose();
                _mainTask = null;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.boxSpinner = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelTimer = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tlpContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpContent
            // 
            this.tlpContent.BackColor = System.Drawing.SystemColors.Control;
            this.tlpContent.ColumnCount = 3;
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpContent.Controls.Add(this.boxSpinner, 0, 0);
            this.tlpContent.Controls.Add(this.labelStatus, 1, 0);
            this.tlpContent.Controls.Add(this.buttonCancel, 2, 0);
            this.tlpContent.Controls.Add(this.labelTimer, 0, 1);
            this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContent.Location = new System.Drawing.Point(0, 0);
            this.tlpContent.Margin = new System.Windows.Forms.Padding(0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.Padding = new System.Windows.Forms.Padding(10);
            this.tlpContent.RowCount = 2;
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpContent.Size = new System.Drawing.Size(333, 99);
            this.tlpContent.TabIndex = 0;
            // 
            // boxSpinner
            // 
            this.boxSpinner.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.boxSpinner.BackColor = System.Drawing.Color.Transparent;
            this.boxSpinner.Image = global::Welnetix.Administrator.Properties.Resources.progress;
            this.boxSpinner.Location = new System.Drawing.Point(13, 35);
            this.boxSpinner.Name = "boxSpinner";
            this.boxSpinner.Size = new System.Drawing.Size(16, 16);
            this.boxSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.boxSpinner.TabIndex = 0;
            this.boxSpinner.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(35, 10);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelStatus.Size = new System.Drawing.Size(229, 66);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.UseMnemonic = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonCancel.Location = new System.Drawing.Point(270, 31);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(50, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelTimer
            // 
            this.labelTimer.AutoSize = true;
            this.tlpContent.SetColumnSpan(this.labelTimer, 3);
            this.labelTimer.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelTimer.Location = new System.Drawing.Point(320, 76);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new System.Drawing.Size(0, 13);
            this.labelTimer.TabIndex = 3;
            this.labelTimer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // WelnetixDialogStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(333, 99);
            this.Controls.Add(this.tlpContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelnetixDialogStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
