/*
 * Runs a step-by-step wizard that builds a new environment: environment file options, database
 * description, table selection (scanned from a relational database or defined on a file-table
 * page), indexing strategy, optional index build, then finish. `_pageNumber` holds the current
 * step. `buttonNext_Click` validates the current page and advances, `buttonBack_Click` steps back,
 * and `UpdateUI` swaps page controls into content row 2 of `tlpData` and sets up the other
 * controls for that step. The single grid `dgvTables` is rebuilt by an `Initialize*Grid` method
 * for each grid page, and its row Tags point into the shared `_tableInfo` array or at `OdxTable`
 * objects. Database scans and index recommendation run on `BackgroundWorker` threads that return
 * to the UI thread through `Invoke`. `InitializePanel` must run before `UpdatePanel`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Data.Odbc;
using Welnetix.Metadata;

namespace Welnetix.Administrator
{
	[ToolboxItem(false)]
	internal partial class WelnetixPanelWizard : WelnetixUserControl
	{
		#region Private data ----------------------------------------------------

        // Page numbers
		const int PAGE_ENVIRONMENT = 1;
		const int PAGE_DATABASE = 2;
        const int PAGE_RELATIONALDESIGN = 3;
		/// <summary>
		/// `PAGE_FILEDESIGN` is numbered after `PAGE_RELATIONALDESIGN` but comes before it in
		/// navigation: for custom file databases the file page hands its tables to the relational
		/// page, and that page is validated at once without being shown.
		/// </summary>
		const int PAGE_FILEDESIGN = 4;
        const int PAGE_TABLEINDEX = 5;
		const int PAGE_TABLEMAINTENANCE = 6;
		const int PAGE_FINISH = 7;

		// Content rows
        const int INDEX_CONTENT = 2;
		/// <summary>
		/// Row indexes in `tlpData`: page controls are placed in row 2, and row 4 holds `tlpTable`
		/// with the grid, which `ExpandRowLayout` switches between percent and auto sizing.
		/// </summary>
		const int INDEX_TABLELIST = 4;

		// Internal data
        private Font _strikeFont;
		private Font _helperFont;
		private DataGridViewColumn _nameColumn;
		/// <summary>
		/// `_nameColumn` is the clickable table-name link column. It is null on the maintenance
		/// grid, so `dgvTables_CellContentClick` ignores clicks there.
		/// </summary>
		private DataGridViewColumn _indexTypeColumn;

        // Controls
		private WelnetixPageWizardEnvironment _wizEnvironment;
		private WelnetixPageDatabaseNode _wizDatabase;
		private WelnetixPageWizardTables _wizTables;
		private WelnetixEnvironmentFile _odxEnvironmentFile;
		private OdxDatabase _odxDatabase;
		/// <summary>
		/// The -1 value means no custom file database has been accepted yet. `_dbType` is only ever
		/// changed to `CustomFile`.
		/// </summary>
		private OdxDatabaseType _dbType = (OdxDatabaseType)(-1);
		private WelnetixController _controller;
		private WelnetixTimer _timer;
		/// <summary>
		/// After `CheckTableDesignInput` this array holds one entry per table kept in
		/// `_odxDatabase.Tables`, in the same order.
		/// </summary>
		private TableInfo[] _tableInfo;
		/// <summary>
		/// `_overwrite` stays true once the user agrees to replace an existing file, and every
		/// later save then drops the old environment first. `_indexBuilt` is set as soon as an
		/// index build is started; while it is true, Next on the maintenance page skips the save
		/// and the finish page hides the build prompt.
		/// </summary>
		private bool _initialized;
		private int _pageNumber;
		private bool _overwrite;
		private bool _indexBuilt;

		#endregion

		#region Constructor -----------------------------------------------------

		public WelnetixPanelWizard(WelnetixController controller)
		{
			InitializeComponent();

			// In the forms designer the method stops here, so no controller, fonts or border
			// painting are needed to render the control.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			_controller = controller;
			// The strike font is derived from the grid's font so struck rows keep the same face
			// and size.
			_strikeFont = new Font(dgvTables.Font, FontStyle.Strikeout);
			_helperFont = labelHelp.Font;

			WelnetixResources.SetButtonBackgroundColor(
				buttonRecommend, Color.Green, Color.DarkGreen);

			// Paint main border
            tlpBorder.CellPaint += new TableLayoutCellPaintEventHandler(tlpBorder_CellPaint);
		}

		#endregion

		#region Public methods --------------------------------------------------

		public void InitializePanel(
			List<WelnetixConnection> odxConnections, WelnetixEnvironmentFile envFile)
		{
			_odxEnvironmentFile = envFile;
			// Assumes the environment file already contains at least one database with at least
			// one node. Index 0 of each is used for the whole wizard, and the name is blanked so
			// the database page starts empty.
			_odxDatabase = _odxEnvironmentFile.OdxEnvironment.Databases[0];
			_odxDatabase.Name = string.Empty;
            _odxDatabase.Nodes[0].IndexDirectory = "idx";

            // The three page controls are only created here. `UpdateContent` adds them to and
            // removes them from the layout as pages change.
            _wizEnvironment = new WelnetixPageWizardEnvironment();
            _wizEnvironment.Dock = DockStyle.Left;
            _wizEnvironment.AutoSize = true;
			_wizEnvironment.InitializePage(odxConnections, envFile);
			// Each page clears the shared status line when its own input changes, and Enter on a
			// page acts like the Next button.
			_wizEnvironment.ClearError += (s, a) =>
			{
				labelStatus.Text = null;
			};
			_wizEnvironment.EnterKeyPressed += (s, a) =>
			{
				ProcessEnterKey();
			};

			_wizDatabase = new WelnetixPageDatabaseNode();
			_wizDatabase.Dock = DockStyle.Fill;
			_wizDatabase.ClearError += (s, a) =>
			{
				labelStatus.Text = null;
			};
			_wizDatabase.EnterKeyPressed += (s, a) =>
			{
				ProcessEnterKey();
			};

			_wizTables = new WelnetixPageWizardTables();
			_wizTables.ClearError += (s, a) =>
			{
				labelStatus.Text = null;
			};
			// The tables page can ask for the content row to take all spare height, and can show
			// or hide the Import Layout button.
			_wizTables.ExpandLayout += (s, a) =>
			{
				ExpandRowLayout(INDEX_CONTENT, a.Flag);
			};
			_wizTables.ShowImportButton += (s, a) =>
			{
				buttonImport.Visible = a.Flag;
			};

			// Resizing the outer layout lets the tables page recompute its scroll area.
			tlpMain.Resize += (s, a) =>
			{
				_wizTables.RefreshScroll();
			};
		}

		/// <summary>
		/// Only the first call shows step 1. Later calls leave the wizard on whatever page it
		/// reached.
		/// </summary>
		public void UpdatePanel()
		{
			if (!_initialized)
			{
				_initialized = true;
				SuspendLayout();
				_pageNumber = PAGE_ENVIRONMENT;
				UpdateUI();
				ResumeLayout();
			}
		}

		/// <summary>
		/// Only passes focus to the environment page's active control. The tables page refreshes
		/// its scroll area through the `tlpMain` Resize handler instead.
		/// </summary>
		public void RefreshScroll()
		{
            _wizEnvironment.SetActiveControl();
		}
		#endregion

		#region Private methods -------------------------------------------------

		#region UI methods

		/// <summary>
		/// Each case removes or hides the pages that can be reached from the new page before
		/// showing it. Layout is suspended so all the swaps trigger a single layout pass at the
		/// end.
		/// </summary>
		private void UpdateUI()
		{
			tlpData.SuspendLayout();

			switch (_pageNumber)
            {
                case PAGE_ENVIRONMENT:
                    UpdateDatabaseUI(false);
                    UpdateRelationalTableDesignUI(false);
                    buttonBack.Visible = false;
                    UpdateEnvironmentUI(true);
                    break;
                case PAGE_DATABASE:
                    UpdateEnvironmentUI(false);
                    UpdateRelationalTableDesignUI(false);
                    UpdateFileTableDesignUI(false);
                    buttonBack.Visible = true;
                    UpdateDatabaseUI(true);
                    break;
				case PAGE_FILEDESIGN:
                    UpdateDatabaseUI(false);
					UpdateFileTableDesignUI(true);
					break;
                case PAGE_RELATIONALDESIGN:
                    UpdateDatabaseUI(false);
					UpdateRelationalTableDesignUI(true);
					break;
                case PAGE_TABLEINDEX:
					UpdateTableIndexUI();
					break;
				case PAGE_TABLEMAINTENANCE:
					UpdateTableMaintenanceUI();
					break;
				case PAGE_FINISH:
					UpdateFinishUI();
					break;
			}

			tlpData.ResumeLayout();
            tlpData.PerformLayout();
		}

		/// <summary>
		/// Every page occupies the same cell (column 0, row 2), so showing one page requires
		/// removing the previous one first.
		/// </summary>
		private void UpdateContent(Control content, bool visible)
		{
			if (visible)
                tlpData.Controls.Add(content, 0, INDEX_CONTENT);
			else
				tlpData.Controls.Remove(content);
		}

        private void UpdateEnvironmentUI(bool visible)
        {
            UpdateContent(_wizEnvironment, visible);
			if (visible)
			{
				labelHelp.Text = "Step 1: Enter the environment filename and any environment options.";
				_wizEnvironment.Focus();
			}
        }

        private void UpdateDatabaseUI(bool visible)
		{
			UpdateContent(_wizDatabase, visible);
			if (visible)
			{
				labelHelp.Text = "Step 2: Describe the database for this environment.";
				_wizDatabase.Focus();
			}
		}

		private void SetStatus(string msg)
		{
			labelStatus.ForeColor = Color.Black;
			labelStatus.Text = msg;
		}

		private void SetError(string msg)
		{
			labelStatus.ForeColor = Color.Red;
			labelStatus.Text = msg;
		}

		/// <summary>
		/// Scans the database on a worker thread. The worker reads the helper command result into a
		/// fresh `OdxEnvironment`, replaces the tables of `_odxDatabase`, and creates a `TableInfo`
		/// (indexed by default) for each table. It then switches to page 3 on the UI thread.
		/// Navigation and the database page stay disabled until the worker completes. On failure
		/// the page stays on the database step and the formatted error is shown in red.
		/// </summary>
		private void InitializeRelationalTableDesign()
		{
			SetStatus("Scanning database...");
			buttonBack.Enabled = buttonNext.Enabled = false;
            _wizDatabase.Enabled = false;
			BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += delegate(object sender, DoWorkEventArgs e)
			{
				string sql = _odxEnvironmentFile.OdxEnvironment.CreateHelperCommand(false);
                OdxEnvironment env = new OdxEnvironment();
                env.Initialize(_odxEnvironmentFile.OdxConnection.ExecuteReader(sql).OdbcReader);
                env.UnsortTables();

                _odxDatabase.ChangeTables(env.Databases[0].Tables);
                _tableInfo = new TableInfo[_odxDatabase.Tables.Length];
                int i = 0;
                foreach (OdxTable table in _odxDatabase.Tables)
					_tableInfo[i++] = new TableInfo(table);

				// `Invoke` blocks the worker until the grid is built and the page switched. That
				// happens before `RunWorkerCompleted` re-enables the buttons.
				this.Invoke((MethodInvoker)delegate()
				{
					InitializeRelationalTableDesignGrid();
                    ClearError();
                    _pageNumber = PAGE_RELATIONALDESIGN;
                    UpdateUI();
				});
			};

			worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
			{
				if (e.Error != null)
					SetError(WelnetixMethod.FormatOdbcException(e.Error));
				buttonBack.Enabled = buttonNext.Enabled = true;
				_wizDatabase.Enabled = true;
                buttonNext.Focus();
			};

			worker.RunWorkerAsync();
		}

        /// <summary>
        /// Builds the read-only table selection grid with choice, table-name link, row count and
        /// physical name columns. Every row starts checked and is tagged with its `TableInfo`.
        /// After stepping back from the index page, `_tableInfo` holds only the tables kept
        /// earlier, so the grid lists just those, all selected.
        /// </summary>
        private void InitializeRelationalTableDesignGrid()
        {
			OdxTableNode node;
			DataGridViewRow row;

			dgvTables.SuspendLayout();
            dgvTables.Rows.Clear(); // rows first: Mono's grid fails clearing columns under a current cell
			dgvTables.Columns.Clear();
            dgvTables.ResetMergeColumns();

			dgvTables.ReadOnly = true;
			dgvTables.AddChoiceColumn();
			dgvTables.ShowChoiceColumn = true;
			_nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
            dgvTables.AddNumericColumn("Rows", "Rows", 110, DataGridViewContentAlignment.MiddleRight, false);
            dgvTables.AddColumn("Physical", "Physical Name", 0, DataGridViewContentAlignment.NotSet);

			foreach (TableInfo info in _tableInfo)
			{
				node = info.Table.Nodes[0];
                int index = dgvTables.Rows.Add(true, info.Table.Name, node.Rows, node.Physical);
				row = dgvTables.Rows[index];
				row.Tag = info;
				// A null font makes the row inherit the grid font again, removing any strikeout
				// left from an earlier visit.
				row.DefaultCellStyle.Font = null;
			}

			dgvTables.UpdateChoiceHeaderUI();
			dgvTables.ResumeLayout();
        }

        /// <summary>
        /// The table row is expanded first so the grid is measured in the largest space. If every
        /// row is then displayed, the row is shrunk back to auto size and the grid is fitted to its
        /// rows.
        /// </summary>
        private void UpdateRelationalTableDesignUI(bool visible)
        {
			dgvTables.Visible = visible;
			buttonRecommend.Visible = labelRecommend.Visible = false;

			if (visible)
			{
                labelHelp.Text = "Step 3: Choose which tables to include in the environment.";
				ExpandRowLayout(INDEX_TABLELIST, true);
				if (dgvTables.DisplayedRowCount(false) == dgvTables.VisibleRowCount)
				{
					ExpandRowLayout(INDEX_TABLELIST, false);
					dgvTables.AdjustHeight();
				}
			}
			else
				ExpandRowLayout(INDEX_TABLELIST, false);
        }

		/// <summary>
		/// Hides the grid and the recommend controls because the file page takes their place for
		/// custom file databases.
		/// </summary>
		private void UpdateFileTableDesignUI(bool visible)
		{
			UpdateContent(_wizTables, visible);
			if (visible)
			{
				dgvTables.Visible = false;
				buttonRecommend.Visible = labelRecommend.Visible = false;
				ExpandRowLayout(INDEX_TABLELIST, false);

				labelHelp.Text = "Step 3: Add the table to include in the environment";
                _wizTables.Focus();
			}
		}

		/// <summary>
		/// Collects the checked rows. For each kept table it resets the indexing text and deletes
		/// its indexes, so every pass through the index page starts from no indexes. For example, 5
		/// rows with 2 checked leaves `Tables` and `_tableInfo` both of length 2. No checked rows,
		/// or any other exception, shows the error and returns false without changing the database.
		/// </summary>
		private bool CheckTableDesignInput()
		{
			List<OdxTable> tableList;
			List<TableInfo> infoList;
			TableInfo info;

			try
			{
				tableList = new List<OdxTable>();
				infoList = new List<TableInfo>();

				foreach (DataGridViewRow row in dgvTables.Rows)
				{
					info = row.Tag as TableInfo;
					// Rows without a `TableInfo` tag are skipped. The first cell is expected to
					// hold a bool.
					if (info != null && (bool)row.Cells[0].Value)
					{
						info.IndexType = "Not specified";
						info.Table.DeleteAllIndexes();
						infoList.Add(info);
						tableList.Add(info.Table);
					}
				}

				if (tableList.Count == 0)
					throw new Exception("No tables in the environment");

                // A new table selection means any earlier index build no longer applies.
                _indexBuilt = false;
				_odxDatabase.Tables = tableList.ToArray();
				_tableInfo = infoList.ToArray();
				_odxDatabase.FixReferences();
			}
			catch (Exception ex)
			{
				SetError(WelnetixMethod.FormatOdbcException(ex));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the editable index grid. Only the choice checkbox can be edited, because the
		/// strategy and filler columns are read-only. Each checkbox comes from `TableInfo.Index`
		/// and each strategy text from `TableInfo.IndexType`.
		/// </summary>
		private void InitializeTableIndexGrid()
		{
			OdxTableNode node;
			DataGridViewRow row;

			dgvTables.SuspendLayout();
			dgvTables.Rows.Clear();
			dgvTables.Columns.Clear();
			dgvTables.ResetMergeColumns();

			dgvTables.ReadOnly = false;
			dgvTables.AddChoiceColumn();
			dgvTables.ShowChoiceColumn = true;
			_nameColumn = dgvTables.AddLinkColumn("Name", "Table Name", 200);
			dgvTables.AddNumericColumn("Rows", "Rows", 110, DataGridViewContentAlignment.MiddleRight, false);
			_indexTypeColumn = dgvTables.AddColumn("Indexing", "Indexing Strategy", 0, DataGridViewContentAlignment.NotSet);
			_indexTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_indexTypeColumn.ReadOnly = true;

			// This is a filler column to create a "blank" space after the active columns
			var fillerColumn = dgvTables.AddColumn("Filler", "", 0, DataGridViewContentAlignment.NotSet);
			fillerColumn.ReadOnly = true;

			foreach (TableInfo info in _tableInfo)
			{
				node = info.Table.Nodes[0];
				int index = dgvTables.Rows.Add(info.Index, info.Table.Name, node.Rows, info.IndexType);
				row = dgvTables.Rows[index];
				row.Tag = info;
			}

			dgvTables.UpdateChoiceHeaderUI();
			dgvTables.ResumeLayout();
		}

		/// <summary>
		/// Turns the recommend prompt into an offer to suggest indexing, and shrinks the table row
		/// when every grid row is already displayed.
		/// </summary>
		private void UpdateTableIndexUI()
		{
			labelRecommend.Visible = buttonRecommend.Visible = true;

            labelHelp.Text = "Step 4: Choose the indexing strategy for each table.";
			labelRecommend.Text = "Would you like Welnetix to evaluate your data and suggest an indexing strategy?";
			buttonRecommend.Text = "Suggest Indexing";
			// A null image marks the button as idle; `buttonRecommend_Click` ignores clicks while
			// an image is set.
			buttonRecommend.Image = null;

			if (dgvTables.DisplayedRowCount(false) == dgvTables.VisibleRowCount)
			{
				ExpandRowLayout(INDEX_TABLELIST, false);
				dgvTables.AdjustHeight();
			}

			buttonRecommend.Focus();
		}

		/// <summary>
		/// Writes progress to the label the caller passes in. `Refresh` paints the text immediately
		/// because the save runs on the UI thread. Returns false if the user declines to overwrite
		/// an existing file. Once overwriting is confirmed, the old environment is dropped before
		/// each save. A failed drop is reported, but the save still goes ahead.
		/// </summary>
		private bool SaveEnvironmentFile(Label status)
		{
			status.ForeColor = Color.Black;
			status.Text = "Saving environment file...";
			status.Refresh();

			// Ask to overwrite environment file
			if (!_overwrite && !string.IsNullOrWhiteSpace(_odxEnvironmentFile.OdxConnection.GetFileID(_odxEnvironmentFile.FullName)))
			{
				if (!WelnetixMessageBox.Prompt("Overwrite Environment File",
					"File {0} exists.\nDo you want to overwrite the file and its associate indexes?",
					_odxEnvironmentFile.FullName))
				{
					return false;
				}

                _overwrite = true;
			}
			if (_overwrite)
			{
				try
				{
					_odxEnvironmentFile.OdxConnection.DropEnvironment(_odxEnvironmentFile.FullName);
				}
				catch (Exception ex)
				{
					WelnetixMessageBox.Error(ex);
				}
			}

			bool result = _odxEnvironmentFile.SaveContent(null, false, true);
			status.Text = null;
			return result;
		}

		/// <summary>
		/// Builds the index build grid. Rows are tagged with the `OdxTable` itself rather than a
		/// `TableInfo`, so the link and checkbox handlers ignore them, and `_nameColumn` is cleared
		/// to disable the name link. Row values follow column order: choice, name, progress image,
		/// status, rows.
		/// </summary>
		private void InitializeTableMaintenanceGrid()
		{
			OdxTableNode node;
			DataGridViewRow row;

			dgvTables.SuspendLayout();
			dgvTables.Rows.Clear();
			dgvTables.Columns.Clear();
            dgvTables.ResetMergeColumns();

			dgvTables.ReadOnly = true;
			dgvTables.AddChoiceColumn();
			dgvTables.ShowChoiceColumn = true;
			_nameColumn = null;

			// The name column and the progress image column share one merged header.
			dgvTables.MergeColumnHeader(
				dgvTables.AddColumn("Name", "Table", 200),
                dgvTables.AddImageColumn("Progress", "", null));
			dgvTables.AddColumn("Status", "Status", 0, DataGridViewContentAlignment.NotSet).AutoSizeMode =
				DataGridViewAutoSizeColumnMode.Fill;
            dgvTables.AddNumericColumn("Rows", "Rows", 80, DataGridViewContentAlignment.MiddleRight, false);
            dgvTables.AddColumn("Keywords", "Keywords", 80, DataGridViewContentAlignment.MiddleRight);
			dgvTables.AddColumn("Elapsed", "Elapsed", 80, DataGridViewContentAlignment.MiddleRight);
			dgvTables.AddColumn("Date", "Date", 0, DataGridViewContentAlignment.NotSet).Visible = false;

			foreach (TableInfo info in _tableInfo)
			{
				node = info.Table.Nodes[0];
				int index = dgvTables.Rows.Add(true, info.Table.Name, null, null, node.Rows);
				row = dgvTables.Rows[index];
				row.Tag = info.Table;
			}

            dgvTables.UpdateChoiceHeaderUI();
			dgvTables.ResumeLayout();
		}

		/// <summary>
		/// Undoes the finish page's changes: the header font and alignment, the hidden grid and
		/// navigation buttons, and the move of the recommend label and button into `tlpButtons`.
		/// The table row is expanded only when the grid has more rows than it can display.
		/// </summary>
		private void UpdateTableMaintenanceUI()
		{
            labelHelp.Text = "Step 5: Scan the data and build the Welnetix indexes.";
			labelHelp.TextAlign = ContentAlignment.MiddleLeft;
			labelHelp.Font = _helperFont;
			labelRecommend.Text = "Would you like Welnetix to scan your data and build the indexes?";
			buttonRecommend.Text = " Build  Indexes";
			buttonRecommend.Image = null;

			dgvTables.Visible = labelStatus.Visible =
			buttonCancel.Visible = buttonBack.Visible = buttonNext.Visible = true;
			tlpFinish.Visible = buttonFinish.Visible = false;

			if (tlpButtons.Controls.Contains(labelRecommend))
			{
				tlpButtons.Controls.Remove(labelRecommend);
				tlpButtons.Controls.Remove(buttonRecommend);

				tlpTable.Controls.Add(labelRecommend, 0, 1);
				tlpTable.Controls.Add(buttonRecommend, 2, 1);
			}

			ExpandRowLayout(INDEX_TABLELIST, dgvTables.DisplayedRowCount(false) != dgvTables.VisibleRowCount);
			buttonRecommend.Focus();
		}

		/// <summary>
		/// Hides the build prompt if indexes were already built or no table has indexes. Otherwise
		/// it shows a warning instead. The label and button are moved next to the Finish button so
		/// they stay usable with the grid hidden, and clicking them there goes back and starts the
		/// build.
		/// </summary>
		private void UpdateFinishUI()
		{
            labelHelp.Text = "Congratulations!";
			labelHelp.TextAlign = ContentAlignment.MiddleCenter;
			labelHelp.Font = labelCongrat.Font;

            if (_indexBuilt || _odxEnvironmentFile.OdxEnvironment.GetIndexedTableCount() == 0)
            {
                labelRecommend.Visible = buttonRecommend.Visible = false;
            }
            else
                labelRecommend.Text = "IMPORTANT: Welnetix must scan your data and build the indexes before you can use this environment.";

			dgvTables.Visible = labelStatus.Visible =
			buttonCancel.Visible = buttonBack.Visible = buttonNext.Visible = false;
			tlpFinish.Visible = buttonFinish.Visible = true;
			ExpandRowLayout(INDEX_TABLELIST, false);

			tlpTable.Controls.Remove(labelRecommend);
			tlpTable.Controls.Remove(buttonRecommend);
			tlpButtons.Controls.Add(labelRecommend, 0, 1);
			tlpButtons.Controls.Add(buttonRecommend, 2, 1);

			buttonFinish.Focus();
		}

		/// <summary>
		/// Expanding gives `tlpMain` row 0 (the bordered wizard) 100% height and makes the chosen
		/// `tlpData` row absorb the extra height. Collapsing reverses this: the empty `tlpMain` row
		/// 1 takes the spare space, and the chosen row shrinks to its content.
		/// </summary>
		private void ExpandRowLayout(int rowIndex, bool expand)
		{
			if (expand)
			{
				tlpMain.RowStyles[1].SizeType = SizeType.AutoSize;
                tlpMain.RowStyles[0].Height = 100F;
				tlpMain.RowStyles[0].SizeType = SizeType.Percent;
				tlpData.RowStyles[rowIndex].Height = 100F;
				tlpData.RowStyles[rowIndex].SizeType = SizeType.Percent;
			}
			else
			{
				tlpMain.RowStyles[1].Height = 100F;
				tlpMain.RowStyles[1].SizeType = SizeType.Percent;
				tlpMain.RowStyles[0].SizeType = SizeType.AutoSize;
				tlpData.RowStyles[rowIndex].SizeType = SizeType.AutoSize;
			}
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Also clears the status messages kept on the environment and database pages.
		/// </summary>
		private void ClearError()
		{
			labelStatus.Text = null;
            _wizEnvironment.ResetStatus();
			_wizDatabase.ResetStatus();
		}

		/// <summary>
		/// The timer and its handler are created once, so repeated builds or recommendations do not
		/// stack handlers. Each tick writes the elapsed time onto the recommend button.
		/// </summary>
		private void PrepareTimer()
		{
			if (_timer == null)
			{
				_timer = new WelnetixTimer();
				_timer.Timer += (s, a) =>
				{
					buttonRecommend.Text = a.Time;
				};
			}
			_timer.Start();
		}

		/// <summary>
		/// Needs at least one table selected on the index grid. The helper command runs against a
		/// temporary copy of the environment file. When only some tables are selected, it lists
		/// them: with tables A, B and C and only A and C checked, it ends with
		/// `,recommend_tablelist='A,C'`. The result replaces the database tables, and the grid is
		/// rebuilt on the UI thread. On success the button image stays set, so the button stays
		/// inactive until a page update clears it.
		/// </summary>
		private void PerformIndexRecommendation()
		{
			#region Check input
			int count = 0;
			foreach(TableInfo info in _tableInfo)
			{
				if (info.Index)
					count++;
			}
			if (count == 0)
			{
				SetError("No tables are selected for the evaluation.");
				return;
			}
			#endregion

			#region Prepare helper
			buttonBack.Enabled = buttonNext.Enabled = false;
			dgvTables.Enabled = false;

			StringBuilder sql = new StringBuilder();
			sql.Append("$helper with recommend,recommend_sample=10000,recommend_existing=ignore");
			if (count != _tableInfo.Length)
			{
				sql.Append(",recommend_tablelist='");
				foreach (TableInfo info in _tableInfo)
				{
					if (info.Index)
					{
						sql.Append(info.Table.Name);
						sql.Append(",");
					}
				}
				// Removes the trailing comma. At least one table is selected here, so the list is
				// never empty.
				sql.Length -= 1;
				sql.Append("'");
			}

			labelRecommend.Text = "Scanning database content...";
			buttonRecommend.Text = "0:00";
			buttonRecommend.Image = Properties.Resources.WizardBanner;
			PrepareTimer();
			#endregion

			#region Recommend thread

			string filename = null;
			BackgroundWorker worker = new BackgroundWorker();
			// `filename` is captured so that the completion handler can drop the temporary
			// environment even when the command fails.
			worker.DoWork += delegate(object sender, DoWorkEventArgs e)
			{
				filename = _odxEnvironmentFile.SaveToTempFile();
				using (OdbcConnection cn = _odxEnvironmentFile.OdxConnection.GetOdbcConnection(null, filename))
				using (OdbcCommand cm = new OdbcCommand(sql.ToString(), cn))
				{
					// A timeout of 0 lets the scan run without a time limit.
					cm.CommandTimeout = 0;
					OdxEnvironment env = new OdxEnvironment();
					env.Initialize(cm.ExecuteReader());
					_odxDatabase.ChangeTables(env.Databases[0].Tables);
					foreach (TableInfo info in _tableInfo)
					{
						// Each `TableInfo` is re-pointed by name at the newly loaded table object.
						// Only tables still selected get the suggested strategy text.
						info.Table = _odxDatabase.FindTable(info.Table.Name);
                        if (info.Index)
                            info.IndexType = info.Table.IndexTypes;
					}
					this.Invoke((MethodInvoker)delegate() // Sync thread with UI
					{
						InitializeTableIndexGrid();
						labelRecommend.Text = "An indexing strategy has been recommended.";
						buttonRecommend.Text = "Complete!";
					});
				}
			};
			worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
			{
				if (e.Error != null)
				{
					labelRecommend.Text = WelnetixMethod.FormatOdbcException(e.Error);
					buttonRecommend.Text = "Recommend Strategy";
					buttonRecommend.Image = null;
				}
				// Whatever happened, this stops the timer, re-enables navigation and drops the
				// temporary file. Errors during this cleanup are ignored.
				try
				{
					_timer.Stop();
					buttonBack.Enabled = buttonNext.Enabled = true;
					dgvTables.Enabled = true;
					buttonNext.Focus();
					if (filename != null)
						_odxEnvironmentFile.OdxConnection.DropEnvironment(filename);
				}
				catch (Exception)
				{
				}
			};

			worker.RunWorkerAsync();
			#endregion
		}
		#endregion

		/// <summary>
		/// Enter from a page or the grid behaves like clicking Next.
		/// </summary>
		private void ProcessEnterKey()
		{
            try
            {
                buttonNext_Click(buttonNext, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Each backward move into a grid page rebuilds `dgvTables` for that page, because all grid
		/// pages share the one grid. From the file page, the tables page can refuse to leave, which
		/// keeps the wizard where it is.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e)
		{
			try
			{
				ClearError();

				switch (_pageNumber)
				{
                    case PAGE_DATABASE:
                        _pageNumber = PAGE_ENVIRONMENT;
						break;
                    case PAGE_RELATIONALDESIGN:
						_pageNumber = PAGE_DATABASE;
						break;
					case PAGE_FILEDESIGN:
                        if (!_wizTables.buttonBack_Click())
                            return;
                        _pageNumber = PAGE_DATABASE;
                        break;
                    case PAGE_TABLEINDEX:
						// Custom file databases return to the file page, all others to the
						// relational table list.
						if (_odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.CustomFile)
							_pageNumber = PAGE_FILEDESIGN;
						else
						{
							_pageNumber = PAGE_RELATIONALDESIGN;
							InitializeRelationalTableDesignGrid();
						}
						break;
					case PAGE_TABLEMAINTENANCE:
						_pageNumber = PAGE_TABLEINDEX;
						InitializeTableIndexGrid();
						break;
					case PAGE_FINISH:
						_pageNumber = PAGE_TABLEMAINTENANCE;
						InitializeTableMaintenanceGrid();
						break;
				}

				UpdateUI();
			}
			catch (Exception ex)
			{
				WelnetixMessageBox.Error(ex);
			}
		}

		/// <summary>
		/// Validates the current page and moves forward. Two steps re-enter this method: the file
		/// page immediately validates the relational step, and an index page with no indexed tables
		/// passes straight through the maintenance step.
		/// </summary>
		private void buttonNext_Click(object sender, EventArgs e)
		{
			try
			{
				ClearError();

				switch (_pageNumber)
				{
					case PAGE_ENVIRONMENT:
						#region Environment page

                        // Activate database page
                        if (_wizEnvironment.CheckInput(labelStatus))
						{
							// Ask to overwrite environment file
							if (_odxEnvironmentFile.OdxConnection.GetFileID(_odxEnvironmentFile.FullName) != null)
							{
								// Declining keeps the wizard on step 1. Accepting remembers the
								// choice so saving replaces the file without asking again.
								if (!WelnetixMessageBox.Prompt("Overwrite Environment File",
									"File {0} exists.\nDo you want to overwrite this file and its associated indexes?",
									_odxEnvironmentFile.FullName))
								{
									break;
								}

								_overwrite = true;
							}

							// Prepare database panel
							_wizDatabase.InitializePage(
								_odxEnvironmentFile, _odxDatabase.Nodes[0], labelStatus);

							_pageNumber = PAGE_DATABASE;
							UpdateUI();
						}
						#endregion
						break;
					case PAGE_DATABASE:
						#region Database page
						if (_wizDatabase.CheckInput(labelStatus))
						{
							if (_odxDatabase.Nodes[0].DatabaseType == OdxDatabaseType.CustomFile)
							{
								// Tables are emptied only while `_dbType` still holds -1, that is,
								// the first time a custom file database is accepted. Later passes
								// keep the tables `_odxDatabase` already has.
								if (_dbType == (OdxDatabaseType)(-1) || _dbType != OdxDatabaseType.CustomFile)
									_odxDatabase.Tables = new OdxTable[0];
								_dbType = OdxDatabaseType.CustomFile;
								_wizTables.InitializePage(_odxEnvironmentFile, _odxDatabase);
								_pageNumber = PAGE_FILEDESIGN;
								UpdateUI();
							}
							else
							{
								// Relational databases are scanned asynchronously, and the page
								// changes only when the scan succeeds.
								InitializeRelationalTableDesign();
							}
						}
						#endregion
						break;
					case PAGE_FILEDESIGN:
						#region File

						// Builds a minimal grid holding just checked choice cells tagged with new
						// `TableInfo` objects, which is all `CheckTableDesignInput` reads. The
						// recursive call then runs the relational case at once, so that page is
						// never displayed for file databases.
						if (_wizTables.buttonNext_Click(labelStatus))
						{
							// Create relational table design grid
							dgvTables.Columns.Clear();
							dgvTables.Rows.Clear();
							dgvTables.AddChoiceColumn();
							foreach (OdxTable table in _wizTables.Tables)
							{
								DataGridViewRow row = dgvTables.Rows[dgvTables.Rows.Add(true)];
								row.Tag = new TableInfo(table);
							}

							UpdateFileTableDesignUI(false);
							UpdateRelationalTableDesignUI(true);
							_pageNumber = PAGE_RELATIONALDESIGN;
							buttonNext_Click(sender, e);
						}
						#endregion
						break;
					case PAGE_RELATIONALDESIGN:
						#region Table design page
						if (CheckTableDesignInput())
						{
							InitializeTableIndexGrid();
							_pageNumber = PAGE_TABLEINDEX;
							UpdateUI();
						}
						#endregion
						break;
					case PAGE_TABLEINDEX:
						#region Next
						// The page is set before the check so that the recursive call runs the
						// maintenance case. That case saves the file and jumps to the finish page
						// without showing the build grid.
						_pageNumber = PAGE_TABLEMAINTENANCE;
						
						// Skip maintenance if there are no indexes
						if (_odxEnvironmentFile.OdxEnvironment.GetIndexedTableCount() != 0)
						{
							InitializeTableMaintenanceGrid();
							UpdateUI();
						}
						else
							buttonNext_Click(sender, e);
						#endregion
						break;
					case PAGE_TABLEMAINTENANCE:
						// A started build has already saved the file, so only an unbuilt
						// environment is saved here. A declined or failed save keeps the current
						// page.
						if (_indexBuilt || SaveEnvironmentFile(labelStatus))
						{
							_pageNumber = PAGE_FINISH;
							UpdateUI();
						}
						break;
				}
			}
			catch (Exception ex)
			{
				WelnetixMessageBox.Error(ex);
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
            try
            {
                ClearError();
                if (MessageBox.Show("Are you sure?", "Cancel New Environment File", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    // Confirming closes the wizard tab through the controller and saves nothing.
                    _controller.RemoveSelectedTab();
                }
            }
            catch (Exception ex)
            {
                WelnetixMessageBox.Error(ex);
            }
		}

		private void buttonFinish_Click(object sender, EventArgs e)
		{
			try
			{
				_controller.SaveFileNew(_odxEnvironmentFile);
			}
			catch (Exception ex)
			{
                WelnetixMessageBox.Error(ex);
			}
		}

		/// <summary>
		/// Acts on the current page: on the index page it suggests a strategy, on the maintenance
		/// page it saves and builds indexes, and on the finish page it goes back and builds.
		/// </summary>
		private void buttonRecommend_Click(object sender, EventArgs e)
		{
			// Ignore button click while we're evaluating indexes
			if (buttonRecommend.Image != null)
				return;

			try
			{
				ClearError();

				switch (_pageNumber)
				{
					case PAGE_TABLEINDEX:
						PerformIndexRecommendation();
						break;
					case PAGE_TABLEMAINTENANCE:
						#region Build indexes

						// The image marks the button busy and the text becomes the elapsed time.
						// Navigation stays disabled until the build completes or the save fails.
						buttonRecommend.Text = "0:00";
						buttonRecommend.Image = Properties.Resources.WizardBanner;
						buttonBack.Enabled = buttonNext.Enabled = false;

						bool saved = false;
						try
						{
							saved = SaveEnvironmentFile(labelRecommend);
						}
						catch (Exception ex)
						{
							WelnetixMessageBox.Error(ex);
						}
						if (saved)
						{
							labelRecommend.Text = "Building indexes...";
							// The task update object drives the build and reports progress into
							// the grid rows, the label and the button. When it completes, it
							// re-enables navigation and disposes itself.
							WelnetixTaskUpdate update =
								new WelnetixTaskUpdate(
									_odxEnvironmentFile, dgvTables, 
									labelRecommend, buttonRecommend);
							update.Completed += (s, a) =>
							{
								buttonBack.Enabled = buttonNext.Enabled = true;
								buttonNext.Focus();
								update.Dispose();
							};

							// The task is described as one node with no name, holding this one
							// database, with one entry per grid row whose selected flag comes from
							// the row's checkbox.
							WelnetixTaskUpdateInfo info = new WelnetixTaskUpdateInfo();
							info.task = "UPDATE INDEXES";
							info.nodes.Add(new WelnetixTaskUpdateInfo.NodeInfo(null));
							info.nodes[0].databases.Add(
								new WelnetixTaskUpdateInfo.DatabaseInfo(
									info.nodes[0], _odxDatabase));

							foreach (DataGridViewRow row in dgvTables.Rows)
							{
								WelnetixTaskUpdateInfo.TableInfo tableInfo =
									new WelnetixTaskUpdateInfo.TableInfo(
										info.nodes[0].databases[0],
										row.Tag as OdxTable);
								tableInfo.row = row;
								tableInfo.dgv = dgvTables;
								tableInfo.selected = (bool)row.Cells[0].Value;
								info.nodes[0].databases[0].tables.Add(tableInfo);
							}

							update.Execute(info);
							// Set as soon as the build is started, not when it finishes.
							_indexBuilt = true;
						}
						else
						{
							buttonRecommend.Text = " Build Indexes";
							buttonRecommend.Image = null;
							buttonBack.Enabled = buttonNext.Enabled = true;
						}
						#endregion
						break;
					case PAGE_FINISH:
						#region Finish

						// Going back rebuilds the maintenance grid and resets the button image to
						// null, so the re-entered handler is not ignored and runs the build case.
						buttonBack_Click(sender, e);
						buttonRecommend_Click(sender, e);
						#endregion
						break;
				}
			}
			catch (Exception ex)
			{
                WelnetixMessageBox.Error(ex);
			}
		}

		/// <summary>
		/// On the relational page, unchecked rows are struck through. On the index page, the
		/// checkbox is copied into `TableInfo.Index`, which `PerformIndexRecommendation` uses to
		/// choose tables. Other pages only clear the status line.
		/// </summary>
		private void dgvTables_CheckedChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				ClearError();

				if (_pageNumber == PAGE_RELATIONALDESIGN)
				{
					DataGridViewRow row = dgvTables.Rows[e.RowIndex];
					row.DefaultCellStyle.Font = (bool)dgvTables[e.ColumnIndex, e.RowIndex].Value
						? null : _strikeFont;
				}
				else if (_pageNumber == PAGE_TABLEINDEX)
				{
					DataGridViewRow row = dgvTables.Rows[e.RowIndex] as DataGridViewRow;
					TableInfo info = row.Tag as TableInfo;
					if (info != null)
						info.Index = (bool)dgvTables[e.ColumnIndex, e.RowIndex].Value;
				}
			}
			catch (Exception ex)
			{
                WelnetixMessageBox.Error(ex);
			}
		}

		/// <summary>
		/// Opens the table detail page next to the clicked name cell, but only for the link column
		/// and rows tagged with `TableInfo`. The detail page is given true only on the relational
		/// page.
		/// </summary>
		private void dgvTables_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || _nameColumn == null || e.ColumnIndex != _nameColumn.Index)
				return;

			DataGridViewRow row = dgvTables.Rows[e.RowIndex];
			TableInfo info = row.Tag as TableInfo;
			if (info == null)
				return;

			WelnetixPageWizardTableDetail page = new WelnetixPageWizardTableDetail();
			page.InitializePage(_odxEnvironmentFile, info.Table, _pageNumber == PAGE_RELATIONALDESIGN);
			if (_pageNumber == PAGE_TABLEINDEX)
			{
				// When details change on the index page, this copies the table's own index types,
				// clears the row's checkbox and labels the strategy "Custom indexing".
				page.DataChanged += (s, a) =>
				{
					info.IndexType = info.Table.IndexTypes;
					row.Cells[0].Value = false;
					row.Cells[_indexTypeColumn.Index].Value = "Custom indexing";
				};
			}

			page.Show(row.Cells[e.ColumnIndex]);
		}

        /// <summary>
        /// Outlines each cell with a 2-pixel grey pen, shrunk 1 pixel on each side. Cells below the
        /// title are moved up 2 pixels and made 2 pixels taller, so their top edge overlaps the
        /// title cell's bottom edge. For example, a cell at Y=30 with height 455 is drawn at Y=29
        /// with height 455 after both adjustments.
        /// </summary>
        private void tlpBorder_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Rectangle rect = e.CellBounds;
            rect.Inflate(-1, -1);
            if (e.Row != 0)
            {
                rect.Y -= 2;
                rect.Height += 2;
            }
            using (Pen pen = new Pen(Color.DarkGray, 2.0F))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

		private void control_KeyDown(object sender, KeyEventArgs e)
		{
			// Marks the key handled so the grid or button does not also act on Enter.
			if (e.KeyCode == Keys.Return)
			{
				ProcessEnterKey();
				e.Handled = true;
			}
		}

		#endregion

        /// <summary>
        /// Forwards to the tables page, which also decides when this button is visible through its
        /// `ShowImportButton` event.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            _wizTables.buttonImport_Click();
        }
    }
}
