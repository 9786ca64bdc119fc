namespace Welnetix.OmniSearch.Windows
{
    partial class OmniSearchPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.llNewConnection = new System.Windows.Forms.LinkLabel();
            this.cbConnection = new System.Windows.Forms.ComboBox();
            this.labelConnection = new System.Windows.Forms.Label();
            this.btnSql = new System.Windows.Forms.Button();
            this.btnPower = new System.Windows.Forms.Button();
            this.btnActive = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.00001F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(590, 270);
            this.tlpMain.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.label4, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.label3, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.label2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.llNewConnection, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbConnection, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelConnection, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnSql, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.btnPower, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.btnActive, 0, 2);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(69, 50);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(452, 169);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label4, 2);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(107, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(342, 39);
            this.label4.TabIndex = 8;
            this.label4.Text = "Create a SQL query";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label3, 2);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(107, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(342, 39);
            this.label3.TabIndex = 6;
            this.label3.Text = "Create a Power Search query";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label2, 2);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(107, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(342, 39);
            this.label2.TabIndex = 4;
            this.label2.Text = "Create an Active Count query";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // llNewConnection
            // 
            this.llNewConnection.AutoSize = true;
            this.llNewConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llNewConnection.Location = new System.Drawing.Point(363, 0);
            this.llNewConnection.Name = "llNewConnection";
            this.llNewConnection.Size = new System.Drawing.Size(86, 27);
            this.llNewConnection.TabIndex = 2;
            this.llNewConnection.TabStop = true;
            this.llNewConnection.Text = "New Connection";
            this.llNewConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llNewConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llNewConnection_LinkClicked);
            // 
            // cbConnection
            // 
            this.cbConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConnection.FormattingEnabled = true;
            this.cbConnection.Location = new System.Drawing.Point(107, 3);
            this.cbConnection.Name = "cbConnection";
            this.cbConnection.Size = new System.Drawing.Size(250, 21);
            this.cbConnection.TabIndex = 1;
            // 
            // labelConnection
            // 
            this.labelConnection.AutoSize = true;
            this.labelConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelConnection.Location = new System.Drawing.Point(3, 0);
            this.labelConnection.Name = "labelConnection";
            this.labelConnection.Size = new System.Drawing.Size(98, 27);
            this.labelConnection.TabIndex = 0;
            this.labelConnection.Text = "Current Connection";
            this.labelConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSql
            // 
            this.btnSql.Location = new System.Drawing.Point(8, 138);
            this.btnSql.Margin = new System.Windows.Forms.Padding(8);
            this.btnSql.Name = "btnSql";
            this.btnSql.Size = new System.Drawing.Size(80, 23);
            this.btnSql.TabIndex = 7;
            this.btnSql.Text = "&SQL";
            this.btnSql.UseVisualStyleBackColor = true;
            this.btnSql.Click += new System.EventHandler(this.btnSql_Click);
            // 
            // btnPower
            // 
            this.btnPower.Location = new System.Drawing.Point(8, 99);
            this.btnPower.Margin = new System.Windows.Forms.Padding(8);
            this.btnPower.Name = "btnPower";
            this.btnPower.Size = new System.Drawing.Size(80, 23);
            this.btnPower.TabIndex = 5;
            this.btnPower.Text = "&PowerSearch";
            this.btnPower.UseVisualStyleBackColor = true;
            this.btnPower.Click += new System.EventHandler(this.btnPower_Click);
            // 
            // btnActive
            // 
            this.btnActive.Location = new System.Drawing.Point(8, 60);
            this.btnActive.Margin = new System.Windows.Forms.Padding(8);
            this.btnActive.Name = "btnActive";
            this.btnActive.Size = new System.Drawing.Size(80, 23);
            this.btnActive.TabIndex = 3;
            this.btnActive.Text = "&ActiveCount";
            this.btnActive.UseVisualStyleBackColor = true;
            this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
            // 
            // OmniSearchPage
            // 
            this.Controls.Add(this.tlpMain);
            this.Name = "OmniSearchPage";
            this.Size = new System.Drawing.Size(590, 270);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label labelConnection;
        private System.Windows.Forms.ComboBox cbConnection;
        private System.Windows.Forms.LinkLabel llNewConnection;
        private System.Windows.Forms.Button btnActive;
        private System.Windows.Forms.Button btnPower;
        private System.Windows.Forms.Button btnSql;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
