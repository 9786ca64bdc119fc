namespace Welnetix.Administrator.Panels
{
	partial class WelnetixPanelDatabase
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
			if(disposing && (components != null))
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpContent = new Welnetix.Administrator.Panels.BufferedTableLayoutPanel();
            this.toggleTabControl = new Welnetix.Administrator.Panels.ToggleTabControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSql = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tlpData = new Welnetix.Administrator.Panels.BufferedTableLayoutPanel();
            this.labelIndexGroups = new Welnetix.Administrator.Panels.CollapsiblePrompt();
            this.labelTables = new Welnetix.Administrator.Panels.CollapsiblePrompt();
            this.dgvIndexGroups = new Welnetix.Administrator.Panels.AutoSortDataGridView();
            this.dgvTables = new Welnetix.Administrator.Panels.AutoSortDataGridView();
            this.labelNodes = new Welnetix.Administrator.Panels.CollapsiblePrompt();
            this.dgvNodes = new Welnetix.Administrator.Panels.AutoSortDataGridView();
            this.labelDatabase = new Welnetix.Administrator.Panels.CollapsiblePrompt();
            this.tlpDatabase = new Welnetix.Administrator.Panels.BufferedTableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelControllerIndex = new System.Windows.Forms.Label();
            this.tbControllerIndex = new System.Windows.Forms.TextBox();
            this.buttonControllerBrowse = new System.Windows.Forms.Button();
            this.databaseNode = new Welnetix.Administrator.Panels.WelnetixPageDatabaseNode();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNodeSeparator = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.basicAdvancedToggle = new Welnetix.Administrator.Panels.BasicAdvancedToggle();
            this.tlpContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tlpData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).BeginInit();
            this.tlpDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpContent
            // 
            this.tlpContent.ColumnCount = 1;
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Controls.Add(this.toggleTabControl, 0, 0);
            this.tlpContent.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContent.Location = new System.Drawing.Point(0, 0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tlpContent.RowCount = 2;
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Size = new System.Drawing.Size(868, 777);
            this.tlpContent.TabIndex = 4;
            // 
            // toggleTabControl
            // 
            this.toggleTabControl.AutoSize = true;
            this.toggleTabControl.BackColor = System.Drawing.Color.LightGray;
            this.toggleTabControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 868F));
            this.toggleTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toggleTabControl.Location = new System.Drawing.Point(0, 3);
            this.toggleTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.toggleTabControl.Name = "toggleTabControl";
            this.toggleTabControl.Size = new System.Drawing.Size(868, 1);
            this.toggleTabControl.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpData, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.basicAdvancedToggle, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(862, 768);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label4
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.label4, 2);
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 35);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(856, 2);
            this.label4.TabIndex = 9;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddTable,
            this.toolStripSeparator1,
            this.tsbAddGroup,
            this.toolStripSeparator2,
            this.tsbSql,
            this.toolStripSeparator3});
            this.toolStrip1.Location = new System.Drawing.Point(6, 3);
            this.toolStrip1.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(647, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddTable
            // 
            this.tsbAddTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTable.Name = "tsbAddTable";
            this.tsbAddTable.Size = new System.Drawing.Size(65, 22);
            this.tsbAddTable.Text = "Add Table";
            this.tsbAddTable.Click += new System.EventHandler(this.tsbAddTable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAddGroup
            // 
            this.tsbAddGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGroup.Name = "tsbAddGroup";
            this.tsbAddGroup.Size = new System.Drawing.Size(100, 22);
            this.tsbAddGroup.Text = "Add Index Group";
            this.tsbAddGroup.Click += new System.EventHandler(this.tsbAddGroup_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSql
            // 
            this.tsbSql.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSql.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSql.Name = "tsbSql";
            this.tsbSql.Size = new System.Drawing.Size(32, 22);
            this.tsbSql.Text = "SQL";
            this.tsbSql.ToolTipText = "Biew Create Database statement";
            this.tsbSql.Click += new System.EventHandler(this.tsbSql_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tlpData
            // 
            this.tlpData.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tlpData, 2);
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpData.Controls.Add(this.labelIndexGroups, 0, 6);
            this.tlpData.Controls.Add(this.labelTables, 0, 4);
            this.tlpData.Controls.Add(this.dgvIndexGroups, 1, 6);
            this.tlpData.Controls.Add(this.dgvTables, 1, 4);
            this.tlpData.Controls.Add(this.labelNodes, 0, 2);
            this.tlpData.Controls.Add(this.dgvNodes, 1, 2);
            this.tlpData.Controls.Add(this.labelDatabase, 0, 0);
            this.tlpData.Controls.Add(this.tlpDatabase, 1, 0);
            this.tlpData.Controls.Add(this.label1, 0, 1);
            this.tlpData.Controls.Add(this.labelNodeSeparator, 0, 3);
            this.tlpData.Controls.Add(this.label3, 0, 5);
            this.tlpData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpData.Location = new System.Drawing.Point(3, 43);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 7;
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpData.Size = new System.Drawing.Size(856, 722);
            this.tlpData.TabIndex = 4;
            // 
            // labelIndexGroups
            // 
            this.labelIndexGroups.AutoSize = true;
            this.labelIndexGroups.ColumnCount = 2;
            this.labelIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexGroups.Location = new System.Drawing.Point(0, 616);
            this.labelIndexGroups.Margin = new System.Windows.Forms.Padding(0, 6, 3, 3);
            this.labelIndexGroups.Name = "labelIndexGroups";
            this.labelIndexGroups.PromptText = "Multi-Table Index Group";
            this.labelIndexGroups.RowCount = 2;
            this.labelIndexGroups.Size = new System.Drawing.Size(122, 103);
            this.labelIndexGroups.TabIndex = 29;
            this.labelIndexGroups.Text = "Multi Table Index Groups";
            // 
            // labelTables
            // 
            this.labelTables.AutoSize = true;
            this.labelTables.ColumnCount = 2;
            this.labelTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTables.Location = new System.Drawing.Point(0, 487);
            this.labelTables.Margin = new System.Windows.Forms.Padding(0, 6, 3, 3);
            this.labelTables.Name = "labelTables";
            this.labelTables.PromptText = "Tables";
            this.labelTables.RowCount = 2;
            this.labelTables.Size = new System.Drawing.Size(122, 100);
            this.labelTables.TabIndex = 26;
            this.labelTables.Text = "Tables";
            // 
            // dgvIndexGroups
            // 
            this.dgvIndexGroups.AllowUserToAddRows = false;
            this.dgvIndexGroups.AllowUserToDeleteRows = false;
            this.dgvIndexGroups.AllowUserToResizeColumns = false;
            this.dgvIndexGroups.AllowUserToResizeRows = false;
            this.dgvIndexGroups.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvIndexGroups.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvIndexGroups.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIndexGroups.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvIndexGroups.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvIndexGroups.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIndexGroups.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvIndexGroups.Location = new System.Drawing.Point(128, 613);
            this.dgvIndexGroups.MultiSelect = false;
            this.dgvIndexGroups.Name = "dgvIndexGroups";
            this.dgvIndexGroups.RowHeadersVisible = false;
            this.dgvIndexGroups.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvIndexGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvIndexGroups.Size = new System.Drawing.Size(725, 106);
            this.dgvIndexGroups.TabIndex = 28;
            // 
            // dgvTables
            // 
            this.dgvTables.AllowUserToAddRows = false;
            this.dgvTables.AllowUserToDeleteRows = false;
            this.dgvTables.AllowUserToResizeColumns = false;
            this.dgvTables.AllowUserToResizeRows = false;
            this.dgvTables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTables.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTables.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTables.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTables.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTables.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvTables.Location = new System.Drawing.Point(128, 484);
            this.dgvTables.MultiSelect = false;
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.RowHeadersVisible = false;
            this.dgvTables.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvTables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTables.Size = new System.Drawing.Size(725, 103);
            this.dgvTables.TabIndex = 27;
            this.dgvTables.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTables_CellContentClick);
            // 
            // labelNodes
            // 
            this.labelNodes.AutoSize = true;
            this.labelNodes.ColumnCount = 2;
            this.labelNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNodes.Location = new System.Drawing.Point(0, 358);
            this.labelNodes.Margin = new System.Windows.Forms.Padding(0, 6, 3, 3);
            this.labelNodes.Name = "labelNodes";
            this.labelNodes.PromptText = "Nodes";
            this.labelNodes.RowCount = 2;
            this.labelNodes.Size = new System.Drawing.Size(122, 100);
            this.labelNodes.TabIndex = 20;
            this.labelNodes.Text = "Nodes";
            // 
            // dgvNodes
            // 
            this.dgvNodes.AllowUserToAddRows = false;
            this.dgvNodes.AllowUserToDeleteRows = false;
            this.dgvNodes.AllowUserToResizeColumns = false;
            this.dgvNodes.AllowUserToResizeRows = false;
            this.dgvNodes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNodes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvNodes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvNodes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvNodes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNodes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNodes.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNodes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvNodes.Location = new System.Drawing.Point(128, 355);
            this.dgvNodes.MultiSelect = false;
            this.dgvNodes.Name = "dgvNodes";
            this.dgvNodes.RowHeadersVisible = false;
            this.dgvNodes.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.dgvNodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvNodes.Size = new System.Drawing.Size(725, 103);
            this.dgvNodes.TabIndex = 21;
            this.dgvNodes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNodes_CellContentClick);
            this.dgvNodes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvNodes_CellValidating);
            this.dgvNodes.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvNodes_CurrentCellDirtyStateChanged);
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.ColumnCount = 2;
            this.labelDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDatabase.Location = new System.Drawing.Point(0, 3);
            this.labelDatabase.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.PromptText = "Database";
            this.labelDatabase.RowCount = 2;
            this.labelDatabase.Size = new System.Drawing.Size(122, 326);
            this.labelDatabase.TabIndex = 30;
            // 
            // tlpDatabase
            // 
            this.tlpDatabase.AutoSize = true;
            this.tlpDatabase.ColumnCount = 3;
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tlpDatabase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDatabase.Controls.Add(this.labelName, 0, 0);
            this.tlpDatabase.Controls.Add(this.tbName, 1, 0);
            this.tlpDatabase.Controls.Add(this.labelControllerIndex, 0, 1);
            this.tlpDatabase.Controls.Add(this.tbControllerIndex, 1, 1);
            this.tlpDatabase.Controls.Add(this.buttonControllerBrowse, 2, 1);
            this.tlpDatabase.Controls.Add(this.databaseNode, 0, 2);
            this.tlpDatabase.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpDatabase.Location = new System.Drawing.Point(128, 0);
            this.tlpDatabase.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.tlpDatabase.Name = "tlpDatabase";
            this.tlpDatabase.RowCount = 3;
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDatabase.Size = new System.Drawing.Size(680, 329);
            this.tlpDatabase.TabIndex = 31;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Location = new System.Drawing.Point(3, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(104, 26);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbName.Location = new System.Drawing.Point(113, 3);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(294, 20);
            this.tbName.TabIndex = 1;
            // 
            // labelControllerIndex
            // 
            this.labelControllerIndex.AutoSize = true;
            this.labelControllerIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControllerIndex.Location = new System.Drawing.Point(3, 26);
            this.labelControllerIndex.Name = "labelControllerIndex";
            this.labelControllerIndex.Size = new System.Drawing.Size(104, 26);
            this.labelControllerIndex.TabIndex = 22;
            this.labelControllerIndex.Text = "Controller Index Dir.";
            this.labelControllerIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbControllerIndex
            // 
            this.tbControllerIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControllerIndex.Location = new System.Drawing.Point(113, 29);
            this.tbControllerIndex.MaximumSize = new System.Drawing.Size(500, 20);
            this.tbControllerIndex.Name = "tbControllerIndex";
            this.tbControllerIndex.Size = new System.Drawing.Size(294, 20);
            this.tbControllerIndex.TabIndex = 23;
            // 
            // buttonControllerBrowse
            // 
            this.buttonControllerBrowse.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonControllerBrowse.Location = new System.Drawing.Point(413, 29);
            this.buttonControllerBrowse.Name = "buttonControllerBrowse";
            this.buttonControllerBrowse.Size = new System.Drawing.Size(30, 20);
            this.buttonControllerBrowse.TabIndex = 24;
            this.buttonControllerBrowse.Text = "...";
            this.buttonControllerBrowse.UseVisualStyleBackColor = true;
            this.buttonControllerBrowse.Click += new System.EventHandler(this.buttonControllerBrowse_Click);
            // 
            // databaseNode
            // 
            this.databaseNode.AutoSize = true;
            this.tlpDatabase.SetColumnSpan(this.databaseNode, 3);
            this.databaseNode.Dock = System.Windows.Forms.DockStyle.Left;
            this.databaseNode.Location = new System.Drawing.Point(0, 52);
            this.databaseNode.Margin = new System.Windows.Forms.Padding(0);
            this.databaseNode.Name = "databaseNode";
            this.databaseNode.Size = new System.Drawing.Size(680, 277);
            this.databaseNode.TabIndex = 25;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label1, 2);
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(23, 341);
            this.label1.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(830, 2);
            this.label1.TabIndex = 32;
            // 
            // labelNodeSeparator
            // 
            this.labelNodeSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelNodeSeparator, 2);
            this.labelNodeSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNodeSeparator.Location = new System.Drawing.Point(23, 470);
            this.labelNodeSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelNodeSeparator.Name = "labelNodeSeparator";
            this.labelNodeSeparator.Size = new System.Drawing.Size(830, 2);
            this.labelNodeSeparator.TabIndex = 33;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label3, 2);
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(23, 599);
            this.label3.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(830, 2);
            this.label3.TabIndex = 34;
            // 
            // basicAdvancedToggle
            // 
            this.basicAdvancedToggle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.basicAdvancedToggle.Location = new System.Drawing.Point(659, 3);
            this.basicAdvancedToggle.Name = "basicAdvancedToggle";
            this.basicAdvancedToggle.Size = new System.Drawing.Size(200, 26);
            this.basicAdvancedToggle.TabIndex = 10;
            // 
            // WelnetixPanelDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContent);
            this.Name = "WelnetixPanelDatabase";
            this.Size = new System.Drawing.Size(868, 777);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).EndInit();
            this.tlpDatabase.ResumeLayout(false);
            this.tlpDatabase.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.ToolStrip toolStrip1;
		private BufferedTableLayoutPanel tlpData;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox tbName;
		private CollapsiblePrompt labelNodes;
		private AutoSortDataGridView dgvNodes;
		private System.Windows.Forms.Label labelControllerIndex;
		private System.Windows.Forms.TextBox tbControllerIndex;
		private System.Windows.Forms.Button buttonControllerBrowse;
		private WelnetixPageDatabaseNode databaseNode;
		private AutoSortDataGridView dgvTables;
		private CollapsiblePrompt labelTables;
		private AutoSortDataGridView dgvIndexGroups;
		private CollapsiblePrompt labelIndexGroups;
		private System.Windows.Forms.ToolStripButton tsbAddTable;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsbAddGroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbSql;
		private CollapsiblePrompt labelDatabase;
		private BufferedTableLayoutPanel tlpDatabase;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelNodeSeparator;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label4;
		private BasicAdvancedToggle basicAdvancedToggle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private BufferedTableLayoutPanel tlpContent;
		private ToggleTabControl toggleTabControl;
	}
}
