/*
 * The design page of an environment file. Text boxes are bound to the environment's name, max
 * threads and options through the nested Data adapter; the nodes grid is edited in place, and the
 * read-only databases grid has open and delete links. The constructor wires the controls,
 * InitializePanel binds them to one tree node's file and adds the grid columns, and UpdatePanel
 * refills both grids from the model. UpdatePanel runs again whenever the node count moves between
 * zero and one. Each grid row carries its model object in Tag for the cell handlers, and every
 * edit writes straight into the OdxEnvironment objects and marks the file modified.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Welnetix.Metadata;

namespace Welnetix.Administrator.Panels
{
	// Keeps the control out of the designer toolbox.
	[System.ComponentModel.ToolboxItem(false)]
	#region WelnetixPageEnvironmentDesign
	internal class WelnetixPageEnvironmentDesign : UserControl
	{
		/// <summary>
		/// The tree node that owns this page; opening a database goes through it.
		/// </summary>
		private WelnetixTreeNodeEnvironment _environmentNode;

        /// <summary>
        /// Kept so CellValidating can tell which column is being edited by comparing Index.
        /// </summary>
        private DataGridViewColumn _columnNodeName;
        private DataGridViewColumn _columnNodeType;
        private DataGridViewColumn _columnNodeConnection;

        /// <summary>
        /// The controller, used to add and delete databases.
        /// </summary>
        private WelnetixController _worker;
        private WelnetixEnvironmentFile _odxEnvironmentFile;
		/// <summary>
		/// Created in InitializePanel; tsbSQL reads the environment back through it.
		/// </summary>
		private Data _data;

		private IContainer components = null;
		private ToolStrip toolStrip1;
		private BufferedTableLayoutPanel tlpData;
		private Label label3;
		private TextBox tbName;
		private Label label5;
		private TextBox tbOptions;
		private Label lblMaxThreads;
		private TextBox tbMaxThreads;
		private ToolStripButton tsbAddNode;
		private WelnetixDataGridView dgvNodes;
		private WelnetixDataGridView dgvDatabases;
		private WelnetixCollapsiblePanel labelEnvironment;
		private WelnetixCollapsiblePanel labelDatabases;
		private WelnetixCollapsiblePanel labelNodes;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsbAddDatabase;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbSQL;
		private BufferedTableLayoutPanel tlpEnvironment;
		private Label label1;
		private Label label2;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label4;
		private WelnetixToggleBasicAdvanced basicAdvancedToggle;

		public WelnetixPageEnvironmentDesign(WelnetixController worker)
		{
			this.DoubleBuffered = true;
			InitializeComponent();

			// Inside the designer there is no worker, and the prompts and links must not be wired,
			// so setup stops after the designer-generated controls are built.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

			_worker = worker;

			toolStrip1.Renderer = new WelnetixToolStripRenderer();

			// Each collapsible prompt is given the control it shows and hides.
			labelEnvironment.Content = tlpEnvironment;

			labelNodes.Content = dgvNodes;
			// The link runs the same handler as the toolbar button.
			labelNodes.AddLink("Add Node").LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddNode_LinkClicked);

			labelDatabases.Content = dgvDatabases;
			labelDatabases.AddLink("Add Database").LinkClicked += new LinkLabelLinkClickedEventHandler(linkAddDatabase_LinkClicked);
		}

		/// <summary>
		/// Columns are added here, so this runs once per instance and must run before UpdatePanel.
		/// </summary>
		public void InitializePanel(WelnetixTreeNodeEnvironment treeNode)
		{
			_environmentNode = treeNode;

			_odxEnvironmentFile = treeNode.OdxEnvironmentFile;
                
            // Layout is suspended while bindings and columns are added, so the page lays out once
            // at ResumeLayout.
            this.SuspendLayout();

			// The basic/advanced toggle works on the same file as the page.
			basicAdvancedToggle.Initialize(_worker, _odxEnvironmentFile);
			_data = new Data(_odxEnvironmentFile.OdxEnvironment);
			// The property names must match the properties of Data.
			_data.Bind(tbName, "Name", true);
			_data.Bind(tbMaxThreads, "MaxThreads", true);
			_data.Bind(tbOptions, "Options", true);
			// Any change made through a bound text box marks the file modified.
			_data.DataChanged += delegate(object s, EventArgs e) { SetModifiedFlag(); };

			InitializeGridNodes();
			InitializeGridDatabases();

			this.ResumeLayout();
		}

		public void UpdatePanel()
		{
            this.SuspendLayout();

            // The toggle's mode is re-read from the file on every refresh.
            basicAdvancedToggle.AdvancedMode = _odxEnvironmentFile.AdvancedMode;

            dgvNodes.SuspendLayout();
            // Rows are cleared and rebuilt, so the row Tags always match the model's current
            // lists.
            dgvNodes.Rows.Clear();
            foreach (OdxEnvironmentNode env in _odxEnvironmentFile.OdxEnvironment.Nodes)
                DisplayNodeRow(env);
			// Mono's grid begins editing a first new row before its values are set, and its editor
			// keeps that text: it is refreshed to show the name.
			if (dgvNodes.IsCurrentCellInEditMode && dgvNodes.CurrentCell.EditType != null)
				dgvNodes.RefreshEdit();
			dgvNodes.ResumeLayout();

            dgvDatabases.SuspendLayout();
            dgvDatabases.Rows.Clear();
            foreach (OdxDatabase db in _odxEnvironmentFile.OdxEnvironment.Databases)
                DisplayDatabaseRow(db);
			// This runs after the rows are filled, so the delete column is adjusted to the final
			// row set.
			dgvDatabases.AdjustDeleteColumn();
			dgvDatabases.ResumeLayout();

			UpdateUI();
            
			this.ResumeLayout();
		}

        public void RefreshScroll()
        {
			// Both grids are re-fitted, then focus goes to the name box with the caret after its
			// text.
			dgvNodes.AdjustHeight(0);
			dgvDatabases.AdjustHeight(0);

		    this.ActiveControl = tbName;
			tbName.Select(tbName.Text.Length, 0); 
        }

		public void EndEdit()
		{
			// Commits any open cell edit, which runs CellValidating and writes the value into the
			// model.
			dgvNodes.EndEdit();
			dgvDatabases.EndEdit();
		}
		#region Initialize/Create/Display NODES

		private void InitializeGridNodes()
		{
            dgvNodes.SuspendLayout();

            _columnNodeName = dgvNodes.AddColumn("Name", "Node Name", 200, DataGridViewContentAlignment.NotSet);
            // The combo box offers the enum's string values; CellValidating converts the chosen
            // one back to the enum.
            _columnNodeType = dgvNodes.AddComboBoxColumn("Type", "Type", 130, WelnetixEnum.GetEnumStringValues(typeof(OdxEnvironmentNodeType)));
            _columnNodeConnection = dgvNodes.AddColumn("Connection", "Connection String", 0, DataGridViewContentAlignment.NotSet);
            dgvNodes.AddDeleteColumn(1);

            dgvNodes.ResumeLayout();
		}

		private void InitializeGridDatabases()
		{
			dgvDatabases.SuspendLayout();
            // The grid is read-only. Databases are opened through the name link and removed
            // through the delete column.
            dgvDatabases.ReadOnly = true;
            dgvDatabases.AddLinkColumn("Name", "Database Name", 200);
            dgvDatabases.AddColumn("Type", "Type", 0, DataGridViewContentAlignment.NotSet);
            dgvDatabases.AddColumn("Subtype", "Subtype", 0, DataGridViewContentAlignment.NotSet);
            dgvDatabases.AddColumn("Version", "Version", 0, DataGridViewContentAlignment.NotSet);
            dgvDatabases.AddColumn("Index", "Index Directory", 0, DataGridViewContentAlignment.NotSet);
            dgvDatabases.AddDeleteColumn(1);
			dgvDatabases.ResumeLayout();
		}

		#endregion

		#region Add/Remove Database/Node

		private void SetModifiedFlag()
		{
			// Every edit path funnels through here to flag the file as modified.
			_odxEnvironmentFile.SetModifiedFlag(true);
		}

		private DataGridViewRow DisplayNodeRow(OdxEnvironmentNode envNode)
		{
			int rowIndex = dgvNodes.Rows.Add(new Object[] {
				envNode.Name,
				envNode.Type.ToString(),
				envNode.ConnectionString
			});

			DataGridViewRow row = dgvNodes.Rows[rowIndex];
			// Handlers read the model object back from Tag, so every row added must go through
			// this method.
			row.Tag = envNode;
			return row;
		}

		private DataGridViewRow DisplayDatabaseRow(OdxDatabase db)
		{
		    int rowIndex;
            OdxDatabaseNode dbNode;

		    // For a grid environment the type, subtype and version cells stay blank, and the
		    // controller's index directory is shown instead.
		    if(db.Environment.IsGrid)
                rowIndex = dgvDatabases.Rows.Add(new Object[] {
                    db.Name,
                    "",
                    "",
                    "",
                    db.ControllerIndexDirectory
                });
            else 
            {
                // A non-grid database shows only its first node's details. It relies on every such
                // database having at least one node, because Nodes[0] throws on an empty list.
                dbNode = db.Nodes[0];

                rowIndex = dgvDatabases.Rows.Add(new Object[] {
                    db.Name,
                    dbNode.DatabaseType,
                    (int)dbNode.DatabaseSubType==-1 ? "" : dbNode.DatabaseSubType.ToString(),
                    dbNode.Version,
                    dbNode.IndexDirectory
                });
            }

			DataGridViewRow row = dgvDatabases.Rows[rowIndex];
			row.Tag = db;
			return row;
		}

		private void UpdateUI()
		{
            // Max Threads can be edited only while at least one node row exists.
            lblMaxThreads.Enabled = tbMaxThreads.Enabled = (dgvNodes.Rows.Count != 0);
		}

		#endregion

		private OdxDatabase GetOdxDatabase(int rowIndex)
		{
			// A row whose Tag is not an OdxDatabase shows an error and yields null, and both
			// callers check for null.
			OdxDatabase db = dgvDatabases.Rows[rowIndex].Tag as OdxDatabase;
			if(db == null)
				WelnetixMessageBox.Error("Internal error (null db)");
			return db;
		}

		private void dgvNodes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Each row's Tag holds the node that DisplayNodeRow attached. Without it the edit
			// cannot be applied, so it is cancelled.
			OdxEnvironmentNode envNode = dgvNodes.Rows[e.RowIndex].Tag as OdxEnvironmentNode;
			if(envNode == null)
			{
                WelnetixMessageBox.Error("Internal error (missing node information)");
                e.Cancel=true;
				return;
			}

		    if(e.ColumnIndex == _columnNodeName.Index)
		    {
				string nodename = e.FormattedValue as string;

                // A blank name is rejected and the cell stays in edit mode.
                if (string.IsNullOrEmpty(nodename))
		        {
                    WelnetixMessageBox.Error("Blank Node Name");
		            e.Cancel = true;
		            return;
		        }

				try 
				{ 
					// The setter is called only on a real change. If it throws, the error is shown
					// and the edit is cancelled, so the cell stays in edit mode with the rejected
					// text.
					if(envNode.Name != nodename)
						envNode.Name = nodename; 
				}
				catch(Exception ex) 
				{
                    WelnetixMessageBox.Error(ex);
				    e.Cancel = true;
                    return;
				}
                
		    }
			else if (e.ColumnIndex == _columnNodeType.Index)
			{
				// The combo box holds the enum's string values, and this converts the chosen text
				// back to the enum.
				OdxEnvironmentNodeType nodetype = (OdxEnvironmentNodeType) WelnetixEnum.GetEnumValue(e.FormattedValue, typeof(OdxEnvironmentNodeType));
				// The model is written only when the chosen type differs from the current one.
				if(envNode.Type != nodetype)
					envNode.Type = nodetype;
			}
		    else if(e.ColumnIndex == _columnNodeConnection.Index)
		    {
                string cs = e.FormattedValue as string;
                // Nothing is assigned when both the old and new strings are null or empty. This
                // keeps a stored null from turning into "" just because the cell was left. cs is
                // null when the formatted value is not a string.
                if (!string.IsNullOrEmpty(cs) || !string.IsNullOrEmpty(envNode.ConnectionString))
                    envNode.ConnectionString = cs;
		    }
        }

        /// <summary>
        /// This fires whenever the current cell's dirty state changes, so the file is flagged as
        /// soon as a cell is typed in, before CellValidating has accepted the value.
        /// </summary>
        private void dgvNodes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            SetModifiedFlag();
        }

		private void dgvNodes_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header cells report RowIndex -1 and have no Tag to read.
			if(e.RowIndex < 0)
				return;

			if (dgvNodes.IsDeleteColumn(e.ColumnIndex))
			{
			    OdxEnvironmentNode envNode = dgvNodes.Rows[e.RowIndex].Tag as OdxEnvironmentNode;
				if(envNode == null)
				{
					WelnetixMessageBox.Error("Internal error (null node info)");
					return;
				}

				// Declining the prompt leaves both the model and the grid unchanged.
				if(WelnetixMessageBox.ConfirmDelete(envNode.Name))
				{
					try
					{
						// The file is marked modified before DeleteNode runs, so it stays flagged
						// even if the delete throws and the row is kept.
						SetModifiedFlag();

						_odxEnvironmentFile.OdxEnvironment.DeleteNode(envNode);

						dgvNodes.SuspendLayout();
						// The row is removed only after DeleteNode has returned without throwing.
						dgvNodes.Rows.RemoveAt(e.RowIndex);
						dgvNodes.AdjustHeight(0);
						dgvNodes.ResumeLayout();

						// Removing the last node rebuilds the whole panel, both grids included.
						// Otherwise only the Max Threads enable state is refreshed.
						if(dgvNodes.Rows.Count==0)
							UpdatePanel();
						else
							UpdateUI();
					}
					catch(Exception ex)
					{
						WelnetixMessageBox.Error(ex);
					}
				}
			}
		}

		private void dgvDatabases_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if(e.RowIndex < 0)
				return;

			// Column 0 is the Name link column, which InitializeGridDatabases adds first. Clicking
			// it opens the database.
			if(e.ColumnIndex == 0)
			{
				OdxDatabase db = GetOdxDatabase(e.RowIndex);
				if(db != null)
					_environmentNode.SelectDatabase(db);
			}
			else if (dgvDatabases.IsDeleteColumn(e.ColumnIndex))
			{
			    OdxDatabase db = GetOdxDatabase(e.RowIndex);
			    if (db != null)
			        if (_worker.DeleteDatabase(_environmentNode, db))
			        {
			            SetModifiedFlag();
			            dgvDatabases.SuspendLayout();
			            dgvDatabases.Rows.RemoveAt(e.RowIndex);
			            dgvDatabases.AdjustHeight(0);
			            dgvDatabases.ResumeLayout();
                    }
			}
		}

		private void tsbAddNode_Click(object sender, EventArgs e)
		{
			try
			{
                // This must be read before DisplayNodeRow adds the row, which raises the count.
                bool firstNode = (dgvNodes.Rows.Count == 0);
				// AddNode returns the new node, and its row is added through DisplayNodeRow so the
				// row's Tag is set.
				DataGridViewRow row = DisplayNodeRow(_odxEnvironmentFile.OdxEnvironment.AddNode());
				SetModifiedFlag();
				dgvNodes.AdjustHeight(0);
				dgvNodes.ScrollRowIntoView(row);

                // Going from zero nodes to one rebuilds the whole panel, as in the delete path.
                if (firstNode)
                    UpdatePanel();
                else
                    UpdateUI();
            }
			catch(Exception ex)
			{
                WelnetixMessageBox.Error(ex);
			}
		}

		private void tsbAddDatabase_Click(object sender, EventArgs e)
		{
			try
			{
				OdxDatabase db = _worker.AddNewDatabase(_environmentNode);
				// The flag is set only after AddDatabase returns, so a thrown error leaves the
				// file unflagged.
				SetModifiedFlag();
				DataGridViewRow row = DisplayDatabaseRow(db);
				dgvDatabases.AdjustHeight(0);
				dgvDatabases.ScrollRowIntoView(row);
			}
			catch(Exception ex)
			{
                WelnetixMessageBox.Error(ex);
			}
		}

		public void AddNewNode()
		{
			// These public entry points reuse the button handlers, with the page itself as sender.
			tsbAddNode_Click(this, EventArgs.Empty);
		}

		public void AddNewDatabase()
		{
			tsbAddDatabase_Click(this, EventArgs.Empty);
		}

		private void linkAddNode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			tsbAddNode_Click(sender, e);
		}

		private void linkAddDatabase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			tsbAddDatabase_Click(sender, e);
		}

		private void tsbSQL_Click(object sender, EventArgs e)
		{
			using(WelnetixDialogSql dlg = new WelnetixDialogSql())
			{
				// The environment's DDL, built with the file's full name, is shown in a modal
				// dialog that is disposed when it closes.
				dlg.Initialize(_data.OdxEnvironment.CreateDDL(_odxEnvironmentFile.FullName), _odxEnvironmentFile.FullName);
				dlg.ShowDialog(this);
			}
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out an outer two-column table: the toolbar and the basic/advanced toggle in a
		/// 32-pixel first row, a rule below them, then tlpData. tlpData's left column holds the
		/// collapsible prompts, and its right column holds the environment fields and the two
		/// grids, with rule labels between the sections.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip1 = new ToolStrip();
			this.tsbAddNode = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.tsbAddDatabase = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.tsbSQL = new ToolStripButton();
			this.tlpData = new BufferedTableLayoutPanel();
			this.dgvDatabases = new WelnetixDataGridView();
			this.dgvNodes = new WelnetixDataGridView();
			this.labelNodes = new WelnetixCollapsiblePanel();
			this.labelDatabases = new WelnetixCollapsiblePanel();
			this.tlpEnvironment = new BufferedTableLayoutPanel();
			this.tbOptions = new TextBox();
			this.label5 = new Label();
			this.tbMaxThreads = new TextBox();
			this.lblMaxThreads = new Label();
			this.tbName = new TextBox();
			this.label3 = new Label();
			this.labelEnvironment = new WelnetixCollapsiblePanel();
			this.label1 = new Label();
			this.label2 = new Label();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label4 = new Label();
			this.basicAdvancedToggle = new WelnetixToggleBasicAdvanced();
			this.toolStrip1.SuspendLayout();
			this.tlpData.SuspendLayout();
			((ISupportInitialize)(this.dgvDatabases)).BeginInit();
			((ISupportInitialize)(this.dgvNodes)).BeginInit();
			this.tlpEnvironment.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = Color.Transparent;
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.tsbAddNode,
				this.toolStripSeparator1,
				this.tsbAddDatabase,
				this.toolStripSeparator2,
				this.tsbSQL});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new Padding(6, 3, 3, 3);
			this.toolStrip1.Size = new Size(597, 29);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbAddNode
			// 
			this.tsbAddNode.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbAddNode.ImageTransparentColor = Color.Magenta;
			this.tsbAddNode.Name = "tsbAddNode";
			this.tsbAddNode.Size = new Size(65, 20);
			this.tsbAddNode.Text = "Add Node";
			this.tsbAddNode.Click += new EventHandler(this.tsbAddNode_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 23);
			// 
			// tsbAddDatabase
			// 
			this.tsbAddDatabase.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbAddDatabase.ImageTransparentColor = Color.Magenta;
			this.tsbAddDatabase.Name = "tsbAddDatabase";
			this.tsbAddDatabase.Size = new Size(84, 20);
			this.tsbAddDatabase.Text = "Add Database";
			this.tsbAddDatabase.ToolTipText = "Add New Database";
			this.tsbAddDatabase.Click += new EventHandler(this.tsbAddDatabase_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 23);
			// 
			// tsbSQL
			// 
			this.tsbSQL.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.tsbSQL.ImageTransparentColor = Color.Magenta;
			this.tsbSQL.Name = "tsbSQL";
			this.tsbSQL.Size = new Size(32, 20);
			this.tsbSQL.Text = "SQL";
			this.tsbSQL.ToolTipText = "View Create Environment statement";
			this.tsbSQL.Click += new EventHandler(this.tsbSQL_Click);
			// 
			// tlpData
			// 
			this.tlpData.ColumnCount = 2;
			this.tableLayoutPanel1.SetColumnSpan(this.tlpData, 2);
			this.tlpData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
			this.tlpData.ColumnStyles.Add(new ColumnStyle());
			this.tlpData.Controls.Add(this.dgvDatabases, 1, 4);
			this.tlpData.Controls.Add(this.dgvNodes, 1, 2);
			this.tlpData.Controls.Add(this.labelNodes, 0, 2);
			this.tlpData.Controls.Add(this.labelDatabases, 0, 4);
			this.tlpData.Controls.Add(this.tlpEnvironment, 1, 0);
			this.tlpData.Controls.Add(this.labelEnvironment, 0, 0);
			this.tlpData.Controls.Add(this.label1, 0, 1);
			this.tlpData.Controls.Add(this.label2, 0, 3);
			this.tlpData.Dock = DockStyle.Fill;
			this.tlpData.Location = new Point(3, 43);
			this.tlpData.Name = "tlpData";
			this.tlpData.RowCount = 6;
			this.tlpData.RowStyles.Add(new RowStyle());
			this.tlpData.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpData.RowStyles.Add(new RowStyle());
			this.tlpData.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpData.RowStyles.Add(new RowStyle());
			this.tlpData.RowStyles.Add(new RowStyle());
			this.tlpData.Size = new Size(797, 285);
			this.tlpData.TabIndex = 4;
			// 
			// dgvDatabases
			// 
			this.dgvDatabases.BackgroundColor = SystemColors.Window;
			this.dgvDatabases.BorderStyle = BorderStyle.Fixed3D;
			this.dgvDatabases.Dock = DockStyle.Fill;
			this.dgvDatabases.Location = new Point(128, 139);
			this.dgvDatabases.Name = "dgvDatabases";
			this.dgvDatabases.Size = new Size(666, 38);
			this.dgvDatabases.TabIndex = 11;
			this.dgvDatabases.CellContentClick += new DataGridViewCellEventHandler(this.dgvDatabases_CellContentClick);
			// 
			// dgvNodes
			// 
			this.dgvNodes.BackgroundColor = SystemColors.Window;
			this.dgvNodes.BorderStyle = BorderStyle.Fixed3D;
			this.dgvNodes.Dock = DockStyle.Fill;
			this.dgvNodes.Location = new Point(128, 75);
			this.dgvNodes.Name = "dgvNodes";
			this.dgvNodes.Size = new Size(666, 38);
			this.dgvNodes.TabIndex = 9;
			this.dgvNodes.CellContentClick += new DataGridViewCellEventHandler(this.dgvNodes_CellContentClick);
			this.dgvNodes.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgvNodes_CellValidating);
			this.dgvNodes.CurrentCellDirtyStateChanged += new EventHandler(this.dgvNodes_CurrentCellDirtyStateChanged);
			// 
			// labelNodes
			// 
			this.labelNodes.AutoSize = true;
			this.labelNodes.ColumnCount = 2;
			this.labelNodes.Dock = DockStyle.Fill;
			this.labelNodes.Location = new Point(0, 75);
			this.labelNodes.Margin = new Padding(0, 3, 3, 3);
			this.labelNodes.Name = "labelNodes";
			this.labelNodes.PromptText = "Nodes";
			this.labelNodes.RowCount = 2;
			this.labelNodes.Size = new Size(122, 38);
			this.labelNodes.TabIndex = 56;
			// 
			// labelDatabases
			// 
			this.labelDatabases.AutoSize = true;
			this.labelDatabases.ColumnCount = 2;
			this.labelDatabases.Dock = DockStyle.Fill;
			this.labelDatabases.Location = new Point(0, 139);
			this.labelDatabases.Margin = new Padding(0, 3, 3, 3);
			this.labelDatabases.Name = "labelDatabases";
			this.labelDatabases.PromptText = "Databases";
			this.labelDatabases.RowCount = 2;
			this.labelDatabases.Size = new Size(122, 38);
			this.labelDatabases.TabIndex = 57;
			// 
			// tlpEnvironment
			// 
			this.tlpEnvironment.AutoSize = true;
			this.tlpEnvironment.ColumnCount = 4;
			this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle());
			this.tlpEnvironment.ColumnStyles.Add(new ColumnStyle());
			this.tlpEnvironment.Controls.Add(this.tbOptions, 1, 1);
			this.tlpEnvironment.Controls.Add(this.label5, 0, 1);
			this.tlpEnvironment.Controls.Add(this.tbMaxThreads, 3, 0);
			this.tlpEnvironment.Controls.Add(this.lblMaxThreads, 2, 0);
			this.tlpEnvironment.Controls.Add(this.tbName, 1, 0);
			this.tlpEnvironment.Controls.Add(this.label3, 0, 0);
			this.tlpEnvironment.Dock = DockStyle.Left;
			this.tlpEnvironment.Location = new Point(125, 0);
			this.tlpEnvironment.Margin = new Padding(0);
			this.tlpEnvironment.Name = "tlpEnvironment";
			this.tlpEnvironment.RowCount = 2;
			this.tlpEnvironment.RowStyles.Add(new RowStyle());
			this.tlpEnvironment.RowStyles.Add(new RowStyle());
			this.tlpEnvironment.Size = new Size(505, 52);
			this.tlpEnvironment.TabIndex = 58;
			// 
			// tbOptions
			// 
			this.tlpEnvironment.SetColumnSpan(this.tbOptions, 3);
			this.tbOptions.Dock = DockStyle.Left;
			this.tbOptions.Location = new Point(103, 29);
			this.tbOptions.MaximumSize = new Size(400, 20);
			this.tbOptions.Name = "tbOptions";
			this.tbOptions.Size = new Size(399, 20);
			this.tbOptions.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Dock = DockStyle.Fill;
			this.label5.Location = new Point(3, 26);
			this.label5.Name = "label5";
			this.label5.Size = new Size(94, 26);
			this.label5.TabIndex = 6;
			this.label5.Text = "Options";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tbMaxThreads
			// 
			this.tbMaxThreads.Location = new Point(467, 3);
			this.tbMaxThreads.Name = "tbMaxThreads";
			this.tbMaxThreads.Size = new Size(35, 20);
			this.tbMaxThreads.TabIndex = 5;
			this.tbMaxThreads.TextAlign = HorizontalAlignment.Right;
			// 
			// lblMaxThreads
			// 
			this.lblMaxThreads.AutoSize = true;
			this.lblMaxThreads.Dock = DockStyle.Fill;
			this.lblMaxThreads.Location = new Point(392, 0);
			this.lblMaxThreads.Name = "lblMaxThreads";
			this.lblMaxThreads.Size = new Size(69, 26);
			this.lblMaxThreads.TabIndex = 4;
			this.lblMaxThreads.Text = "Max Threads";
			this.lblMaxThreads.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tbName
			// 
			this.tbName.Dock = DockStyle.Fill;
			this.tbName.Location = new Point(103, 3);
			this.tbName.Name = "tbName";
			this.tbName.Size = new Size(283, 20);
			this.tbName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = DockStyle.Fill;
			this.label3.Location = new Point(3, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(94, 26);
			this.label3.TabIndex = 2;
			this.label3.Text = "Name";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelEnvironment
			// 
			this.labelEnvironment.AutoSize = true;
			this.labelEnvironment.ColumnCount = 2;
			this.labelEnvironment.Dock = DockStyle.Fill;
			this.labelEnvironment.Location = new Point(0, 3);
			this.labelEnvironment.Margin = new Padding(0, 3, 3, 3);
			this.labelEnvironment.Name = "labelEnvironment";
			this.labelEnvironment.PromptText = "Environment";
			this.labelEnvironment.RowCount = 2;
			this.labelEnvironment.Size = new Size(122, 46);
			this.labelEnvironment.TabIndex = 59;
			// 
			// label1
			// 
			this.label1.BorderStyle = BorderStyle.Fixed3D;
			this.tlpData.SetColumnSpan(this.label1, 2);
			this.label1.Dock = DockStyle.Top;
			this.label1.Location = new Point(23, 61);
			this.label1.Margin = new Padding(23, 9, 3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(771, 2);
			this.label1.TabIndex = 60;
			// 
			// label2
			// 
			this.label2.BorderStyle = BorderStyle.Fixed3D;
			this.tlpData.SetColumnSpan(this.label2, 2);
			this.label2.Dock = DockStyle.Top;
			this.label2.Location = new Point(23, 125);
			this.label2.Margin = new Padding(23, 9, 3, 9);
			this.label2.Name = "label2";
			this.label2.Size = new Size(771, 2);
			this.label2.TabIndex = 61;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tlpData, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.basicAdvancedToggle, 1, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(803, 331);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel1.SetColumnSpan(this.label4, 2);
			this.label4.Dock = DockStyle.Top;
			this.label4.Location = new Point(3, 35);
			this.label4.Margin = new Padding(3);
			this.label4.Name = "label4";
			this.label4.Size = new Size(797, 2);
			this.label4.TabIndex = 10;
			// 
			// basicAdvancedToggle
			// 
			this.basicAdvancedToggle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.basicAdvancedToggle.Location = new Point(600, 3);
			this.basicAdvancedToggle.Name = "toggleTab";
			this.basicAdvancedToggle.Size = new Size(200, 26);
			this.basicAdvancedToggle.TabIndex = 11;
			// 
			// WelnetixPageEnvironmentDesign
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "WelnetixPageEnvironmentDesign";
			this.Size = new Size(803, 331);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tlpData.ResumeLayout(false);
			this.tlpData.PerformLayout();
			((ISupportInitialize)(this.dgvDatabases)).EndInit();
			((ISupportInitialize)(this.dgvNodes)).EndInit();
			this.tlpEnvironment.ResumeLayout(false);
			this.tlpEnvironment.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Data
		/// <summary>
		/// An adapter that exposes the environment's Name, MaxThreads and Options by name so the
		/// text boxes can bind to them.
		/// </summary>
		private class Data : WelnetixUserData
		{
			/// <summary>
			/// Every property reads and writes this environment directly; the adapter stores no
			/// values of its own.
			/// </summary>
			OdxEnvironment _odxEnvironment;

			public string Name
			{
				get
				{
					return _odxEnvironment.Name;
				}
				set
				{
					_odxEnvironment.Name = value;
				}
			}

            /// <summary>
            /// The text box binding converts between its text and this int.
            /// </summary>
            public int MaxThreads
            {
                get
                {
                    return _odxEnvironment.MaxThreads;
                }

                set
                {
                    _odxEnvironment.MaxThreads = value;
                }
            }

            public string Options
            {
                get
                {
                    return _odxEnvironment.Options;
                }

                set
                {
                    _odxEnvironment.Options = value;
                }
            }
			/// <summary>
			/// The environment the adapter was built on, used by tsbSQL to create the DDL.
			/// </summary>
			public OdxEnvironment OdxEnvironment
			{
				get
				{
					return _odxEnvironment;
				}
			}

			public Data(OdxEnvironment odxEnvironment)
			{
				_odxEnvironment = odxEnvironment;
			}
		}
		#endregion
	}

	#endregion
}
