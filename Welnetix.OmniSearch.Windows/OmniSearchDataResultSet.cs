/*
 * Builds and updates the Windows Forms view of one query result set. The view is a four-row
 * content table holding a "no rows" message, a header of links and paging controls, a grid area
 * and a form area, and only the rows that apply are made visible. CreateRuntimeControl builds
 * every part, fetches data when there is no SqlWindowObject, and passes the outcome to
 * CreateResultView. CreateResultView either writes the rows to a CSV file, fills the grid or the
 * form, or shows just the header. Grids run in virtual mode and read cells on demand from each
 * result's DataTable, asking the data object for more rows near the end or on Ctrl+End. Each
 * grid's Tag is its index into GridResults, and the handlers that read data use it to find their
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;
using static Welnetix.OmniSearch.Windows.OmniSearchPanel;

namespace Welnetix.OmniSearch.Windows
{
	internal class OmniSearchDataResultSet : IOmniSearchDataResult
	{
		/// <summary>
		/// Kept so later calls (paging, form and grid fills) can reuse the composite data passed
		/// when the control was created.
		/// </summary>
		private OmniSearchData CompositeData { get; set; }
		private dataResultSetType Data { get; set; }
		private TableLayoutPanel Content { get; set; }
		private TableLayoutPanel Header { get; set; }
		private TableLayoutPanel GridPanel { get; set; }
		private Label GridLabel { get; set; }
		private TabbedPanel GridTab { get; set; }
		private Panel MainGridView { get; set; }
		private TableLayoutPanel FormTable { get; set; }
		private List<TextBox> FormInput { get; set; }
		private OmniSearchStatus Status { get; set; }

		/// <summary>
		/// Row positions inside Content; _noRowsIndex is never assigned, so the "no rows" message
		/// sits in row 0.
		/// </summary>
		private int _headerIndex = 1;
		private int _gridViewIndex = 2;
		private int _formViewIndex = 3;
		private int _totalContent = 4;

		private int _noRowsIndex;
		/// <summary>
		/// Column positions inside the one-row Header table; DisplayPaging and the paging code
		/// address header cells by these positions.
		/// </summary>
		private const int _linkRowsIndex = 0;
		private const int _linkGridIndex = 1;
		private const int _separator1Index = 2;
		private const int _linkFormIndex = 3;
		private const int _separator2Index = 4;

		private const int _hideRowsIndex = 5;

		private const int _separator3Index = 6;
		private const int _linkExportIndex = 7;
		private const int _gridPagingIndex = 8;
		private const int _formPagingIndex = 9;

		/// <summary>
		/// Number of header columns; it also serves as the look-ahead distance, in rows, that
		/// triggers fetching more grid data in OnGridCellValueNeeded.
		/// </summary>
		private const int _totalHeader = 10;

		private const string TAB_NAME = "Query";

		public OmniSearchDataResultSet(dataResultSetType dataResultSet)
		{
			this.Data = dataResultSet;
		}

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// Content is built first because InitializeHeader, InitializeGridView and
			// InitializeFormView add their panels into its rows.
			this.CompositeData = compositeData;

			this.Content = new TableLayoutPanel();
			this.Content.Dock = DockStyle.Fill;
			this.Content.AutoSize = true;
			this.Content.ColumnCount = 1;
			this.Content.RowCount = this._totalContent;
			this.Content.Padding = new Padding(3);
			this.Content.Margin = Padding.Empty;
			// One default row style per content row, so DisplayContentRow can later index
			// RowStyles by row number.
			for(int rowIndex = 0; rowIndex < this._totalContent; rowIndex++)
			{
				this.Content.RowStyles.Add(new RowStyle());
			}

			this.Content.Controls.Add(new OmniSearchLiteral("No rows selected", true), 0, this._noRowsIndex);

			this.InitializeHeader(compositeData);
			this.InitializeGridView(compositeData, control);
			this.InitializeFormView(compositeData);

			// With a SqlWindowObject the data is not fetched here and hasRows stays false;
			// CreateResultView then shows the header or the grid from GridResults instead.
			bool hasRows = this.Data.SqlWindowObject == null ? this.Data.GetResultData(compositeData) : false;
			this.CreateResultView(compositeData, hasRows);

			return this.Content;
		}

		public void CreateResultView(OmniSearchData compositeData, bool hasRows)
		{
			// An export file takes priority over display: the file is truncated and, when there
			// are rows, filled with the CSV of the first result.
			if(!String.IsNullOrWhiteSpace(this.Data.ExportFile))
			{
				using(StreamWriter sw = new StreamWriter(this.Data.ExportFile, false))
				{
					if(hasRows)
					{
						this.ExportData(sw);
					}
					sw.Close();
				}
			}
			else if(this.Data.DisplayData)
			{
				// For a SqlWindowObject, existing GridResults are shown in the grid only;
				// otherwise only the header is shown and all its columns are collapsed.
				if(this.Data.SqlWindowObject != null)
				{
					if(this.Data.GridResults != null)
					{
						this.FillGrid(compositeData);
						return;
					}
					this.DisplayContentRow(this._headerIndex);
					for(int colIndex = 0; colIndex < _totalHeader; colIndex++)
					{
						this.DisplayHeaderColumn(colIndex, false);
					}
					return;
				}
				// Without a SqlWindowObject, the view follows the data: the message when empty,
				// the form when ShowForm is set, the list otherwise.
				if(!hasRows)
				{
					this.DisplayContentRow(this._noRowsIndex);
				}
				else if(this.Data.ShowForm)
				{
					this.FillForm(compositeData);
				}
				else
				{
					this.FillGrid(compositeData);
					// Like the form, the list pages through its rows with the grid paging
					// control in header column 8 (_gridPagingIndex), added once.
					Control paging = (Control)this.Data.GridPaging.Create(compositeData, (string)null, new OmniSearchDelegate(this.Data.OnPageChanged));
					if(this.Header.GetControlFromPosition(_gridPagingIndex, 0) == null)
					{
						this.Header.Controls.Add(paging, _gridPagingIndex, 0);
					}
					// FillGrid leaves only the grid row visible, so the header row is shown again
					// here alongside it before the paging columns are updated.
					this.DisplayContentRow(this._headerIndex, this._gridViewIndex);
					this.DisplayPaging();
				}
			}
			else
			{
				//not display data
				this.DisplayContentRow(this._headerIndex);
				this.DisplayPaging();
			}
		}

		public void UnloadControl()
		{
		}
		public void ExportQuery(OmniSearchData compositeData)
		{
			// The chosen file name travels to the data object in args.Tag; the completion message
			// is shown once OnExportRowsClicked returns.
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "CSV (Comma delimited)|*.csv|All Files|*.*";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.Title = "Export Query";
			saveFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				OmniSearchEventArgs args = new OmniSearchEventArgs(compositeData);
				args.Tag = saveFileDialog.FileName;
				this.Data.OnExportRowsClicked(this, args);
				OmniSearchDlgMessage.ShowInfo("Export Query", "Export has been completed.");
			}
		}

		public int GetCurrentDataGridViewIndex()
		{
			return (int)this.GetCurrentDataGridView().Tag;
		}

		private DataGridView GetCurrentDataGridView()
		{
			// The grid lives inside a padding Panel, either the single MainGridView or the panel
			// on the selected tab; Controls[0] of that panel is the DataGridView.
			return (this.MainGridView ?? this.GridTab.SelectedTab.Controls[0] as Panel).Controls[0] as DataGridView;
		}

		public void DisplayDownloadingMessage(bool visible)
		{
			if(visible)
			{
				// The status row of GridPanel starts at zero height; the first call makes it
				// auto-size and starts the status display next to the Cancel button.
				if(this.Status == null)
				{
					this.GridPanel.RowStyles[1].SizeType = SizeType.AutoSize;
					this.Status = new OmniSearchStatus();
					this.Status.SetMessage("Downloading result...");
					this.Status.ExecuteAsync(this.GridLabel, DateTime.Now.AddSeconds(-2), null);
				}

				int dataGridViewIndex = (int)this.GetCurrentDataGridView().Tag;
				this.Status.SetMessage("Downloading result ({0:N0}) ...", this.Data.GridResults[dataGridViewIndex].GridData.Rows.Count);
				// Download is paused and the user asked whether to go on whenever the downloaded
				// count is a multiple of 1,000,000, for example at 1,000,000 and again at
				// 2,000,000 rows; a "no" answer is passed as cancel to ResumeDownload.
				if(this.Data.GridResults[dataGridViewIndex].GridData.Rows.Count % 1000000 == 0)
				{
					this.Data.HoldDownload();
					bool cancel = !OmniSearchDlgMessage.Confirm(null, "You have downloaded {0:N0} rows.\nDo you want to continue?", this.Data.GridResults[dataGridViewIndex].GridData.Rows.Count);
					this.Data.ResumeDownload(cancel);
				}
			}
			else
			{
				// Hiding collapses the status row back to zero height and closes the status, so
				// the next show starts a new one.
				this.GridPanel.RowStyles[1].SizeType = SizeType.Absolute;
				this.GridPanel.RowStyles[1].Height = 0;
				if(this.Status != null)
				{
					this.Status.Close();
					this.Status = null;
				}
			}
		}

		/// <summary>
		/// The header is one row of ten auto-size columns; cells not filled here stay empty until
		/// paging controls are added in columns 8 and 9.
		/// </summary>
		private void InitializeHeader(OmniSearchData compositeData)
		{
			this.Header = new TableLayoutPanel();
			this.Header.Dock = DockStyle.Fill;
			this.Header.AutoSize = true;
			this.Header.ColumnCount = _totalHeader;
			for(int colIndex = 0; colIndex < _totalHeader; colIndex++)
			{
				this.Header.ColumnStyles.Add(new ColumnStyle());
			}

			this.Content.Controls.Add(this.Header, 0, this._headerIndex);

			this.Header.Controls.Add(new OmniSearchLink("View Rows", compositeData, new OmniSearchDelegate(this.Data.OnViewRowsClicked)), 0, 0);

			// The List and Form toggle links with their separators fill columns 1 to 4 only when
			// both a grid and a form definition exist.
			if(this.Data.grid != null && this.Data.form != null)
			{
				this.Header.Controls.Add(new OmniSearchLink("List", compositeData, new OmniSearchDelegate(this.Data.OnLinkPageClicked)), 1, 0);
				this.Header.Controls.Add(new OmniSearchLiteral("|"), 2, 0);
				this.Header.Controls.Add(new OmniSearchLink("Form", compositeData, new OmniSearchDelegate(this.Data.OnLinkPageClicked)), 3, 0);
				this.Header.Controls.Add(new OmniSearchLiteral("|"), 4, 0);
			}
		}
		/// <summary>
		/// Builds a read-only, single-row-select grid in virtual mode; its cells come from
		/// OnGridCellValueNeeded, and Tag records which result in GridResults it shows.
		/// </summary>
		private Panel CreateDataGridView(int index)
		{
			DataGridView gridDataView = new DataGridView();
			gridDataView.Dock = DockStyle.Fill;
			gridDataView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridDataView.RowHeadersVisible = true;
			gridDataView.AllowUserToAddRows = false;
			gridDataView.AllowUserToDeleteRows = false;
			gridDataView.ReadOnly = true;
			gridDataView.MultiSelect = false;
			gridDataView.BorderStyle = BorderStyle.Fixed3D;
			gridDataView.BackgroundColor = Color.White;
			// The grid takes keyboard focus as soon as the pointer enters it.
			gridDataView.MouseEnter += delegate(object s,EventArgs a) { gridDataView.Focus(); };
			gridDataView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			gridDataView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			gridDataView.RowPostPaint += this.OnGridRowPostPaint;
			gridDataView.AutoGenerateColumns = false;
			gridDataView.VirtualMode = true;
			gridDataView.CellValueNeeded += OnGridCellValueNeeded;
			gridDataView.KeyDown += OnGridKeyDown;

			// Set the row and column header styles.
			gridDataView.EnableHeadersVisualStyles = false;
			gridDataView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			gridDataView.Paint += this.OnGridPaint;
			gridDataView.Tag = index;

			// The padding Panel is what tabs and GridPanel hold; code elsewhere reaches the grid
			// as Controls[0] of this panel.
			return new Panel()
			{
				Dock = DockStyle.Fill,
				Padding = new Padding(10),
				Controls = { gridDataView },
			};
		}
		/// <summary>
		/// GridPanel stacks the result area, spanning both columns, above a second row holding a
		/// Cancel button and a status label; that row starts at zero height.
		/// </summary>
		private void InitializeGridView(OmniSearchData compositeData, controlsTypeControl control)
		{
			this.GridLabel = new Label();
			this.GridLabel.Dock = DockStyle.Fill;
			this.GridLabel.Margin = new Padding(12, 0, 0, 0);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			// Cancel always passes 0 to CancelDownload, whichever tab is selected.
			cancelButton.Click += delegate(object s, EventArgs a) { this.Data.CancelDownload(0); };

			this.GridTab = new TabbedPanel(true);
			this.GridTab.Dock = DockStyle.Fill;
			this.GridTab.BackColor = SystemColors.Control;
			this.GridTab.TabPages.Add(TAB_NAME + " 1");
			this.GridTab.TabPages[0].Controls.Add(this.CreateDataGridView(0));
			this.GridTab.SelectedTab = this.GridTab.TabPages[0];

			this.GridPanel = new TableLayoutPanel();
			this.GridPanel.Dock = DockStyle.Fill;
			this.GridPanel.Margin = Padding.Empty;
			this.GridPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			this.GridPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0));
			this.GridPanel.ColumnStyles.Add(new ColumnStyle());
			this.GridPanel.ColumnStyles.Add(new ColumnStyle());
			this.GridPanel.Controls.Add(this.GridTab, 0, 0);
			this.GridPanel.SetColumnSpan(this.GridTab, 2);
			this.GridPanel.Controls.Add(cancelButton, 0, 1);
			this.GridPanel.Controls.Add(this.GridLabel, 1, 1);

			this.Content.Controls.Add(this.GridPanel, 0, this._gridViewIndex);

			// Design mode is switched off on the control definition once the grid area has been
			// built.
			if(control.designMode)
			{
				control.designMode = false;
				control.designModeSpecified = false;
			}
		}

		/// <summary>
		/// The count callback may arrive off the UI thread, so the grid update is marshalled
		/// through Invoke; with all set, the current cell then moves to the last downloaded row.
		/// </summary>
		private void DownloadGridData(DataGridView dgv, bool all, int index)
		{
			this.Data.DownloadGridData(all, index, count => 
			{
				dgv.Invoke(new MethodInvoker(() => 
				{
					dgv.RowCount = count;
					if(all)
					{
						dgv.CurrentCell = dgv[0, count - 1];
					}
				}));
			});
		}
		/// <summary>
		/// Supplies each cell from the DataTable of the grid's result; with no results yet every
		/// cell is empty.
		/// </summary>
		private void OnGridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if(this.Data.GridResults == null)
			{
				e.Value = null;
				return;
			}
			var dgv = sender as DataGridView;
			int index = (int)dgv.Tag;
			// Virtual mode can ask for rows beyond the downloaded table when RowCount is ahead of
			// GridData, and for columns beyond it when a new, narrower result is painted before
			// the grid's columns are rebuilt; those cells are left with no value.
			if(e.RowIndex >= this.Data.GridResults[index].GridData.Rows.Count || e.ColumnIndex >= this.Data.GridResults[index].GridData.Columns.Count)
			{
				return;
			}
			e.Value = this.Data.GridResults[index].GridData.Rows[e.RowIndex].ItemArray[e.ColumnIndex];
			// Reading near the end prefetches more rows: with 500 rows downloaded, asking for row
			// 491 gives 491 + 10 = 501 > 500 and starts a download, while row 490 gives exactly
			// 500 and does not.
			if(this.Data.GridResults[index].MoreRows && e.RowIndex + _totalHeader > this.Data.GridResults[index].GridData.Rows.Count)
			{
				this.DownloadGridData(dgv, false, index);
			}
		}
		/// <summary>
		/// Fills the top-left header corner with the panel background, and draws a one-pixel
		/// vertical line in the grid colour at the right edge of the last column. The line is drawn
		/// only when every column is shown and the columns end before the grid's right side.
		/// </summary>
		private void OnGridPaint(object sender, PaintEventArgs e)
		{
			var grid = sender as DataGridView;
			using(var headerBoundBrush = new SolidBrush(OmniSearch.PanelBackColor))
			{
			    var topleft = new Rectangle(1, 1, grid.RowHeadersWidth, grid.ColumnHeadersHeight);
			    e.Graphics.FillRectangle(headerBoundBrush, topleft);
				
				// ReSharper disable PossibleNullReferenceException
				if(grid.Columns.Count == grid.DisplayedColumnCount(false))
				{
					int colWidth = grid.RowHeadersWidth;
					for(int colIndex = 0; colIndex < grid.Columns.Count; colIndex++)
					{
						colWidth += grid.Columns[colIndex].Width;
					}
					if(colWidth < grid.Width)
					{
						// The line's height is the header height plus one template row height per
						// displayed row, partial rows included, capped at the grid height.
						int numRows = grid.DisplayedRowCount(true);
						int gridViewHeight = grid.ColumnHeadersHeight;
						for(int rowIndex = 0; rowIndex < numRows; rowIndex++)
						{
							gridViewHeight += grid.RowTemplate.Height;
						}
						if(gridViewHeight > grid.Height)
						{
							//the remaining columns will be cut off by horizontal scroll bar
							gridViewHeight = grid.Height;
						}

						//paint border by header background color
						topleft = new Rectangle(1, 1, colWidth, gridViewHeight);
						ControlPaint.DrawBorder(e.Graphics, topleft, Color.Black, 0, ButtonBorderStyle.None, Color.Black, 0, ButtonBorderStyle.None, grid.GridColor, 1, ButtonBorderStyle.Solid, Color.Black, 0, ButtonBorderStyle.None);
					}
				}
				// ReSharper restore PossibleNullReferenceException
			}
		}
		/// <summary>
		/// Ctrl+End downloads all remaining rows and jumps to the last one, or, when nothing is
		/// left to fetch, just moves to the last row already present.
		/// </summary>
		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control && e.KeyCode == Keys.End )
			{
				var dgv = sender as DataGridView;
				int index = (int)dgv.Tag;
				if(this.Data.GridResults[index].MoreRows)
				{
					this.DownloadGridData(dgv, true, index);
				}
				else if(dgv.RowCount > 0)
				{
					dgv.CurrentCell = dgv[0, dgv.RowCount - 1];
				}
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// Draws the 1-based row number right-aligned in the row header, in white for the selected
		/// row and black otherwise.
		/// </summary>
		private void OnGridRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			var dgv = sender as DataGridView;
			var number = (e.RowIndex + 1).ToString();
			var centerFormat = new StringFormat
			{
				Alignment = StringAlignment.Far,
				LineAlignment = StringAlignment.Center
			};

			var width = TextRenderer.MeasureText(number, dgv.Font);
			// The header only ever grows: row 10000 needs the width of "10000" plus 20 pixels, and
			// that width is then kept for shorter numbers.
			if(dgv.RowHeadersWidth < width.Width + 20)
			{
				dgv.RowHeadersWidth = width.Width + 20;
			}

			var headerBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dgv.RowHeadersWidth - 6, e.RowBounds.Height);
			if(dgv.SelectedRows.Count > 0 && dgv.SelectedRows[0].Index == e.RowIndex)
			{
				e.Graphics.DrawString(number, dgv.Font, Brushes.White, headerBounds, centerFormat);
			}
			else
			{
				e.Graphics.DrawString(number, dgv.Font, Brushes.Black, headerBounds, centerFormat);
			}
			centerFormat.Dispose();
		}

		/// <summary>
		/// The form table starts with zero columns; FillForm uses that zero as the sign that the
		/// form layout has not been built yet.
		/// </summary>
		private void InitializeFormView(OmniSearchData compositeData)
		{
			this.FormTable = new TableLayoutPanel();
			this.FormTable.Dock = DockStyle.Fill;
			this.FormTable.AutoScroll = true;
			this.FormTable.ColumnCount = 0;
			this.FormTable.RowCount = 0;

			Panel panel = new Panel();
			panel.Dock = DockStyle.Fill;
			panel.AutoSize = true;
			panel.Controls.Add(this.FormTable);

			this.Content.Controls.Add(panel, 0, this._formViewIndex);
		}

		#region Export
		/// <summary>
		/// Writes the first result as comma-separated text: a line of column names, then one line
		/// per row, each with its trailing comma removed. Values are written as they are, without
		/// quoting.
		/// </summary>
		private void ExportData(StreamWriter sw)
		{
			DataTable dataTable = this.Data.GridResults[0].GridData;
			StringBuilder sb = new StringBuilder();
			foreach(DataColumn col in dataTable.Columns)
			{
				sb.Append(col.ColumnName);
				sb.Append(',');
			}
			sb.Length -= 1;
			sw.WriteLine(sb.ToString());
			sb.Clear();
			foreach(object row in dataTable.Rows)
			{
				foreach(object value in ((DataRow)row).ItemArray)
				{
					sb.Append(value);
					sb.Append(',');
				}
				sb.Length -= 1;
				sw.WriteLine(sb.ToString());
				sb.Clear();
			}
		}
		#endregion

		#region Grid
		private void FillGrid(OmniSearchData compositeData)
		{
			// A single result is shown as one bare grid; several results each get a tab, and the
			// layout is switched between the two as the result count changes.
			if (this.Data.GridResults.Length == 1)
			{
				if (this.MainGridView == null)
				{
					//Move the zero-index tab from container to the main layout panel
					this.MainGridView = this.GridTab.TabPages[0].Controls[0] as Panel;
					this.GridTab.TabPages[0].Controls.Remove(this.MainGridView);
					this.GridPanel.Controls.Remove(this.GridTab);
					this.GridPanel.Controls.Add(this.MainGridView, 0, 0);
					this.GridPanel.SetColumnSpan(this.MainGridView, 2);
					while (this.GridTab.TabPages.Count > 1)
					{
						(this.GridTab.TabPages[1].Controls[0] as Panel).Dispose();
						this.GridTab.TabPages.RemoveAt(1);
					}
				}
				// The grid is hidden when the statement failed or returned no columns. The columns are
				// read from the fetched data, since a loaded result set has closed its reader.
				this.MainGridView.Visible = !this.Data.GridResults[0].Statement.HasError && this.Data.GridResults[0].GridData.Columns.Count != 0;
				this.FillGrid(compositeData, this.MainGridView);
			}
			else
			{
				// The bare grid is put back into the first tab and the tab control back into
				// GridPanel before tabs are matched to the results.
				if (this.MainGridView != null)
				{
					this.GridPanel.Controls.Remove(this.MainGridView);
					this.GridPanel.Controls.Add(this.GridTab, 0, 0);
					this.GridPanel.SetColumnSpan(this.GridTab, 2);
					this.GridTab.TabPages[0].Controls.Add(this.MainGridView);
					this.MainGridView = null;
				}
				for(int dataGridViewIndex = 0; dataGridViewIndex < this.Data.GridResults.Length; dataGridViewIndex++)
				{
					//Create a tab if it doesn't exist 
					if(dataGridViewIndex == this.GridTab.TabPages.Count)
					{
						this.GridTab.TabPages.Add(TAB_NAME + " " + (dataGridViewIndex + 1));
						var dgv = this.CreateDataGridView(dataGridViewIndex);
						dgv.Visible = !this.Data.GridResults[dataGridViewIndex].Statement.HasError && this.Data.GridResults[dataGridViewIndex].Statement.ColumnCount != 0;
						this.GridTab.TabPages[dataGridViewIndex].Controls.Add(dgv);
					}

					//Do data and content fill
					this.FillGrid(compositeData, this.GridTab.TabPages[dataGridViewIndex].Controls[0] as Panel);
				}
				// Surplus tabs from an earlier, larger result are disposed from the end, always
				// keeping at least one tab.
				while (this.GridTab.TabPages.Count > Math.Max(1, this.Data.GridResults.Length))
				{
					int lastTabIndex = this.GridTab.TabPages.Count - 1;
					(this.GridTab.TabPages[lastTabIndex].Controls[0] as Panel).Dispose();
					this.GridTab.TabPages.RemoveAt(lastTabIndex);
				}
				this.GridTab.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Rebuilds the grid's columns and sets its row count to the rows already downloaded; cell
		/// values are then pulled in virtual mode.
		/// </summary>
		private void FillGrid(OmniSearchData compositeData, Panel panel)
		{
			var dgv = panel.Controls[0] as DataGridView;
			int index = (int)dgv.Tag;

			dgv.Rows.Clear();
			dgv.Columns.Clear();
			DataColumn[] columns = null;
			// Without configured grid fields, the columns are taken from the fetched table in its
			// order; with fields, ResultColumns gives the configured set and order.
			if(this.Data.grid.field == null || this.Data.grid.field.Length == 0)
			{
				columns = new DataColumn[this.Data.GridResults[index].GridData.Columns.Count];
				this.Data.GridResults[index].GridData.Columns.CopyTo(columns, 0);
			}
			else
			{
				//Use the columns as identified in the order in the datagridview layout
				columns = this.Data.ResultColumns.ToArray();
			}

			foreach(DataColumn column in columns)
			{
				var dgvColumn = new DataGridViewTextBoxColumn();
				dgvColumn.HeaderText = column.Caption;
				dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				dgvColumn.Width = 100;
				dgvColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				dgvColumn.HeaderCell.Style.ForeColor = OmniSearch.PanelForeColor;
				dgvColumn.HeaderCell.Style.BackColor = OmniSearch.PanelBackColor;
				// Columns of the listed integer and floating-point types are right-aligned in both
				// header and cells; other types keep the default alignment.
				if(column.DataType == typeof(short) || column.DataType == typeof(int) || column.DataType == typeof(long) || column.DataType == typeof(float) || column.DataType == typeof(double))
				{
					dgvColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
					dgvColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				}

				dgv.Columns.Add(dgvColumn);
			}
			dgv.RowCount = this.Data.GridResults[index].GridData.Rows.Count;

			// This leaves only the grid row visible; callers that also need the header show it
			// afterwards.
			this.DisplayContentRow(this._gridViewIndex);
		}
		#endregion

		#region Form
		private void FillForm(OmniSearchData compositeData)
		{
			// The form layout is built once, from the default column list or from the configured
			// rows; later calls only refresh the text box values.
			if (this.FormTable.ColumnCount == 0)
			{
				if (this.Data.form.row == null)
				{
					this.InitializeDefaultForm();
				}
				else
				{
					this.InitializeLayoutForm();
				}
			}
			foreach (TextBox textBox in this.FormInput)
			{
				// Each text box is matched to the form data by its Name, which holds the column
				// name; boxes with no match keep their previous text.
				foreach (dataResultSetType.ColumnInfo col in this.Data.FormData)
				{
					if (col.Name == textBox.Name)
					{
						textBox.Text = col.Content;
						break;
					}
				}
			}
			TableLayoutPanel tablePanel = (TableLayoutPanel)this.Data.FormPaging.Create(compositeData, (string)null, new OmniSearchDelegate(this.Data.OnPageChanged));
			// The form paging control goes into header column 9 (_formPagingIndex) only the first
			// time.
			if(this.Header.GetControlFromPosition(9, 0) == null)
			{
				this.Header.Controls.Add(tablePanel, 9, 0);
			}
			this.DisplayContentRow(this._headerIndex, this._formViewIndex);
			this.DisplayPaging();
		}
		/// <summary>
		/// Lays out one label and one read-only text box per form column, one pair per row. The
		/// width is seven pixels per character with a floor of ten characters: size 4 gives 70 and
		/// size 30 gives 210.
		/// </summary>
		private void InitializeDefaultForm()
		{
			if (this.FormInput == null)
			{
				this.FormInput = new List<TextBox>();
			}
			else
			{
				this.FormInput.Clear();
			}

			this.FormTable.Controls.Clear();
			this.FormTable.ColumnCount = 2;
			this.FormTable.RowCount = 1;
			foreach (dataResultSetType.ColumnInfo col in this.Data.FormData)
			{
				this.FormTable.Controls.Add(new OmniSearchLiteral(col.Name, true), 0, this.FormTable.RowCount - 1);
				TextBox textBox = new TextBox();
				textBox.Dock = DockStyle.Left;
				textBox.ReadOnly = true;
				textBox.Width = Math.Max(10, col.Size) * 7;
				textBox.Name = col.Name;
				this.FormTable.Controls.Add(textBox, 1, this.FormTable.RowCount - 1);
				this.FormTable.RowCount++;
				this.FormInput.Add(textBox);
			}
		}
		/// <summary>
		/// Lays out the configured form: each layout row is a table row and each layout column
		/// takes two table columns, a label then its control.
		/// </summary>
		private void InitializeLayoutForm()
		{
			if (this.FormInput == null)
			{
				this.FormInput = new List<TextBox>();
			}
			else
			{
				this.FormInput.Clear();
			}

			this.FormTable.Controls.Clear();
			this.FormTable.ColumnCount = 1;
			this.FormTable.RowCount = 1;
			foreach (formLayoutTypeRow row in this.Data.form.row)
			{
				// The table's row count is raised before the row is filled, so the next layout row
				// gets a fresh row index.
				int currentRowIndex = this.FormTable.RowCount - 1;
				this.FormTable.RowCount++;
				if(row.column == null || row.column.Length == 0)
				{
					this.FormTable.Controls.Add(new OmniSearchLiteral(" ", true), 0, currentRowIndex);
				}
				else
				{
					int currentColIndex = 0;
					foreach (formLayoutTypeRowColumn rc in row.column)
					{
						if(rc.field == null || rc.field.Length == 0)
						{
							this.FormTable.Controls.Add(new OmniSearchLiteral(), currentColIndex, currentRowIndex);
						}
						else
						{
							// The first field of a cell supplies the label placed before the
							// control. Further fields are chained after it in a nested one-row
							// table, each text box followed by its own label.
							formLayoutTypeRowColumnField labelColumn = rc.field[0];
							Control primaryColumnControl = null;
							TableLayoutPanel tempColPanel = null;
							foreach(formLayoutTypeRowColumnField colItem in rc.field)
							{
								dataResultSetType.ColumnInfo colInfo = null;
								foreach (dataResultSetType.ColumnInfo col in this.Data.FormData)
								{
									// Column names are matched case-insensitively, and a field
									// naming a column missing from the form data stops the layout
									// with an exception.
									if (String.Compare(col.Name, colItem.selItem, true) == 0)
									{
										colInfo = col;
										break;
									}
								}
								if (colInfo == null)
								{
									throw new Exception("Invalid colName in DataResultSet: " + colItem.selItem);
								}

								TextBox textBox = new TextBox();
								textBox.Dock = DockStyle.Left;
								textBox.ReadOnly = true;
								textBox.Width = Math.Max(10, colInfo.Size) * 7;
								textBox.Name = colInfo.Name;
								// Prompt width and height, when given, replace the computed text
								// box size.
								if (colItem.prompt != null)
								{
									if (colItem.prompt.widthSpecified)
									{
										textBox.Width = colItem.prompt.width;
									}
									if (colItem.prompt.heightSpecified)
									{
										textBox.Height = colItem.prompt.height;
									}
								}
								this.FormInput.Add(textBox);

								if(colItem == labelColumn)
								{
									primaryColumnControl = textBox;
								}
								else
								{
									if(tempColPanel == null)
									{
										tempColPanel = new TableLayoutPanel();
										tempColPanel.Dock = DockStyle.Fill;
										tempColPanel.AutoSize = true;
										tempColPanel.Margin = Padding.Empty;
										tempColPanel.ColumnCount = 2;
										tempColPanel.RowCount = 1;
										// The nested table is created on the second field, takes
										// the primary text box as its first cell and then stands
										// in for it in the form table.
										tempColPanel.Controls.Add(primaryColumnControl, 0, 0);
										primaryColumnControl = tempColPanel;
									}
									tempColPanel.Controls.Add(textBox, tempColPanel.ColumnCount - 1, 0);
									tempColPanel.ColumnCount++;
									tempColPanel.Controls.Add(this.CreateLabel(colItem), tempColPanel.ColumnCount - 1, 0);
									tempColPanel.ColumnCount++;
								}
							}

							// The form table is widened so the label and control columns of this
							// cell exist before they are placed.
							if(this.FormTable.ColumnCount <= currentColIndex + 2)
							{
								this.FormTable.ColumnCount = currentColIndex + 3;
							}

							this.FormTable.Controls.Add(this.CreateLabel(labelColumn), currentColIndex, currentRowIndex);
							this.FormTable.Controls.Add(primaryColumnControl, currentColIndex + 1, currentRowIndex);
						}

						// A colspan stretches the cell's control, or its placeholder when there is
						// no control, across the following pairs. Colspan 2 spans 3 columns: its
						// own control cell plus the next pair's label and control. The column
						// index then skips that next pair.
						if(rc.colspanSpecified)
						{
							Control cellControl = this.FormTable.GetControlFromPosition(currentColIndex + 1, currentRowIndex);
							if(cellControl == null)
							{
								cellControl = this.FormTable.GetControlFromPosition(currentColIndex, currentRowIndex);
							}
							if(cellControl != null)
							{
								this.FormTable.SetColumnSpan(cellControl, rc.colspan * 2 - 1);
								currentColIndex += (rc.colspan - 1) * 2;
							}
						}
						currentColIndex += 2;
						if(this.FormTable.ColumnCount <= currentColIndex)
						{
							this.FormTable.ColumnCount = currentColIndex + 1;
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns an auto-size literal with no text when the field has no prompt label; otherwise
		/// uses the first label's text, width and alignment.
		/// </summary>
		private OmniSearchLiteral CreateLabel(formLayoutTypeRowColumnField field)
		{
			var result = new OmniSearchLiteral((string)null, true);
			if (field.prompt == null || field.prompt.label == null || field.prompt.label.Length == 0)
			{
				return result;
			}

			labelType prompt = field.prompt.label[0];
			result.Text = prompt.text;
			// A fixed width turns auto-size off so the given width holds.
			if (prompt.widthSpecified)
			{
				result.Width = prompt.width;
				result.AutoSize = false;
			}
			if (prompt.alignmentSpecified)
			{
				switch (prompt.alignment)
				{
					case alignmentType.left:
						result.TextAlign = ContentAlignment.MiddleLeft;
						break;
					case alignmentType.right:
						result.TextAlign = ContentAlignment.MiddleRight;
						break;
					case alignmentType.center:
						result.TextAlign = ContentAlignment.MiddleCenter;
						break;
				}
			}
			return result;
		}
		#endregion

		#region Paging
		/// <summary>
		/// Without SQL text the whole header is hidden. Otherwise columns are shown by state: "View
		/// Rows" when data is not displayed and there is no SqlWindowObject, and the toggle links
		/// with column 5 when data is displayed without one. Grid or form paging each take a 50%
		/// column, depending on ShowForm.
		/// </summary>
		private void DisplayPaging()
		{
			if(String.IsNullOrEmpty(this.Data.sql))
			{
				for(int colIndex = 0; colIndex < _totalHeader; colIndex++)
				{
					this.DisplayHeaderColumn(colIndex, false);
				}
				return;
			}

			this.DisplayHeaderColumn(0, !this.Data.DisplayData && this.Data.SqlWindowObject == null);

			bool controlForm = this.Data.DisplayData && this.Data.SqlWindowObject == null;
			this.DisplayHeaderColumn(1, controlForm);
			this.DisplayHeaderColumn(2, controlForm);
			//Grid View and Form View toggle option only visible for an option-generated grid and form display
			this.DisplayHeaderColumn(3, controlForm);
			this.DisplayHeaderColumn(4, controlForm);

			this.DisplayHeaderColumn(5, controlForm);

			this.DisplayHeaderColumn(8, this.Data.DisplayData && !this.Data.ShowForm, SizeType.Percent, 50f);
			this.DisplayHeaderColumn(9, this.Data.DisplayData && this.Data.ShowForm, SizeType.Percent, 50f);

			// The link to the view already shown is disabled: List is enabled only while the form
			// is shown, and Form only while the list is shown.
			Control linkGrid = this.Header.GetControlFromPosition(_linkGridIndex, 0);
			if (linkGrid != null)
			{
				linkGrid.Enabled = this.Data.ShowForm;
			}
			Control linkForm = this.Header.GetControlFromPosition(_linkFormIndex, 0);
			if (linkForm != null)
			{
				linkForm.Enabled = !this.Data.ShowForm;
			}
		}

		/// <summary>
		/// Shows only the given content row, collapsing every other row to zero height and hiding
		/// its control.
		/// </summary>
		private void DisplayContentRow(int index)
		{
			for (int rowIndex = 0; rowIndex < this.Content.RowStyles.Count; rowIndex++)
			{
				DisplayContentRow(rowIndex, rowIndex == index, SizeType.Percent, 50f);
			}
		}

		/// <summary>
		/// Shows the header row at its natural height and the content row filling the rest; every
		/// other row is collapsed and hidden.
		/// </summary>
		private void DisplayContentRow(int headerIndex, int contentIndex)
		{
			for(int rowIndex = 0; rowIndex < this.Content.RowStyles.Count; rowIndex++)
			{
				if(rowIndex == headerIndex)
				{
					this.DisplayContentRow(rowIndex, true, SizeType.AutoSize, 0);
				}
				else if(rowIndex == contentIndex)
				{
					this.DisplayContentRow(rowIndex, true, SizeType.Percent, 50f);
				}
				else
				{
					this.DisplayContentRow(rowIndex, false, SizeType.Absolute, 0);
				}
			}
		}

		/// <summary>
		/// Hiding sets the row to zero absolute height as well as hiding its control, so a hidden
		/// row takes no space whatever size was asked for.
		/// </summary>
		private void DisplayContentRow(int rowIndex, bool visible, SizeType sizeType, float height)
		{
			RowStyle rowStyle = this.Content.RowStyles[rowIndex];
			if(visible)
			{
				rowStyle.SizeType = sizeType;
				rowStyle.Height = height;
			}
			else
			{
				rowStyle.SizeType = SizeType.Absolute;
				rowStyle.Height = 0;
			}
			Control rowControl = this.Content.GetControlFromPosition(0, rowIndex);
			if (rowControl != null)
			{
				rowControl.Visible = visible;
			}
		}

		private void DisplayHeaderColumn(int colIndex, bool visible)
		{
			this.DisplayHeaderColumn(colIndex, visible, SizeType.AutoSize, 0);
		}

		/// <summary>
		/// Columns 8 and 9 get percentage widths from DisplayPaging; other columns are auto-sized
		/// when shown and collapsed to zero width when hidden.
		/// </summary>
		private void DisplayHeaderColumn(int colIndex, bool visible, SizeType sizeType, float width)
		{
			ColumnStyle colStyle = this.Header.ColumnStyles[colIndex];
			if(visible)
			{
				colStyle.SizeType = sizeType;
				colStyle.Width = width;
			}
			else
			{
				colStyle.SizeType = SizeType.Absolute;
				colStyle.Width = 0;
			}
			Control colControl = this.Header.GetControlFromPosition(colIndex, 0);
			if (colControl != null)
			{
				colControl.Visible = visible;
			}
		}
		#endregion
	}
}
