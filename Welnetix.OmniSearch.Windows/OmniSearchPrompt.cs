/*
 * Wraps a search control with the caption labels a prompt describes. Create first applies the
 * prompt's width and height to the control. When labels exist, it puts the content, or the control
 * itself, in the center cell of a three-by-three table and each label in the top, bottom, left or
 * right cell. Empty rows are then squeezed out and one empty row is appended. With no prompt or no
 * labels, it returns the content if given, otherwise the control, with no table.
 */
namespace Welnetix.OmniSearch.Windows
{
    using Welnetix.OmniSearch.Configuration;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class OmniSearchPrompt
    {
        #region Action Methods

        /// <summary>
        /// Whichever of content and control ends up in the center cell must be a Control, because
        /// it is cast when added; size settings apply only when control is a Control.
        /// </summary>
        public static object Create(promptType prompt, object content, object control)
        {
            Control body, ctl;
            OmniSearchLiteral literal;
            TableLayoutPanel panel;
            int row, column;

            // bail out if no prompt
            if (prompt == null)
            {
                return content ?? control;
            }

            body = control as Control;
            if (body != null)
            {
                if (prompt.widthSpecified)
                {
                    body.Width = prompt.width;
                }
                if (prompt.heightSpecified)
                {
                    body.Height = prompt.height;
                }
            }

            // bail out if no labels for the control
            if (prompt.label == null)
            {
                return content ?? control;
            }

            // short circuit holder if not creating an extra layout
            if (content == null)
            {
                content = control;
            }

            panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.AutoSize = true;
            panel.RowCount = 3;
            panel.ColumnCount = 3;
            panel.Controls.Add((Control)content, 1, 1);
            // add the labels
            foreach (labelType label in prompt.label)
            {
                // A label with no location defaults to left, and the default is written back onto
                // the label object.
                if (!label.locationSpecified)
                {
                    label.location = locationType.left;
                }
                switch (label.location)
                {
                    case locationType.top:
                        row = 0;
                        column = 1;
                        break;
                    case locationType.bottom:
                        row = 2;
                        column = 1;
                        break;
                    case locationType.right:
                        row = 1;
                        column = 2;
                        break;
                    case locationType.left:
                    default:
                        row = 1;
                        column = 0;
                        break;
                }

                literal = new OmniSearchLiteral(label.text, true);
                // Only the first label for each side is placed. A later label for an occupied cell
                // still gets its width and alignment set but is never added.
                if (panel.GetControlFromPosition(column, row) == null)
                {
                    panel.Controls.Add(literal, column, row);
                }

                if (label.widthSpecified)
                {
                    literal.Width = label.width;
                }
                else
                {
                    literal.AutoSize = true;
                }

                // Missing alignment defaults to left and is written back onto the label, as with
                // location.
                if (!label.alignmentSpecified)
                {
                    label.alignment = alignmentType.left;
                }
                switch (label.alignment)
                {
                    case alignmentType.right:
                        literal.TextAlign = ContentAlignment.MiddleRight;
                        break;
                    case alignmentType.center:
                        literal.TextAlign = ContentAlignment.MiddleCenter;
                        break;
                    case alignmentType.left:
                    default:
                        literal.TextAlign = ContentAlignment.MiddleLeft;
                        break;
                }
            }

            // remove any empty rows
            for (int r = 0; r < panel.RowCount; r++)
            {
                bool empty;

                empty = true;
                for (int c = 0; c < panel.ColumnCount; c++)
                {
                    if (panel.GetControlFromPosition(c, r) != null)
                    {
                        empty = false;

                        break;
                    }
                }

                if (empty)
                {
                    // Moves every control below the empty row up one cell before the last row is
                    // cut off.
                    for (int i = r + 1; i < panel.RowCount; i++)
                    {
                        for (int j = 0; j < panel.ColumnCount; j++)
                        {
                            ctl = panel.GetControlFromPosition(j, i);

                            if (ctl != null)
                            {
                                panel.SetCellPosition(ctl, new TableLayoutPanelCellPosition(j, i - 1));
                            }
                        }
                    }

                    panel.RowCount--;
                }
            }

            // force full size horizontally
            panel.RowCount = panel.RowCount + 1;

            return panel;
        }

        #endregion
    }
}
