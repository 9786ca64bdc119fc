using Welnetix.OmniSearch.Configuration;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchControlID : IOmniSearchControlID
	{
		controlIdsType _data;

		public OmniSearchControlID(controlIdsType controlID)
		{
			_data = controlID;
		}

		public object CreateRuntimeControl(
			OmniSearchData compositeData,
			panelsTypePanel panel
			)
		{
			// A single column holds one entry per configured row, so rows stack vertically.
			TableLayoutPanel outerTable = new TableLayoutPanel();
			outerTable.ColumnCount = 1;
		
			// We have to pre-determine whether the number of non-labelled control IDs per row is
			// more than one. The TableLayout control doesn't accomodate a dynamic number of columns
			// in a row
			bool addRowLayouts = false;
			// This scan must finish before any row is built, because the choice applies to every
			// row. One row with zero or several ids is enough to wrap all rows in their own
			// tables.
			foreach (object o in _data.Items)
			{
				controlIdsTypeRow row = o as controlIdsTypeRow;
				if (row != null && row.controlID.Length != 1)
				{
					addRowLayouts = true;
					break;
				}
			}

			foreach (object o in _data.Items)
			{
				controlIdsTypeRow row = o as controlIdsTypeRow;
				if (row != null)
				{
					TableLayoutPanel cidTable = null;

					if (addRowLayouts)
					{
						cidTable = new TableLayoutPanel();
						cidTable.Dock = DockStyle.Fill;
						cidTable.AutoSize = true;
						cidTable.RowCount = 1;
					}

					// This will be the resulting panel if one controlID per row,
					// or the cidTable if more than one controlID per row
					Control runtimeControl = null;

					foreach (string id in row.controlID)
					{
						controlsTypeControl configControl = _data.FindControl(id);
						if (configControl != null)
						{
							runtimeControl = configControl.CreateRuntimeControl(compositeData, panel) as Control;

							if (addRowLayouts)
							{
								// The column count grows before the add, so ColumnCount - 1 is the
								// new column. For example, the third id goes into column 2.
								cidTable.ColumnCount++;
								cidTable.Controls.Add(runtimeControl, cidTable.ColumnCount - 1, 0);
								// After the loop the row table is added once as the row's control,
								// rather than the last child.
								runtimeControl = cidTable;
							}
						}
					}
					// The post-increment places the control at the current row count and then
					// grows it. For example, the third row lands at index 2 and leaves RowCount at
					// 3.
					outerTable.Controls.Add(runtimeControl, 0, outerTable.RowCount++);
				}
			}

			if (!addRowLayouts)
			{
				// This section of code handles the situation where there are several non-labeled
				// controlIds on a line.  We need to combine all the controls on these lines into
				// one panel. We first determine if all the rows match. This is done by:
				//		>One row at a time,
				//			>Are all the controlIds in the row Panels?
				//			>Do all the "two-row" panels have the same number of columns?
				bool allRowsMatch = true;
				TableLayoutPanel firstRow = null;
				// A merge happens only when every row is a two-row TableLayoutPanel and all of
				// them have the column count of the first one.
				foreach( Control x in outerTable.Controls)
				{
					TableLayoutPanel row = x as TableLayoutPanel;
					
					if (row == null || row.RowCount != 2)
					{
						allRowsMatch = false;
						break;
					}
					
					if (firstRow == null)
					{
						firstRow = row;
					}
					else if (firstRow.ColumnCount != row.ColumnCount)
					{
						allRowsMatch = false;
						break;
					}
				}
				
				// This section of code merges all of the context controls from the rows into the first row/panel.
				if (allRowsMatch && firstRow != null)
				{
					foreach (Control c in outerTable.Controls)
					{
						TableLayoutPanel row = c as TableLayoutPanel;
						if( row != firstRow)
						{
							// Each merged row takes the next free row index in firstRow. Only row
							// 0 of the other tables is copied.
							firstRow.RowCount++;
							for (int r = 0; r < row.ColumnCount; r++)
							{
								Control con = row.GetControlFromPosition(r,0);
								if (con != null)
								{
									// A control has a single parent, so adding it here moves it
									// out of its old row table.
									firstRow.Controls.Add(con, r, firstRow.RowCount - 1 );
								}
							}
						}
					}
					firstRow.RowCount++;
					outerTable = firstRow;
					// Since we just combined a bunch of rows to save space, we'll allow the
					// control to be scrolled.
					outerTable.AutoScroll = true;
				}
			}

			outerTable.Dock = DockStyle.Fill;
			outerTable.AutoSize = true;
			// This leaves one more row than the rows that hold controls.
			outerTable.RowCount++;

			// The layoutPanel is needed when the column widths shouldn't be stretched to the limits of the panel
			// This is usually the case when we are using multiple controlIds per row
			Control layoutPanel = outerTable;
			// Only the merged grid turns on AutoScroll, so only that case gets wrapped in a plain
			// Panel.
			if( outerTable.AutoScroll )
			{
				layoutPanel = new Panel()
				{
					Dock = DockStyle.Fill,
					Margin = Padding.Empty,
					Padding = Padding.Empty,
					Controls =
					{
						outerTable
					}
				};
			}

			return layoutPanel;
		}
	}
}
