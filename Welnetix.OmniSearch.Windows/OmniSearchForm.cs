/*
 * Supplies WinForms pieces: a menu-strip renderer with flat colours, a status control that runs an
 * Action on a background task while showing elapsed time, a message and a spinner, and a split
 * container whose splitter follows the mouse during a drag. The status control has two modes.
 * ExecuteAsync moves its timer label, status label and spinner onto a caller's control.
 * ExecuteSync hosts the control in a borderless modal StatusForm. Both go through PerformTask,
 * which runs the Action off the UI thread and marshals completion back through Invoke, where
 * Completed is raised and the control is then closed or disposed.
 */
using Welnetix.OmniSearch.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.OmniSearch.Windows
{
    [ToolboxItem(false)]
    public class OmniSearchToolStripRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Both menu-strip gradient ends in the colour table are SystemColors.Control, so the strip
        /// paints as one flat colour; RoundedEdges false keeps the corners square.
        /// </summary>
        public OmniSearchToolStripRenderer() : base(new OmniSearchProfessionalColorTable())
        {
            RoundedEdges = false;
        }

        private class OmniSearchProfessionalColorTable : ProfessionalColorTable
        {
            public override Color MenuStripGradientBegin => SystemColors.Control;
            public override Color MenuStripGradientEnd => SystemColors.Control;
        }
    }

    public class OmniSearchStatus : UserControl
    {
        #region Fields

        /// <summary>
        /// These are plain delegate fields, not events. CancelRequested is raised on the UI thread
        /// from the cancel button before IsCancelled is set; Completed is raised on the UI thread
        /// after the task returns.
        /// </summary>
        public EventHandler CancelRequested;

        public EventHandler Completed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelBorder;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
        private System.Windows.Forms.PictureBox boxSpinner;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelTimer;

        #endregion

        #region Public properties

        /// <summary>
        /// Only the cancel button sets this flag, and it does not stop the running Action;
        /// PerformTask resets it to false when a task starts.
        /// </summary>
        public bool IsCancelled { get; private set; }

        /// <summary>
        /// Holds whatever the task threw, replaced by a "User cancelled" exception if IsCancelled
        /// is set when the task finishes; reset to null at start.
        /// </summary>
        public Exception Exception { get; private set; }

        #endregion

        #region Private properties

        private DateTime StartTime { get; set; }

        /// <summary>
        /// Non-null only in ExecuteSync mode, and PerformTask's completion uses that to choose
        /// between disposing the popup and calling Close.
        /// </summary>
        private StatusForm PopupForm { get; set; }

        private System.Timers.Timer Timer { get; set; }
        #endregion

        #region Constructor

        public OmniSearchStatus()
        {
            InitializeComponent();

            // Opaque stops the control painting its own background, so only panelBorder and its
            // children are drawn.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            BackColor = Color.Transparent;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
            // OnTimerElapsed marshals its label update. Enabled here starts ticking at
            // construction, before any StartTime is set.
            Timer = new System.Timers.Timer();
            Timer.Enabled = true;
            Timer.Interval = 1000;
            Timer.Elapsed += (s, a) => OnTimerElapsed();
        }
        #endregion

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="startTime"></param>
        /// <param name="task"></param>
        public void ExecuteAsync(Control parent, DateTime startTime, Action task)
        {
            //Show labels on parent control
            parent.Text = null;
            // Adding the labels and spinner to parent takes them out of tlpContent, so they appear
            // on parent in one row; the cancel button stays behind, so this mode has no cancel.
            parent.Controls.Add(labelTimer);
            parent.Controls.Add(labelStatus);
            parent.Controls.Add(boxSpinner);
            StartTime = startTime;
            // Writes the elapsed text now so labelTimer has its auto-sized width before the
            // positions below are computed from it.
            OnTimerElapsed();

            //Configure labels to use parent control font
            labelTimer.Font = parent.Font;
            labelTimer.ForeColor = Color.Black;
            labelTimer.Dock = DockStyle.None;
            labelTimer.AutoSize = true;
            labelTimer.Margin = new Padding(0);
            labelStatus.Font = parent.Font;
            labelStatus.ForeColor = Color.Black;
            labelStatus.Dock = DockStyle.None;
            labelStatus.AutoSize = true;
            labelStatus.Margin = new Padding(0);

            //Position labels
            int x = 0, y = 0;
            // Only a Label parent gets each item vertically centred; other parents keep y at 0.
            // Example: parent height 24 and label height 13 give y = 11 / 2 = 5.
            if (parent is Label)
                y = (parent.Height - labelTimer.Height) / 2;
            labelTimer.Location = new Point(x, y);

            // Items sit 6 pixels after the timer and 18 after the spinner: a 50-pixel timer puts
            // the 16-pixel spinner at x 56 and the status at 56 + 16 + 18 = 90.
            x += labelTimer.Width + 6;
            if (parent is Label)
                y = (parent.Height - boxSpinner.Height) / 2;
            boxSpinner.Location = new Point(x, y);

            x += boxSpinner.Width + 18;
            if (parent is Label)
                y = (parent.Height - labelStatus.Height) / 2;
            labelStatus.Location = new Point(x, y);

            PerformTask(task);
        }

        public void ExecuteSync(Action task)
        {
            ExecuteSync(Form.ActiveForm, task);
        }

        public void ExecuteSync(IWin32Window owner, Action task)
        {
            // StatusForm adds this control to itself, so the popup and this control share one
            // lifetime until completion disposes both.
            if (PopupForm == null)
                PopupForm = new StatusForm(this);
            StartTime = DateTime.Now;
            OnTimerElapsed();

            // ShowDialog blocks until the completion callback closes PopupForm. The task starts
            // once the popup is shown, so its window handles exist for that callback.
            PopupForm.Shown += (s, a) => PerformTask(task);
            PopupForm.ShowDialog(owner);
        }

        public void CenterContent()
        {
            // Centres the bordered panel in the host: a 355x120 host with a 335x100 panel puts it
            // at (10, 10).
            panelBorder.Left = (Width - panelBorder.Width) / 2;
            panelBorder.Top = (Height - panelBorder.Height) / 2;
        }

        public void SetMessage(string format, params object[] args)
        {
            // May be called from the worker thread; Invoke blocks the caller until the UI thread
            // has applied the text.
            if (labelStatus.InvokeRequired)
            {
                labelStatus.Invoke(new MethodInvoker(() => { SetMessage(format, args); }));
                return;
            }
            // With no args the format is used as-is, so literal braces in a message do not reach
            // string.Format.
            labelStatus.Text = args.Length == 0 ? format : string.Format(format, args);
            Refresh();
        }

        public void RefreshBackground()
        {
            if (Parent != null)
            {
                // Removing the control, repainting the parent and re-adding it makes the parent
                // redraw the area beneath. Re-adding places the control at the back of the
                // z-order, so BringToFront is needed.
                Parent.SuspendLayout();
                var parent = Parent;
                parent.Controls.Remove(this);
                parent.Refresh();
                parent.Controls.Add(this);
                BringToFront();
                Parent.ResumeLayout();
                parent.Refresh();
            }
        }

        public void Close()
        {
            // No Parent means async mode: this control was never hosted, only its borrowed labels
            // and spinner were, so those are removed from the caller's control.
            if (Parent == null)
            {
                if (labelTimer.Parent != null) labelTimer.Parent.Controls.Remove(labelTimer);
                if (labelStatus.Parent != null) labelStatus.Parent.Controls.Remove(labelStatus);
                if (boxSpinner.Parent != null) boxSpinner.Parent.Controls.Remove(boxSpinner);
            }
            else
            {
                Parent.SuspendLayout();
                var parent = Parent;
                parent.Controls.Remove(this);
                parent.ResumeLayout();
                parent.Refresh();
            }
            Dispose();
        }
        #endregion

        #region Private methods

        private void PerformTask(Action task)
        {
            // A null task returns here after the timer starts, so Completed is never raised and
            // nothing is closed or disposed.
            Timer.Start();
            IsCancelled = false;
            Exception = null;
            if (task == null)
                return;

            // The Action runs on a thread-pool task; any exception is caught and stored in
            // Exception so it never escapes that task.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    task.Invoke();
                }
                catch (Exception ex)
                {
                    Exception = ex;
                }

                //Safe to update UI asynchronously
                labelStatus.Invoke(new MethodInvoker(() =>
                {
                    // A cancellation replaces any exception the task itself threw.
                    if (IsCancelled)
                        Exception = new Exception("User cancelled");
                    // Completed runs before Dispose, so handlers can still read IsCancelled,
                    // Exception and the control.
                    if (Completed != null)
                        Completed(this, EventArgs.Empty);
                    Timer.Stop();

                    // Async mode removes the borrowed labels through Close. Sync mode disposes
                    // this control, then closes the popup, which ends ShowDialog, and clears
                    // PopupForm.
                    if (PopupForm == null)
                        Close();
                    else
                    {
                        Dispose();
                        PopupForm.Close();
                        PopupForm.Dispose();
                        PopupForm = null;
                    }
                }));
            });
        }

        private void OnTimerElapsed()
        {
            // Guards ticks arriving after completion has disposed the control.
            if (!IsDisposed)
            {
                var ts = DateTime.Now.Subtract(StartTime);
                var text = ts.ToString();
                // TimeSpan text ends in fractional seconds, and cutting at the last '.' drops
                // them: "00:01:05.1234567" becomes "00:01:05".
                var i = text.LastIndexOf('.');
                if (i > 0)
                    text = text.Substring(0, i);
                if (labelTimer.InvokeRequired)
                {
                    labelTimer.Invoke(new MethodInvoker(() => { labelTimer.Text = text; }));
                    return;
                }
                labelTimer.Text = text;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Declining the confirmation leaves the task and the flag untouched.
            if (!OmniSearchDlgMessage.Confirm("Cancel", "Are you sure?")) return;
            if (CancelRequested != null)
                CancelRequested(this, EventArgs.Empty);
            // Only flags the request; the task runs until its Action returns, and completion then
            // reports the cancellation.
            IsCancelled = true;
            labelStatus.Text = "Cancelling...";
            labelStatus.Update();
            buttonCancel.Enabled = false;
            // Processes pending window messages so the disabled button shows before control
            // returns.
            Application.DoEvents();
        }

        private void WelnetixStatus_Paint(object sender, PaintEventArgs e)
        {
            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddRectangle(new Rectangle(panelBorder.Location.X, panelBorder.Location.Y, panelBorder.Size.Width, panelBorder.Size.Height));
            }
        }
        #endregion

        #region StatusForm class

        private class StatusForm : Form
        {
            private System.ComponentModel.IContainer components;
            private OmniSearchStatus _status;

            public StatusForm(OmniSearchStatus status)
            {
                _status = status;
                _status.Dock = DockStyle.None;
                _status.Location = new System.Drawing.Point(0, 0);
                // The popup is 355x120, 20 pixels larger than panelBorder each way, which leaves
                // CenterContent a 10-pixel margin.
                _status.Size = new System.Drawing.Size(355, 120);
                _status.TabIndex = 0;

                components = new System.ComponentModel.Container();
                SuspendLayout();
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                BackColor = Color.WhiteSmoke;
                ClientSize = new Size(355, 120);
                Controls.Add(_status);
                FormBorderStyle = FormBorderStyle.None;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "OmniSearchDlgStatus";
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ResumeLayout(false);

                // The form's only direct child is the status control, so this loop sets its font.
                Font = SystemFonts.MessageBoxFont;
                foreach (Control c in Controls)
                    c.Font = SystemFonts.MessageBoxFont;

                _status.CenterContent();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                    components.Dispose();

                base.Dispose(disposing);
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                // Re-centres once the form is on screen, after its final size is known.
                CenterToParent();
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelBorder = new System.Windows.Forms.Panel();
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.boxSpinner = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelTimer = new System.Windows.Forms.Label();
            this.panelBorder.SuspendLayout();
            this.tlpContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBorder
            // 
            this.panelBorder.BackColor = System.Drawing.SystemColors.Control;
            this.panelBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBorder.Controls.Add(this.tlpContent);
            this.panelBorder.Location = new System.Drawing.Point(0, 0);
            this.panelBorder.Margin = new System.Windows.Forms.Padding(0);
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.Size = new System.Drawing.Size(335, 100);
            this.panelBorder.TabIndex = 2;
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
            this.tlpContent.Size = new System.Drawing.Size(333, 98);
            this.tlpContent.TabIndex = 0;
            // 
            // boxSpinner
            // 
            this.boxSpinner.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.boxSpinner.BackColor = System.Drawing.Color.Transparent;
            this.boxSpinner.Image = global::Welnetix.OmniSearch.Windows.Properties.Resources.progress;
            this.boxSpinner.Location = new System.Drawing.Point(13, 34);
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
            this.labelStatus.Size = new System.Drawing.Size(229, 65);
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
            this.labelTimer.Location = new System.Drawing.Point(320, 75);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new System.Drawing.Size(0, 13);
            this.labelTimer.TabIndex = 3;
            this.labelTimer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WelnetixStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelBorder);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WelnetixStatus";
            this.Size = new System.Drawing.Size(335, 100);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WelnetixStatus_Paint);
            this.panelBorder.ResumeLayout(false);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxSpinner)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Custom split container implementation to support styling
    /// </summary>
    internal class OmniSearchSplitContainer : SplitContainer
    {
        /// <summary>
        /// Factory method for creating a new horizontal or vertical split container
        /// </summary>
        /// <param name="orientation"></param>
        /// <returns></returns>
        public static OmniSearchSplitContainer CreateSplitter(Orientation orientation)
        {
            var sc = new OmniSearchSplitContainer();
            sc.Dock = DockStyle.Fill;
            sc.Orientation = orientation;
            sc.SplitterMoved += (s, e) =>
            {  //Broke focus so splitter didn't highlight
                // A splitter outside any form has no ActiveControl to clear.
                if (sc.ParentForm != null)
                    sc.ParentForm.ActiveControl = null;
            };

            return sc;
        }


        /// <summary>
        /// Fix splitter so it stays selected while dragging
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Setting IsSplitterFixed on press stops the base class's own drag handling;
            // OnMouseMove then moves the splitter itself.
            IsSplitterFixed = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            IsSplitterFixed = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsSplitterFixed) return;
            // A move without the left button held ends the manual drag, which covers a release the
            // control never saw.
            if (!e.Button.Equals(MouseButtons.Left))
            {
                IsSplitterFixed = false;
                return;
            }
            if (Orientation.Equals(Orientation.Vertical))
            {
                // Positions on the edges are ignored: with Width 400, only X from 1 to 399 moves
                // the splitter.
                if (e.X > 0 && e.X < Width)
                {
                    SplitterDistance = e.X;
                    // Refresh repaints on every move, so the splitter follows the pointer while
                    // dragging.
                    Refresh();
                }
            }
            else //Orientation.Horizontal
            {
                if (e.Y > 0 && e.Y < Height)
                {
                    SplitterDistance = e.Y;
                    Refresh();
                }
            }
        }
    }
}
