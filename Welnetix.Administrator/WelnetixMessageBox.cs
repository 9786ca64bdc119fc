/*
 * Shows the application's modal message, prompt and error dialogs, each built by a static helper
 * and owned by the active form. Every helper goes through the main constructor, which sets the
 * caption, text, icon and buttons, and removes the detail panel's height from the form. The
 * exception constructor adds an F1 handler on OK that reveals that panel. Its link first fills a
 * read-only box with the exception chain and any log files the messages name, and on a later click
 * saves that text to a file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    internal class WelnetixMessageBox : WelnetixDialog
    {
        private const string ERROR_CAPTION = "Welnetix Administrator Error";
        private const string MESSAGE_CAPTION = "Welnetix Administrator";
        /// <summary>
        /// Set only by the exception constructor; the detail text walks its InnerException chain.
        /// </summary>
        private Exception _exception;
        /// <summary>
        /// Captured when the dialog is built, so it is the stack of the code that called Error, not
        /// where the exception was thrown; it is printed only when no exception is held.
        /// </summary>
        private string _environmentStack;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tableLayoutPanel2;
        private PictureBox pictureBoxIcon;
        private TableLayoutPanel tableLayoutPanel3;
        private Button buttonOK;
        private Button buttonCancel;
        private RichTextBox rtbDetail;
        private TableLayoutPanel tlpDetail;
        private LinkLabel llDetail;
        private RichTextBox labelText;
        private Line line1;

        public static void Error(Exception ex)
        {
            new WelnetixMessageBox(ex).ShowDialog(ActiveForm);
        }

        /// <summary>
        /// The format string is parsed by string.Format, so literal braces in caller text must be
        /// doubled or passed in as an argument.
        /// </summary>
        public static void Error(string format, params object[] args)
        {
            new WelnetixMessageBox(ERROR_CAPTION, string.Format(format, args),
                MessageBoxIcon.Error, MessageBoxButtons.OK).ShowDialog(ActiveForm);
        }

        public static void Info(string format, params object[] args)
        {
            new WelnetixMessageBox(MESSAGE_CAPTION, string.Format(format, args),
                MessageBoxIcon.Information, MessageBoxButtons.OK).ShowDialog(ActiveForm);
        }

        /// <summary>
        /// True only for DialogResult.OK; Cancel, or any other way the dialog closes, gives false.
        /// </summary>
        public static bool Prompt(string caption, string format, params object[] args)
        {
            return new WelnetixMessageBox(caption, string.Format(format, args),
                MessageBoxIcon.Question, MessageBoxButtons.OKCancel).ShowDialog(ActiveForm) == DialogResult.OK;
        }

        /// <summary>
        /// The name is passed as a format argument, so braces in it are shown as written: "{x}"
        /// gives "Do you want to delete {x}?".
        /// </summary>
        public static bool ConfirmDelete(string message)
        {
            return Prompt("Confirm Delete", "Do you want to delete {0}?", message);
        }

        /// <summary>
        /// Chains to the main constructor first, so the controls exist and the detail panel is
        /// already collapsed before the F1 handler is attached.
        /// </summary>
        private WelnetixMessageBox(Exception ex)
            : this(ERROR_CAPTION, WelnetixMethod.FormatOdbcException(ex), MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK)
        {
            _exception = ex;
            _environmentStack = Environment.StackTrace;

            // Replaces the FixedDialog border set in InitializeComponent.
            FormBorderStyle = FormBorderStyle.FixedSingle;

            // F1 while OK has focus shows the detail panel (separator and Details link; the text
            // box stays hidden) and adds back the height the main constructor removed; suppressing
            // the keypress stops F1 from being handled further.
            buttonOK.KeyDown += (s, a) =>
            {
                if (a.KeyCode == Keys.F1)
                {
                    tlpDetail.Visible = true;
                    Height += tlpDetail.Height;
                    a.SuppressKeyPress = true;
                }
            };
        }

        private WelnetixMessageBox(string caption, string text, MessageBoxIcon icon, System.Windows.Forms.MessageBoxButtons buttons)
        {
            InitializeComponent();
            InitializeFont();

            Text = caption;
            labelText.Text = text;

            // In MessageBoxIcon, Error is the same value as Hand and Information the same as
            // Asterisk, so these cases cover Error, Question and Information; any other icon
            // leaves the picture blank.
            switch (icon)
            {
                case System.Windows.Forms.MessageBoxIcon.Hand:
                    pictureBoxIcon.BackgroundImage = SystemIcons.Error.ToBitmap();
                    break;
                case System.Windows.Forms.MessageBoxIcon.Question:
                    pictureBoxIcon.BackgroundImage = SystemIcons.Question.ToBitmap();
                    break;
                case System.Windows.Forms.MessageBoxIcon.Asterisk:
                    pictureBoxIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
                    break;
            }
            // Only OKCancel shows Cancel; every other value, YesNo included, shows OK alone.
            switch (buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    buttonOK.Visible = buttonCancel.Visible = true;
                    break;

                default:
                    buttonCancel.Visible = false;
                    buttonOK.Visible = true;
                    break;
            }
            // The link handler uses rtbDetail.Visible to choose between filling the box and saving
            // it.
            tlpDetail.Visible = rtbDetail.Visible = false;

            // The designer size includes the detail panel, so its height is taken off here and
            // added back when F1 reveals it.
            Height -= tlpDetail.Height;

            labelText.ContextMenu = new ContextMenu();
            labelText.ContextMenu.MenuItems.Add("Copy", (s, a) =>
            {
                CopyText(labelText);
            });

            rtbDetail.ContextMenu = new ContextMenu();
            rtbDetail.ContextMenu.MenuItems.Add("Copy", (s, a) =>
            {
                CopyText(rtbDetail);
            });
        }

        /// <summary>
        /// Copies the selection, or the whole text when the selection is empty or whitespace; the
        /// full text then stays selected.
        /// </summary>
        private void CopyText(RichTextBox rtb)
        {
            if (string.IsNullOrWhiteSpace(rtb.SelectedText))
            {
                rtb.SelectAll();
            }
            rtb.Copy();
        }

        #region event handlers
        private void llDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (rtbDetail.Visible)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.OverwritePrompt = true;
                dlg.AddExtension = true;
                dlg.Filter = "Log File (*.log)|*.log|All Files (*.*)|*.*";
                dlg.DefaultExt = "log";
                dlg.Title = "Browse Log File";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Passing false overwrites an existing file; OverwritePrompt has already asked
                    // about that.
                    using (StreamWriter sw = new StreamWriter(dlg.FileName, false))
                    {
                        sw.Write("Log file created on ");
                        sw.WriteLine(DateTime.Now.ToString());
                        sw.WriteLine();

                        foreach (string line in rtbDetail.Lines)
                        {
                            sw.WriteLine(line);
                        }
                    }
                }
            }
            else
            {
                llDetail.Text = "Save";
                rtbDetail.Visible = true;
                Size = new Size(Width, Height + rtbDetail.Height + rtbDetail.Margin.Vertical);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.Collections.Generic.List<string> logFiles = new System.Collections.Generic.List<string>();
                // Goes from the outer exception inward, one block per level: heading, message,
                // stack trace, blank line.
                for (Exception ex = _exception; ex != null; ex = ex.InnerException)
                {
                    string text = WelnetixMethod.FormatOdbcException(ex);

                    // A message containing "(see file X for details)" names a log; the path starts
                    // 10 characters after the marker, the length of "(see file ", so "... (see
                    // file a.log for details)" gives "a.log".
                    int logIndex = text.IndexOf("(see file ");
                    if (logIndex >= 0)
                    {
                        int logEnd = text.IndexOf(" for details)", logIndex);
                        string logFile = text.Substring(logIndex + 10, logEnd - logIndex - 10);

                        logFiles.Add(logFile);
                    }

                    sb.Append("Exception:");
                    sb.AppendLine();
                    sb.AppendLine(text);
                    sb.Append(ex.StackTrace);
                    sb.AppendLine();
                    sb.AppendLine();
                }
                // Log contents come after all exception blocks, each line indented three spaces;
                // paths that do not exist are skipped, and a path named twice is read twice.
                foreach (string item in logFiles)
                {
                    if (File.Exists(item))
                    {
                        using (StreamReader sr = new StreamReader(item))
                        {
                            sb.Append(item);
                            sb.AppendLine(":");
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                sb.Append("   ");
                                sb.AppendLine(line);
                            }
                            sb.AppendLine();
                        }
                    }
                }
                if (_exception == null)
                {
                    sb.AppendLine("Current Stack:");
                    sb.Append(_environmentStack);
                    sb.AppendLine();
                }
                rtbDetail.Text = sb.ToString();

                ActiveControl = buttonOK;
            }
        }

        /// <summary>
        /// Sets the message box to its content height plus 5 pixels so it fits the text.
        /// </summary>
        private void labelText_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            ((RichTextBox)sender).Height = e.NewRectangle.Height + 5;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Centers on the owner once shown, after the constructors have changed the height.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CenterToParent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// tlpMain stacks the icon-and-message row, the right-anchored button row and the detail
        /// panel, which holds the separator, the Details link and the read-only, non-wrapping
        /// detail box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelnetixMessageBox));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tlpDetail = new System.Windows.Forms.TableLayoutPanel();
            this.rtbDetail = new System.Windows.Forms.RichTextBox();
            this.llDetail = new System.Windows.Forms.LinkLabel();
            this.line1 = new Line();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tlpDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tlpMain.Controls.Add(this.tlpDetail, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(346, 352);
            this.tlpMain.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pictureBoxIcon, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelText, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(340, 70);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxIcon.Location = new System.Drawing.Point(15, 19);
            this.pictureBoxIcon.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.TabIndex = 0;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelText.BackColor = System.Drawing.SystemColors.Control;
            this.labelText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labelText.Location = new System.Drawing.Point(54, 5);
            this.labelText.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(278, 60);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "";
            this.labelText.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.labelText_ContentsResized);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.buttonOK, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonCancel, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(174, 76);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(162, 26);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(3, 3);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(84, 3);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tlpDetail
            // 
            this.tlpDetail.AutoSize = true;
            this.tlpDetail.ColumnCount = 1;
            this.tlpDetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDetail.Controls.Add(this.rtbDetail, 0, 2);
            this.tlpDetail.Controls.Add(this.llDetail, 0, 1);
            this.tlpDetail.Controls.Add(this.line1, 0, 0);
            this.tlpDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDetail.Location = new System.Drawing.Point(3, 105);
            this.tlpDetail.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.tlpDetail.Name = "tlpDetail";
            this.tlpDetail.RowCount = 3;
            this.tlpDetail.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDetail.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDetail.Size = new System.Drawing.Size(340, 237);
            this.tlpDetail.TabIndex = 1;
            // 
            // rtbDetail
            // 
            this.rtbDetail.BackColor = System.Drawing.SystemColors.Window;
            this.rtbDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbDetail.Location = new System.Drawing.Point(3, 23);
            this.rtbDetail.MinimumSize = new System.Drawing.Size(4, 125);
            this.rtbDetail.Name = "rtbDetail";
            this.rtbDetail.ReadOnly = true;
            this.rtbDetail.Size = new System.Drawing.Size(334, 211);
            this.rtbDetail.TabIndex = 1;
            this.rtbDetail.Text = "";
            this.rtbDetail.WordWrap = false;
            // 
            // llDetail
            // 
            this.llDetail.AutoSize = true;
            this.llDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llDetail.Location = new System.Drawing.Point(3, 7);
            this.llDetail.Name = "llDetail";
            this.llDetail.Size = new System.Drawing.Size(334, 13);
            this.llDetail.TabIndex = 0;
            this.llDetail.TabStop = true;
            this.llDetail.Text = "Details";
            this.llDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDetail_LinkClicked);
            // 
            // line1
            // 
            this.line1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.line1.Location = new System.Drawing.Point(3, 3);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(334, 1);
            this.line1.TabIndex = 2;
            // 
            // WelnetixMessageBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(346, 352);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 130);
            this.Name = "WelnetixMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tlpDetail.ResumeLayout(false);
            this.tlpDetail.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// A one-pixel rule along the top edge in ControlDark. It is not selectable, so tabbing
        /// skips it, and it repaints on resize because the line spans the current width.
        /// </summary>
        private class Line : Control
        {
            public Line()
            {
                SetStyle(ControlStyles.Selectable, false);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                Refresh();
            }
        }
    }
}
