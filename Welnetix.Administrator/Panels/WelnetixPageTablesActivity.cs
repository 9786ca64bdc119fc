/*
 * Shows activity for one environment file: a port and speed chooser above a filename row and two
 * read-only grids for connections and statements. The constructor builds the layout and, outside
 * the designer, creates a WelnetixTaskActivity. InitializePanel hands that activity both grids,
 * both combo boxes, the file's OdxConnection and the file itself. UpdatePanel then shows the
 * filename and has the activity refresh. The calls must come in that order, because UpdatePanel
 * reads the file that InitializePanel stores.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Welnetix.Administrator.Panels
{
    /// <summary>
    /// Page showing connection and statement activity for one environment file.
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixPageTablesActivity : UserControl
    {
        private WelnetixController _worker;
        private WelnetixEnvironmentFile _odxEnvironmentFile;
        private WelnetixTaskActivity _activity;
        private Boolean _initialized;

        private IContainer components;
        private BufferedTableLayoutPanel tableLayoutPanel2;
        private Label label2;
        private BufferedTableLayoutPanel tlpData;
        private WelnetixDataGridView dgvConnections;
        private Label label9;
        private WelnetixCollapsiblePanel labelEnvironment;
        private Label labelSeparator;
        private WelnetixDataGridView dgvStatements;
        private WelnetixCollapsiblePanel labelStatements;
        private WelnetixCollapsiblePanel labelConnections;
        private BufferedTableLayoutPanel tlpEnvironment;
        private Label label10;
        private Label labelFilename;
        private BufferedTableLayoutPanel tableLayoutPanel1;
        private ComboBox cbSpeed;
        /// <summary>
        /// cbPort is built here rather than in InitializeComponent, which only places it in the
        /// first column of the top row; that column takes all spare width, so the right anchor puts
        /// the 80-pixel box next to cbSpeed.
        /// </summary>
        private ComboBox cbPort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Right, Width = 80 };

        public WelnetixPageTablesActivity(WelnetixController worker)
        {
            DoubleBuffered = true;

            InitializeComponent();

            // In the designer the worker and activity are never set, so Dispose skips the null
            // activity and the page must not be initialized there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            _worker = worker;

            // Each collapsible prompt shows or hides the control assigned as its content.
            this.labelEnvironment.Content = this.tlpEnvironment;
            this.labelConnections.Content = this.dgvConnections;
            this.labelStatements.Content = this.dgvStatements;

            // The activity exists only at run time, and this is its only assignment.
            _activity = new WelnetixTaskActivity();
        }

        public void InitializePanel(WelnetixTreeNodeEnvironment treeNode)
        {
            // Kept so the first UpdatePanel call can show its FullName.
            _odxEnvironmentFile = treeNode.OdxEnvironmentFile;

            SuspendLayout();
            // Suspending layout keeps the grids and speed chooser from relaying out while the
            // activity task sets them up.
            _activity.InitializeTask(this.dgvConnections, this.dgvStatements, this.cbSpeed, this.cbPort, _odxEnvironmentFile.OdxConnection, _odxEnvironmentFile);
            ResumeLayout();
        }

        public void UpdatePanel()
        {
            // Data loads only on the first call; later calls do nothing, so the filename label and
            // grids are not refreshed again here. InitializePanel must have run first, or
            // _odxEnvironmentFile is null.
            if (!_initialized)
            {
                _initialized = true;

                this.labelFilename.Text = _odxEnvironmentFile.FullName;

                _activity.RefreshData();
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (_activity != null)
                {
                    _activity.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer table stacks a 32-pixel chooser row, a sunken rule and tlpData. In tlpData,
        /// the two 50% rows give the connection and statement grids equal shares of the remaining
        /// height beside their prompts in the 125-pixel left column.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new BufferedTableLayoutPanel();
            this.label2 = new Label();
            this.tlpData = new BufferedTableLayoutPanel();
            this.label9 = new Label();
            this.labelEnvironment = new WelnetixCollapsiblePanel();
            this.labelSeparator = new Label();
            this.labelStatements = new WelnetixCollapsiblePanel();
            this.labelConnections = new WelnetixCollapsiblePanel();
            this.tlpEnvironment = new BufferedTableLayoutPanel();
            this.label10 = new Label();
            this.labelFilename = new Label();
            this.dgvConnections = new WelnetixDataGridView();
            this.dgvStatements = new WelnetixDataGridView();
            this.tableLayoutPanel1 = new BufferedTableLayoutPanel();
            this.cbSpeed = new ComboBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.tlpData.SuspendLayout();
            this.tlpEnvironment.SuspendLayout();
            ((ISupportInitialize)(this.dgvConnections)).BeginInit();
            ((ISupportInitialize)(this.dgvStatements)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tlpData, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(832, 659);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.Dock = DockStyle.Top;
            this.label2.Location = new Point(3, 35);
            this.label2.Margin = new Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(826, 2);
            this.label2.TabIndex = 8;
            // 
            // tlpData
            // 
            this.tlpData.ColumnCount = 2;
            this.tlpData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            this.tlpData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpData.Controls.Add(this.label9, 0, 1);
            this.tlpData.Controls.Add(this.labelEnvironment, 0, 0);
            this.tlpData.Controls.Add(this.labelSeparator, 0, 3);
            this.tlpData.Controls.Add(this.labelStatements, 0, 4);
            this.tlpData.Controls.Add(this.labelConnections, 0, 2);
            this.tlpData.Controls.Add(this.tlpEnvironment, 1, 0);
            this.tlpData.Controls.Add(this.dgvConnections, 1, 2);
            this.tlpData.Controls.Add(this.dgvStatements, 1, 4);
            this.tlpData.Dock = DockStyle.Fill;
            this.tlpData.Location = new Point(3, 43);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 5;
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpData.RowStyles.Add(new RowStyle());
            this.tlpData.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpData.Size = new Size(826, 613);
            this.tlpData.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.BorderStyle = BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.label9, 2);
            this.label9.Dock = DockStyle.Top;
            this.label9.Location = new Point(23, 54);
            this.label9.Margin = new Padding(23, 9, 3, 9);
            this.label9.Name = "label9";
            this.label9.Size = new Size(800, 2);
            this.label9.TabIndex = 45;
            // 
            // labelEnvironment
            // 
            this.labelEnvironment.AutoSize = true;
            this.labelEnvironment.ColumnCount = 2;
            this.labelEnvironment.Dock = DockStyle.Fill;
            this.labelEnvironment.Location = new Point(0, 6);
            this.labelEnvironment.Margin = new Padding(0, 6, 3, 3);
            this.labelEnvironment.Name = "labelEnvironment";
            this.labelEnvironment.PromptText = "Environment";
            this.labelEnvironment.RowCount = 2;
            this.labelEnvironment.Size = new Size(122, 36);
            this.labelEnvironment.TabIndex = 43;
            this.labelEnvironment.Text = "Tables";
            // 
            // labelSeparator
            // 
            this.labelSeparator.BorderStyle = BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelSeparator, 2);
            this.labelSeparator.Dock = DockStyle.Top;
            this.labelSeparator.Location = new Point(23, 338);
            this.labelSeparator.Margin = new Padding(23, 9, 3, 9);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new Size(800, 2);
            this.labelSeparator.TabIndex = 42;
            // 
            // labelStatements
            // 
            this.labelStatements.AutoSize = true;
            this.labelStatements.ColumnCount = 2;
            this.labelStatements.Dock = DockStyle.Fill;
            this.labelStatements.Location = new Point(0, 355);
            this.labelStatements.Margin = new Padding(0, 6, 3, 3);
            this.labelStatements.Name = "labelStatements";
            this.labelStatements.PromptText = "Statements";
            this.labelStatements.RowCount = 2;
            this.labelStatements.Size = new Size(122, 255);
            this.labelStatements.TabIndex = 40;
            this.labelStatements.Text = "Tables";
            // 
            // labelConnections
            // 
            this.labelConnections.AutoSize = true;
            this.labelConnections.ColumnCount = 2;
            this.labelConnections.Dock = DockStyle.Fill;
            this.labelConnections.Location = new Point(0, 71);
            this.labelConnections.Margin = new Padding(0, 6, 3, 3);
            this.labelConnections.Name = "labelConnections";
            this.labelConnections.PromptText = "Connections";
            this.labelConnections.RowCount = 2;
            this.labelConnections.Size = new Size(122, 255);
            this.labelConnections.TabIndex = 38;
            this.labelConnections.Text = "Database";
            // 
            // tlpEnvironment
            // 
            this.tlpEnvironment.AutoSize = true;
            this.tlpEnvironment.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpEnvironment.ColumnCount = 2;
            this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpEnvironment.Controls.Add(this.label10, 0, 0);
            this.tlpEnvironment.Controls.Add(this.labelFilename, 1, 0);
            this.tlpEnvironment.Dock = DockStyle.Fill;
            this.tlpEnvironment.Location = new Point(125, 3);
            this.tlpEnvironment.Margin = new Padding(0, 3, 3, 3);
            this.tlpEnvironment.Name = "tlpEnvironment";
            this.tlpEnvironment.RowCount = 1;
            this.tlpEnvironment.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tlpEnvironment.Size = new Size(698, 39);
            this.tlpEnvironment.TabIndex = 44;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = DockStyle.Fill;
            this.label10.Location = new Point(0, 1);
            this.label10.Margin = new Padding(0, 1, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(87, 38);
            this.label10.TabIndex = 0;
            this.label10.Text = "Filename:";
            this.label10.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFilename
            // 
            this.labelFilename.AutoSize = true;
            this.labelFilename.Dock = DockStyle.Fill;
            this.labelFilename.Location = new Point(93, 0);
            this.labelFilename.Name = "labelFilename";
            this.labelFilename.Size = new Size(602, 39);
            this.labelFilename.TabIndex = 1;
            this.labelFilename.Text = "Filename";
            this.labelFilename.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dgvConnections
            // 
            this.dgvConnections.BackgroundColor = SystemColors.Window;
            this.dgvConnections.BorderStyle = BorderStyle.Fixed3D;
            this.dgvConnections.Dock = DockStyle.Fill;
            this.dgvConnections.Location = new Point(128, 71);
            this.dgvConnections.Margin = new Padding(3, 6, 3, 3);
            this.dgvConnections.Name = "dgvConnections";
            this.dgvConnections.ReadOnly = true;
            this.dgvConnections.Size = new Size(695, 255);
            this.dgvConnections.TabIndex = 46;
            // 
            // dgvStatements
            // 
            this.dgvStatements.BackgroundColor = SystemColors.Window;
            this.dgvStatements.BorderStyle = BorderStyle.Fixed3D;
            this.dgvStatements.Dock = DockStyle.Fill;
            this.dgvStatements.Location = new Point(128, 355);
            this.dgvStatements.Margin = new Padding(3, 6, 3, 3);
            this.dgvStatements.Name = "dgvStatements";
            this.dgvStatements.ReadOnly = true;
            this.dgvStatements.Size = new Size(695, 255);
            this.dgvStatements.TabIndex = 41;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.cbPort, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbSpeed, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(3, 0, 3, 0);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(832, 32);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // cbSpeed
            // 
            this.cbSpeed.Anchor = AnchorStyles.None;
            this.cbSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSpeed.FormattingEnabled = true;
            this.cbSpeed.Location = new Point(726, 6);
            this.cbSpeed.Margin = new Padding(3, 4, 3, 3);
            this.cbSpeed.Name = "cbSpeed";
            this.cbSpeed.Size = new Size(100, 21);
            this.cbSpeed.TabIndex = 15;
            // 
            // WelnetixPageTablesActivity
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "WelnetixPageTablesActivity";
            this.Size = new Size(832, 659);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            this.tlpEnvironment.ResumeLayout(false);
            this.tlpEnvironment.PerformLayout();
            ((ISupportInitialize)(this.dgvConnections)).EndInit();
            ((ISupportInitialize)(this.dgvStatements)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
