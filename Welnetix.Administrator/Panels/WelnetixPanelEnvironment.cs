/*
 * A user control that stacks a toggle bar above four content pages and shows one page at a time.
 * The constructor builds the pages and places them in rows 1 to 4 of a single-column table, with
 * the toggle bar in row 0. InitializePanel passes the tree node to every page and stores the
 * node's environment file. The file's ViewMode and AdvancedMode then decide which page
 * UpdatePanel, RefreshScroll and EndEdit act on. A toggle-bar click writes the selected index back
 * into ViewMode and re-runs the update.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace Welnetix.Administrator.Panels
{
	/// <summary>
	/// Keeps this control out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	class WelnetixPanelEnvironment : UserControl
	{
		#region Member Variables
		private WelnetixPageEnvironmentDesign _databaseDesignPage;
		private WelnetixPageTablesDesign _tablesDesignPage;
		private WelnetixPageTablesMaint _maintPage;
		private WelnetixPageTablesActivity _activityPage;
		private WelnetixController _worker;
		private WelnetixEnvironmentFile _odxEnvironmentFile;
		private System.ComponentModel.IContainer components;
		private BufferedTableLayoutPanel tlpContent;
		private WelnetixToggleTabControl toggleTabControl;
		#endregion

		#region Construction
		public WelnetixPanelEnvironment(WelnetixController worker)
		{
			// Double buffering reduces flicker while rows are resized and pages are shown or
			// hidden.
			this.DoubleBuffered = true;
			InitializeComponent();

			// In the designer only the layout from InitializeComponent is built, so the page
			// fields, the worker and the resize handler are never set.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;
			
			_worker = worker;
			_databaseDesignPage = new WelnetixPageEnvironmentDesign(worker);
			_databaseDesignPage.Dock = DockStyle.Fill;
			_tablesDesignPage = new WelnetixPageTablesDesign(worker);
			_tablesDesignPage.Dock = DockStyle.Fill;
			_maintPage = new WelnetixPageTablesMaint(worker);
			_maintPage.Dock = DockStyle.Fill;
			_activityPage = new WelnetixPageTablesActivity(worker);
			_activityPage.Dock = DockStyle.Fill;
			
			// Row 0 already holds the toggle bar, so each page takes its own row, 1 to 4. UpdateUI
			// depends on this mapping.
			tlpContent.SuspendLayout();
			tlpContent.Controls.Add(_databaseDesignPage, 0, 1);
			tlpContent.Controls.Add(_tablesDesignPage, 0, 2);
			tlpContent.Controls.Add(_maintPage, 0, 3);
			tlpContent.Controls.Add(_activityPage, 0, 4);			
			tlpContent.ResumeLayout();
			tlpContent.PerformLayout();
			
			// The null check is needed because a resize can fire before InitializePanel has set
			// the file, and RefreshScroll dereferences it.
			this.tlpContent.Resize += new EventHandler((s, e) => { if (_odxEnvironmentFile != null) this.RefreshScroll(); });
			
			// Button order gives indices 0, 1 and 2. These are the ViewMode values that
			// UpdatePanel switches on: design, maintenance, activity.
			this.toggleTabControl.AddButtons(new string[] { "Design", "Maintenance", "Activity" });
		}

		#endregion

		#region Methods
		/// <summary>
		/// Call this before UpdatePanel, RefreshScroll, EndEdit or a toggle click, because they
		/// read _odxEnvironmentFile without a null check. Every page is initialized with the same
		/// node, even the hidden ones.
		/// </summary>
		public void InitializePanel(WelnetixTreeNodeEnvironment treeNode)
		{
			this.SuspendLayout();
			_odxEnvironmentFile = treeNode.OdxEnvironmentFile;
			_databaseDesignPage.InitializePanel(treeNode);
			_tablesDesignPage.InitializePanel(treeNode);
			_maintPage.InitializePanel(treeNode);
			_activityPage.InitializePanel(treeNode);
			// Only syncs the toggle bar; page visibility and row sizes are left to UpdatePanel.
			toggleTabControl.SelectedIndex = _odxEnvironmentFile.ViewMode;
			this.ResumeLayout();
		}

		/// <summary>
		/// ViewMode picks the page to refresh, and in mode 0 AdvancedMode chooses between the two
		/// design pages. A ViewMode outside 0 to 2 matches no case, so visibility stays as it was.
		/// </summary>
		public void UpdatePanel()
		{
			this.SuspendLayout();
			switch (_odxEnvironmentFile.ViewMode)
			{
				case 0:
					if (_odxEnvironmentFile.AdvancedMode)
					{
						_databaseDesignPage.UpdatePanel();
						UpdateUI(true, false, false, false);
					}
					else
					{
						_tablesDesignPage.UpdatePanel();
                        UpdateUI(false, true, false, false);
					}
					break;
				case 1:
					_maintPage.UpdatePanel();
					UpdateUI(false, false, true, false);
					break;
				case 2:
					_activityPage.UpdatePanel();
					UpdateUI(false, false, false, true);
					break;
			}
			toggleTabControl.SelectedIndex = _odxEnvironmentFile.ViewMode;
			this.ResumeLayout();
		}

		/// <summary>
		/// Example: UpdateUI(false, false, true, false) shows only the maintenance page. Row 3
		/// becomes 100 percent and rows 1, 2 and 4 become absolute 0, so the maintenance page fills
		/// all space below the auto-sized toggle row.
		/// </summary>
		private void UpdateUI(bool dbDesign, bool tblDesign, bool maint, bool activity)
		{
			_databaseDesignPage.Visible = dbDesign;
			_tablesDesignPage.Visible = tblDesign;
			_maintPage.Visible = maint;
			_activityPage.Visible = activity;

			// A hidden row is switched to Absolute with height 0 so it takes no space at all,
			// rather than sharing percent space with the visible row.
			tlpContent.RowStyles[1].Height = dbDesign ? 100f : 0f;
			tlpContent.RowStyles[1].SizeType = dbDesign ? SizeType.Percent : SizeType.Absolute;
			tlpContent.RowStyles[2].Height = tblDesign ? 100f : 0f;
			tlpContent.RowStyles[2].SizeType = tblDesign ? SizeType.Percent : SizeType.Absolute;
			tlpContent.RowStyles[3].Height = maint ? 100f : 0f;
			tlpContent.RowStyles[3].SizeType = maint ? SizeType.Percent : SizeType.Absolute;
			tlpContent.RowStyles[4].Height=activity ? 100f : 0f;
			tlpContent.RowStyles[4].SizeType = activity ? SizeType.Percent : SizeType.Absolute;
		}

		/// <summary>
		/// Only the design and maintenance pages are refreshed. ViewMode 2, the activity page, does
		/// nothing here.
		/// </summary>
		public void RefreshScroll()
		{
			switch (_odxEnvironmentFile.ViewMode)
			{
				case 0:
					if (_odxEnvironmentFile.AdvancedMode)
					{
						_databaseDesignPage.RefreshScroll();
					}
					else
					{
						_tablesDesignPage.RefreshScroll();
					}
					break;
				case 1:
					_maintPage.RefreshScroll();
					break;
			}
		}

		/// <summary>
		/// Pending edits are ended only in design mode, on whichever design page AdvancedMode
		/// selects.
		/// </summary>
		public void EndEdit()
		{
			if (_odxEnvironmentFile.ViewMode == 0)
			{
				if (_odxEnvironmentFile.AdvancedMode)
				{
					_databaseDesignPage.EndEdit();
				}
				else
				{
					_tablesDesignPage.EndEdit();
				}
			}
		}

		/// <summary>
		/// Forwards to the database design page whatever view is current.
		/// </summary>
		public void AddNewDatabase()
		{
			_databaseDesignPage.AddNewDatabase();
		}

		public void AddNewNode()
		{
			_databaseDesignPage.AddNewNode();
		}

		/// <summary>
		/// Does not change the view; PerformToolUpdate switches to maintenance first.
		/// </summary>
		public void ExecuteUpdate(string task)
		{
			_maintPage.ExecuteUpdate(task);
		}

		/// <summary>
		/// A tool of the Tools menu shows the maintenance view, then runs there.
		/// </summary>
		public void PerformToolUpdate(string task)
		{
			// The handler is called directly after setting the index, so ViewMode is stored and
			// the panel is updated just as for a user click.
			if (toggleTabControl.SelectedIndex != 1)
			{
				toggleTabControl.SelectedIndex = 1;
				toggleTabControl_ButtonClicked(toggleTabControl, EventArgs.Empty);
			}
			ExecuteUpdate(task);
		}

		#endregion

		#region Events

		private void toggleTabControl_ButtonClicked(object sender, EventArgs e)
		{
			// Re-selecting the current button does nothing. ViewMode must be written before
			// UpdatePanel, which reads it to choose the page.
			if (_odxEnvironmentFile.ViewMode != toggleTabControl.SelectedIndex)
			{
				_odxEnvironmentFile.ViewMode = toggleTabControl.SelectedIndex;
				this.UpdatePanel();
				this.RefreshScroll();
			}
		}

		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the components container, if there is one, before the base class disposes the
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.tlpContent = new BufferedTableLayoutPanel();
			this.toggleTabControl = new WelnetixToggleTabControl();
			this.tlpContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpContent
			// 
			this.tlpContent.ColumnCount = 1;
			this.tlpContent.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle (System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpContent.Controls.Add (this.toggleTabControl, 0, 0);
			this.tlpContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpContent.Location = new System.Drawing.Point (0, 0);
			this.tlpContent.Name = "tlpContent";
			this.tlpContent.Padding = new System.Windows.Forms.Padding (0, 3, 0, 0);
			// Five rows: row 0 uses a default RowStyle for the toggle bar, and rows 1 to 4 start
			// at 25 percent each until UpdateUI resizes them.
			this.tlpContent.RowCount = 5;
			this.tlpContent.RowStyles.Add (new System.Windows.Forms.RowStyle ());
			this.tlpContent.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpContent.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpContent.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpContent.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpContent.Size = new System.Drawing.Size (804, 591);
			this.tlpContent.TabIndex = 2;
			// 
			// toggleTabControl
			// 
			this.toggleTabControl.AutoSize = true;
			this.toggleTabControl.BackColor = System.Drawing.Color.LightGray;
			this.toggleTabControl.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle (System.Windows.Forms.SizeType.Absolute, 804F));
			this.toggleTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toggleTabControl.Location = new System.Drawing.Point (0, 3);
			this.toggleTabControl.Margin = new System.Windows.Forms.Padding (0);
			this.toggleTabControl.Name = "toggleTabControl";
			this.toggleTabControl.Size = new System.Drawing.Size (804, 1);
			this.toggleTabControl.TabIndex = 1;
			// Routes toggle-bar clicks to toggleTabControl_ButtonClicked, which stores the view
			// and updates the panel.
			this.toggleTabControl.ButtonClicked += new System.EventHandler (this.toggleTabControl_ButtonClicked);
			// 
			// WelnetixPanelEnvironment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add (this.tlpContent);
			this.Name = "WelnetixPanelEnvironment";
			this.Size = new System.Drawing.Size (804, 591);
			this.tlpContent.ResumeLayout (false);
			this.tlpContent.PerformLayout ();
			this.ResumeLayout (false);

		}
		#endregion
	}
}
