/*
 * Shows a trace of executed SQL statements as a grid under a toolbar, from which the user can
 * save, rerun, copy, reformat and hide duplicate statements. CreateRuntimeControl builds the
 * controls and wires every button and grid event. PreRenderControl then adds any new history
 * entries on each render, and ResizeList keeps the grid as wide as its longest statement inside a
 * scrolling panel. Each grid row keeps its History object in Tag, which the formatting and
 * duplicate filter read and update. The format and filter buttons keep their toggle state as a
 * bool in their own Tag.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Welnetix.Library;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchTrace : IOmniSearchTrace
	{
		/// <summary>
		/// Trace configuration; its cumulative flag decides whether cumulative SQL counts toward
		/// showing the control at all.
		/// </summary>
		private traceType					_data;
		private OmniSearchData				_compositeData;
		private OmniSearch					_parent;
		private TableLayoutPanel			_content;
		private Panel						_panel;
		private HistoryGridView				_list;
		private ToolStrip					_toolStrip;
		private ToolStripButton				_toolStripSaveHistory;
		private ToolStripSeparator			_toolStripSeparator1;
		private ToolStripButton				_toolStripRunQuery;
		private ToolStripSeparator			_toolStripSeparator2;
		private ToolStripButton				_toolStripCopyText;
		private ToolStripSeparator			_toolStripSeparator3;
		private ToolStripButton				_toolStripFormatQuery;
		private ToolStripSeparator			_toolStripSeparator4;
		private ToolStripButton				_toolStripFilterQuery;
		private OmniSearchSql				_sqlWindow;

		/// <summary>
		/// Indexes into each row's cells. COLUMN_TIMESTAMP (0) is also reused as the single layout
		/// column when the toolbar and panel are placed.
		/// </summary>
		private const int					COLUMN_TIMESTAMP	= 0;
		private const int					COLUMN_ELAPSED		= 1;
		private const int					COLUMN_SQL			= 2;

		public OmniSearchTrace(traceType trace)
		{
			_data			= trace;
		}

		/// <summary>
		/// Builds a two-row layout with the toolbar in row 0 and a scrolling panel holding the grid
		/// in row 1, and returns the layout as the runtime control. compositeData is kept for the
		/// later SQL window lookup.
		/// </summary>
		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			_compositeData				= compositeData;
			_parent						= _compositeData.View as OmniSearch;

			_content					= new TableLayoutPanel();
			_content.Dock				= DockStyle.Fill;
			_content.AutoSize			= true;
			_content.ColumnCount		= 1;
			_content.RowCount			= 2;
			_content.Padding			= new Padding(3, 3, 3, 3);
			_content.Margin				= Padding.Empty;
			_content.RowStyles.Add(new RowStyle());
			_content.RowStyles.Add(new RowStyle());
			_content.ColumnStyles.Add(new ColumnStyle());

			_list						= new HistoryGridView();
			// The grid is neither docked nor scrollable; the auto-scrolling panel scrolls it,
			// while ResizeList sets its size explicitly.
			_list.Dock					= DockStyle.None;
			_list.SelectionMode			= DataGridViewSelectionMode.FullRowSelect;
			_list.RowHeadersVisible		= false;
			_list.AllowUserToAddRows	= false;
			_list.AllowUserToDeleteRows	= false;
			_list.ReadOnly				= true;
			_list.MultiSelect			= true;
			_list.BorderStyle			= BorderStyle.None;
			_list.BackgroundColor		= SystemColors.Control;
			// Taking focus on mouse hover lets keys such as Ctrl+C reach OnGridKeyDown without a
			// click first.
			_list.MouseEnter			+= delegate(object s, EventArgs a)
			{
				_list.Focus();
			};
			_list.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			_list.CellBorderStyle			= DataGridViewCellBorderStyle.SingleHorizontal;
			// The selection fore color equals the normal fore color, so selected rows differ only
			// by their light gray background.
			_list.DefaultCellStyle.SelectionForeColor = _list.DefaultCellStyle.ForeColor;
			_list.DefaultCellStyle.SelectionBackColor = Color.LightGray;
			_list.DefaultCellStyle.Font = new Font(FontFamily.GenericMonospace, 8.5f);
			_list.AutoSizeRowsMode		= DataGridViewAutoSizeRowsMode.AllCells;
			_list.CellDoubleClick		+= delegate(object s, DataGridViewCellEventArgs a)
			{
				RunQuery();
			};
			_list.KeyDown				+= OnGridKeyDown;
			_list.ScrollBars			= ScrollBars.None;
			_list.DefaultCellStyle.Padding = new Padding(6, 0, 6, 0);
			// A new selection may mix formatted and unformatted rows, so the format button's mode
			// is recomputed.
			_list.SelectionChanged		+= delegate(object s, EventArgs a)
			{
				UpdateFormatToolbar();
			};

			DataGridViewTextBoxColumn col;
			// Timestamp and SQL use HistoryColumn for custom cell borders, while elapsed uses a
			// plain text column.
			col							= new HistoryColumn();
			col.SortMode				= DataGridViewColumnSortMode.NotSortable;
			col.AutoSizeMode			= DataGridViewAutoSizeColumnMode.AllCells;
			col.HeaderText				= "TIMESTAMP";
			_list.Columns.Add(col);
			col							= new DataGridViewTextBoxColumn();
			col.SortMode				= DataGridViewColumnSortMode.NotSortable;
			col.AutoSizeMode			= DataGridViewAutoSizeColumnMode.AllCells;
			col.HeaderText				= "ELAPSED";
			_list.Columns.Add(col);
			col							= new HistoryColumn();
			// The SQL column fills the remaining width and wraps, and rows auto-size, so
			// multi-line formatted statements show in full.
			col.AutoSizeMode			= DataGridViewAutoSizeColumnMode.Fill;
			col.SortMode				= DataGridViewColumnSortMode.NotSortable;
			col.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			col.HeaderText				= "SQL STATEMENT";
			_list.Columns.Add(col);
			_list.SetColumnHeaderColor();

			_toolStrip					= new ToolStrip();
			_toolStripSeparator1		= new ToolStripSeparator();
			_toolStripSeparator2		= new ToolStripSeparator();
			_toolStripSeparator3		= new ToolStripSeparator();
			_toolStripSeparator4		= new ToolStripSeparator();
			_toolStripSaveHistory		= new ToolStripButton();
			_toolStripRunQuery			= new ToolStripButton();
			_toolStripCopyText			= new ToolStripButton();
			_toolStripFormatQuery		= new ToolStripButton();
			_toolStripFilterQuery		= new ToolStripButton();

			_toolStrip.BackColor		= System.Drawing.Color.Transparent;
			_toolStrip.GripStyle		= ToolStripGripStyle.Hidden;
			_toolStrip.Items.AddRange(new ToolStripItem[]
			{
				this._toolStripSaveHistory,
				this._toolStripSeparator1,
				this._toolStripRunQuery,
				this._toolStripSeparator2,
				this._toolStripCopyText,
				this._toolStripSeparator3,
				this._toolStripFormatQuery,
				this._toolStripSeparator4,
				this._toolStripFilterQuery
			});
			_toolStrip.Margin			= new Padding(6, 0, 0, 0);
			_toolStrip.Renderer			= new OmniSearchToolStripRenderer();
			//
			// toolStripSaveHistory
			//
			_toolStripSaveHistory.DisplayStyle	= ToolStripItemDisplayStyle.Image;
			_toolStripSaveHistory.Image = global::Welnetix.OmniSearch.Windows.Properties.Resources.save;
			_toolStripSaveHistory.ImageTransparentColor = Color.Magenta;
			_toolStripSaveHistory.Size		= new Size(23, 22);
			_toolStripSaveHistory.ToolTipText = "Save History/SQL Statements";
			_toolStripSaveHistory.Click		+= delegate
			{
				SaveHistory();
			};
			//
			// toolStripRunQuery
			//
			_toolStripRunQuery.DisplayStyle	= ToolStripItemDisplayStyle.Image;
			_toolStripRunQuery.Image = global::Welnetix.OmniSearch.Windows.Properties.Resources.run;
			_toolStripRunQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
			_toolStripRunQuery.Size		= new System.Drawing.Size(23, 22);
			_toolStripRunQuery.ToolTipText = "Run Selected Query";
			_toolStripRunQuery.Click	+= delegate
			{
				RunQuery();
			};
			//
			// toolStripCopyText
			//
			_toolStripCopyText.DisplayStyle	= ToolStripItemDisplayStyle.Image;
			_toolStripCopyText.Image	= global::Welnetix.OmniSearch.Windows.Properties.Resources.copy;
			_toolStripCopyText.ImageTransparentColor = System.Drawing.Color.Magenta;
			_toolStripCopyText.Size		= new System.Drawing.Size(23, 22);
			_toolStripCopyText.ToolTipText = "Copy Selected Query";
			_toolStripCopyText.Click	+= delegate
			{
				CopyText();
			};
			//
			// toolStripFormatQuery
			//
			_toolStripFormatQuery.DisplayStyle	= ToolStripItemDisplayStyle.Image;
			_toolStripFormatQuery.Image		= global::Welnetix.OmniSearch.Windows.Properties.Resources.format;
			_toolStripFormatQuery.ImageTransparentColor = System.Drawing.Color.White;
			_toolStripFormatQuery.Size		= new System.Drawing.Size(23, 22);
			_toolStripFormatQuery.ToolTipText = "Format Selected Statement(s)";
			_toolStripFormatQuery.Click		+= delegate
			{
				FormatQuery();
			};
			//
			// toolStripFilterQuery
			//
			_toolStripFilterQuery.DisplayStyle	= ToolStripItemDisplayStyle.Image;
			_toolStripFilterQuery.Image			= global::Welnetix.OmniSearch.Windows.Properties.Resources.filter;
			_toolStripFilterQuery.ImageTransparentColor = System.Drawing.Color.White;
			_toolStripFilterQuery.Size			= new System.Drawing.Size(23, 22);
			_toolStripFilterQuery.ToolTipText	= "Hide Duplicate Statements";
			_toolStripFilterQuery.Click			+= delegate
			{
				FilterQuery();
			};
			// False means duplicates are currently shown; FilterQuery reads and flips this flag.
			_toolStripFilterQuery.Tag			= false;

			_panel						= new Panel();
			_panel.AutoScroll			= true;
			_panel.Dock					= DockStyle.Fill;
			_panel.Margin				= Padding.Empty;
			_panel.Controls.Add(_list);
			// On each panel resize the grid is made at least as wide as the panel's visible area.
			_panel.Resize				+= delegate
			{
				ResizeList();
			};

			_content.Controls.Add(_toolStrip,	COLUMN_TIMESTAMP,	0);
			_content.Controls.Add(_panel,		COLUMN_TIMESTAMP,	1);

			return _content;

		}

		/// <summary>
		/// Counts visible selected rows as formatted or not; a row without a History counts as
		/// unformatted. The button switches to unformat (Tag false) only when every counted row is
		/// formatted, otherwise to format (Tag true). Example: 3 selected, 2 formatted gives
		/// format. With no visible selection both counts are 0, so it shows unformat.
		/// </summary>
		private void UpdateFormatToolbar()
		{
			int formatted	= 0;
			int unformatted = 0;
			int total		= 0;
			foreach (DataGridViewRow row in _list.SelectedRows)
			{
				if (row.Visible)
				{
					total++;
					OmniSearchTraceData.History history = row.Tag as OmniSearchTraceData.History;
					if (history == null || !history.Formatted)
						unformatted++;
					else
						formatted++;
				}
			}
			if (formatted == total)
			{
				_toolStripFormatQuery.Image	= global::Welnetix.OmniSearch.Windows.Properties.Resources.unformat;
				_toolStripFormatQuery.ToolTipText = "Unformat Selected Statement(s)";
				_toolStripFormatQuery.Tag	= false;
			}
			else
			{
				_toolStripFormatQuery.Image	= global::Welnetix.OmniSearch.Windows.Properties.Resources.format;
				_toolStripFormatQuery.ToolTipText = "Format Selected Statement(s)";
				_toolStripFormatQuery.Tag	= true;
			}
		}

		/// <summary>
		/// If the total is 0 (cumulative entries counted only when configured), the whole control
		/// is hidden. Otherwise count walks CumulativeSql and then CurrentSql, and an item is
		/// inserted only when count equals the current row count, that is, when it has not been
		/// shown yet. Example: with 2 rows, 2 cumulative and 1 current item, the first two are
		/// skipped and the third is inserted. Inserting at index 0 puts the newest entry on top.
		/// </summary>
		public void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
		{
			int count = e.CompositeData.Trace.CurrentSql.Count;
			if (_data.cumulative)
				count += e.CompositeData.Trace.CumulativeSql.Count;

			if (count == 0)
			{
				_content.Visible = false;
				return;
			}

			count = 0;
			for (int i = 0; i < e.CompositeData.Trace.CumulativeSql.Count; i++)
			{
				if (count == _list.Rows.Count)
				{
					OmniSearchTraceData.History history	= e.CompositeData.Trace.CumulativeSql[i];
					_list.Rows.Insert(0, history.TimeStamp, history.Elapsed, history.Sql);
					_list.Rows[0].Tag					= history;
					// Makes the newly inserted top row current.
					_list.CurrentCell					= _list[0, 0];
				}
				count++;
			}
			for (int i = 0; i < e.CompositeData.Trace.CurrentSql.Count; i++)
			{
				if (count == _list.Rows.Count)
				{
					OmniSearchTraceData.History history	= e.CompositeData.Trace.CurrentSql[i];
					_list.Rows.Insert(0, history.TimeStamp, history.Elapsed, history.Sql);
					_list.Rows[0].Tag					= history;
					_list.CurrentCell					= _list[0, 0];
				}
				count++;

			}
			_content.Visible = true;
			ResizeList();
		}

		public void UnloadControl()
		{
		}

		/// <summary>
		/// Returns the larger of maxLength and txt's measured width plus one space width, so
		/// repeated calls keep a running maximum.
		/// </summary>
		private int MaxWidth(Graphics g, Font font, int maxLength, string txt)
		{
			Size size						= TextRenderer.MeasureText(g, txt, font);
			Size spaceSize					= TextRenderer.MeasureText(g, " ", font);
			int width						= size.Width + spaceSize.Width;
			if (maxLength > width)
				return maxLength;
			return width;
		}

		/// <summary>
		/// Setting AutoSize on briefly lets the grid take its natural size. The width then grows by
		/// the gap between the longest measured SQL text and the current SQL column width, is
		/// raised to at least the panel's client width, and is fixed with AutoSize off. Example:
		/// grid 500, SQL column 300, longest text 450 gives 650; a 700-wide panel raises this to
		/// 700.
		/// </summary>
		private void ResizeList()
		{
			_list.AutoSize					= true;
			Size listSize					= _list.Size;
			using (Graphics g = _list.CreateGraphics())
			{
				int max						= 0;
				foreach (DataGridViewRow r in _list.Rows)
				{
					string sql				= (string)r.Cells[COLUMN_SQL].Value;
					max						= MaxWidth(g, _list.Font, max, sql);
				}
				listSize.Width			   += max - _list.Columns[COLUMN_SQL].Width;
				if (listSize.Width < _panel.ClientSize.Width)
					listSize.Width			= _panel.ClientSize.Width;
			}
			_list.AutoSize					= false;
			_list.Size						= listSize;
		}

		private void SaveHistory()
		{
			// Asks the parent view for the last query directory through a task event and opens the
			// dialog with it. After OK, the chosen file name is sent back with a second task event
			// before any file checks.
			OmniSearch.TaskEventArgs ev		= new OmniSearch.TaskEventArgs(OmniSearch.Task.GetQueryDirectory);
			_parent.OnTaskRunning(ev);

			OmniSearchDlgHistory dlg		= new OmniSearchDlgHistory(ev.Buffer);
			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			ev.SetDirectoryName(OmniSearch.Task.SetQueryDirectory, dlg.FileName);
			_parent.OnTaskRunning(ev);

			// The existing-file check applies only when writing to a file, not when copying to the
			// clipboard.
			if (!dlg.CopyToClipboard)
			{
				FileInfo fi					= new FileInfo(dlg.FileName);
				if (fi.Exists && !dlg.Overwrite)
				{
					OmniSearchDlgMessage.ShowError(null, "{0} exists.", dlg.FileName);
					return;
				}
			}

			List<DataGridViewRow> rows		= new List<DataGridViewRow>();
			// "All" includes rows hidden by the duplicate filter; the selection path takes only
			// visible rows.
			if (dlg.RangeAll)
			{
				foreach (DataGridViewRow row in _list.Rows)
					rows.Add(row);
			}
			else
			{
				foreach (DataGridViewRow row in _list.SelectedRows)
				{
					if (row.Visible)
						rows.Add(row);
				}
			}
			List<string> lines				= new List<string>();

			// SaveAll writes tab-separated timestamp, elapsed time and the SQL flattened to one
			// line; otherwise it writes formatted SQL with line breaks turned into CRLF.
			if (dlg.SaveAll)
			{
				foreach (DataGridViewRow row in rows)
					lines.Add(string.Format("{0}\t{1}\t{2}", row.Cells[COLUMN_TIMESTAMP].Value, row.Cells[COLUMN_ELAPSED].Value, OdxDL.FormatSql((string)row.Cells[COLUMN_SQL].Value, "PAGEWIDTH=256 UNFORMATTED TERMINATOR=';'")));
			} 
			else
			{
				foreach (DataGridViewRow row in rows)
					lines.Add(OdxDL.FormatSql((string)row.Cells[COLUMN_SQL].Value).Replace("\n", "\r\n"));
			}
			if (dlg.CopyToClipboard)
			{
				StringBuilder sb			= new StringBuilder();
				foreach (string s in lines)
				{
					sb.Append(s);
					sb.Append(Environment.NewLine);
				}
				// Clipboard.SetText rejects an empty string, so an empty result is skipped, but
				// the info message still shows.
				if (sb.Length > 0)
					Clipboard.SetText(sb.ToString());
				OmniSearchDlgMessage.ShowInfo(null, "History copied to clipboard.");
				return;
			}
			// Opens without append, so an existing file is truncated; overwrite was already
			// allowed by the dialog.
			using (StreamWriter writer		= new StreamWriter(dlg.FileName, false))
			{
				foreach (string s in lines)
					writer.WriteLine(s);
			}
			OmniSearchDlgMessage.ShowInfo(null, "History saved.");
		}

		private void RunQuery()
		{
			// The SQL window is looked up once and cached; if the lookup fails, an error is shown
			// and nothing runs.
			if (_sqlWindow == null)
			{
				OmniSearch searchView			= _compositeData.View as OmniSearch;
				if (searchView != null)
					_sqlWindow				= searchView.FindSqlWindow();
				if (_sqlWindow == null)
				{
					OmniSearchDlgMessage.ShowError(null, "Internal Error, Unable to find the SQL window");
					return;
				}
			}

			_sqlWindow.RunQuery(GetSelectedSql());
		}

		/// <summary>
		/// Joins the trimmed SQL of the visible selected rows, one per line, each ending with ';',
		/// in SelectedRows order. An empty selection yields an empty string.
		/// </summary>
		private string GetSelectedSql()
		{
			StringBuilder sb				= new StringBuilder();
			foreach (DataGridViewRow row in _list.SelectedRows)
			{
				if (row.Visible)
				{
					string sql				= (string)row.Cells[COLUMN_SQL].Value;
					sql						= sql.Trim();
					if (sb.Length > 0)
						sb.Append(Environment.NewLine);
					sb.Append(sql);
					if (!sql.EndsWith(";"))
						sb.Append(";");
				}
			}
			return sb.ToString();
		}

		private void CopyText()
		{
			string sql						= GetSelectedSql();
			// An empty selection leaves the clipboard untouched.
			if (sql.Length > 0)
				Clipboard.SetText(sql);
		}

		private void FormatQuery()
		{
			string options;
			bool formatted;
			// Tag true formats the text at page width 128 and marks rows as formatted. Tag false
			// collapses each statement to one line at width 256 and clears the mark. The toolbar
			// and grid width are then refreshed, because the text has changed.
			if ((bool)_toolStripFormatQuery.Tag)
			{
				options				= "PAGEWIDTH=128 TERMINATOR = ';'";
				formatted			= true;
			}
			else
			{
				options				= "PAGEWIDTH=256 UNFORMATTED TERMINATOR=';'";
				formatted			= false;
			}
			foreach (DataGridViewRow row in _list.SelectedRows)
			{
				if (row.Visible)
				{
					row.Cells[COLUMN_SQL].Value	= OdxDL.FormatSql((string)row.Cells[COLUMN_SQL].Value, options);
					((OmniSearchTraceData.History)row.Tag).Formatted = formatted;
				}
			}
			UpdateFormatToolbar();
			ResizeList();
		}

		private void FilterQuery()
		{
			// When duplicates are hidden, all rows are shown again and the button is reset.
			if ((bool)_toolStripFilterQuery.Tag)
			{
				foreach (DataGridViewRow row in _list.Rows)
					row.Visible				= true;
				_toolStripFilterQuery.Image	= global::Welnetix.OmniSearch.Windows.Properties.Resources.filter;
				_toolStripFilterQuery.ToolTipText = "Hide Duplicate Statements";
				_toolStripFilterQuery.Tag	= false;
			}
			else
			{
				// For each visible row x, every later visible row y whose unformatted SQL equals
				// x's is hidden. The unformatted text is built from History.Sql and cached, so
				// formatting differences don't matter. Rows already hidden are skipped as x, so
				// each group keeps only its first row, the newest. Example: A, B, A (reformatted)
				// hides the third row.
				for (int x = 0; x < _list.Rows.Count; x++)
				{
					if (!_list.Rows[x].Visible)
						continue;

					OmniSearchTraceData.History xhistory = _list.Rows[x].Tag as OmniSearchTraceData.History;
					if (xhistory != null)
					{
						for (int y = x + 1; y < _list.Rows.Count; y++)
						{
							if (!_list.Rows[y].Visible)
								continue;

							OmniSearchTraceData.History yhistory = _list.Rows[y].Tag as OmniSearchTraceData.History;
							if (yhistory != null)
							{
								if (xhistory.UnformattedSql == null)
									xhistory.UnformattedSql = OdxDL.UnformatSql(xhistory.Sql);
								if (yhistory.UnformattedSql == null)
									yhistory.UnformattedSql = OdxDL.UnformatSql(yhistory.Sql);
								_list.Rows[y].Visible = xhistory.UnformattedSql != yhistory.UnformattedSql;
							}
						}
					}
				}
				_toolStripFilterQuery.Image		= global::Welnetix.OmniSearch.Windows.Properties.Resources.unfilter;
				_toolStripFilterQuery.ToolTipText = "Show Duplicate Statements";
				_toolStripFilterQuery.Tag	= true;
			}
			// Hidden rows no longer count toward the selection, so the format mode and grid width
			// are recomputed.
			UpdateFormatToolbar();
			ResizeList();
		}

		/// <summary>
		/// Ctrl+C copies the selected statements as joined SQL instead of cell text, and the key is
		/// marked handled.
		/// </summary>
		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				CopyText();
				e.Handled					= true;
			}
		}

		/// <summary>
		/// A text column whose cells use HistoryCell for their borders.
		/// </summary>
		private class HistoryColumn : DataGridViewTextBoxColumn
		{
			public HistoryColumn()
				: base()
			{
				CellTemplate				= new HistoryCell();
			}
		}

		private class HistoryCell : DataGridViewTextBoxCell
		{
			/// <summary>
			/// Every cell gets a bottom line and no top line. The first displayed column gets a
			/// left line and no right line; every other column gets a right line and no left line.
			/// </summary>
			public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(DataGridViewAdvancedBorderStyle advancedBorderStyleInput, DataGridViewAdvancedBorderStyle advancedBorderStylePlaceholder, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
			{
				advancedBorderStylePlaceholder.Top		= DataGridViewAdvancedCellBorderStyle.None;
				advancedBorderStylePlaceholder.Bottom	= DataGridViewAdvancedCellBorderStyle.Single;
				advancedBorderStylePlaceholder.Left		= isFirstDisplayedColumn ? DataGridViewAdvancedCellBorderStyle.Single : DataGridViewAdvancedCellBorderStyle.None;
				advancedBorderStylePlaceholder.Right	= isFirstDisplayedColumn ? DataGridViewAdvancedCellBorderStyle.None : DataGridViewAdvancedCellBorderStyle.Single;
				return advancedBorderStylePlaceholder;
			}
        }

		private class HistoryGridView : DataGridView
		{
			/// <summary>
			/// Header cells get top and bottom lines, a left line only on the first displayed
			/// column and a right line only on the last visible column.
			/// </summary>
			public override DataGridViewAdvancedBorderStyle AdjustColumnHeaderBorderStyle(DataGridViewAdvancedBorderStyle advancedBorderStyleInput, DataGridViewAdvancedBorderStyle advancedBorderStylePlaceholder, bool isFirstDisplayedColumn, bool isLastVisibleColumn)
			{
				advancedBorderStylePlaceholder.Top		= DataGridViewAdvancedCellBorderStyle.Single;
				advancedBorderStylePlaceholder.Bottom	= DataGridViewAdvancedCellBorderStyle.Single;
				advancedBorderStylePlaceholder.Left		= isFirstDisplayedColumn ? DataGridViewAdvancedCellBorderStyle.Single : DataGridViewAdvancedCellBorderStyle.None;
				advancedBorderStylePlaceholder.Right	= isLastVisibleColumn ? DataGridViewAdvancedCellBorderStyle.Single : DataGridViewAdvancedCellBorderStyle.None;
				return advancedBorderStylePlaceholder;
			}

			/// <summary>
			/// Turns off header visual styles so the panel colors take effect. This touches only
			/// existing columns, so it must run after all columns are added.
			/// </summary>
			public void SetColumnHeaderColor()
			{
				this.EnableHeadersVisualStyles = false;
				foreach (DataGridViewColumn col in this.Columns)
				{
					col.HeaderCell.Style.ForeColor = OmniSearch.PanelForeColor;
					col.HeaderCell.Style.BackColor = OmniSearch.PanelBackColor;
				}
			}
		}
	}
}
