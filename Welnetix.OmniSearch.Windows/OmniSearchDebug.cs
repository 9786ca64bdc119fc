/*
 * Dumps a live Windows Forms control tree into a log file as C# statements that would rebuild it.
 * The static Write entry point creates a fresh instance whose per-type counters number the
 * generated variables, so names restart at 1 for each dump and stay unique within it. The private
 * Write sends each control to a type-specific WriteControl. That method declares a variable
 * through WriteName, emits property assignments through the WriteValue overloads, and recurses
 * into children. Each child is fully declared and configured before the line adding it to its
 * parent is written, so no statement refers to a variable declared later.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchDebug
    {
        /// <summary>
        /// There is one counter per generated variable prefix, and each WriteControl pre-increments
        /// its own, so the first TableLayoutPanel becomes tableLayoutPanel1 and the second
        /// tableLayoutPanel2, independent of the other types.
        /// </summary>
        private int _splitContainerCount = 0, _tableLayoutPanelCount = 0, _flowLayoutPanelCount = 0, _linkLabelCount = 0, _treeViewCount = 0, _treeNodeCount = 0, _controlCount = 0, _labelCount = 0, _panelCount = 0, _pictureBoxCount = 0;
        private int _checkBoxCount = 0, _dataGridViewCount = 0, _textBoxCount = 0, _webBrowserCount = 0, _listViewCount = 0;

        /// <summary>
        /// A null target or source does nothing. The word is compared after lowercasing, so "none",
        /// "off" and "false" in any case turn output off, and "screen" and "true" send it to
        /// OdxQuery.log relative to the current directory. Any other text is used as the file path,
        /// and the file is overwritten rather than appended to.
        /// </summary>
        public static void Write(string target, Control source)
        {
            if (target == null || source == null) { return; }

            string word = target.ToLower();
            if (word == "none" ||
                word == "off" ||
                word == "false")
            {
                return;
            }

            if (word == "screen" || word == "true") { target = "OdxQuery.log"; }

            // A new instance per call starts every name counter at zero.
            OmniSearchDebug omniSearchDebug = new OmniSearchDebug();
            using (StreamWriter sw = new StreamWriter(target, false))
            {
                sw.WriteLine("[Begin of output]");
                string controlName = omniSearchDebug.Write(sw, source);
                // The dump ends with a statement adding the root control's variable to this, with
                // a blank line before and after it.
                sw.WriteLine("{0}this.Controls.Add({1});{0}", sw.NewLine, controlName);
                sw.WriteLine("[End of output]");
                sw.Close();
            }
        }

        /// <summary>
        /// Each supported type is tried with an as-cast; a failed cast passes null, that overload
        /// returns null at once, and the chain moves on. Order matters because LinkLabel derives
        /// from Label, and TableLayoutPanel and FlowLayoutPanel derive from Panel, so the derived
        /// types must be tried first or they would be written as plain Label or Panel. Anything
        /// unmatched falls through to the generic Control writer.
        /// </summary>
        private string Write(StreamWriter sw, Control source)
        {
            string name = null;
            if ((name = WriteControl(sw, source as TableLayoutPanel)) == null)
                if ((name = WriteControl(sw, source as FlowLayoutPanel)) == null)
                    if ((name = WriteControl(sw, source as LinkLabel)) == null)
                        if ((name = WriteControl(sw, source as TreeView)) == null)
                            if ((name = WriteControl(sw, source as OmniSearchSplitContainer)) == null)
                                if ((name = WriteControl(sw, source as Label)) == null)
                                    if ((name = WriteControl(sw, source as Panel)) == null)
                                        if ((name = WriteControl(sw, source as PictureBox)) == null)
                                            if ((name = WriteControl(sw, source as CheckBox)) == null)
                                                if ((name = WriteControl(sw, source as DataGridView)) == null)
                                                    if ((name = WriteControl(sw, source as WebBrowser)) == null)
                                                        if ((name = WriteControl(sw, source as ListView)) == null)
                                                            if ((name = WriteControl(sw, source as TextBox)) == null)
                                                                name = WriteControl(sw, source);
            return name;
        }

        /// <summary>
        /// Declares a plain System.Windows.Forms.SplitContainer, not the OmniSearchSplitContainer
        /// subtype, with its dock, orientation and splitter distance. It then writes each Panel1
        /// child followed by each Panel2 child, adding every child to the matching panel right
        /// after that child has been written.
        /// </summary>
        private string WriteControl(StreamWriter sw, OmniSearchSplitContainer sc)
        {
            if (sc == null) { return null; }

            string name = WriteName(sw, "SplitContainer", ++_splitContainerCount);

            WriteValue(sw, name, sc.Dock);
            WriteValue(sw, name, sc.Orientation);
            WriteValue(sw, name, "SplitterDistance", sc.SplitterDistance);

            foreach (Control control in sc.Panel1.Controls)
            {
                string controlName = Write(sw, control);
                if (!string.IsNullOrEmpty(controlName))
                {
                    sw.WriteLine("{0}.Panel1.Controls.Add({1});", name, controlName);
                }
            }

            foreach (Control control in sc.Panel2.Controls)
            {
                string controlName = Write(sw, control);
                if (!string.IsNullOrEmpty(controlName))
                {
                    sw.WriteLine("{0}.Panel2.Controls.Add({1});", name, controlName);
                }
            }

            return name;
        }

        private string WriteControl(StreamWriter sw, TableLayoutPanel panel)
        {
            if (panel == null) { return null; }

            string name = WriteName(sw, "TableLayoutPanel", ++_tableLayoutPanelCount);

            WriteValue(sw, name, panel.Dock);
            WriteValue(sw, name, "AutoSize", panel.AutoSize);
            WriteValue(sw, name, "AutoScroll", panel.AutoScroll);

            // Margin is written only when its sides do not all equal 3. When the sides differ,
            // Padding.All is -1, which also differs from 3, so the four-value form is written.
            if (panel.Margin.All != 3)
            {
                WriteValue(sw, name, "Margin", panel.Margin);
            }

            // Padding gets the same treatment, compared with 0.
            if (panel.Padding.All != 0)
            {
                WriteValue(sw, name, "Padding", panel.Padding);
            }

            WriteValue(sw, name, panel.CellBorderStyle);
            WriteValue(sw, name, "Height", panel.Height);

            // Counts of 0 are left out; the style and cell loops below then do nothing for that
            // dimension.
            if (panel.ColumnCount != 0)
            {
                WriteValue(sw, name, "ColumnCount", panel.ColumnCount);
            }

            if (panel.RowCount != 0)
            {
                WriteValue(sw, name, "RowCount", panel.RowCount);
            }

            // Writes one ColumnStyles.Add line per column. When the panel has fewer column styles
            // than columns, the rest get a default-constructed ColumnStyle, so ColumnCount 3 with
            // one stored style yields that style followed by two defaults.
            ColumnStyle cs = new ColumnStyle();
            for (int ndx = 0; ndx < panel.ColumnCount; ndx++)
            {
                if (ndx < panel.ColumnStyles.Count)
                {
                    WriteValue(sw, name, panel.ColumnStyles[ndx]);
                }
                else
                {
                    WriteValue(sw, name, cs);
                }
            }

            // Rows are padded with default RowStyle entries in the same way.
            RowStyle rs = new RowStyle();
            for (int ndx = 0; ndx < panel.RowCount; ndx++)
            {
                if (ndx < panel.RowStyles.Count)
                {
                    WriteValue(sw, name, panel.RowStyles[ndx]);
                }
                else
                {
                    WriteValue(sw, name, rs);
                }
            }

            // Cells are visited row by row, left to right, and empty cells are skipped. Each
            // control found is written, then added with its column and row in the order the table
            // collection's Add(control, column, row) overload takes them.
            for (int r = 0; r < panel.RowCount; r++)
            {
                for (int c = 0; c < panel.ColumnCount; c++)
                {
                    Control control = panel.GetControlFromPosition(c, r);
                    if (control != null)
                    {
                        string controlName = Write(sw, control);
                        if (controlName != null)
                        {
                            sw.WriteLine("{0}.Controls.Add({1}, {2}, {3});", name, controlName, c, r);
                        }
                    }
                }
            }

            return name;
        }

        private string WriteControl(StreamWriter sw, FlowLayoutPanel panel)
        {
            if (panel == null) { return null; }

            string name = WriteName(sw, "FlowLayoutPanel", ++_flowLayoutPanelCount);

            WriteValue(sw, name, panel.Dock);
            WriteValue(sw, name, "AutoSize", panel.AutoSize);
            WriteValue(sw, name, panel.FlowDirection);
            WriteValue(sw, name, "WrapContents", panel.WrapContents);
            // Children are written in collection order, which is the order the panel flows them.
            WriteValue(sw, name, panel.Controls);
            return name;
        }

        private string WriteControl(StreamWriter sw, Panel panel)
        {
            if (panel == null) { return null; }

            string name = WriteName(sw, "Panel", ++_panelCount);

            WriteValue(sw, name, panel.Dock);
            WriteValue(sw, name, "AutoScroll", panel.AutoScroll);
            // Unlike the table writer, this always writes the margin.
            WriteValue(sw, name, "Margin", panel.Margin);
            WriteValue(sw, name, panel.Controls);

            return name;
        }

        private string WriteControl(StreamWriter sw, LinkLabel label)
        {
            if (label == null) { return null; }

            string name = WriteName(sw, "LinkLabel", ++_linkLabelCount);

            WriteValue(sw, name, label.Dock);
            WriteValue(sw, name, "AutoSize", label.AutoSize);
            WriteValue(sw, name, label.Text);

            return name;
        }

        private string WriteControl(StreamWriter sw, TreeView tv)
        {
            if (tv == null) { return null; }

            string name = WriteName(sw, "TreeView", ++_treeViewCount);

            WriteValue(sw, name, tv.Dock);
            WriteValue(sw, name, tv.BorderStyle);
            WriteControl(sw, name, tv.Nodes);

            return name;
        }

        /// <summary>
        /// Walks the nodes depth first: each node is declared, given its text and added to its
        /// parent's Nodes, and only then are its own children written. The parent name is the tree
        /// view for root nodes. For example, root A with child B yields treeNode1 added to
        /// treeView1, then treeNode2 added to treeNode1.
        /// </summary>
        private void WriteControl(StreamWriter sw, string parent, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                string name = WriteName(sw, "TreeNode", ++_treeNodeCount);
                WriteValue(sw, name, node.Text);

                sw.WriteLine("{0}.Nodes.Add({1});", parent, name);

                WriteControl(sw, name, node.Nodes);
            }
        }

        private string WriteControl(StreamWriter sw, Label lbl)
        {
            if (lbl == null) { return null; }

            string name = WriteName(sw, "Label", ++_labelCount);

            WriteValue(sw, name, lbl.Dock);
            WriteValue(sw, name, "AutoSize", lbl.AutoSize);
            WriteValue(sw, name, lbl.TextAlign);
            WriteValue(sw, name, "Height", lbl.Height);
            WriteValue(sw, name, "Width", lbl.Width);
            WriteValue(sw, name, "Margin", lbl.Margin);
            WriteValue(sw, name, lbl.Text);

            return name;
        }

        private string WriteControl(StreamWriter sw, PictureBox pb)
        {
            if (pb == null) { return null; }

            string name = WriteName(sw, "PictureBox", ++_pictureBoxCount);

            WriteValue(sw, name, pb.Dock);
            WriteValue(sw, name, pb.SizeMode);

            return name;
        }

        private string WriteControl(StreamWriter sw, CheckBox cb)
        {
            if (cb == null) { return null; }

            string name = WriteName(sw, "CheckBox", ++_checkBoxCount);

            WriteValue(sw, name, cb.Dock);
            WriteValue(sw, name, "AutoSize", cb.AutoSize);
            WriteValue(sw, name, "Checked", cb.Checked);
            WriteValue(sw, name, cb.Text);

            return name;
        }

        private string WriteControl(StreamWriter sw, DataGridView dgv)
        {
            if (dgv == null) { return null; }

            string name = WriteName(sw, "DataGridView", ++_dataGridViewCount);

            WriteValue(sw, name, dgv.Dock);
            WriteValue(sw, name, "AutoSize", dgv.AutoSize);
            WriteValue(sw, name, dgv.SelectionMode);

            return name;
        }

        private string WriteControl(StreamWriter sw, TextBox tb)
        {
            if (tb == null) { return null; }

            string name = WriteName(sw, "TextBox", ++_textBoxCount);

            WriteValue(sw, name, tb.Dock);
            WriteValue(sw, name, tb.Text);
            WriteValue(sw, name, "ReadOnly", tb.ReadOnly);
            WriteValue(sw, name, "Width", tb.Width);

            return name;
        }

        private string WriteControl(StreamWriter sw, WebBrowser web)
        {
            if (web == null) { return null; }

            string name = WriteName(sw, "WebBrowser", ++_webBrowserCount);

            WriteValue(sw, name, web.Dock);
            // The HTML goes into a verbatim string with its double quotes doubled, so the
            // generated line stays valid C#.
            if (string.IsNullOrEmpty(web.DocumentText))
            {
                sw.WriteLine("{0}.DocumentText = null;", name);
            }
            else
            {
                sw.WriteLine("{0}.DocumentText = @\"{1}\";", name, web.DocumentText.Replace("\"", "\"\""));
            }
            return name;
        }

        private string WriteControl(StreamWriter sw, ListView lv)
        {
            if (lv == null) { return null; }

            string name = WriteName(sw, "ListView", ++_listViewCount);

            WriteValue(sw, name, lv.Dock);
            WriteValue(sw, name, "AutoArrange", lv.AutoArrange);
            WriteValue(sw, name, "CheckBoxes", lv.CheckBoxes);
            WriteValue(sw, name, "UseCompatibleStateImageBehavior", lv.UseCompatibleStateImageBehavior);
            WriteValue(sw, name, lv.BorderStyle);
            WriteValue(sw, name, lv.HeaderStyle);
            WriteValue(sw, name, lv.View);
            WriteValue(sw, name, "BackColor", lv.BackColor);

            // Only the number of columns is kept; each column becomes a new empty ColumnHeader.
            for (int ndx = 0; ndx < lv.Columns.Count; ndx++)
            {
                sw.WriteLine("{0}.Columns.Add(new System.Windows.Forms.ColumnHeader());", name);
            }

            // Each item becomes one Items.Add of a ListViewItem built from a string array. The
            // array starts with the item text, followed by the text of every entry in SubItems,
            // each wrapped in plain double quotes.
            foreach (ListViewItem lvItem in lv.Items)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(name);
                sb.Append(".Items.Add(new System.Windows.Forms.ListViewItem(new string[]{\"");
                sb.Append(lvItem.Text);
                sb.Append("\"");
                foreach (ListViewItem.ListViewSubItem subItem in lvItem.SubItems)
                {
                    sb.Append(",\"");
                    sb.Append(subItem.Text);
                    sb.Append("\"");
                }
                sb.Append("}));");
                sw.WriteLine(sb.ToString());
            }
            return name;
        }

        /// <summary>
        /// Fallback for any other control: only the dock style and children are written, under a
        /// variable declared as System.Windows.Forms.Control.
        /// </summary>
        private string WriteControl(StreamWriter sw, Control ctl)
        {
            string name = WriteName(sw, "Control", ++_controlCount);

            WriteValue(sw, name, ctl.Dock);
            WriteValue(sw, name, ctl.Controls);

            return name;
        }

        /// <summary>
        /// Builds the name by lowercasing the first letter of the type name and appending the
        /// count, so ("CheckBox", 2) gives checkBox2. It then writes a blank line and the
        /// declaration with a new instance of the fully qualified type. typeName must be non-empty
        /// for the Substring call.
        /// </summary>
        private string WriteName(StreamWriter sw, string typeName, int count)
        {
            string name = string.Format("{0}{1}{2}", typeName.Substring(0, 1).ToLower(), typeName.Substring(1), count);
            sw.WriteLine("{0}System.Windows.Forms.{1} {2} = new System.Windows.Forms.{1}();", sw.NewLine, typeName, name);
            return name;
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", and lowercasing turns them into the C# literals
        /// true and false.
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, string tag, bool value)
        {
            sw.WriteLine("{0}.{1} = {2};", name, tag, value.ToString().ToLower());
        }

        private void WriteValue(StreamWriter sw, string name, string tag, int value)
        {
            sw.WriteLine("{0}.{1} = {2};", name, tag, value);
        }

        /// <summary>
        /// Always assigns to Text; an empty or null string is written as null.
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                sw.WriteLine("{0}.Text = null;", name);
            }
            else
            {
                // A verbatim string is used so backslashes need no escaping; embedded double
                // quotes are doubled.
                sw.WriteLine("{0}.Text = @\"{1}\";", name, value.Replace("\"", "\"\""));
            }
        }

        /// <summary>
        /// Enum values print by member name, so DockStyle.Fill is written as
        /// System.Windows.Forms.DockStyle.Fill. The other enum overloads below work the same way.
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, DockStyle value)
        {
            sw.WriteLine("{0}.Dock = System.Windows.Forms.DockStyle.{1};", name, value);
        }

        /// <summary>
        /// Padding.All is -1 when the four sides differ, so that case writes all four values and
        /// uniform padding uses the single-value constructor. For example, sides 2, 4, 2, 4 give
        /// new Padding(2, 4, 2, 4), while 5 on every side gives new Padding(5).
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, string tag, Padding value)
        {
            if (value.All < 0)
            {
                sw.WriteLine("{0}.{1} = new System.Windows.Forms.Padding({2}, {3}, {4}, {5});", name, tag, value.Left, value.Top, value.Right, value.Bottom);
            }
            else
            {
                sw.WriteLine("{0}.{1} = new System.Windows.Forms.Padding({2});", name, tag, value.All);
            }
        }

        private void WriteValue(StreamWriter sw, string name, TableLayoutPanelCellBorderStyle style)
        {
            sw.WriteLine("{0}.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.{1};", name, style);
        }

        /// <summary>
        /// The height is followed by an F suffix to form a float literal, so SizeType.Percent with
        /// 50 becomes new RowStyle(SizeType.Percent, 50F); the column writer below does the same
        /// with the width.
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, RowStyle rs)
        {
            sw.WriteLine("{0}.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.{1}, {2}F));", name, rs.SizeType, rs.Height);
        }

        private void WriteValue(StreamWriter sw, string name, ColumnStyle cs)
        {
            sw.WriteLine("{0}.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.{1}, {2}F));", name, cs.SizeType, cs.Width);
        }

        private void WriteValue(StreamWriter sw, string name, Orientation or)
        {
            sw.WriteLine("{0}.Orientation = System.Windows.Forms.Orientation.{1};", name, or);
        }

        private void WriteValue(StreamWriter sw, string name, BorderStyle style)
        {
            sw.WriteLine("{0}.BorderStyle = System.Windows.Forms.BorderStyle.{1};", name, style);
        }

        private void WriteValue(StreamWriter sw, string name, ContentAlignment ca)
        {
            sw.WriteLine("{0}.TextAlign = System.Drawing.ContentAlignment.{1};", name, ca);
        }

        private void WriteValue(StreamWriter sw, string name, FlowDirection fd)
        {
            sw.WriteLine("{0}.FlowDirection = System.Windows.Forms.FlowDirection.{1};", name, fd);
        }

        private void WriteValue(StreamWriter sw, string name, PictureBoxSizeMode mode)
        {
            sw.WriteLine("{0}.SizeMode = System.Windows.Forms.PictureBoxSizeMode.{1};", name, mode);
        }

        private void WriteValue(StreamWriter sw, string name, ColumnHeaderStyle style)
        {
            sw.WriteLine("{0}.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.{1};", name, style);
        }

        private void WriteValue(StreamWriter sw, string name, View view)
        {
            sw.WriteLine("{0}.View = System.Windows.Forms.View.{1};", name, view);
        }

        /// <summary>
        /// Only red, green and blue are written, through the three-argument FromArgb, which gives
        /// an opaque color. A color of 10, 20, 30 is written as FromArgb(10,20,30).
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, string tag, Color color)
        {
            sw.WriteLine("{0}.{1} = System.Drawing.Color.FromArgb({2},{3},{4});", name, tag, color.R, color.G, color.B);
        }

        /// <summary>
        /// Shared child writer for panels, flow panels and the generic control: each child is
        /// written recursively, then added to the named parent in collection order.
        /// </summary>
        private void WriteValue(StreamWriter sw, string name, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string controlName = Write(sw, control);
                if (controlName != null)
                {
                    sw.WriteLine("{0}.Controls.Add({1});", name, controlName);
                }
            }
        }

        private void WriteValue(StreamWriter sw, string name, DataGridViewSelectionMode mode)
        {
            sw.WriteLine("{0}.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.{1};", name, mode);
        }
    }
}
