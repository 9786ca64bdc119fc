namespace Welnetix.Administrator.Panels
{
    partial class WelnetixPageTable
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelTable = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDbmsName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxTableName = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageColumns = new System.Windows.Forms.TabPage();
            this.pageColumns = new Welnetix.Administrator.Panels.WelnetixPageColumns();
            this.tabPageConstraints = new System.Windows.Forms.TabPage();
            this.pageConstraints = new Welnetix.Administrator.Panels.WelnetixPageConstraints();
            this.tabPageDbmsIndexes = new System.Windows.Forms.TabPage();
            this.pageNativeIndexes = new Welnetix.Administrator.Panels.WelnetixPageNativeIndexes();
            this.tabPageIndexes = new System.Windows.Forms.TabPage();
            this.pageIndexes = new Welnetix.Administrator.Panels.WelnetixPageIndexes();
            this.tabPagePrejoined = new System.Windows.Forms.TabPage();
            this.pagePrejoinedTables = new Welnetix.Administrator.Panels.WelnetixPagePrejoinedTables();
            this.tabPagePartition = new System.Windows.Forms.TabPage();
            this.pagePartitionTables = new Welnetix.Administrator.Panels.WelnetixPagePartitionTables();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanelTable.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageColumns.SuspendLayout();
            this.tabPageConstraints.SuspendLayout();
            this.tabPageDbmsIndexes.SuspendLayout();
            this.tabPageIndexes.SuspendLayout();
            this.tabPagePrejoined.SuspendLayout();
            this.tabPagePartition.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanelTable, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.tabControl, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(538, 410);
            this.tableLayoutPanel4.TabIndex = 7;
            // 
            // tableLayoutPanelTable
            // 
            this.tableLayoutPanelTable.AutoSize = true;
            this.tableLayoutPanelTable.ColumnCount = 4;
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelTable.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanelTable.Controls.Add(this.textBoxDbmsName, 3, 0);
            this.tableLayoutPanelTable.Controls.Add(this.labelName, 2, 0);
            this.tableLayoutPanelTable.Controls.Add(this.textBoxTableName, 1, 0);
            this.tableLayoutPanelTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelTable.Location = new System.Drawing.Point(3, 5);
            this.tableLayoutPanelTable.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.tableLayoutPanelTable.Name = "tableLayoutPanelTable";
            this.tableLayoutPanelTable.RowCount = 1;
            this.tableLayoutPanelTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTable.Size = new System.Drawing.Size(532, 26);
            this.tableLayoutPanelTable.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 26);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxDbmsName
            // 
            this.textBoxDbmsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDbmsName.Location = new System.Drawing.Point(350, 3);
            this.textBoxDbmsName.Name = "textBoxDbmsName";
            this.textBoxDbmsName.ReadOnly = true;
            this.textBoxDbmsName.Size = new System.Drawing.Size(179, 20);
            this.textBoxDbmsName.TabIndex = 3;
            this.textBoxDbmsName.TabStop = false;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Location = new System.Drawing.Point(252, 0);
            this.labelName.Margin = new System.Windows.Forms.Padding(10, 0, 20, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(75, 26);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "<dbms> Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTableName
            // 
            this.textBoxTableName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTableName.Location = new System.Drawing.Point(61, 3);
            this.textBoxTableName.Name = "textBoxTableName";
            this.textBoxTableName.Size = new System.Drawing.Size(178, 20);
            this.textBoxTableName.TabIndex = 1;
            this.textBoxTableName.TextChanged += new System.EventHandler(this.textBoxTableName_TextChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageColumns);
            this.tabControl.Controls.Add(this.tabPageConstraints);
            this.tabControl.Controls.Add(this.tabPageDbmsIndexes);
            this.tabControl.Controls.Add(this.tabPageIndexes);
            this.tabControl.Controls.Add(this.tabPagePrejoined);
            this.tabControl.Controls.Add(this.tabPagePartition);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 39);
            this.tabControl.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(532, 368);
            this.tabControl.TabIndex = 1;
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // tabPageColumns
            // 
            this.tabPageColumns.Controls.Add(this.pageColumns);
            this.tabPageColumns.Location = new System.Drawing.Point(4, 22);
            this.tabPageColumns.Name = "tabPageColumns";
            this.tabPageColumns.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageColumns.Size = new System.Drawing.Size(524, 342);
            this.tabPageColumns.TabIndex = 0;
            this.tabPageColumns.Text = "Columns";
            this.tabPageColumns.UseVisualStyleBackColor = true;
            // 
            // pageColumns
            // 
            this.pageColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageColumns.Location = new System.Drawing.Point(3, 3);
            this.pageColumns.Name = "pageColumns";
            this.pageColumns.Size = new System.Drawing.Size(518, 336);
            this.pageColumns.TabIndex = 0;
            // 
            // tabPageConstraints
            // 
            this.tabPageConstraints.Controls.Add(this.pageConstraints);
            this.tabPageConstraints.Location = new System.Drawing.Point(4, 22);
            this.tabPageConstraints.Name = "tabPageConstraints";
            this.tabPageConstraints.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConstraints.Size = new System.Drawing.Size(524, 342);
            this.tabPageConstraints.TabIndex = 1;
            this.tabPageConstraints.Text = "Constraints";
            this.tabPageConstraints.UseVisualStyleBackColor = true;
            // 
            // pageConstraints
            // 
            this.pageConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageConstraints.Location = new System.Drawing.Point(3, 3);
            this.pageConstraints.Name = "pageConstraints";
            this.pageConstraints.Size = new System.Drawing.Size(518, 336);
            this.pageConstraints.TabIndex = 0;
            // 
            // tabPageDbmsIndexes
            // 
            this.tabPageDbmsIndexes.Controls.Add(this.pageNativeIndexes);
            this.tabPageDbmsIndexes.Location = new System.Drawing.Point(4, 22);
            this.tabPageDbmsIndexes.Name = "tabPageDbmsIndexes";
            this.tabPageDbmsIndexes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDbmsIndexes.Size = new System.Drawing.Size(524, 342);
            this.tabPageDbmsIndexes.TabIndex = 3;
            this.tabPageDbmsIndexes.Text = "<dbms> Indexes";
            this.tabPageDbmsIndexes.UseVisualStyleBackColor = true;
            // 
            // pageNativeIndexes
            // 
            this.pageNativeIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageNativeIndexes.Location = new System.Drawing.Point(3, 3);
            this.pageNativeIndexes.Name = "pageNativeIndexes";
            this.pageNativeIndexes.Size = new System.Drawing.Size(518, 336);
            this.pageNativeIndexes.TabIndex = 0;
            // 
            // tabPageIndexes
            // 
            this.tabPageIndexes.Controls.Add(this.pageIndexes);
            this.tabPageIndexes.Location = new System.Drawing.Point(4, 22);
            this.tabPageIndexes.Name = "tabPageIndexes";
            this.tabPageIndexes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIndexes.Size = new System.Drawing.Size(524, 342);
            this.tabPageIndexes.TabIndex = 2;
            this.tabPageIndexes.Text = "Welnetix Indexes";
            this.tabPageIndexes.UseVisualStyleBackColor = true;
            // 
            // pageIndexes
            // 
            this.pageIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageIndexes.Location = new System.Drawing.Point(3, 3);
            this.pageIndexes.Name = "pageIndexes";
            this.pageIndexes.Size = new System.Drawing.Size(518, 336);
            this.pageIndexes.TabIndex = 0;
            // 
            // tabPagePrejoined
            // 
            this.tabPagePrejoined.Controls.Add(this.pagePrejoinedTables);
            this.tabPagePrejoined.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrejoined.Name = "tabPagePrejoined";
            this.tabPagePrejoined.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrejoined.Size = new System.Drawing.Size(524, 342);
            this.tabPagePrejoined.TabIndex = 4;
            this.tabPagePrejoined.Text = "Pre-Joined Tables";
            this.tabPagePrejoined.UseVisualStyleBackColor = true;
            // 
            // pagePrejoinedTables
            // 
            this.pagePrejoinedTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePrejoinedTables.Location = new System.Drawing.Point(3, 3);
            this.pagePrejoinedTables.Name = "pagePrejoinedTables";
            this.pagePrejoinedTables.Size = new System.Drawing.Size(518, 336);
            this.pagePrejoinedTables.TabIndex = 0;
            // 
            // tabPagePartition
            // 
            this.tabPagePartition.Controls.Add(this.pagePartitionTables);
            this.tabPagePartition.Location = new System.Drawing.Point(4, 22);
            this.tabPagePartition.Name = "tabPagePartition";
            this.tabPagePartition.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePartition.Size = new System.Drawing.Size(524, 342);
            this.tabPagePartition.TabIndex = 5;
            this.tabPagePartition.Text = "Partition Tables";
            this.tabPagePartition.UseVisualStyleBackColor = true;
            // 
            // pagePartitionTables
            // 
            this.pagePartitionTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePartitionTables.Location = new System.Drawing.Point(3, 3);
            this.pagePartitionTables.Name = "pagePartitionTables";
            this.pagePartitionTables.Size = new System.Drawing.Size(518, 336);
            this.pagePartitionTables.TabIndex = 0;
            // 
            // WelnetixPageTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel4);
            this.Name = "WelnetixPageTable";
            this.Size = new System.Drawing.Size(538, 410);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanelTable.ResumeLayout(false);
            this.tableLayoutPanelTable.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageColumns.ResumeLayout(false);
            this.tabPageConstraints.ResumeLayout(false);
            this.tabPageDbmsIndexes.ResumeLayout(false);
            this.tabPageIndexes.ResumeLayout(false);
            this.tabPagePrejoined.ResumeLayout(false);
            this.tabPagePartition.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDbmsName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxTableName;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageColumns;
        private WelnetixPageColumns pageColumns;
        private System.Windows.Forms.TabPage tabPageConstraints;
        private WelnetixPageConstraints pageConstraints;
        private System.Windows.Forms.TabPage tabPageDbmsIndexes;
        private WelnetixPageNativeIndexes pageNativeIndexes;
        private System.Windows.Forms.TabPage tabPageIndexes;
        private WelnetixPageIndexes pageIndexes;
        private System.Windows.Forms.TabPage tabPagePrejoined;
        private WelnetixPagePrejoinedTables pagePrejoinedTables;
        private System.Windows.Forms.TabPage tabPagePartition;
        private WelnetixPagePartitionTables pagePartitionTables;
    }
}
