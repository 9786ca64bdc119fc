/*
 * A modal dialog that stands in for the standard message box. Static helpers build an instance,
 * which sizes itself to its text, buttons and icon, and then show it modally. Plain messages hide
 * the whole detail panel. For an exception, a Detail button stays visible: its first click fills a
 * read-only text box with the exception chain and the stack captured at construction, and later
 * clicks save that text to a chosen file. InitializeComponent must run before InitializeContent,
 * which reads the designer sizes of the controls to size the window. A nested TextBox subclass
 * reports its line count by sending a window message to itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Welnetix.Administrator.Utilities.Properties;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Replacement for the MessageBox
    /// MessageBox can not by default print the stack.
    /// This allows logging of the StackTrace
    /// </summary>
    public class AdministratorMessageBox : Form
    {
        /// <summary>
        /// Null means a plain message box. When set, InitializeContent keeps the detail panel and
        /// buttonDetail_Click walks this exception and its inner exceptions.
        /// </summary>
        private Exception _exception = null;
        private string _environmentStack = string.Empty;

        private IContainer components = null;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tableLayoutPanel2;
        private PictureBox pictureBoxIcon;
        private TableLayoutPanel tableLayoutPanel3;
        private Button buttonYes;
        private Button buttonNo;
        private Button buttonOK;
        private Label labelText;
        private Button buttonDetail;
        private RichTextBox rtbDetail;
        private TableLayoutPanel tlpDetail;
        private AdministratorLine lineSeparator;

        /// <summary>
        /// Builds only the designer layout: no text is set, all three buttons show, and the detail
        /// panel keeps its designer size.
        /// </summary>
        public AdministratorMessageBox()
        {
            InitializeComponent();
        }

        private AdministratorMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads label, panel and form sizes that
            // only exist once the controls are built.
            InitializeContent(text, buttons, icon);
        }

        /// <summary>
        /// err must not be null, since its Message is read at once.
        /// </summary>
        private AdministratorMessageBox(Exception err)
        {
            // Set before InitializeContent runs, since a non-null value there chooses the
            // detail-panel branch.
            _exception = err;
            // Captured here so the detail view shows the stack of the code that asked for the box,
            // not the stack of the later Detail click.
            _environmentStack = Environment.StackTrace;
            InitializeComponent();
            InitializeContent(err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void InitializeContent(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Set the content
            labelText.Text = text;

            // Any other icon leaves the picture box empty.
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    pictureBoxIcon.BackgroundImage = Resources.error;
                    break;
                case MessageBoxIcon.Question:
                    pictureBoxIcon.BackgroundImage = Resources.question;
                    break;
                case MessageBoxIcon.Information:
                    pictureBoxIcon.BackgroundImage = Resources.information;
                    break;
            }

            // Determine the minimum width required
            int minWidth = 0;
            // Only OK and YesNo set the buttons. Any other value leaves all three visible and the
            // minimum width at 0.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    // Enter presses OK. No CancelButton is set for this case.
                    this.buttonYes.Visible = this.buttonNo.Visible = false;
                    this.buttonOK.Visible = true;
                    this.AcceptButton = this.buttonOK;
                    minWidth = 125;
                    break;
                case MessageBoxButtons.YesNo:
                    this.buttonYes.Visible = this.buttonNo.Visible = true;
                    this.buttonOK.Visible = false;
                    // Enter and Escape both answer No.
                    this.AcceptButton = this.buttonNo;     // Probably anti-climactic to DELETE a TABLE
                    this.CancelButton = this.buttonNo;
                    minWidth = 200;
                    break;
            }

            // Determine the width and height required to fit all of the content
            int totalWidth = this.Width + (this.labelText.PreferredWidth - this.labelText.Width);
            if (totalWidth > 500)
                totalWidth = 500;

            // The floor includes the whole detail panel and its margins, for example 130 + 196 + 3
            // + 10 = 339; the branch below takes off the part that stays hidden.
            int MinHeight = this.MinimumSize.Height + this.tlpDetail.Height + this.tlpDetail.Margin.Top + this.tlpDetail.Margin.Bottom;
            // Same idea for height: the form changes by the gap between the label's preferred and
            // current height, then is raised to the floor.
            int totalHeight = this.Height + (this.labelText.PreferredHeight - this.labelText.Height);
            if (totalHeight < MinHeight)
                totalHeight = MinHeight;

            // Subtract the height and width from yet to be displayed Exception detail panel, if the exception detail panel is not required for this exception
            if (this._exception == null)
            {
                // Only the panel height is removed, not its margins, so a floor of 339 drops to
                // 143 and keeps 13 pixels of margin below the buttons.
                totalHeight -= this.tlpDetail.Height;
                this.tlpDetail.Visible = false;
            }
            else
            {
                // Only the text box height is removed, so the separator and Detail button stay in
                // view. The designer width becomes the minimum so the details have room.
                totalHeight -= this.rtbDetail.Height;
				minWidth = this.Width;
                this.tlpDetail.Visible = true;
                this.buttonDetail.Visible = true;
                this.rtbDetail.Visible = false;
            }

            // Resize the window to fit
            if (totalWidth < minWidth)
                totalWidth = minWidth;

            // The width floor is applied after the 500 cap. So for an exception the designer width
            // wins even when it is wider; otherwise the floor is 125 for OK and 200 for YesNo.
            this.Size = new Size(totalWidth, totalHeight);
        }

        /// <summary>
        /// Used by ShowError, ShowMessage and Prompt. It returns whatever DialogResult the button
        /// handlers set, or the form's close result.
        /// </summary>
        private static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            AdministratorMessageBox mbox = new AdministratorMessageBox(text, buttons, icon);
            // The owner is whichever form of this application is currently active.
            return mbox.ShowDialog(Form.ActiveForm);
        }

        /// <summary>
        /// Unlike the text overload, the caller chooses the owner window.
        /// </summary>
        private static DialogResult Show(IWin32Window parent, Exception err)
        {
            AdministratorMessageBox mbox = new AdministratorMessageBox(err);
            return mbox.ShowDialog(parent);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // This value is what ShowDialog hands back to Show, and the Yes and No handlers work
            // the same way.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void buttonDetail_Click(object sender, EventArgs e)
        {
            // The same button does two things: the first click reveals and fills the details and
            // renames itself Save, and later clicks write them to a file.
            if (this.rtbDetail.Visible)
            {
                // Nothing is written unless Prompt returns true.
                AdministratorFileDialog.BrowseDialog fd = new AdministratorFileDialog.BrowseDialog(string.Empty, string.Empty, AdministratorHost.File.FileType.Log, false);
                if (fd.Prompt(this))
                {
                    // false overwrites any existing file instead of appending to it.
                    using (StreamWriter stWriter = new StreamWriter(fd.FileName, false))
                    {
                        // The file starts with a header line holding the local time it was
                        // written, then a blank line, then the detail text exactly as shown.
                        stWriter.Write("Log file created on ");
                        stWriter.WriteLine(DateTime.Now.ToString());
                        stWriter.WriteLine();
                        stWriter.Write(this.rtbDetail.Text);
                        stWriter.Close();
                    }
                }
            }
            else
            {
                // Making the text box visible is what sends every later click into the save branch
                // above.
                this.buttonDetail.Text = "Save";
                this.rtbDetail.Visible = true;
                // The form grows by the text box height plus its margins, undoing the shrink made
                // in InitializeContent.
                this.Size = new Size(this.Width, this.Height + this.rtbDetail.Height + this.rtbDetail.Margin.Top + this.rtbDetail.Margin.Bottom);
                // Built only once, on the first click. Later saves write this same text, not a
                // fresh trace.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine();
                // Lists the outermost exception first, then each inner one. An exception that was
                // never thrown has no stack trace, so only its message appears.
                for (Exception err = this._exception; err != null; err = err.InnerException)
                {
                    sb.Append("Exception: ");
                    sb.AppendLine(err.Message);
                    sb.Append(err.StackTrace);
                    sb.AppendLine();
                    sb.AppendLine();
                }
                // Appended after every exception in the chain, so the file ends with the stack
                // that was captured when the box was created.
                sb.AppendLine("Current Stack:");
                sb.Append(this._environmentStack);
                sb.AppendLine();
                this.rtbDetail.Text = sb.ToString();
            }
        }

        /// <summary>
        /// The dialog result is discarded. The caller only learns that the box was closed.
        /// </summary>
        public static void ShowException(IWin32Window parent, System.Exception err)
        {
            // Show the message
            AdministratorMessageBox.Show(parent, err);
        }

        /// <summary>
        /// Takes the text path, so the detail panel is hidden and the owner is the active form.
        /// ShowMessage differs only in its icon.
        /// </summary>
        public static void ShowError(string msg)
        {
            // Show the message
            AdministratorMessageBox.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowMessage(string msg)
        {
            // Show the message
            AdministratorMessageBox.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Any answer other than Yes, including closing the window, gives false.
        /// </summary>
        public static bool Prompt(string msg)
        {
            // Show the question
            return AdministratorMessageBox.Show(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// A fixed informational message shown through ShowMessage.
        /// </summary>
        public static void UnderConstruction()
        {
            AdministratorMessageBox.ShowMessage("Under construction");
        }

        /// <summary>
        /// Works without any dialog: it writes the caller's current stack to a fixed file path.
        /// </summary>
        public static void WriteStack()
        {
            // Appends, so traces from earlier calls are kept.
            using (StreamWriter stWriter = new StreamWriter(@"d:\temp\odxadmin.log", true))
            {
                stWriter.WriteLine("Stack Trace: ");
                stWriter.WriteLine(Environment.StackTrace);
                stWriter.WriteLine();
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
        /// Lays out tlpMain in three auto-sized rows: icon and text, the button strip, and the
        /// detail panel. The detail panel holds a separator, the Detail button and a read-only,
        /// non-wrapping text box at least 150 high. InitializeContent relies on the designer values
        /// set here: form minimum height 130, detail panel 196 high with margins 3 and 10, and text
        /// box 155 high.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.pictureBoxIcon = new PictureBox();
            this.labelText = new Label();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.buttonYes = new Button();
            this.buttonNo = new Button();
            this.buttonOK = new Button();
            this.tlpDetail = new TableLayoutPanel();
            this.buttonDetail = new Button();
            this.rtbDetail = new RichTextBox();
            this.lineSeparator = new AdministratorLine();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tlpDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tlpMain.Controls.Add(this.tlpDetail, 0, 2);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new Padding(15);
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.Size = new Size(374, 326);
            this.tlpMain.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pictureBoxIcon, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelText, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(18, 18);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(338, 46);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBoxIcon.Location = new Point(3, 3);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new Size(32, 32);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Dock = DockStyle.Fill;
            this.labelText.Location = new Point(41, 0);
            this.labelText.Name = "labelText";
            this.labelText.Padding = new Padding(10, 3, 0, 3);
            this.labelText.Size = new Size(294, 46);
            this.labelText.TabIndex = 1;
            this.labelText.UseMnemonic = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.buttonYes, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonNo, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonOK, 2, 0);
            this.tableLayoutPanel3.Location = new Point(65, 70);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(243, 29);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new Point(3, 3);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(75, 23);
            this.buttonYes.TabIndex = 0;
            this.buttonYes.Text = "Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.Location = new Point(84, 3);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(75, 23);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "No";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top;
            this.buttonOK.Location = new Point(165, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // tlpDetail
            // 
            this.tlpDetail.AutoSize = true;
            this.tlpDetail.ColumnCount = 2;
            this.tlpDetail.ColumnStyles.Add(new ColumnStyle());
            this.tlpDetail.ColumnStyles.Add(new ColumnStyle());
            this.tlpDetail.Controls.Add(this.lineSeparator, 0, 0);
            this.tlpDetail.Controls.Add(this.buttonDetail, 0, 1);
            this.tlpDetail.Controls.Add(this.rtbDetail, 0, 2);
            this.tlpDetail.Dock = DockStyle.Fill;
            this.tlpDetail.Location = new Point(18, 105);
            this.tlpDetail.Margin = new Padding(3, 3, 3, 10);
            this.tlpDetail.Name = "tlpDetail";
            this.tlpDetail.RowCount = 3;
            this.tlpDetail.RowStyles.Add(new RowStyle());
            this.tlpDetail.RowStyles.Add(new RowStyle());
            this.tlpDetail.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpDetail.Size = new Size(338, 196);
            this.tlpDetail.TabIndex = 4;
            // 
            // buttonDetail
            // 
            this.buttonDetail.Location = new Point(3, 9);
            this.buttonDetail.Name = "buttonDetail";
            this.buttonDetail.Size = new Size(75, 23);
            this.buttonDetail.TabIndex = 2;
            this.buttonDetail.Text = "Detail";
            this.buttonDetail.UseVisualStyleBackColor = true;
            this.buttonDetail.Click += new EventHandler(this.buttonDetail_Click);
            // 
            // rtbDetail
            // 
            this.rtbDetail.BackColor = SystemColors.Window;
            this.rtbDetail.BorderStyle = BorderStyle.FixedSingle;
            this.tlpDetail.SetColumnSpan(this.rtbDetail, 2);
            this.rtbDetail.Dock = DockStyle.Fill;
            this.rtbDetail.Location = new Point(3, 38);
            this.rtbDetail.MinimumSize = new Size(4, 150);
            this.rtbDetail.Name = "rtbDetail";
            this.rtbDetail.ReadOnly = true;
            this.rtbDetail.Size = new Size(332, 155);
            this.rtbDetail.TabIndex = 3;
            this.rtbDetail.Text = "";
            this.rtbDetail.WordWrap = false;
            // 
            // lineSeparator
            // 
            this.lineSeparator.AutoSize = true;
            this.tlpDetail.SetColumnSpan(this.lineSeparator, 2);
            this.lineSeparator.Dock = DockStyle.Fill;
            this.lineSeparator.Location = new Point(3, 3);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new Size(332, 1);
            this.lineSeparator.TabIndex = 5;
            this.lineSeparator.TabStop = false;
            // 
            // AdministratorMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(374, 326);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new Size(6, 130);
            this.Name = "AdministratorMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Welnetix Administrator";
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tlpDetail.ResumeLayout(false);
            this.tlpDetail.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Nested Class
        /// <summary>
        /// A TextBox that can report its line count.
        /// </summary>
        public class TextMessage : TextBox
        {
            /// <summary>
            /// Each read sends a message to the control's window, so the count reflects the text
            /// and width at that moment.
            /// </summary>
            public int NumberOfLines
            {
                get
                {
                    //use Windows API to check the number of lines in the selection
                    const int EM_GETLINECOUNT = 186;
                    // Reading Handle creates the window handle if it does not exist yet. The
                    // message asks for the line count of the whole text.
                    Message msg = Message.Create(this.Handle, EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero);
                    // Goes straight to the default window procedure, which returns the count in
                    // the message result.
                    this.DefWndProc(ref msg);
                    // The count comes back in the message result and is returned as an int.
                    return msg.Result.ToInt32();
                }
            }
        }
        #endregion
    }
}
