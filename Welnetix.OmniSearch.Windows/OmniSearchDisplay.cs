/*
 * Turns a display configuration of rows and columns of panels into a nested tree of splitters that
 * hold the panels' runtime controls. Rows are chained through horizontal splitters, and the
 * columns of each row through vertical splitters inside that row's area. The first panel found to
 * hold a SQL window is wrapped with its toolbar and notepad, and later Results panels feed their
 * tabs to it. An optional trace panel goes under the whole layout. Unless a SQL window was found,
 * splitter sizes are set from the parent's size whenever the outer splitter gets a new parent.
 */
using System.Windows.Forms;
using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchDisplay : IOmniSearchDisplay
    {
        private displaysTypeDisplay _data;

        public OmniSearchDisplay(displaysTypeDisplay display)
        {
            _data = display;
        }

        /// <summary>
        /// When the display has one row with one column, the single panel's control is returned
        /// directly. sc then stays null, so no sizing handler is attached unless a trace panel adds
        /// an outer splitter.
        /// </summary>
        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel tracePanel)
        {
            object retVal = null;
            OmniSearchSplitContainer sc = null;
            bool addSplitterExpansionEventHandler = true;

            if (_data.row.Length == 1 && _data.row[0].column.Length == 1)
            {
                // only one panel on the display
                retVal = compositeData.AddPanel(_data.row[0].column[0].panelID).CreateRuntimeControl(compositeData, false);
            }
            else
            {
                OmniSearchSplitContainer rowSc = null;
                OmniSearchSql sqlWindow = null;

                // The first row goes in Panel1 of the top splitter. Each middle row creates a new
                // horizontal splitter in the previous splitter's Panel2 and uses its Panel1, and
                // the last row takes Panel2 of the current splitter. With three rows,
                // splitter1.Panel1 holds row 0 and splitter1.Panel2 holds splitter2, whose Panel1
                // holds row 1 and Panel2 holds row 2.
                for (int rowNdx = 0; rowNdx < _data.row.Length; rowNdx++)
                {
                    SplitterPanel rowPanel = null;
                    if (rowSc == null)
                    {
                        // first row
                        rowSc = sc = OmniSearchSplitContainer.CreateSplitter(Orientation.Horizontal);
                        // A single row with several columns leaves nothing for Panel2, so it is
                        // collapsed and the row fills Panel1.
                        rowSc.Panel2Collapsed = _data.row.Length == 1;
                        rowPanel = rowSc.Panel1;
                    }
                    else
                    {
                        if (rowNdx + 1 < _data.row.Length)
                        {
                            OmniSearchSplitContainer temp = rowSc;
                            temp.Panel2.Controls.Add(rowSc = OmniSearchSplitContainer.CreateSplitter(Orientation.Horizontal));
                            rowPanel = rowSc.Panel1;
                        }
                        else
                        {
                            rowPanel = rowSc.Panel2;
                        }
                    }

                    displaysTypeDisplayRow row = _data.row[rowNdx];
                    OmniSearchSplitContainer columnSc = null;

                    for (int colNdx = 0; colNdx < row.column.Length; colNdx++)
                    {
                        displaysTypeDisplayRowColumn column = row.column[colNdx];

                        panelsTypePanel pnl = compositeData.AddPanel(column.panelID);
                        OmniSearchPanel columnWin = (OmniSearchPanel)pnl.CreateRuntimeControl(compositeData, false);
                        // Notepad panels get the main back color. Titled panels get a border and
                        // alternate by column, with the first column in the main color and the
                        // rest in the alternate color. Untitled panels only recolor their tabs.
                        if (pnl.panelType == panelTypeType.Notepad)
                        {
                            columnWin.BackColor = OmniSearch.WindowBackColor;
                        }
                        else if (columnWin.Title != null)
                        {
                            if (colNdx == 0)
                            {
                                columnWin.BackColor = OmniSearch.WindowBackColor;
                            }
                            else
                            {
                                columnWin.BackColor = OmniSearch.AlternateWindowBackColor;
                            }
                            columnWin.Border = true;
                        }
                        else
                        {
                            columnWin.Tabs.BackColor = System.Drawing.SystemColors.Control;
                        }

                        SplitterPanel columnPanel = null;
                        // Columns mirror the rows: every column except the last creates a vertical
                        // splitter, the first in the row's area and each further one in the
                        // previous splitter's Panel2. The column uses that splitter's Panel1, and
                        // the last column takes Panel2 of the last splitter, or the whole row area
                        // when the row has one column.
                        if (colNdx + 1 < row.column.Length)
                        {
                            OmniSearchSplitContainer temp = OmniSearchSplitContainer.CreateSplitter(Orientation.Vertical);
                            if (columnSc == null)
                            {
                                rowPanel.Controls.Add(columnSc = temp);
                            }
                            else
                            {
                                columnSc.Panel2.Controls.Add(temp);
                                columnSc = temp;
                            }
                            columnPanel = columnSc.Panel1;
                        }
                        else
                        {
                            if (columnSc == null)
                            {
                                columnPanel = rowPanel;
                            }
                            else
                            {
                                columnPanel = columnSc.Panel2;
                            }
                        }

                        // Only the first panel in row-major order whose FindSqlWindow returns a
                        // window is replaced by the control AddToolbarAndNotepad returns. Results
                        // tabs are handed to that window only by Results panels that come later in
                        // that order.
                        Control appendToControl = columnWin;
                        if (sqlWindow == null)
                        {
                            OmniSearchSql temp = columnWin.FindSqlWindow();
                            if (temp != null)
                            {
                                sqlWindow = temp;
                                appendToControl = sqlWindow.AddToolbarAndNotepad(columnWin);
                                // Finding a SQL window turns off splitter sizing on parent change
                                // for the whole display.
                                addSplitterExpansionEventHandler = false;
                            }
                        }
                        else
                        {
                            if (pnl.panelType == panelTypeType.Results)
                            {
                                sqlWindow.ResultTabs = columnWin.Tabs;
                            }
                        }
                        columnPanel.Controls.Add(appendToControl);
                    }
                }

                retVal = sc;
            }

            // The trace panel goes in the lower half of a new horizontal splitter. sc moves to
            // this splitter, so the sizing handler, if attached, sits on the outermost splitter.
            if (tracePanel != null)
            {
                sc = OmniSearchSplitContainer.CreateSplitter(Orientation.Horizontal);
                sc.Panel1.Controls.Add((Control)retVal);
                sc.Panel2.Controls.Add((Control)tracePanel.CreateRuntimeControl(compositeData, false));
                retVal = sc;
            }

            if ((sc != null) && addSplitterExpansionEventHandler)
            {
                sc.ParentChanged += OnParentChanged;
            }
            return retVal;
        }

        /// <summary>
        /// Sizes the splitter from its parent's current size, then recurses into the first control
        /// of each panel so nested splitters are sized from their own panels. Recursion stops at
        /// any control that is not an OmniSearchSplitContainer or has no parent. The integer
        /// arithmetic truncates: a horizontal splitter in a parent 333 high gets 199, and a
        /// vertical one in a parent 800 wide gets 280.
        /// </summary>
        private void OnParentChanged(object sender, System.EventArgs e)
        {
            OmniSearchSplitContainer control = sender as OmniSearchSplitContainer;
            if (control == null || control.Parent == null) { return; }
            // Based on a magnitude of 100, set the result and other panels
            if (control.Orientation == Orientation.Horizontal)
            {
                // 60% for the upper panel and 40% for the lower panel
                control.SplitterDistance = control.Parent.Height * 60 / 100;
            }
            else
            {
                // 35% for the left panel and 65% for the right panel
                control.SplitterDistance = control.Parent.Width * 35 / 100;
            }

            if (control.Panel1.Controls.Count != 0)
            {
                OnParentChanged(control.Panel1.Controls[0], e);
            }
            if (control.Panel2.Controls.Count != 0)
            {
                OnParentChanged(control.Panel2.Controls[0], e);
            }
        }
    }
}
