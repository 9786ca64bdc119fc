/*
 * Edits one database's metadata: its name, controller index directory, nodes, tables and
 * multi-table index groups. The constructor wires the collapsible prompts to their content.
 * InitializePanel binds the panel to a tree node and builds the grid columns, then UpdatePanel
 * fills the grids from the metadata. Edits are written straight into the metadata objects, and the
 * database or table is registered as modified on the environment file. RefreshScroll and
 * AdjustScrollBar switch tlpData's grid rows between Percent and AutoSize, so fully shown grids
 * shrink to fit and the rest share the leftover height.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
	[ToolboxItem(false)]
	internal partial class WelnetixPanelDatabase : UserControl
	{
		private WelnetixTreeNodeDatabase _databaseNode;
		private DataGridViewComboBoxColumn _indexMaintColumn;
		private DataGridViewColumn _nameColumn;
		private WelnetixWorker _worker;

		private Welnetix.Metadata.OdxDatabase _odxDatabase;
		private WelnetixEnvironmentFile _odxEnvironmentFile;
		private string _directory;

		public WelnetixPanelDatabase(WelnetixWorker worker)
		{
			DoubleBuffered = true;
			InitializeComponent();
			// In the designer the control is only laid out, so the worker, renderer and handlers
			// are never set up.
			if(LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			_worker = worker;
			toolStrip1.Renderer = new CustomProfessionalRenderer();

			// _odxEnvironmentFile stays null until InitializePanel runs, so resizes before binding
			// skip the grid and scroll recalculation.
			tlpContent.Resize += (o, e) =>
			{
				if(_odxEnvironmentFile != null)
					RefreshScroll();
			};

			toggleTabControl.AddButtons(new[]
			{
				"Design",
			});

			// Each CollapsiblePrompt is handed the control it heads; the table and index group
			// prompts also get links that reuse the toolbar handlers.
			labelDatabase.Content = tlpDatabase;
			labelNodes.Content = dgvNodes;
			labelTables.Content = dgvTables;
			labelTables.AddLink("Add Table").LinkClicked += linkAddTable_LinkClicked;
			labelIndexGroups.Content = dgvIndexGroups;
			labelIndexGroups.AddLink("Add Index Group").LinkClicked += linkAddIndexGroup_LinkClicked;
		}

		public void InitializePanel(WelnetixTreeNodeDatabase treeNode)
		{
			_databaseNode = treeNode;
			_odxEnvironmentFile = treeNode.OdxEnvironmentFile;
			_odxDatabase = treeNode.OdxDatabase;

			SuspendLayout();

			toggleTabControl.SelectedIndex = 0;
			basicAdvancedToggle.Initialize(_worker, _odxEnvironmentFile);

			tbName.Text = _odxDatabase.Name;
			// The handler is attached after the initial Text assignment, so loading the value does
			// not mark the database as modified.
			tbName.TextChanged += (s, e) =>
			{
				_odxDatabase.Name = tbName.Text;
				_odxEnvironmentFile.AddModifiedItem(_odxDatabase);
			};

			tbControllerIndex.Text = _odxDatabase.ControllerIndexDirectory;
			tbControllerIndex.TextChanged += (s, e) =>
			{
				_odxDatabase.ControllerIndexDirectory = tbControllerIndex.Text;
				_odxEnvironmentFile.AddModifiedItem(_odxDatabase);
			};

			// _directory is only set for local connections; otherwise it keeps its previous value,
			// null on first use, and that is what buttonControllerBrowse_Click passes on.
			if(_odxEnvironmentFile.OdxConnection.IsLocal)
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(_odxEnvironmentFile.Filename);
				_directory = fileInfo.DirectoryName;
			}

			// Grids
			InitializeGridNodes();
			// These must run before UpdatePanel, which reads _indexMaintColumn.
			// InitializeGridTables reads Nodes[0], so the database needs at least one node here.
			InitializeGridTables();
			InitializeGridIndexGroups();

			ResumeLayout();
		}

		public void UpdatePanel()
		{
			SuspendLayout();

			// A database in a non-grid environment has one node, edited inline; a grid environment
			// lists every node in dgvNodes.
			bool isStandaloneDatabase = !_odxDatabase.Environment.IsGrid;

			// Database nodes
			dgvNodes.SuspendLayout();
			dgvNodes.Rows.Clear();

			if(isStandaloneDatabase)
			{
				// The single node is edited in the embedded page. Row 2 (the nodes grid row)
				// becomes AutoSize so the hidden grid takes no height.
				databaseNode.InitializePage(_odxEnvironmentFile, _odxDatabase.Nodes[0], false);
				tlpData.RowStyles[2].SizeType = SizeType.AutoSize;

			}
			else
			{
				foreach(Welnetix.Metadata.OdxDatabaseNode odxDatabaseNode in _odxDatabase.Nodes)
				{
					int rowIndex = dgvNodes.Rows.Add(new object[]
					{
						odxDatabaseNode.Node.Name,
						odxDatabaseNode.DatabaseType.ToString(),
						odxDatabaseNode.IndexMaintenance.ToString(),
						odxDatabaseNode.IndexDirectory
					});
					dgvNodes.Rows[rowIndex].Tag = odxDatabaseNode;
				}
				dgvNodes.AdjustHeight();
				labelNodes.RefreshContent();
			}
			dgvNodes.ResumeLayout();

			// Hide/show certain columns
			databaseNode.Visible = _indexMaintColumn.Visible = isStandaloneDatabase;
			// Name, controller directory and the node grid apply only to grid environments, so
			// they are hidden for a standalone database.
			labelName.Visible = tbName.Visible = labelControllerIndex.Visible = tbControllerIndex.Visible = buttonControllerBrowse.Visible = labelNodes.Visible = dgvNodes.Visible = labelNodeSeparator.Visible = !isStandaloneDatabase;

			// Tables
			dgvTables.SuspendLayout();
			dgvTables.Rows.Clear();
			foreach(Welnetix.Metadata.OdxTable odxTable in _odxDatabase.Tables)
			{
				// Every row keeps its OdxTable in Tag, which the click handlers read back.
				DisplayTableRow(odxTable);
			}
			dgvTables.ResumeLayout();
			labelTables.RefreshContent();

			// Multi-Table Index Groups
			dgvIndexGroups.SuspendLayout();
			dgvIndexGroups.Rows.Clear();
			foreach(Welnetix.Metadata.OdxIndexGroup odxIndexGroup in _odxDatabase.MultiTableIndexGroups)
			{
				int rowIndex = dgvIndexGroups.Rows.Add(new object[]
				{
					odxIndexGroup.Name,
					odxIndexGroup.OwnerTable,
					odxIndexGroup.IndexNames
				});
				dgvIndexGroups.Rows[rowIndex].Tag = odxIndexGroup;
			}
			dgvIndexGroups.ResumeLayout();
			labelIndexGroups.RefreshContent();

			ResumeLayout();
		}

		public void RefreshScroll()
		{
			dgvTables.AdjustHeight();
			dgvIndexGroups.AdjustHeight();
			AdjustScrollBar();

			// Hack to keep <<Name>> from appearing upon resizing
			ActiveControl = tbName;
			// Placing the caret at the end of the name moves the selection off the text after
			// focus is set.
			tbName.Select(tbName.Text.Length, 0);
		}

		public void EndEdit()
		{
			dgvNodes.EndEdit();
			dgvTables.EndEdit();
			dgvIndexGroups.EndEdit();
		}

		private void InitializeGridNodes()
		{
			dgvNodes.SuspendLayout();
			dgvNodes.AddLinkColumn("Name", "Node Name", 200);
			dgvNodes.AddComboBoxColumn("Type", "Type", 90, WelnetixEnum.GetEnumStringValues(typeof(Welnetix.Metadata.OdxDatabaseType)));
			_indexMaintColumn = dgvNodes.AddComboBoxColumn("IndexMaintenance", "Index Maintenance", 110, WelnetixEnum.GetEnumStringValues(typeof(Welnetix.Metadata.OdxIndexMaintenanceType)));
			dgvNodes.AddColumn("IndexDirectory", "Index Directory");
			dgvNodes.ResumeLayout();
		}

		private void InitializeGridTables()
		{
			dgvTables.SuspendLayout();
			dgvTables.ReadOnly = true;
			_nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
			dgvTables.AddNumericColumn("Rows", "Rows", 100, DataGridViewContentAlignment.MiddleRight);
			// Data Storage is shown only when the first node is a Partition. This is decided once
			// at initialization, not on each UpdatePanel.
			dgvTables.AddColumn("DataStorage", "Data Storage", 100, DataGridViewContentAlignment.MiddleRight).Visible = _odxDatabase.Nodes[0].DatabaseType == Welnetix.Metadata.OdxDatabaseType.Partition;
			dgvTables.AddColumn("IndexStorage", "Index Storage", 100, DataGridViewContentAlignment.MiddleRight);
			dgvTables.AddDateColumn("DateBuilt", "Last Fully Indexed", true);
			dgvTables.AddColumn("Physical", "Physical Name");
			dgvTables.AddDeleteColumn(1);
			dgvTables.ResumeLayout();
		}

		private void InitializeGridIndexGroups()
		{
			dgvIndexGroups.SuspendLayout();
			dgvIndexGroups.AddLinkColumn("Name", "Group Name", 200);
			dgvIndexGroups.AddColumn("OwnerName", "Owner Table Name", 200);
			dgvIndexGroups.AddColumn("IndexNames", "Index Names");
			dgvIndexGroups.ResumeLayout();
		}

		private Welnetix.Metadata.OdxTable GetOdxTable(int rowIndex)
		{
			// Returns null after showing the error, so callers must check before using the result.
			Welnetix.Metadata.OdxTable odxTable = dgvTables.Rows[rowIndex].Tag as Welnetix.Metadata.OdxTable;
			if(odxTable == null)
			{
				WelnetixMessageBox.Error("Internal error (null odxtable)");
			}
			return odxTable;
		}

		private DataGridViewRow DisplayTableRow(Welnetix.Metadata.OdxTable odxTable)
		{
			// Only the first table node's figures are shown, even when the table has several
			// nodes.
			Welnetix.Metadata.OdxTableNode tableNode = odxTable.Nodes[0];
			int rowIndex = dgvTables.Rows.Add(new object[]
			{
				odxTable.Name,
				tableNode.Rows,
				Method.FormatBytes(tableNode.Filesize, false),
				Method.FormatBytes(tableNode.IndexFilesize, true),
				tableNode.DateBuilt,
				tableNode.Physical
			});
			DataGridViewRow row = dgvTables.Rows[rowIndex];
			row.Tag = odxTable;
			return row;
		}

		private void AdjustScrollBar()
		{
			AdjustScrollBar(null);
		}

		private void AdjustScrollBar(DataGridView currentGrid)
		{
			// rowIndexMap pairs each grid with its tlpData row: tables are row 4, index groups row
			// 6 and nodes row 2. Nodes comes last so gridCount 2 can leave it out when the node
			// grid is hidden.
			int[] rowIndexMap = { 4, 6, 2 };
			DataGridView[] grids = { dgvTables, dgvIndexGroups, dgvNodes };
			int gridCount = dgvNodes.Visible ? 3 : 2;
			// Hiding the panel during the restyle keeps the intermediate layouts from being drawn.
			tlpData.Visible = false;

			// Set grid(s) back to Percentage
			for(int i = 0; i < gridCount; i++)
			{
				// Every grid starts from an equal percentage share before being tested.
				tlpData.RowStyles[rowIndexMap[i]].SizeType = SizeType.Percent;
			}

			// Check if grid is 100% visible with whitespace
			for(int i = 0; i < gridCount; i++)
			{
				// DisplayedRowCount(false) counts only fully shown rows. When a grid turns
				// AutoSize it gives up height, so earlier grids are tested again. Example: tables
				// shows 5 of 8 rows and index groups shows 2 of 2. Index groups becomes AutoSize,
				// and if tables then shows 8 of 8 it becomes AutoSize too.
				if(grids[i].DisplayedRowCount(false) == grids[i].Rows.Count)
				{   // Change to AutoSize if test is true
					tlpData.RowStyles[rowIndexMap[i]].SizeType = SizeType.AutoSize;
					for(int j = 0; j < i; j++)
					{   // Check previous visible grids again
						if(tlpData.RowStyles[rowIndexMap[j]].SizeType == SizeType.Percent)
						{   // Could have changed to true now
							if(grids[j].DisplayedRowCount(false) == grids[j].Rows.Count)
							{   // Change to AutoSize
								tlpData.RowStyles[rowIndexMap[j]].SizeType = SizeType.AutoSize;
							}
						}
					}
				}
			}

			// Current grid adjustments
			if(currentGrid != null && currentGrid.DisplayedRowCount(false) != currentGrid.Rows.Count)
			{   // Adjust current grid if certain rows are hidden
				// NOTE: First all rows are added before layout is finalized, so scrolling may not work quite yet
				// This then redraws the table after layout style changes and puts current tab into view
				int scrollCount = currentGrid.Rows.Count - currentGrid.DisplayedRowCount(false);
				// Scrolling to rows minus displayed brings the last rows into view. For example,
				// 10 rows with 6 displayed gives first index 4. The clamp guards against a
				// negative index.
				if(scrollCount < 0)
					scrollCount = 0;
				currentGrid.FirstDisplayedScrollingRowIndex = scrollCount;
			}

			tlpData.Visible = true;
		}

		private void buttonControllerBrowse_Click(object sender, EventArgs e)
		{
			// The helper gets the base directory and the current text; whatever it returns
			// replaces the text box value.
			tbControllerIndex.Text = Method.GetIndexDirectory(_directory, tbControllerIndex.Text);
		}

		// ---------- Database nodes ----------

		private void dgvNodes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Values are written into the node from the formatted value before the cell commits. A
			// missing Tag cancels validation, which keeps the cell in edit mode.
			Welnetix.Metadata.OdxDatabaseNode odxDatabaseNode = dgvNodes.Rows[e.RowIndex].Tag as Welnetix.Metadata.OdxDatabaseNode;
			if(odxDatabaseNode == null)
			{
				WelnetixMessageBox.Error("Internal error (missing node information)");
				e.Cancel = true;
				return;
			}

			if(dgvNodes.Columns[e.ColumnIndex].Name == "Type")
			{
				// The combo box shows enum names, so the chosen string is mapped back to the enum
				// value.
				odxDatabaseNode.DatabaseType = (Welnetix.Metadata.OdxDatabaseType)WelnetixEnum.GetEnumValue(e.FormattedValue, typeof(Welnetix.Metadata.OdxDatabaseType));
			}
			else if(dgvNodes.Columns[e.ColumnIndex].Name == "IndexMaintenance")
			{
				odxDatabaseNode.IndexMaintenance = (Welnetix.Metadata.OdxIndexMaintenanceType)WelnetixEnum.GetEnumValue(e.FormattedValue, typeof(Welnetix.Metadata.OdxIndexMaintenanceType));
			}
			else if(dgvNodes.Columns[e.ColumnIndex].Name == "IndexDirectory")
			{
				odxDatabaseNode.IndexDirectory = (string)e.FormattedValue;
			}
		}

		private void dgvNodes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// The database is marked modified as soon as a cell turns dirty, even before
			// validation writes the value.
			_odxEnvironmentFile.AddModifiedItem(_odxDatabase);
		}

		private void dgvNodes_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A row index below zero is the header row.
			if(e.RowIndex < 0)
			{
				return;
			}

			if(e.ColumnIndex == 0)
			{
				DataGridViewRow row = dgvNodes.Rows[e.RowIndex];
				Welnetix.Metadata.OdxDatabaseNode dbNode = row.Tag as Welnetix.Metadata.OdxDatabaseNode;
				if(dbNode == null)
				{
					WelnetixMessageBox.Error("Internal error (null dbnode)");
					return;
				}

				// The popup edits dbNode directly, so DataChanged copies its current values back
				// into the row's cells to keep the grid in step.
				WelnetixPageDatabaseNode page = new WelnetixPageDatabaseNode();
				page.DataChanged += (s, a) =>
					{
						row.Cells["Type"].Value = dbNode.DatabaseType.ToString();
						row.Cells["IndexMaintenance"].Value = dbNode.IndexMaintenance.ToString();
						row.Cells["IndexDirectory"].Value = dbNode.IndexDirectory;
					};

				page.InitializePage(_odxEnvironmentFile, dbNode, true);
				page.Show(row.Cells[e.ColumnIndex]);
			}
		}

		// ---------- Tables ----------

		private void dgvTables_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if(e.RowIndex < 0)
				return;

			// Compares against the stored column's index instead of a fixed position, because the
			// delete column is added elsewhere in the grid.
			if(e.ColumnIndex == _nameColumn.Index)
			{
				Welnetix.Metadata.OdxTable odxTable = GetOdxTable(e.RowIndex);
				if(odxTable != null)
					_databaseNode.SelectTableNode(odxTable);
			}
			else if(dgvTables.IsDeleteColumn(e.ColumnIndex))
			{
				Welnetix.Metadata.OdxTable odxTable = GetOdxTable(e.RowIndex);
				if(odxTable != null)
				{
					// The row is removed and the database marked modified only when the worker
					// reports that the delete succeeded.
					if(_worker.DeleteTable(_databaseNode, odxTable))
					{
						_odxEnvironmentFile.AddModifiedItem(_odxDatabase);

						dgvTables.SuspendLayout();
						dgvTables.Rows.RemoveAt(e.RowIndex);
						dgvTables.AdjustHeight();
						dgvTables.ResumeLayout();
					}
				}
			}
		}

		// ---------- Index Groups ----------

		private void dgvIndexGroups_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if(e.RowIndex < 0)
				return;

			// Column 0 holds the group name link that opens the group editor popup.
			if(e.ColumnIndex == 0)
			{
				DataGridViewRow row = dgvIndexGroups.Rows[e.RowIndex];
				Welnetix.Metadata.OdxIndexGroup odxIndexGroup = row.Tag as Welnetix.Metadata.OdxIndexGroup;
				if(odxIndexGroup == null)
				{
					WelnetixMessageBox.Error("Internal error (null indexgroup)");
					return;
				}

				WelnetixPageIndexGroup page = new WelnetixPageIndexGroup();
				// The page edits the group object directly, so each change only needs to mark the
				// database as modified.
				page.DataChanged += (s, a) => _odxEnvironmentFile.AddModifiedItem(_odxDatabase);
				page.InitializePage(odxIndexGroup);
				page.Show(row.Cells[e.ColumnIndex]);
			}
		}

		// Add new table
		private void tsbAddTable_Click(object sender, EventArgs e)
		{
			try
			{
				// The worker creates both the tree node and the table. Only the new table is
				// marked modified, and its row is appended and scrolled into view.
				WelnetixTreeNodeTable tableNode = _worker.AddTable(_databaseNode, _databaseNode.OdxDatabase);
				_odxEnvironmentFile.AddModifiedItem(tableNode.OdxTable);

				DataGridViewRow row = DisplayTableRow(tableNode.OdxTable);
				
				dgvTables.AdjustHeight();
				dgvTables.ScrollRowIntoView(row);
			}
			catch(Exception exception)
			{
				// Any failure from the worker or the grid is reported, and no row is added.
				WelnetixMessageBox.Error(exception);
			}
		}

		private void tsbAddGroup_Click(object sender, EventArgs e)
		{
			WelnetixMessageBox.Error("Under construction");
		}

		private void linkAddTable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			tsbAddTable_Click(sender, e);
		}

		private void linkAddIndexGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			tsbAddGroup_Click(sender, e);
		}

		// Database SQL statement
		private void tsbSql_Click(object sender, EventArgs e)
		{
			using(WelnetixDialogSql dialog = new WelnetixDialogSql())
			{
				// The DDL is generated from the environment file name. The using block disposes
				// the dialog once the modal call returns.
				dialog.Initialize(_odxDatabase.CreateDDL(_odxEnvironmentFile.Filename), _odxEnvironmentFile.Filename);
				dialog.ShowDialog(this);
			}
		}
	}
}
