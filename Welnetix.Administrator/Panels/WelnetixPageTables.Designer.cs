namespace Welnetix.Administrator.Panels {

  partial class WelnetixPageTables {

    /// <summary>Required designer variable.</summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent() {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.tableLayoutPanelGrid = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanelLink = new System.Windows.Forms.TableLayoutPanel();
      this.checkBoxView = new System.Windows.Forms.CheckBox();
      this.linkLabelAdd = new System.Windows.Forms.LinkLabel();
      this.scData = new System.Windows.Forms.SplitContainer();
      this.dataGridViewTables = new Welnetix.Administrator.Utilities.AdministratorDataGridView();
      this.ColumnTableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnDbmsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnRole = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnRows = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColumnUpdates = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.labelDbmsName = new System.Windows.Forms.Label();
      this.linkLabelAdd2 = new System.Windows.Forms.LinkLabel();
      this.label2 = new System.Windows.Forms.Label();
      this.tableLayoutPanelGrid.SuspendLayout();
      this.tableLayoutPanelLink.SuspendLayout();
      this.scData.Panel1.SuspendLayout();
      this.scData.Panel2.SuspendLayout();
      this.scData.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTables)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanelGrid
      // 
      this.tableLayoutPanelGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableLayoutPanelGrid.ColumnCount = 1;
      this.tableLayoutPanelGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelGrid.Controls.Add(this.tableLayoutPanelLink, 0, 1);
      this.tableLayoutPanelGrid.Controls.Add(this.scData, 0, 0);
      this.tableLayoutPanelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelGrid.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelGrid.Name = "tableLayoutPanelGrid";
      this.tableLayoutPanelGrid.RowCount = 2;
      this.tableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelGrid.Size = new System.Drawing.Size(631, 310);
      this.tableLayoutPanelGrid.TabIndex = 2;
      // 
      // tableLayoutPanelLink
      // 
      this.tableLayoutPanelLink.AutoSize = true;
      this.tableLayoutPanelLink.ColumnCount = 2;
      this.tableLayoutPanelLink.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanelLink.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelLink.Controls.Add(this.checkBoxView, 0, 0);
      this.tableLayoutPanelLink.Controls.Add(this.linkLabelAdd, 1, 0);
      this.tableLayoutPanelLink.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelLink.Location = new System.Drawing.Point(4, 289);
      this.tableLayoutPanelLink.Name = "tableLayoutPanelLink";
      this.tableLayoutPanelLink.RowCount = 1;
      this.tableLayoutPanelLink.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelLink.Size = new System.Drawing.Size(623, 17);
      this.tableLayoutPanelLink.TabIndex = 1;
      // 
      // checkBoxView
      // 
      this.checkBoxView.AutoSize = true;
      this.checkBoxView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.checkBoxView.Location = new System.Drawing.Point(3, 0);
      this.checkBoxView.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.checkBoxView.Name = "checkBoxView";
      this.checkBoxView.Size = new System.Drawing.Size(98, 17);
      this.checkBoxView.TabIndex = 4;
      this.checkBoxView.Text = "View All Tables";
      this.checkBoxView.UseVisualStyleBackColor = true;
      this.checkBoxView.CheckedChanged += new System.EventHandler(this.checkBoxView_CheckedChanged);
      // 
      // linkLabelAdd
      // 
      this.linkLabelAdd.AutoSize = true;
      this.linkLabelAdd.Dock = System.Windows.Forms.DockStyle.Fill;
      this.linkLabelAdd.Location = new System.Drawing.Point(104, 0);
      this.linkLabelAdd.Name = "linkLabelAdd";
      this.linkLabelAdd.Size = new System.Drawing.Size(516, 17);
      this.linkLabelAdd.TabIndex = 3;
      this.linkLabelAdd.TabStop = true;
      this.linkLabelAdd.Text = "Add Table";
      this.linkLabelAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.linkLabelAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAdd_LinkClicked);
      // 
      // scData
      // 
      this.scData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.scData.IsSplitterFixed = true;
      this.scData.Location = new System.Drawing.Point(1, 1);
      this.scData.Margin = new System.Windows.Forms.Padding(0);
      this.scData.Name = "scData";
      this.scData.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // scData.Panel1
      // 
      this.scData.Panel1.Controls.Add(this.dataGridViewTables);
      // 
      // scData.Panel2
      // 
      this.scData.Panel2.Controls.Add(this.labelDbmsName);
      this.scData.Panel2.Controls.Add(this.linkLabelAdd2);
      this.scData.Panel2.Controls.Add(this.label2);
      this.scData.Size = new System.Drawing.Size(629, 284);
      this.scData.SplitterDistance = 43;
      this.scData.SplitterWidth = 1;
      this.scData.TabIndex = 6;
      // 
      // dataGridViewTables
      // 
      this.dataGridViewTables.AllowUserToAddRows = false;
      this.dataGridViewTables.AllowUserToDeleteRows = false;
      this.dataGridViewTables.AllowUserToResizeRows = false;
      this.dataGridViewTables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridViewTables.BackgroundColor = System.Drawing.SystemColors.Control;
      this.dataGridViewTables.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dataGridViewTables.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewTables.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridViewTables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewTables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTableName,
            this.ColumnDbmsName,
            this.ColumnRole,
            this.ColumnRows,
            this.ColumnUpdates,
            this.ColumnStatus});
      this.dataGridViewTables.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGridViewTables.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.dataGridViewTables.Location = new System.Drawing.Point(0, 0);
      this.dataGridViewTables.Margin = new System.Windows.Forms.Padding(0);
      this.dataGridViewTables.MultiSelect = false;
      this.dataGridViewTables.Name = "dataGridViewTables";
      this.dataGridViewTables.RowHeadersVisible = false;
      this.dataGridViewTables.RowTemplate.Height = 21;
      this.dataGridViewTables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewTables.Size = new System.Drawing.Size(629, 43);
      this.dataGridViewTables.TabIndex = 0;
      this.dataGridViewTables.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewTables_CellFormatting);
      this.dataGridViewTables.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewTables_CellValidating);
      this.dataGridViewTables.CurrentCellChanged += new System.EventHandler(this.dataGridViewTables_CurrentCellChanged);
      // 
      // ColumnTableName
      // 
      this.ColumnTableName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnTableName.HeaderText = "Table Name";
      this.ColumnTableName.Name = "ColumnTableName";
      this.ColumnTableName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnTableName.Width = 64;
      // 
      // ColumnDbmsName
      // 
      this.ColumnDbmsName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnDbmsName.HeaderText = "<dbms> Name";
      this.ColumnDbmsName.Name = "ColumnDbmsName";
      this.ColumnDbmsName.ReadOnly = true;
      this.ColumnDbmsName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnDbmsName.Width = 73;
      // 
      // ColumnRole
      // 
      this.ColumnRole.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnRole.HeaderText = "Role";
      this.ColumnRole.Name = "ColumnRole";
      this.ColumnRole.ReadOnly = true;
      this.ColumnRole.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnRole.Width = 35;
      // 
      // ColumnRows
      // 
      this.ColumnRows.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnRows.DefaultCellStyle = dataGridViewCellStyle2;
      this.ColumnRows.FillWeight = 60F;
      this.ColumnRows.HeaderText = "Rows";
      this.ColumnRows.Name = "ColumnRows";
      this.ColumnRows.ReadOnly = true;
      this.ColumnRows.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.ColumnRows.Width = 40;
      // 
      // ColumnUpdates
      // 
      this.ColumnUpdates.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColumnUpdates.DefaultCellStyle = dataGridViewCellStyle3;
      this.ColumnUpdates.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
      this.ColumnUpdates.FillWeight = 70F;
      this.ColumnUpdates.HeaderText = "Online Updates";
      this.ColumnUpdates.Name = "ColumnUpdates";
      this.ColumnUpdates.Width = 78;
      // 
      // ColumnStatus
      // 
      this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.ColumnStatus.HeaderText = "Status";
      this.ColumnStatus.Name = "ColumnStatus";
      this.ColumnStatus.ReadOnly = true;
      this.ColumnStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // labelDbmsName
      // 
      this.labelDbmsName.AutoSize = true;
      this.labelDbmsName.Location = new System.Drawing.Point(19, 32);
      this.labelDbmsName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.labelDbmsName.Name = "labelDbmsName";
      this.labelDbmsName.Size = new System.Drawing.Size(302, 13);
      this.labelDbmsName.TabIndex = 0;
      this.labelDbmsName.Text = "The <dbms> database currently does not have any table. Click";
      this.labelDbmsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // linkLabelAdd2
      // 
      this.linkLabelAdd2.AutoSize = true;
      this.linkLabelAdd2.Location = new System.Drawing.Point(317, 32);
      this.linkLabelAdd2.Margin = new System.Windows.Forms.Padding(0);
      this.linkLabelAdd2.Name = "linkLabelAdd2";
      this.linkLabelAdd2.Size = new System.Drawing.Size(28, 13);
      this.linkLabelAdd2.TabIndex = 1;
      this.linkLabelAdd2.TabStop = true;
      this.linkLabelAdd2.Text = "here";
      this.linkLabelAdd2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.linkLabelAdd2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAdd_LinkClicked);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(341, 32);
      this.label2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(205, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "or click \"Add Table\" below to add a table.";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // WelnetixPageTables
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanelGrid);
      this.Name = "WelnetixPageTables";
      this.Size = new System.Drawing.Size(631, 310);
      this.tableLayoutPanelGrid.ResumeLayout(false);
      this.tableLayoutPanelGrid.PerformLayout();
      this.tableLayoutPanelLink.ResumeLayout(false);
      this.tableLayoutPanelLink.PerformLayout();
      this.scData.Panel1.ResumeLayout(false);
      this.scData.Panel2.ResumeLayout(false);
      this.scData.Panel2.PerformLayout();
      this.scData.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTables)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGrid;
    private Welnetix.Administrator.Utilities.AdministratorDataGridView dataGridViewTables;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLink;
    private System.Windows.Forms.LinkLabel linkLabelAdd;
    private System.Windows.Forms.CheckBox checkBoxView;
    private System.Windows.Forms.Label labelDbmsName;
    private System.Windows.Forms.LinkLabel linkLabelAdd2;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.SplitContainer scData;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTableName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDbmsName;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRole;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRows;
    private System.Windows.Forms.DataGridViewComboBoxColumn ColumnUpdates;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;
  }

}
