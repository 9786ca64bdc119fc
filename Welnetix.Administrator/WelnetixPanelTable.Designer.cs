namespace Welnetix.Administrator
{
    partial class WelnetixPanelTable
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
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.toggleTabControl = new Welnetix.Administrator.WelnetixToggleTabControl();
            this.tlpTool = new System.Windows.Forms.TableLayoutPanel();
            this.labelToolSeparator = new System.Windows.Forms.Label();
            this.tlpData = new System.Windows.Forms.TableLayoutPanel();
            this.labelTable = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.labelTableSeparator = new System.Windows.Forms.Label();
            this.labelNodes = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.labelNodeSeparator = new System.Windows.Forms.Label();
            this.labelColumns = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.labelColumnSeparator = new System.Windows.Forms.Label();
            this.labelConstraints = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.labelConstraintSeparator = new System.Windows.Forms.Label();
            this.labelIndexes = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.labelIndexSeparator = new System.Windows.Forms.Label();
            this.labelIndexGroups = new Welnetix.Administrator.WelnetixCollapsiblePanel();
            this.tlpTable = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelRole = new System.Windows.Forms.Label();
            this.labelOdxType = new System.Windows.Forms.Label();
            this.cbRole = new Welnetix.Administrator.WelnetixDropDownListComboBox();
            this.labelAs = new System.Windows.Forms.Label();
            this.rtbAs = new Welnetix.Administrator.WelnetixDynamicRichTextBox();
            this.labelPhysical = new System.Windows.Forms.Label();
            this.labelOptions = new System.Windows.Forms.Label();
            this.tbOptions = new System.Windows.Forms.TextBox();
            this.labelAutoFilter = new System.Windows.Forms.Label();
            this.tbAutoFilter = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelRows = new System.Windows.Forms.Label();
            this.tbRows = new System.Windows.Forms.TextBox();
            this.tbOdxType = new System.Windows.Forms.TextBox();
            this.labelIndexMaintenance = new System.Windows.Forms.Label();
            this.labelCaching = new System.Windows.Forms.Label();
            this.cbCaching = new Welnetix.Administrator.WelnetixDropDownListComboBox();
            this.cbIndexMaintenance = new Welnetix.Administrator.WelnetixDropDownListComboBox();
            this.tlpStatistics = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.labelIndexTime = new System.Windows.Forms.Label();
            this.labelStorage = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tbPhysical = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.cbRelative = new System.Windows.Forms.CheckBox();
            this.dgvNodes = new Welnetix.Administrator.WelnetixDataGridView();
            this.dgvColumns = new Welnetix.Administrator.WelnetixGridColumns();
            this.dgvConstraints = new Welnetix.Administrator.WelnetixGridConstraints();
            this.dgvIndexes = new Welnetix.Administrator.WelnetixDataGridView();
            this.dgvIndexGroups = new Welnetix.Administrator.WelnetixDataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbAddTable = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAddNode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAddColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAddConstraint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAddIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAddIndexGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSQL = new System.Windows.Forms.ToolStripButton();
            this.basicAdvancedToggle = new Welnetix.Administrator.WelnetixToggleBasicAdvanced();
            this.tlpContent.SuspendLayout();
            this.tlpTool.SuspendLayout();
            this.tlpData.SuspendLayout();
            this.tlpTable.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpStatistics.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpContent
            // 
            this.tlpContent.ColumnCount = 1;
            this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Controls.Add(this.toggleTabControl, 0, 0);
            this.tlpContent.Controls.Add(this.tlpTool, 0, 1);
            this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContent.Location = new System.Drawing.Point(0, 0);
            this.tlpContent.Name = "tlpContent";
            this.tlpContent.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.tlpContent.RowCount = 2;
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContent.Size = new System.Drawing.Size(975, 775);
            this.tlpContent.TabIndex = 4;
            // 
            // toggleTabControl
            // 
            this.toggleTabControl.AutoSize = true;
            this.toggleTabControl.BackColor = System.Drawing.Color.LightGray;
            this.toggleTabControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 975F));
            this.toggleTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toggleTabControl.Location = new System.Drawing.Point(0, 0);
            this.toggleTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.toggleTabControl.Name = "toggleTabControl";
            this.toggleTabControl.Size = new System.Drawing.Size(974, 1);
            this.toggleTabControl.TabIndex = 1;
            this.toggleTabControl.ButtonClicked += new System.EventHandler(this.toggleTabControl_ButtonClicked);
            // 
            // tlpTool
            // 
            this.tlpTool.ColumnCount = 2;
            this.tlpTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTool.Controls.Add(this.labelToolSeparator, 0, 1);
            this.tlpTool.Controls.Add(this.tlpData, 0, 2);
            this.tlpTool.Controls.Add(this.toolStrip1, 0, 0);
            this.tlpTool.Controls.Add(this.basicAdvancedToggle, 1, 0);
            this.tlpTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTool.Location = new System.Drawing.Point(3, 3);
            this.tlpTool.Name = "tlpTool";
            this.tlpTool.RowCount = 3;
            this.tlpTool.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpTool.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTool.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTool.Size = new System.Drawing.Size(968, 769);
            this.tlpTool.TabIndex = 2;
            // 
            // labelToolSeparator
            // 
            this.labelToolSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpTool.SetColumnSpan(this.labelToolSeparator, 2);
            this.labelToolSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelToolSeparator.Location = new System.Drawing.Point(3, 35);
            this.labelToolSeparator.Margin = new System.Windows.Forms.Padding(3);
            this.labelToolSeparator.Name = "labelToolSeparator";
            this.labelToolSeparator.Size = new System.Drawing.Size(962, 2);
            this.labelToolSeparator.TabIndex = 8;
            // 
            // tlpData
            // 
            this.tlpData.AutoScroll = true;
            this.tlpData.ColumnCount = 2;
            this.tlpTool.SetColumnSpan(this.tlpData, 2);
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpData.Controls.Add(this.labelTable, 0, 0);
            this.tlpData.Controls.Add(this.labelTableSeparator, 0, 1);
            this.tlpData.Controls.Add(this.labelNodes, 0, 2);
            this.tlpData.Controls.Add(this.labelNodeSeparator, 0, 3);
            this.tlpData.Controls.Add(this.labelColumns, 0, 4);
            this.tlpData.Controls.Add(this.labelColumnSeparator, 0, 5);
            this.tlpData.Controls.Add(this.labelConstraints, 0, 6);
            this.tlpData.Controls.Add(this.labelConstraintSeparator, 0, 7);
            this.tlpData.Controls.Add(this.labelIndexes, 0, 8);
            this.tlpData.Controls.Add(this.labelIndexSeparator, 0, 9);
            this.tlpData.Controls.Add(this.labelIndexGroups, 0, 10);
            this.tlpData.Controls.Add(this.tlpTable, 1, 0);
            this.tlpData.Controls.Add(this.dgvNodes, 1, 2);
            this.tlpData.Controls.Add(this.dgvColumns, 1, 4);
            this.tlpData.Controls.Add(this.dgvConstraints, 1, 6);
            this.tlpData.Controls.Add(this.dgvIndexes, 1, 8);
            this.tlpData.Controls.Add(this.dgvIndexGroups, 1, 10);
            this.tlpData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpData.Location = new System.Drawing.Point(3, 43);
            this.tlpData.Name = "tlpData";
            this.tlpData.Padding = new System.Windows.Forms.Padding(0, 0, 17, 0);
            this.tlpData.RowCount = 11;
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpData.Size = new System.Drawing.Size(962, 723);
            this.tlpData.TabIndex = 4;
            // 
            // labelTable
            // 
            this.labelTable.AutoSize = true;
            this.labelTable.ColumnCount = 2;
            this.labelTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTable.Location = new System.Drawing.Point(0, 4);
            this.labelTable.Margin = new System.Windows.Forms.Padding(0, 4, 3, 3);
            this.labelTable.Name = "labelTable";
            this.labelTable.PromptText = "Table";
            this.labelTable.RowCount = 2;
            this.labelTable.Size = new System.Drawing.Size(122, 329);
            this.labelTable.TabIndex = 62;
            // 
            // labelTableSeparator
            // 
            this.labelTableSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelTableSeparator, 2);
            this.labelTableSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTableSeparator.Location = new System.Drawing.Point(23, 345);
            this.labelTableSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelTableSeparator.Name = "labelTableSeparator";
            this.labelTableSeparator.Size = new System.Drawing.Size(938, 2);
            this.labelTableSeparator.TabIndex = 57;
            // 
            // labelNodes
            // 
            this.labelNodes.AutoSize = true;
            this.labelNodes.ColumnCount = 2;
            this.labelNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNodes.Location = new System.Drawing.Point(0, 359);
            this.labelNodes.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelNodes.Name = "labelNodes";
            this.labelNodes.PromptText = "Nodes";
            this.labelNodes.RowCount = 1;
            this.labelNodes.Size = new System.Drawing.Size(122, 51);
            this.labelNodes.TabIndex = 55;
            // 
            // labelNodeSeparator
            // 
            this.labelNodeSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelNodeSeparator, 2);
            this.labelNodeSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNodeSeparator.Location = new System.Drawing.Point(23, 422);
            this.labelNodeSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelNodeSeparator.Name = "labelNodeSeparator";
            this.labelNodeSeparator.Size = new System.Drawing.Size(938, 2);
            this.labelNodeSeparator.TabIndex = 58;
            // 
            // labelColumns
            // 
            this.labelColumns.AutoSize = true;
            this.labelColumns.ColumnCount = 2;
            this.labelColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelColumns.Location = new System.Drawing.Point(0, 436);
            this.labelColumns.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.PromptText = "Columns";
            this.labelColumns.RowCount = 2;
            this.labelColumns.Size = new System.Drawing.Size(122, 51);
            this.labelColumns.TabIndex = 46;
            // 
            // labelColumnSeparator
            // 
            this.labelColumnSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelColumnSeparator, 2);
            this.labelColumnSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelColumnSeparator.Location = new System.Drawing.Point(23, 499);
            this.labelColumnSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelColumnSeparator.Name = "labelColumnSeparator";
            this.labelColumnSeparator.Size = new System.Drawing.Size(938, 2);
            this.labelColumnSeparator.TabIndex = 59;
            // 
            // labelConstraints
            // 
            this.labelConstraints.AutoSize = true;
            this.labelConstraints.ColumnCount = 2;
            this.labelConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelConstraints.Location = new System.Drawing.Point(0, 513);
            this.labelConstraints.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelConstraints.Name = "labelConstraints";
            this.labelConstraints.PromptText = "Constraints";
            this.labelConstraints.RowCount = 1;
            this.labelConstraints.Size = new System.Drawing.Size(122, 51);
            this.labelConstraints.TabIndex = 48;
            this.labelConstraints.Text = "Constraints";
            // 
            // labelConstraintSeparator
            // 
            this.labelConstraintSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelConstraintSeparator, 2);
            this.labelConstraintSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelConstraintSeparator.Location = new System.Drawing.Point(23, 576);
            this.labelConstraintSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelConstraintSeparator.Name = "labelConstraintSeparator";
            this.labelConstraintSeparator.Size = new System.Drawing.Size(938, 2);
            this.labelConstraintSeparator.TabIndex = 60;
            // 
            // labelIndexes
            // 
            this.labelIndexes.AutoSize = true;
            this.labelIndexes.ColumnCount = 2;
            this.labelIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexes.Location = new System.Drawing.Point(0, 590);
            this.labelIndexes.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelIndexes.Name = "labelIndexes";
            this.labelIndexes.PromptText = "Additional Indexes";
            this.labelIndexes.RowCount = 1;
            this.labelIndexes.Size = new System.Drawing.Size(122, 51);
            this.labelIndexes.TabIndex = 50;
            this.labelIndexes.Text = "Indexes";
            // 
            // labelIndexSeparator
            // 
            this.labelIndexSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelIndexSeparator, 2);
            this.labelIndexSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelIndexSeparator.Location = new System.Drawing.Point(23, 653);
            this.labelIndexSeparator.Margin = new System.Windows.Forms.Padding(23, 9, 3, 9);
            this.labelIndexSeparator.Name = "labelIndexSeparator";
            this.labelIndexSeparator.Size = new System.Drawing.Size(938, 2);
            this.labelIndexSeparator.TabIndex = 61;
            // 
            // labelIndexGroups
            // 
            this.labelIndexGroups.AutoSize = true;
            this.labelIndexGroups.ColumnCount = 2;
            this.labelIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexGroups.Location = new System.Drawing.Point(0, 667);
            this.labelIndexGroups.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.labelIndexGroups.Name = "labelIndexGroups";
            this.labelIndexGroups.PromptText = "Index Groups";
            this.labelIndexGroups.RowCount = 1;
            this.labelIndexGroups.Size = new System.Drawing.Size(122, 53);
            this.labelIndexGroups.TabIndex = 52;
            this.labelIndexGroups.Text = "Index Groups";
            // 
            // tlpTable
            // 
            this.tlpTable.AutoSize = true;
            this.tlpTable.ColumnCount = 4;
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTable.Controls.Add(this.labelName, 0, 0);
            this.tlpTable.Controls.Add(this.tbName, 1, 0);
            this.tlpTable.Controls.Add(this.labelRole, 0, 2);
            this.tlpTable.Controls.Add(this.labelOdxType, 2, 2);
            this.tlpTable.Controls.Add(this.cbRole, 1, 2);
            this.tlpTable.Controls.Add(this.labelAs, 0, 3);
            this.tlpTable.Controls.Add(this.rtbAs, 1, 3);
            this.tlpTable.Controls.Add(this.labelPhysical, 0, 1);
            this.tlpTable.Controls.Add(this.labelOptions, 0, 5);
            this.tlpTable.Controls.Add(this.tbOptions, 1, 5);
            this.tlpTable.Controls.Add(this.labelAutoFilter, 0, 6);
            this.tlpTable.Controls.Add(this.tbAutoFilter, 1, 6);
            this.tlpTable.Controls.Add(this.tableLayoutPanel1, 2, 0);
            this.tlpTable.Controls.Add(this.tbOdxType, 3, 2);
            this.tlpTable.Controls.Add(this.labelIndexMaintenance, 2, 4);
            this.tlpTable.Controls.Add(this.labelCaching, 0, 4);
            this.tlpTable.Controls.Add(this.cbCaching, 1, 4);
            this.tlpTable.Controls.Add(this.cbIndexMaintenance, 3, 4);
            this.tlpTable.Controls.Add(this.tlpStatistics, 0, 8);
            this.tlpTable.Controls.Add(this.tableLayoutPanel3, 1, 1);
            this.tlpTable.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpTable.Location = new System.Drawing.Point(125, 0);
            this.tlpTable.Margin = new System.Windows.Forms.Padding(0);
            this.tlpTable.Name = "tlpTable";
            this.tlpTable.Padding = new System.Windows.Forms.Padding(0, 0, 17, 0);
            this.tlpTable.RowCount = 9;
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.Size = new System.Drawing.Size(764, 336);
            this.tlpTable.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Dock = System.Windows.Forms.DockStyle.Left;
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
            this.tbName.Size = new System.Drawing.Size(200, 20);
            this.tbName.TabIndex = 1;
            this.tbName.Validated += new System.EventHandler(this.tbName_Validated);
            // 
            // labelRole
            // 
            this.labelRole.AutoSize = true;
            this.labelRole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRole.Location = new System.Drawing.Point(3, 51);
            this.labelRole.Name = "labelRole";
            this.labelRole.Size = new System.Drawing.Size(104, 27);
            this.labelRole.TabIndex = 5;
            this.labelRole.Text = "Role";
            this.labelRole.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOdxType
            // 
            this.labelOdxType.AutoSize = true;
            this.labelOdxType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOdxType.Location = new System.Drawing.Point(326, 51);
            this.labelOdxType.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.labelOdxType.Name = "labelOdxType";
            this.labelOdxType.Size = new System.Drawing.Size(127, 27);
            this.labelOdxType.TabIndex = 7;
            this.labelOdxType.Text = "Welnetix Domain Type";
            this.labelOdxType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRole
            // 
            this.cbRole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbRole.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRole.FormattingEnabled = true;
            this.cbRole.Location = new System.Drawing.Point(113, 54);
            this.cbRole.Name = "cbRole";
            this.cbRole.Size = new System.Drawing.Size(200, 21);
            this.cbRole.TabIndex = 6;
            this.cbRole.SelectedIndexChanged += new System.EventHandler(this.cbRole_SelectedIndexChanged);
            // 
            // labelAs
            // 
            this.labelAs.AutoSize = true;
            this.labelAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAs.Location = new System.Drawing.Point(3, 83);
            this.labelAs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.labelAs.Name = "labelAs";
            this.labelAs.Size = new System.Drawing.Size(104, 151);
            this.labelAs.TabIndex = 9;
            this.labelAs.Text = "SQL Statement";
            // 
            // rtbAs
            // 
            this.tlpTable.SetColumnSpan(this.rtbAs, 3);
            this.rtbAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbAs.Dynamic = true;
            this.rtbAs.Location = new System.Drawing.Point(113, 81);
            this.rtbAs.MaximumSize = new System.Drawing.Size(600, 150);
            this.rtbAs.MinimumSize = new System.Drawing.Size(0, 50);
            this.rtbAs.Name = "rtbAs";
            this.rtbAs.Size = new System.Drawing.Size(600, 150);
            this.rtbAs.TabIndex = 10;
            // 
            // labelPhysical
            // 
            this.labelPhysical.AutoSize = true;
            this.labelPhysical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPhysical.Location = new System.Drawing.Point(3, 26);
            this.labelPhysical.Name = "labelPhysical";
            this.labelPhysical.Size = new System.Drawing.Size(104, 25);
            this.labelPhysical.TabIndex = 3;
            this.labelPhysical.Text = "Physical";
            this.labelPhysical.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOptions
            // 
            this.labelOptions.AutoSize = true;
            this.labelOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOptions.Location = new System.Drawing.Point(3, 261);
            this.labelOptions.Name = "labelOptions";
            this.labelOptions.Size = new System.Drawing.Size(104, 26);
            this.labelOptions.TabIndex = 15;
            this.labelOptions.Text = "Options";
            this.labelOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbOptions
            // 
            this.tlpTable.SetColumnSpan(this.tbOptions, 3);
            this.tbOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOptions.Location = new System.Drawing.Point(113, 264);
            this.tbOptions.MaximumSize = new System.Drawing.Size(600, 20);
            this.tbOptions.Name = "tbOptions";
            this.tbOptions.Size = new System.Drawing.Size(600, 20);
            this.tbOptions.TabIndex = 16;
            // 
            // labelAutoFilter
            // 
            this.labelAutoFilter.AutoSize = true;
            this.labelAutoFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAutoFilter.Location = new System.Drawing.Point(3, 287);
            this.labelAutoFilter.Name = "labelAutoFilter";
            this.labelAutoFilter.Size = new System.Drawing.Size(104, 26);
            this.labelAutoFilter.TabIndex = 17;
            this.labelAutoFilter.Text = "Auto Filter";
            this.labelAutoFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAutoFilter
            // 
            this.tlpTable.SetColumnSpan(this.tbAutoFilter, 3);
            this.tbAutoFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAutoFilter.Location = new System.Drawing.Point(113, 290);
            this.tbAutoFilter.MaximumSize = new System.Drawing.Size(600, 20);
            this.tbAutoFilter.Name = "tbAutoFilter";
            this.tbAutoFilter.Size = new System.Drawing.Size(600, 20);
            this.tbAutoFilter.TabIndex = 18;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tlpTable.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelRows, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbRows, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(316, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(160, 26);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // labelRows
            // 
            this.labelRows.AutoSize = true;
            this.labelRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRows.Location = new System.Drawing.Point(10, 0);
            this.labelRows.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.labelRows.Name = "labelRows";
            this.labelRows.Size = new System.Drawing.Size(34, 26);
            this.labelRows.TabIndex = 0;
            this.labelRows.Text = "Rows";
            this.labelRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRows
            // 
            this.tbRows.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRows.Location = new System.Drawing.Point(57, 3);
            this.tbRows.Name = "tbRows";
            this.tbRows.ReadOnly = true;
            this.tbRows.Size = new System.Drawing.Size(100, 20);
            this.tbRows.TabIndex = 1;
            this.tbRows.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbOdxType
            // 
            this.tbOdxType.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbOdxType.Location = new System.Drawing.Point(459, 54);
            this.tbOdxType.Name = "tbOdxType";
            this.tbOdxType.ReadOnly = true;
            this.tbOdxType.Size = new System.Drawing.Size(200, 20);
            this.tbOdxType.TabIndex = 8;
            // 
            // labelIndexMaintenance
            // 
            this.labelIndexMaintenance.AutoSize = true;
            this.labelIndexMaintenance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexMaintenance.Location = new System.Drawing.Point(326, 234);
            this.labelIndexMaintenance.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.labelIndexMaintenance.Name = "labelIndexMaintenance";
            this.labelIndexMaintenance.Size = new System.Drawing.Size(127, 27);
            this.labelIndexMaintenance.TabIndex = 13;
            this.labelIndexMaintenance.Text = "Index Maintenance";
            this.labelIndexMaintenance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCaching
            // 
            this.labelCaching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCaching.Location = new System.Drawing.Point(3, 234);
            this.labelCaching.Name = "labelCaching";
            this.labelCaching.Size = new System.Drawing.Size(104, 27);
            this.labelCaching.TabIndex = 11;
            this.labelCaching.Text = "Caching";
            this.labelCaching.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCaching
            // 
            this.cbCaching.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbCaching.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbCaching.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaching.FormattingEnabled = true;
            this.cbCaching.Location = new System.Drawing.Point(113, 237);
            this.cbCaching.Name = "cbCaching";
            this.cbCaching.Size = new System.Drawing.Size(150, 21);
            this.cbCaching.TabIndex = 12;
            // 
            // cbIndexMaintenance
            // 
            this.cbIndexMaintenance.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbIndexMaintenance.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbIndexMaintenance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIndexMaintenance.FormattingEnabled = true;
            this.cbIndexMaintenance.Location = new System.Drawing.Point(459, 237);
            this.cbIndexMaintenance.Name = "cbIndexMaintenance";
            this.cbIndexMaintenance.Size = new System.Drawing.Size(200, 21);
            this.cbIndexMaintenance.TabIndex = 14;
            // 
            // tlpStatistics
            // 
            this.tlpStatistics.AutoSize = true;
            this.tlpStatistics.ColumnCount = 4;
            this.tlpTable.SetColumnSpan(this.tlpStatistics, 4);
            this.tlpStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatistics.Controls.Add(this.label6, 0, 0);
            this.tlpStatistics.Controls.Add(this.labelIndexTime, 1, 0);
            this.tlpStatistics.Controls.Add(this.labelStorage, 2, 0);
            this.tlpStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStatistics.Location = new System.Drawing.Point(0, 313);
            this.tlpStatistics.Margin = new System.Windows.Forms.Padding(0);
            this.tlpStatistics.Name = "tlpStatistics";
            this.tlpStatistics.RowCount = 1;
            this.tlpStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatistics.Size = new System.Drawing.Size(747, 23);
            this.tlpStatistics.TabIndex = 58;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 23);
            this.label6.TabIndex = 0;
            this.label6.Text = "Last Fully Indexed";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIndexTime
            // 
            this.labelIndexTime.AutoSize = true;
            this.labelIndexTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIndexTime.Location = new System.Drawing.Point(110, 5);
            this.labelIndexTime.Margin = new System.Windows.Forms.Padding(0, 5, 3, 5);
            this.labelIndexTime.Name = "labelIndexTime";
            this.labelIndexTime.Size = new System.Drawing.Size(147, 13);
            this.labelIndexTime.TabIndex = 1;
            this.labelIndexTime.Text = "Unknown";
            this.labelIndexTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStorage
            // 
            this.labelStorage.AutoSize = true;
            this.tlpStatistics.SetColumnSpan(this.labelStorage, 2);
            this.labelStorage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStorage.Location = new System.Drawing.Point(263, 0);
            this.labelStorage.Name = "labelStorage";
            this.labelStorage.Size = new System.Drawing.Size(481, 23);
            this.labelStorage.TabIndex = 2;
            this.labelStorage.Text = "Data Storage";
            this.labelStorage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tlpTable.SetColumnSpan(this.tableLayoutPanel3, 3);
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.tbPhysical, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.buttonBrowse, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbRelative, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(110, 26);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(637, 25);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // tbPhysical
            // 
            this.tbPhysical.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPhysical.Location = new System.Drawing.Point(3, 3);
            this.tbPhysical.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tbPhysical.MaximumSize = new System.Drawing.Size(500, 20);
            this.tbPhysical.Name = "tbPhysical";
            this.tbPhysical.Size = new System.Drawing.Size(500, 20);
            this.tbPhysical.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(604, 3);
            this.buttonBrowse.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(30, 20);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // cbRelative
            // 
            this.cbRelative.AutoSize = true;
            this.cbRelative.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbRelative.Location = new System.Drawing.Point(509, 5);
            this.cbRelative.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.cbRelative.Name = "cbRelative";
            this.cbRelative.Size = new System.Drawing.Size(89, 17);
            this.cbRelative.TabIndex = 1;
            this.cbRelative.Text = "Relative path";
            this.cbRelative.UseVisualStyleBackColor = true;
            this.cbRelative.CheckedChanged += new System.EventHandler(this.cbRelative_CheckedChanged);
            // 
            // dgvNodes
            // 
            this.dgvNodes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvNodes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNodes.Location = new System.Drawing.Point(128, 359);
            this.dgvNodes.Name = "dgvNodes";
            this.dgvNodes.Size = new System.Drawing.Size(833, 51);
            this.dgvNodes.TabIndex = 45;
            this.dgvNodes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNodes_CellContentClick);
            this.dgvNodes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvNodes_CellValidating);
            this.dgvNodes.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvNodes_CurrentCellDirtyStateChanged);
            // 
            // dgvColumns
            // 
            this.dgvColumns.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvColumns.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvColumns.Location = new System.Drawing.Point(128, 436);
            this.dgvColumns.Name = "dgvColumns";
            this.dgvColumns.Size = new System.Drawing.Size(833, 51);
            this.dgvColumns.TabIndex = 47;
            this.dgvColumns.RowMoved += new System.EventHandler(this.dgvColumns_RowMoved);
            this.dgvColumns.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvColumns_CurrentCellDirtyStateChanged);
            // 
            // dgvConstraints
            // 
            this.dgvConstraints.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvConstraints.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConstraints.Location = new System.Drawing.Point(128, 513);
            this.dgvConstraints.Name = "dgvConstraints";
            this.dgvConstraints.Size = new System.Drawing.Size(833, 51);
            this.dgvConstraints.TabIndex = 49;
            this.dgvConstraints.RowMoved += new System.EventHandler(this.dgvConstraints_RowMoved);
            // 
            // dgvIndexes
            // 
            this.dgvIndexes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvIndexes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIndexes.Location = new System.Drawing.Point(128, 590);
            this.dgvIndexes.Name = "dgvIndexes";
            this.dgvIndexes.Size = new System.Drawing.Size(833, 51);
            this.dgvIndexes.TabIndex = 51;
            this.dgvIndexes.RowMoved += new System.EventHandler(this.dgvIndexes_RowMoved);
            this.dgvIndexes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvIndexes_CellContentClick);
            this.dgvIndexes.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvIndexes_CurrentCellDirtyStateChanged);
            // 
            // dgvIndexGroups
            // 
            this.dgvIndexGroups.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvIndexGroups.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvIndexGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIndexGroups.Location = new System.Drawing.Point(128, 667);
            this.dgvIndexGroups.Name = "dgvIndexGroups";
            this.dgvIndexGroups.Size = new System.Drawing.Size(833, 53);
            this.dgvIndexGroups.TabIndex = 53;
            this.dgvIndexGroups.RowMoved += new System.EventHandler(this.dgvIndexGroups_RowMoved);
            this.dgvIndexGroups.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvIndexGroups_CellContentClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.toolStripSeparator2,
            this.tsbClose,
            this.toolStripSeparator4,
            this.toolStripDropDownButton1,
            this.toolStripSeparator1,
            this.tsbDelete,
            this.toolStripSeparator3,
            this.tsbSQL});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(6, 7, 5, 0);
            this.toolStrip1.Size = new System.Drawing.Size(762, 30);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::Welnetix.Administrator.Properties.Resources.fileSave;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 20);
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClose.Image = global::Welnetix.Administrator.Properties.Resources.close;
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(23, 20);
            this.tsbClose.Text = "Close";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddTable,
            this.tsbAddNode,
            this.tsbAddColumn,
            this.tsbAddConstraint,
            this.tsbAddIndex,
            this.tsbAddIndexGroup});
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(42, 20);
            this.toolStripDropDownButton1.Text = "Add";
            // 
            // tsbAddTable
            // 
            this.tsbAddTable.Name = "tsbAddTable";
            this.tsbAddTable.Size = new System.Drawing.Size(138, 22);
            this.tsbAddTable.Text = "Table";
            this.tsbAddTable.Click += new System.EventHandler(this.tsbAddTable_Click);
            // 
            // tsbAddNode
            // 
            this.tsbAddNode.Name = "tsbAddNode";
            this.tsbAddNode.Size = new System.Drawing.Size(138, 22);
            this.tsbAddNode.Text = "Node";
            this.tsbAddNode.Click += new System.EventHandler(this.tsbAddNode_Click);
            // 
            // tsbAddColumn
            // 
            this.tsbAddColumn.Name = "tsbAddColumn";
            this.tsbAddColumn.Size = new System.Drawing.Size(138, 22);
            this.tsbAddColumn.Text = "Column";
            this.tsbAddColumn.Click += new System.EventHandler(this.tsbAddColumn_Click);
            // 
            // tsbAddConstraint
            // 
            this.tsbAddConstraint.Name = "tsbAddConstraint";
            this.tsbAddConstraint.Size = new System.Drawing.Size(138, 22);
            this.tsbAddConstraint.Text = "Constraint";
            this.tsbAddConstraint.Click += new System.EventHandler(this.tsbAddConstraint_Click);
            // 
            // tsbAddIndex
            // 
            this.tsbAddIndex.Name = "tsbAddIndex";
            this.tsbAddIndex.Size = new System.Drawing.Size(138, 22);
            this.tsbAddIndex.Text = "Index";
            this.tsbAddIndex.Click += new System.EventHandler(this.tsbAddIndex_Click);
            // 
            // tsbAddIndexGroup
            // 
            this.tsbAddIndexGroup.Name = "tsbAddIndexGroup";
            this.tsbAddIndexGroup.Size = new System.Drawing.Size(138, 22);
            this.tsbAddIndexGroup.Text = "Index Group";
            this.tsbAddIndexGroup.Click += new System.EventHandler(this.tsbAddIndexGroup_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(44, 20);
            this.tsbDelete.Text = "Delete";
            this.tsbDelete.ToolTipText = "Delete this table";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbSQL
            // 
            this.tsbSQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSQL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSQL.Name = "tsbSQL";
            this.tsbSQL.Size = new System.Drawing.Size(60, 20);
            this.tsbSQL.Text = "View SQL";
            this.tsbSQL.ToolTipText = "View Create Table statement";
            this.tsbSQL.Click += new System.EventHandler(this.tsbSQL_Click);
            // 
            // basicAdvancedToggle
            // 
            this.basicAdvancedToggle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.basicAdvancedToggle.Location = new System.Drawing.Point(765, 3);
            this.basicAdvancedToggle.Name = "basicAdvancedToggle";
            this.basicAdvancedToggle.Size = new System.Drawing.Size(200, 24);
            this.basicAdvancedToggle.TabIndex = 9;
            // 
            // WelnetixPanelTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContent);
            this.Name = "WelnetixPanelTable";
            this.Size = new System.Drawing.Size(975, 775);
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            this.tlpTool.ResumeLayout(false);
            this.tlpTool.PerformLayout();
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpStatistics.ResumeLayout(false);
            this.tlpStatistics.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConstraints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndexGroups)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.TableLayoutPanel tlpTool;
        private System.Windows.Forms.TableLayoutPanel tlpData;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label labelRole;
        private System.Windows.Forms.Label labelOdxType;
        private WelnetixDropDownListComboBox cbRole;
        private System.Windows.Forms.Label labelAs;
        private WelnetixDynamicRichTextBox rtbAs;
        private System.Windows.Forms.Label labelRows;
        private System.Windows.Forms.TextBox tbRows;
        private System.Windows.Forms.Label labelPhysical;
        private System.Windows.Forms.TextBox tbPhysical;
        private System.Windows.Forms.Label labelIndexMaintenance;
        private WelnetixDropDownListComboBox cbIndexMaintenance;
        private System.Windows.Forms.Label labelCaching;
        private WelnetixDropDownListComboBox cbCaching;
        private System.Windows.Forms.Label labelOptions;
        private System.Windows.Forms.TextBox tbOptions;
        private System.Windows.Forms.Label labelAutoFilter;
        private System.Windows.Forms.TextBox tbAutoFilter;
        private WelnetixDataGridView dgvNodes;
        private WelnetixCollapsiblePanel labelColumns;
        private WelnetixGridColumns dgvColumns;
        private WelnetixGridConstraints dgvConstraints;
        private WelnetixCollapsiblePanel labelConstraints;
        private WelnetixDataGridView dgvIndexGroups;
        private WelnetixDataGridView dgvIndexes;
        private WelnetixCollapsiblePanel labelIndexes;
        private WelnetixCollapsiblePanel labelIndexGroups;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private WelnetixCollapsiblePanel labelNodes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem tsbAddNode;
        private System.Windows.Forms.ToolStripMenuItem tsbAddColumn;
        private System.Windows.Forms.ToolStripMenuItem tsbAddConstraint;
        private System.Windows.Forms.ToolStripMenuItem tsbAddIndex;
        private System.Windows.Forms.ToolStripMenuItem tsbAddIndexGroup;
        private System.Windows.Forms.ToolStripMenuItem tsbAddTable;
        private System.Windows.Forms.TextBox tbOdxType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbSQL;
        private System.Windows.Forms.Label labelTableSeparator;
        private System.Windows.Forms.Label labelNodeSeparator;
        private System.Windows.Forms.Label labelColumnSeparator;
        private System.Windows.Forms.Label labelConstraintSeparator;
        private System.Windows.Forms.Label labelIndexSeparator;
        private WelnetixCollapsiblePanel labelTable;
        private System.Windows.Forms.Label labelToolSeparator;
        private System.Windows.Forms.TableLayoutPanel tlpStatistics;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelIndexTime;
        private System.Windows.Forms.Label labelStorage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.CheckBox cbRelative;
        private WelnetixToggleBasicAdvanced basicAdvancedToggle;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
        private WelnetixToggleTabControl toggleTabControl;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
