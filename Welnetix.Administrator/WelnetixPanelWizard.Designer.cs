using System;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
	partial class WelnetixPanelWizard
	{
		#region Internal types --------------------------------------------------

		internal class WizardEventArgs : EventArgs
		{
			public Label Status { get; set; }
			public bool Flag { get; set; }

			public WizardEventArgs(bool flag, Label status = null)
			{
				Flag = flag;
				Status = status;
			}
		}

		#endregion

		#region Private types ---------------------------------------------------

		private class TableInfo
		{
			public Welnetix.Metadata.OdxTable Table { get; set; }
			public bool Index { get; set; }
			public string IndexType { get; set; }

			public TableInfo(Welnetix.Metadata.OdxTable table)
			{
				Table = table;
				Index = true;
				IndexType = "Not specified";
			}
		}

		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (_timer != null)
					_timer.Dispose();
				if (_strikeFont != null)
					_strikeFont.Dispose();
				if (_wizEnvironment != null)
					_wizEnvironment.Dispose();
				if (_wizDatabase != null)
					_wizDatabase.Dispose();
				if (_wizTables != null)
					_wizTables.Dispose();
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
            this.tlpData = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTable = new System.Windows.Forms.TableLayoutPanel();
            this.labelRecommend = new System.Windows.Forms.Label();
            this.dgvTables = new Welnetix.Administrator.WelnetixDataGridView();
            this.buttonRecommend = new System.Windows.Forms.Button();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelHelp = new System.Windows.Forms.Label();
            this.tlpFinish = new System.Windows.Forms.TableLayoutPanel();
            this.labelCongrat = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpBorder = new System.Windows.Forms.TableLayoutPanel();
            this.tlpData.SuspendLayout();
            this.tlpTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).BeginInit();
            this.tlpButtons.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.tlpFinish.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tlpBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpData
            // 
            this.tlpData.AutoSize = true;
            this.tlpData.ColumnCount = 1;
            this.tlpData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpData.Controls.Add(this.tlpTable, 0, 4);
            this.tlpData.Controls.Add(this.tlpButtons, 0, 6);
            this.tlpData.Controls.Add(this.labelSeparator, 0, 5);
            this.tlpData.Controls.Add(this.panelHeader, 0, 0);
            this.tlpData.Controls.Add(this.tlpFinish, 0, 3);
            this.tlpData.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpData.Location = new System.Drawing.Point(2, 30);
            this.tlpData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.tlpData.MaximumSize = new System.Drawing.Size(680, 0);
            this.tlpData.Name = "tlpData";
            this.tlpData.RowCount = 7;
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpData.Size = new System.Drawing.Size(678, 453);
            this.tlpData.TabIndex = 0;
            // 
            // tlpTable
            // 
            this.tlpTable.AutoSize = true;
            this.tlpTable.ColumnCount = 3;
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTable.Controls.Add(this.labelRecommend, 0, 1);
            this.tlpTable.Controls.Add(this.dgvTables, 0, 0);
            this.tlpTable.Controls.Add(this.buttonRecommend, 2, 1);
            this.tlpTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTable.Location = new System.Drawing.Point(3, 180);
            this.tlpTable.Name = "tlpTable";
            this.tlpTable.RowCount = 2;
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTable.Size = new System.Drawing.Size(672, 162);
            this.tlpTable.TabIndex = 3;
            // 
            // labelRecommend
            // 
            this.labelRecommend.AutoSize = true;
            this.tlpTable.SetColumnSpan(this.labelRecommend, 2);
            this.labelRecommend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRecommend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRecommend.Location = new System.Drawing.Point(6, 106);
            this.labelRecommend.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelRecommend.Name = "labelRecommend";
            this.labelRecommend.Size = new System.Drawing.Size(554, 56);
            this.labelRecommend.TabIndex = 1;
            this.labelRecommend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvTables
            // 
            this.dgvTables.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpTable.SetColumnSpan(this.dgvTables, 3);
            this.dgvTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTables.Location = new System.Drawing.Point(9, 3);
            this.dgvTables.Margin = new System.Windows.Forms.Padding(9, 3, 6, 3);
            this.dgvTables.Name = "dgvTables";
            this.dgvTables.Size = new System.Drawing.Size(657, 100);
            this.dgvTables.TabIndex = 0;
            this.dgvTables.CheckedChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTables_CheckedChanged);
            this.dgvTables.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTables_CellContentClick);
            this.dgvTables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // buttonRecommend
            // 
            this.buttonRecommend.BackColor = System.Drawing.Color.DarkGreen;
            this.buttonRecommend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonRecommend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecommend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRecommend.ForeColor = System.Drawing.Color.White;
            this.buttonRecommend.Location = new System.Drawing.Point(566, 109);
            this.buttonRecommend.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
            this.buttonRecommend.Name = "buttonRecommend";
            this.buttonRecommend.Size = new System.Drawing.Size(100, 50);
            this.buttonRecommend.TabIndex = 2;
            this.buttonRecommend.Text = "Recommend Strategy";
            this.buttonRecommend.UseVisualStyleBackColor = false;
            this.buttonRecommend.Click += new System.EventHandler(this.buttonRecommend_Click);
            this.buttonRecommend.KeyDown += new System.Windows.Forms.KeyEventHandler(this.control_KeyDown);
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.ColumnCount = 6;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.labelStatus, 1, 0);
            this.tlpButtons.Controls.Add(this.buttonNext, 5, 0);
            this.tlpButtons.Controls.Add(this.buttonCancel, 2, 0);
            this.tlpButtons.Controls.Add(this.buttonBack, 3, 0);
            this.tlpButtons.Controls.Add(this.buttonFinish, 5, 1);
            this.tlpButtons.Controls.Add(this.buttonImport, 0, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(3, 362);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(3, 3, 6, 6);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(669, 85);
            this.tlpButtons.TabIndex = 5;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ForeColor = System.Drawing.Color.Red;
            this.labelStatus.Location = new System.Drawing.Point(102, 0);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(296, 29);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(566, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(80, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(404, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(485, 3);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(566, 32);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(100, 50);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Visible = false;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonImport.Location = new System.Drawing.Point(3, 3);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(90, 23);
            this.buttonImport.TabIndex = 5;
            this.buttonImport.Text = "Import Layout";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Visible = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // labelSeparator
            // 
            this.labelSeparator.BackColor = System.Drawing.Color.MidnightBlue;
            this.labelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlpData.SetColumnSpan(this.labelSeparator, 2);
            this.labelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSeparator.Location = new System.Drawing.Point(9, 351);
            this.labelSeparator.Margin = new System.Windows.Forms.Padding(9, 6, 9, 6);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(660, 2);
            this.labelSeparator.TabIndex = 4;
            // 
            // panelHeader
            // 
            this.panelHeader.BackgroundImage = global::Welnetix.Administrator.Properties.Resources.WizardBanner;
            this.panelHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tlpData.SetColumnSpan(this.panelHeader, 2);
            this.panelHeader.Controls.Add(this.labelHelp);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(678, 50);
            this.panelHeader.TabIndex = 51;
            // 
            // labelHelp
            // 
            this.labelHelp.BackColor = System.Drawing.Color.Transparent;
            this.labelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHelp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labelHelp.Location = new System.Drawing.Point(0, 0);
            this.labelHelp.Margin = new System.Windows.Forms.Padding(0);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelHelp.Size = new System.Drawing.Size(678, 50);
            this.labelHelp.TabIndex = 0;
            this.labelHelp.Text = "Step:";
            this.labelHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpFinish
            // 
            this.tlpFinish.AutoSize = true;
            this.tlpFinish.ColumnCount = 1;
            this.tlpFinish.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFinish.Controls.Add(this.labelCongrat, 0, 0);
            this.tlpFinish.Controls.Add(this.label4, 0, 1);
            this.tlpFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFinish.Location = new System.Drawing.Point(3, 68);
            this.tlpFinish.Name = "tlpFinish";
            this.tlpFinish.RowCount = 2;
            this.tlpFinish.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFinish.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFinish.Size = new System.Drawing.Size(672, 106);
            this.tlpFinish.TabIndex = 2;
            this.tlpFinish.Visible = false;
            // 
            // labelCongrat
            // 
            this.labelCongrat.AutoSize = true;
            this.labelCongrat.Dock = DockStyle.Fill;
            this.labelCongrat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelCongrat.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelCongrat.Location = new System.Drawing.Point(3, 0);
            this.labelCongrat.Name = "labelCongrat";
            this.labelCongrat.Size = new System.Drawing.Size(666, 20);
            this.labelCongrat.TabIndex = 0;
            this.labelCongrat.Text = "Congratulations!";
            this.labelCongrat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCongrat.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label4.Location = new System.Drawing.Point(3, 50);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 30, 3, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(666, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Your Welnetix environment has been successfully created.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(2);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(9, 0, 0, 3);
            this.label1.Size = new System.Drawing.Size(678, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Create a New Environment";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpBorder, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10);
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(712, 536);
            this.tlpMain.TabIndex = 0;
            // 
            // tlpBorder
            // 
            this.tlpBorder.AutoSize = true;
            this.tlpBorder.ColumnCount = 1;
            this.tlpBorder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBorder.Controls.Add(this.tlpData, 0, 1);
            this.tlpBorder.Controls.Add(this.label1, 0, 0);
            this.tlpBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpBorder.Location = new System.Drawing.Point(10, 10);
            this.tlpBorder.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBorder.Name = "tlpBorder";
            this.tlpBorder.RowCount = 2;
            this.tlpBorder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpBorder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBorder.Size = new System.Drawing.Size(682, 485);
            this.tlpBorder.TabIndex = 2;
            // 
            // WelnetixPanelWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "WelnetixPanelWizard";
            this.Size = new System.Drawing.Size(712, 536);
            this.tlpData.ResumeLayout(false);
            this.tlpData.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTables)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.tlpFinish.ResumeLayout(false);
            this.tlpFinish.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpBorder.ResumeLayout(false);
            this.tlpBorder.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpData;
		private System.Windows.Forms.Label labelSeparator;
		private System.Windows.Forms.Panel panelHeader;
		private System.Windows.Forms.Label labelHelp;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        private System.Windows.Forms.Button buttonRecommend;
        private System.Windows.Forms.Label labelRecommend;
        private WelnetixDataGridView dgvTables;
        private System.Windows.Forms.TableLayoutPanel tlpFinish;
        private System.Windows.Forms.Label labelCongrat;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.TableLayoutPanel tlpBorder;
        private Button buttonImport;
	}
}
