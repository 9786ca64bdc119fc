namespace Welnetix.Administrator
{
	partial class WelnetixPageWizardTables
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
			this.dgvTables = new WelnetixDataGridView();
			this.buttonAddTable = new System.Windows.Forms.Button();
			this.tlpContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvTables)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpContent
			// 
			this.tlpContent.AutoSize = true;
			this.tlpContent.ColumnCount = 2;
			this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tlpContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpContent.Controls.Add(this.dgvTables, 1, 0);
			this.tlpContent.Controls.Add(this.buttonAddTable, 0, 0);
			this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpContent.Location = new System.Drawing.Point(0, 0);
			this.tlpContent.Name = "tlpContent";
			this.tlpContent.RowCount = 2;
			this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpContent.Size = new System.Drawing.Size(551, 148);
			this.tlpContent.TabIndex = 1;
			// 
			// dgvTables
			// 
			this.dgvTables.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvTables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvTables.Location = new System.Drawing.Point(113, 3);
			this.dgvTables.Name = "dgvTables";
			this.dgvTables.Size = new System.Drawing.Size(435, 94);
			this.dgvTables.TabIndex = 1;
			this.dgvTables.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTables_CellClick);
			// 
			// buttonAddTable
			// 
			this.buttonAddTable.Location = new System.Drawing.Point(3, 3);
			this.buttonAddTable.Name = "buttonAddTable";
			this.buttonAddTable.Size = new System.Drawing.Size(90, 23);
			this.buttonAddTable.TabIndex = 0;
			this.buttonAddTable.Text = "Add Table";
			this.buttonAddTable.UseVisualStyleBackColor = true;
			this.buttonAddTable.Click += new System.EventHandler(this.buttonAddTable_Click);
			// 
			// WelnetixPageWizardTables
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpContent);
			this.Name = "WelnetixPageWizardTables";
			this.Size = new System.Drawing.Size(551, 148);
			this.tlpContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvTables)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpContent;
		private WelnetixDataGridView dgvTables;
		private System.Windows.Forms.Button buttonAddTable;
	}
}
