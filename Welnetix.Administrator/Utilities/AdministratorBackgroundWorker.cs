/*
 * Runs a caller's DoWork handler on a BackgroundWorker while showing progress and a Cancel
 * control, either as a borderless semi-transparent modal overlay or inline on a caller-supplied
 * button, label and spinner. Run and RunWorker start the work, WorkerDoWork raises DoWork on the
 * pool thread with this form as sender, and WorkerRunWorkerCompleted records the outcome and
 * closes or tears down the UI. CheckResult then turns cancellation or failure into an exception on
 * the calling thread. A static slot makes a worker started while another is active reuse the
 * active one's status label and cancellation flag instead of opening its own dialog.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Welnetix.OmniAccess;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Administrator.Utilities
{
    public class AdministratorBackgroundWorker : Form
    {
        // Runs the work on the calling thread when set
        private static bool _synchronized = false;

        // Only one worker is active at a time
        private static object _lock = new object();
        /// <summary>
        /// Guarded by _lock; a worker claims it in RunWorker only when it is empty and releases it
        /// in CheckResult.
        /// </summary>
        private static AdministratorBackgroundWorker _currentWorker = null;

        // Main components
        private Label   _label;
        private Button  _button;
        private PictureBox _spinner;

        // Worker info
        private BackgroundWorker _worker;
        private Exception _error;
        private bool      _hidden;
        private bool      _inProgress;
        private bool      _waiting;
        private bool      _cancelled;

        #region "Inteface Requirements"
        public event DoWorkEventHandler DoWork;
        #endregion

        /// <summary>
        /// Writes to the supplied or borrowed _label when one is set, else to this dialog's
        /// labelStatus, marshalling to the label's UI thread so DoWork handlers can set it from the
        /// pool thread.
        /// </summary>
        public string Status
        {
            set
            {
                if (_label == null)
                {
                    if (labelStatus.InvokeRequired)
                    {
                        // Re-enters this setter on the UI thread, where InvokeRequired is false
                        // and the direct branch runs.
                        labelStatus.Invoke(new Action<string>(delegate(string text) { Status = text; }), value);
                        return;
                    }

                    labelStatus.Text = value;
                    labelStatus.Update();
                    return;
                }

                Action<string> setText = delegate(string text)
                {
                    _label.Text = text;
                    _label.Update();
                };

                if (_label.InvokeRequired)
                {
                    _label.Invoke(setText, value);
                }
                else
                {
                    setText(value);
                }
            }
        }

        /// <summary>
        /// A nested worker reports the active worker's flag, so pressing Cancel on the outer dialog
        /// is also seen by work running under a nested worker.
        /// </summary>
        public bool CancellationPending
        {
            get
            {
                return (_currentWorker == this)
                    ? _worker.CancellationPending
                    : _currentWorker.CancellationPending;
            }
        }

        /// <summary>
        /// When true, Run(owner) skips ShowDialog and RunWorker instead pumps messages until the
        /// work ends.
        /// </summary>
        public bool HideDialog
        {
            set
            {
                _hidden = value;
            }
        }

        public AdministratorBackgroundWorker()
        {
            InitializeComponent();

            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(WorkerDoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerRunWorkerCompleted);
            // Without this flag CancelAsync would throw, so the Cancel button depends on it.
            _worker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Starts task on a new background thread with e as its argument, so it will not keep the
        /// process alive; when _synchronized is set it runs inline and returns null.
        /// </summary>
        public static Thread RunBackgroundThread(BackgroundTask task, object e)
        {
            Thread thread = null;

            if (_synchronized)
            {
                task(e);
            }
            else
            {
                thread = new Thread(task.Invoke);
                thread.IsBackground = true;
                thread.Start(e);
            }

            return thread;
        }

        public void Run()
        {
            Run(Form.ActiveForm);
        }

        /// <summary>
        /// RunWorker(_hidden) returns at once when the dialog is visible, so the modal loop is what
        /// blocks here; if completion already ran, _inProgress is false and the dialog is skipped.
        /// </summary>
        public void Run(IWin32Window owner)
        {
            RunWorker(_hidden);

            if (!_hidden)
            {
                if (_inProgress)
                {
                    ShowDialog(owner);
                }

                CheckResult();
            }
        }

        /// <summary>
        /// Overlays a new Cancel button of the same size at the given button's origin, so the
        /// original is covered while the work runs; RunWorker(true) blocks until completion removes
        /// it.
        /// </summary>
        public void Run(Button button, Label label, PictureBox spinner)
        {
            _button = new Button();
            _button.Size = button.Size;
            _button.Text = "Cancel";
            _button.Click += new EventHandler(buttonCancel_Click);
            _button.Location = new System.Drawing.Point(0, 0);
            button.Controls.Add(_button);

            _label = label;
            _spinner = spinner;
            _spinner.Image = Welnetix.Administrator.Utilities.Properties.Resources.spinner;
            _spinner.Size = new System.Drawing.Size(18, 18);

            RunWorker(true);
        }

        /// <summary>
        /// Cancellation only skips the check and launch steps and the host is still returned; a
        /// non-running service is started only when hostName equals the local machine name,
        /// otherwise an exception is thrown.
        /// </summary>
        public AdministratorHost GetAdministratorHost(AdministratorForm mainForm, string hostName, int port)
        {
            Status = "Attempting to connect to " + hostName + "...";

            AdministratorHost administratorHost = mainForm.GetHost(hostName);

            Status = "Checking Welnetix...";

            if (!CancellationPending && !OdxNS.IsOdxNetRunning(hostName, port))
            {
                if (hostName == System.Net.Dns.GetHostName())
                {
                    if (!CancellationPending)
                    {
                        Status = "Starting Welnetix...";
                        OdxNS.LaunchOdxNet(port);
                        if (Form.ActiveForm != null)
                        {
                            AdministratorForm.SetForegroundWindow(Form.ActiveForm.Handle);
                        }
                    }
                }
                else
                {
                    throw new Exception("Welnetix is not running on " + hostName + " port " + port);
                }
            }
            return administratorHost;
        }

        /// <summary>
        /// Restacks the same three controls into one column of equal rows, spinner on top, status
        /// in the middle and Cancel at the bottom, for callers that embed GetContent elsewhere.
        /// </summary>
        public void ShowVerticalLayout()
        {
            tlpContent.Controls.Clear();
            tlpContent.ColumnStyles.Clear();
            tlpContent.RowStyles.Clear();

            tlpContent.ColumnCount = 1;
            tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            tlpContent.Controls.Add(labelStatus, 0, 1);
            tlpContent.Controls.Add(buttonCancel, 0, 2);
            tlpContent.Controls.Add(boxSpinner, 0, 0);

            tlpContent.RowCount = 3;
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));

            tlpContent.Size = new System.Drawing.Size(298, 114);
            
            labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        public void SetBackColor(System.Drawing.Color color)
        {
            tlpContent.BackColor = color;
            boxSpinner.BackColor = color;
        }

        public void SetAnchor(AnchorStyles style)
        {
            tlpContent.Anchor = style;
        }

        public void HideProgress()
        {
            boxSpinner.Visible = false;
            buttonCancel.Visible = false;
        }

        /// <summary>
        /// Returns the layout panel itself, so callers can reparent it and reuse the spinner, label
        /// and Cancel button outside this form.
        /// </summary>
        public Control GetContent()
        {
            return tlpContent;
        }

        /// <summary>
        /// Matches the owner's or parent's size so the translucent overlay covers it, then centres
        /// over it.
        /// </summary>
        private void AdministratorBackgroundWorker_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Size = this.Owner.Size;
            }
            else if (this.ParentForm != null)
            {
                this.Size = this.ParentForm.Size;
            }

            CenterToParent();
        }

        /// <summary>
        /// Flags are reset before claiming the slot so a reused instance starts clean. When another
        /// worker is active, this one borrows its label, never shows a dialog and always waits.
        /// </summary>
        private void RunWorker(bool wait)
        {
            _inProgress = true;
            _waiting = true;
            _cancelled = false;
            _error = null;

            lock (_lock)
            {
                if (_currentWorker == null)
                {
                    _currentWorker = this;
                }
                else
                {
                    _label = _currentWorker.labelStatus;
                    _hidden = true;
                    wait = true;
                }
            }

            if (_synchronized)
            {
                WorkerDoWork(_worker, new DoWorkEventArgs(null));
                WorkerRunWorkerCompleted(_worker, new RunWorkerCompletedEventArgs(null, null, false));
                CheckResult();
            }
            else
            {
                // The busy DoEvents loop keeps the UI responsive and lets RunWorkerCompleted run
                // on this thread, which is what clears _waiting.
                _worker.RunWorkerAsync();

                if (wait)
                {
                    while (_waiting)
                    {
                        Application.DoEvents();
                    }

                    CheckResult();
                }
            }
        }

        /// <summary>
        /// Runs on the pool thread; an exception from a handler reaches WorkerRunWorkerCompleted as
        /// e.Error.
        /// </summary>
        private void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            if (DoWork != null)
            {
                DoWork(this, e);
            }

            // Marks the result cancelled only if a cancel was requested, even when the handler
            // finished all its work.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An error takes precedence over cancellation, so a handler that throws after Cancel is
        /// reported as an error.
        /// </summary>
        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Status = "Error.";
                _error = e.Error;
            }
            else if (e.Cancelled)
            {
                Status = "Cancelled.";
                _cancelled = e.Cancelled;
            }

            // Cleared before Close so the FormClosing handler lets this close through instead of
            // treating it as a user cancel.
            _inProgress = false;

            if (_button == null)
            {
                // Mono drops a Close while another modal form is the active window, as the dialog
                // that started the work is until a window manager activates this one. DialogResult
                // ends the modal loop either way.
                DialogResult = DialogResult.Cancel;
                Close();
                Application.DoEvents();
            }
            else
            {
                _button.Parent.Controls.Remove(_button);

                if (_spinner != null)
                {
                    _spinner.Image = null;
                }
            }

            // Set last so a waiting RunWorker resumes only after the UI has been torn down.
            _waiting = false;
        }

        /// <summary>
        /// CancelAsync only raises the flag; the work stops only if its DoWork handler polls
        /// CancellationPending.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _worker.CancelAsync();
            Status = "Cancelling...";

            if (_button == null)
            {
                buttonCancel.Enabled = false;
            }
            else
            {
                _button.Enabled = false;
            }
        }

        /// <summary>
        /// A user close during work becomes a cancel request and is refused; the form closes later
        /// from the completion handler.
        /// </summary>
        private void AdministratorBackgroundWorker_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_inProgress)
            {
                buttonCancel_Click(buttonCancel, EventArgs.Empty);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Frees the shared slot only if this instance owns it, then rethrows: cancellation as a
        /// plain exception, a failure wrapped with its message and the original kept as inner
        /// exception.
        /// </summary>
        private void CheckResult()
        {
            lock (_lock)
            {
                if (_currentWorker == this)
                {
                    _currentWorker = null;
                }
            }

            if (_cancelled)
            {
                throw new Exception("Operation cancelled.");
            }
            else if (_error != null)
            {
                throw new Exception(_error.Message, _error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 378x174 borderless form at 85% opacity with a 300x60 bordered panel holding one
        /// row of spinner, status and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContent = new System.Windows.Forms.Panel();
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.boxSpinner = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelContent.SuspendLayout();
            this.tlpContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContent.Controls.Add(this.tlpContent);
            this.panelContent.Location = new System.Drawing.Point(39, 57);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(300, 60);
            this.panelContent.TabIndex = 1;
            // 
            // tlpContent
            // 
            this.tlpContent.BackColor = System.Drawing.SystemColors.Window;
            this.tlpContent.ColumnCount = 3;
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpContent.Controls.Add(this.boxSpinner, 0, 0);
            this.tlpContent.Controls.Add(this.labelStatus, 1, 0);
            this.tlpContent.Controls.Add(this.buttonCancel, 2, 0);
            this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContent.Location = new System.Drawing.Point(0, 0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.Padding = new System.Windows.Forms.Padding(10);
            this.tlpContent.RowCount = 1;
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Size = new System.Drawing.Size(298, 58);
            this.tlpContent.TabIndex = 0;
            // 
            // boxSpinner
            // 
            this.boxSpinner.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.boxSpinner.BackColor = System.Drawing.SystemColors.Window;
            this.boxSpinner.Image = (System.Drawing.Image)Welnetix.Administrator.Utilities.Properties.Resources.spinner;
            this.boxSpinner.Location = new System.Drawing.Point(13, 20);
            this.boxSpinner.Name = "boxSpinner";
            this.boxSpinner.Size = new System.Drawing.Size(18, 18);
            this.boxSpinner.TabIndex = 0;
            this.boxSpinner.TabStop = false;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(37, 10);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelStatus.Size = new System.Drawing.Size(192, 38);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.UseMnemonic = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonCancel.Location = new System.Drawing.Point(235, 17);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(50, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AdministratorBackgroundWorker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(378, 174);
            this.Controls.Add(this.panelContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdministratorBackgroundWorker";
            this.Opacity = 0.85D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AdministratorBackgroundWorker";
            this.Load += new System.EventHandler(this.AdministratorBackgroundWorker_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdministratorBackgroundWorker_FormClosing);
            this.panelContent.ResumeLayout(false);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Remains null because InitializeComponent never creates a container, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.PictureBox boxSpinner;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
    }
}
