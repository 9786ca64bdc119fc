/*
 * Provides a WinForms page, built on WelnetixPage, that lays out editing controls for one table:
 * name, a second name field, role, filenames, SQL, type, and column and row delimiters. The
 * constructor builds the controls, and InitializePage then stores the error list and the table by
 * calling RefreshPage. RefreshPage only keeps the table reference, and neither method reads or
 * writes any control.
 */
using Welnetix.OmniAccess.EA;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
    public class WelnetixPageTableGeneral : WelnetixPage
    {
        /// <summary>
        /// Holds the table from the last RefreshPage call, and stays null until InitializePage or
        /// RefreshPage runs.
        /// </summary>
        private tablesTypeTable _table;

        public WelnetixPageTableGeneral()
        {
            InitializeComponent();
        }

        //-----------------------------------------------------------------------------------------
        // Public
        //-----------------------------------------------------------------------------------------
        public void InitializePage(tablesTypeTable tbl, WelnetixErrorList errorList)
        {
            // _errorList is inherited from WelnetixPage; it is set before RefreshPage so the page
            // holds both once this returns.
            _errorList = errorList;

            // Storing the table through RefreshPage means the first load and later refreshes take
            // one path.
            RefreshPage(tbl);
        }
        /// <summary>
        /// Replaces the stored reference without copying it, so passing null clears it.
        /// </summary>
        public void RefreshPage(tablesTypeTable table)
        {
            _table = table;
        }

        #region Windows Designer Generated Code

        /// <summary>
        /// InitializeComponent never assigns components, so the null check is what keeps this from
        /// throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four-column grid pairs each label with a field, and the two 50% columns split spare
        /// width. The seventh row takes the remaining height. The radio buttons share
        /// tableLayoutPanel8, so WinForms lets only one be checked at a time.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            labelDbms = new System.Windows.Forms.Label();
            labelFilenames = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            labelType = new System.Windows.Forms.Label();
            labelDelimiter = new System.Windows.Forms.Label();
            textBoxName = new System.Windows.Forms.TextBox();
            textBoxDbms = new System.Windows.Forms.TextBox();
            comboBoxRole = new System.Windows.Forms.ComboBox();
            textBoxFilenames = new System.Windows.Forms.TextBox();
            comboBoxType = new System.Windows.Forms.ComboBox();
            tlpDelimiter = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            textBoxColDelimiter = new System.Windows.Forms.TextBox();
            radioButtonOther = new System.Windows.Forms.RadioButton();
            radioButtonTab = new System.Windows.Forms.RadioButton();
            radioButtonComma = new System.Windows.Forms.RadioButton();
            radioButtonSemicolon = new System.Windows.Forms.RadioButton();
            radioButtonSpace = new System.Windows.Forms.RadioButton();
            label7 = new System.Windows.Forms.Label();
            tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            textBoxRowDelimiter = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            labelSql = new System.Windows.Forms.Label();
            textBoxSql = new System.Windows.Forms.TextBox();
            tableLayoutPanel1.SuspendLayout();
            tlpDelimiter.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(labelDbms, 2, 0);
            tableLayoutPanel1.Controls.Add(labelFilenames, 0, 2);
            tableLayoutPanel1.Controls.Add(label4, 0, 1);
            tableLayoutPanel1.Controls.Add(labelType, 0, 4);
            tableLayoutPanel1.Controls.Add(labelDelimiter, 0, 5);
            tableLayoutPanel1.Controls.Add(textBoxName, 1, 0);
            tableLayoutPanel1.Controls.Add(textBoxDbms, 3, 0);
            tableLayoutPanel1.Controls.Add(comboBoxRole, 1, 1);
            tableLayoutPanel1.Controls.Add(textBoxFilenames, 1, 2);
            tableLayoutPanel1.Controls.Add(comboBoxType, 1, 4);
            tableLayoutPanel1.Controls.Add(tlpDelimiter, 1, 5);
            tableLayoutPanel1.Controls.Add(labelSql, 0, 3);
            tableLayoutPanel1.Controls.Add(textBoxSql, 1, 3);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(565, 279);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(54, 26);
            label1.TabIndex = 0;
            label1.Text = "Name";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDbms
            // 
            labelDbms.AutoSize = true;
            labelDbms.Dock = System.Windows.Forms.DockStyle.Fill;
            labelDbms.Location = new System.Drawing.Point(275, 0);
            labelDbms.Name = "labelDbms";
            labelDbms.Size = new System.Drawing.Size(75, 26);
            labelDbms.TabIndex = 1;
            labelDbms.Text = "<dbms> Name";
            labelDbms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFilenames
            // 
            labelFilenames.AutoSize = true;
            labelFilenames.Dock = System.Windows.Forms.DockStyle.Fill;
            labelFilenames.Location = new System.Drawing.Point(3, 56);
            labelFilenames.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            labelFilenames.Name = "labelFilenames";
            labelFilenames.Size = new System.Drawing.Size(54, 63);
            labelFilenames.TabIndex = 2;
            labelFilenames.Text = "Filenames";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = System.Windows.Forms.DockStyle.Fill;
            label4.Location = new System.Drawing.Point(3, 26);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(54, 27);
            label4.TabIndex = 3;
            label4.Text = "Role";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelType
            // 
            labelType.AutoSize = true;
            labelType.Dock = System.Windows.Forms.DockStyle.Fill;
            labelType.Location = new System.Drawing.Point(3, 185);
            labelType.Name = "labelType";
            labelType.Size = new System.Drawing.Size(54, 27);
            labelType.TabIndex = 4;
            labelType.Text = "Type";
            labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDelimiter
            // 
            labelDelimiter.AutoSize = true;
            labelDelimiter.Dock = System.Windows.Forms.DockStyle.Fill;
            labelDelimiter.Location = new System.Drawing.Point(3, 212);
            labelDelimiter.Name = "labelDelimiter";
            labelDelimiter.Size = new System.Drawing.Size(54, 40);
            labelDelimiter.TabIndex = 5;
            labelDelimiter.Text = "Delimiter";
            labelDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxName
            // 
            textBoxName.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxName.Location = new System.Drawing.Point(63, 3);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(206, 20);
            textBoxName.TabIndex = 6;
            // 
            // textBoxDbms
            // 
            textBoxDbms.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxDbms.Location = new System.Drawing.Point(356, 3);
            textBoxDbms.Name = "textBoxDbms";
            textBoxDbms.Size = new System.Drawing.Size(206, 20);
            textBoxDbms.TabIndex = 7;
            // 
            // comboBoxRole
            // 
            comboBoxRole.Dock = System.Windows.Forms.DockStyle.Fill;
            comboBoxRole.FormattingEnabled = true;
            comboBoxRole.Location = new System.Drawing.Point(63, 29);
            comboBoxRole.Name = "comboBoxRole";
            comboBoxRole.Size = new System.Drawing.Size(206, 21);
            comboBoxRole.TabIndex = 8;
            // 
            // textBoxFilenames
            // 
            tableLayoutPanel1.SetColumnSpan(textBoxFilenames, 3);
            textBoxFilenames.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxFilenames.Location = new System.Drawing.Point(63, 56);
            textBoxFilenames.Multiline = true;
            textBoxFilenames.Name = "textBoxFilenames";
            textBoxFilenames.Size = new System.Drawing.Size(499, 60);
            textBoxFilenames.TabIndex = 9;
            // 
            // comboBoxType
            // 
            comboBoxType.Dock = System.Windows.Forms.DockStyle.Fill;
            comboBoxType.FormattingEnabled = true;
            comboBoxType.Location = new System.Drawing.Point(63, 188);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Size = new System.Drawing.Size(206, 21);
            comboBoxType.TabIndex = 10;
            // 
            // tlpDelimiter
            // 
            tlpDelimiter.AutoSize = true;
            tlpDelimiter.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            tlpDelimiter.ColumnCount = 2;
            tableLayoutPanel1.SetColumnSpan(tlpDelimiter, 3);
            tlpDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpDelimiter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpDelimiter.Controls.Add(tableLayoutPanel8, 0, 0);
            tlpDelimiter.Controls.Add(tableLayoutPanel7, 1, 0);
            tlpDelimiter.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDelimiter.Location = new System.Drawing.Point(63, 215);
            tlpDelimiter.Name = "tlpDelimiter";
            tlpDelimiter.RowCount = 1;
            tlpDelimiter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpDelimiter.Size = new System.Drawing.Size(499, 34);
            tlpDelimiter.TabIndex = 11;
            // 
            // tableLayoutPanel8
            // 
            tableLayoutPanel8.AutoSize = true;
            tableLayoutPanel8.ColumnCount = 8;
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel8.Controls.Add(textBoxColDelimiter, 6, 0);
            tableLayoutPanel8.Controls.Add(radioButtonOther, 5, 0);
            tableLayoutPanel8.Controls.Add(radioButtonTab, 1, 0);
            tableLayoutPanel8.Controls.Add(radioButtonComma, 2, 0);
            tableLayoutPanel8.Controls.Add(radioButtonSemicolon, 3, 0);
            tableLayoutPanel8.Controls.Add(radioButtonSpace, 4, 0);
            tableLayoutPanel8.Controls.Add(label7, 0, 0);
            tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel8.Location = new System.Drawing.Point(1, 1);
            tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 1;
            tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel8.Size = new System.Drawing.Size(397, 32);
            tableLayoutPanel8.TabIndex = 1;
            // 
            // textBoxColDelimiter
            // 
            textBoxColDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxColDelimiter.Location = new System.Drawing.Point(363, 5);
            textBoxColDelimiter.Margin = new System.Windows.Forms.Padding(0, 1, 3, 3);
            textBoxColDelimiter.Name = "textBoxColDelimiter";
            textBoxColDelimiter.Size = new System.Drawing.Size(31, 20);
            textBoxColDelimiter.TabIndex = 2;
            // 
            // radioButtonOther
            // 
            radioButtonOther.AutoSize = true;
            radioButtonOther.Dock = System.Windows.Forms.DockStyle.Fill;
            radioButtonOther.Location = new System.Drawing.Point(312, 3);
            radioButtonOther.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            radioButtonOther.Name = "radioButtonOther";
            radioButtonOther.Size = new System.Drawing.Size(51, 26);
            radioButtonOther.TabIndex = 6;
            radioButtonOther.Text = "Other";
            radioButtonOther.UseVisualStyleBackColor = true;
            // 
            // radioButtonTab
            // 
            radioButtonTab.AutoSize = true;
            radioButtonTab.Dock = System.Windows.Forms.DockStyle.Fill;
            radioButtonTab.Location = new System.Drawing.Point(54, 3);
            radioButtonTab.Name = "radioButtonTab";
            radioButtonTab.Size = new System.Drawing.Size(44, 26);
            radioButtonTab.TabIndex = 2;
            radioButtonTab.Text = "Tab";
            radioButtonTab.UseVisualStyleBackColor = true;
            // 
            // radioButtonComma
            // 
            radioButtonComma.AutoSize = true;
            radioButtonComma.Dock = System.Windows.Forms.DockStyle.Fill;
            radioButtonComma.Location = new System.Drawing.Point(104, 3);
            radioButtonComma.Name = "radioButtonComma";
            radioButtonComma.Size = new System.Drawing.Size(60, 26);
            radioButtonComma.TabIndex = 3;
            radioButtonComma.Text = "Comma";
            radioButtonComma.UseVisualStyleBackColor = true;
            // 
            // radioButtonSemicolon
            // 
            radioButtonSemicolon.AutoSize = true;
            radioButtonSemicolon.Dock = System.Windows.Forms.DockStyle.Fill;
            radioButtonSemicolon.Location = new System.Drawing.Point(170, 3);
            radioButtonSemicolon.Name = "radioButtonSemicolon";
            radioButtonSemicolon.Size = new System.Drawing.Size(74, 26);
            radioButtonSemicolon.TabIndex = 4;
            radioButtonSemicolon.Text = "Semicolon";
            radioButtonSemicolon.UseVisualStyleBackColor = true;
            // 
            // radioButtonSpace
            // 
            radioButtonSpace.AutoSize = true;
            radioButtonSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            radioButtonSpace.Location = new System.Drawing.Point(250, 3);
            radioButtonSpace.Name = "radioButtonSpace";
            radioButtonSpace.Size = new System.Drawing.Size(56, 26);
            radioButtonSpace.TabIndex = 5;
            radioButtonSpace.Text = "Space";
            radioButtonSpace.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = System.Windows.Forms.DockStyle.Fill;
            label7.Location = new System.Drawing.Point(3, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(45, 32);
            label7.TabIndex = 1;
            label7.Text = "Column:";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.AutoSize = true;
            tableLayoutPanel7.ColumnCount = 3;
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel7.Controls.Add(textBoxRowDelimiter, 1, 0);
            tableLayoutPanel7.Controls.Add(label8, 0, 0);
            tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel7.Location = new System.Drawing.Point(402, 4);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel7.Size = new System.Drawing.Size(93, 26);
            tableLayoutPanel7.TabIndex = 12;
            // 
            // textBoxRowDelimiter
            // 
            textBoxRowDelimiter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            textBoxRowDelimiter.Location = new System.Drawing.Point(41, 3);
            textBoxRowDelimiter.Name = "textBoxRowDelimiter";
            textBoxRowDelimiter.Size = new System.Drawing.Size(46, 20);
            textBoxRowDelimiter.TabIndex = 1;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Dock = System.Windows.Forms.DockStyle.Fill;
            label8.Location = new System.Drawing.Point(3, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(32, 26);
            label8.TabIndex = 0;
            label8.Text = "Row:";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSql
            // 
            labelSql.AutoSize = true;
            labelSql.Dock = System.Windows.Forms.DockStyle.Fill;
            labelSql.Location = new System.Drawing.Point(3, 122);
            labelSql.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            labelSql.Name = "labelSql";
            labelSql.Size = new System.Drawing.Size(54, 63);
            labelSql.TabIndex = 12;
            labelSql.Text = "SQL";
            // 
            // textBoxSql
            // 
            tableLayoutPanel1.SetColumnSpan(textBoxSql, 3);
            textBoxSql.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxSql.Location = new System.Drawing.Point(63, 122);
            textBoxSql.Multiline = true;
            textBoxSql.Name = "textBoxSql";
            textBoxSql.Size = new System.Drawing.Size(499, 60);
            textBoxSql.TabIndex = 13;
            // 
            // WelnetixPageTableGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tableLayoutPanel1);
            this.Name = "WelnetixPageTableGeneral";
            this.Size = new System.Drawing.Size(565, 279);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tlpDelimiter.ResumeLayout(false);
            tlpDelimiter.PerformLayout();
            tableLayoutPanel8.ResumeLayout(false);
            tableLayoutPanel8.PerformLayout();
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDbms;
        private System.Windows.Forms.Label labelFilenames;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelDelimiter;

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxDbms;
        private System.Windows.Forms.ComboBox comboBoxRole;
        private System.Windows.Forms.TextBox textBoxFilenames;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.TableLayoutPanel tlpDelimiter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TextBox textBoxColDelimiter;
        private System.Windows.Forms.RadioButton radioButtonOther;
        private System.Windows.Forms.RadioButton radioButtonTab;
        private System.Windows.Forms.RadioButton radioButtonComma;
        private System.Windows.Forms.RadioButton radioButtonSemicolon;
        private System.Windows.Forms.RadioButton radioButtonSpace;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TextBox textBoxRowDelimiter;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelSql;
        private System.Windows.Forms.TextBox textBoxSql;
    }
}
