/*
 * Wraps a rich text box in a one-cell bordered panel whose bottom edge the user can drag to change
 * the control's height. The panel receives mouse events only outside the text box, in the border
 * and margin around it. The wrapper passes the text box's Text and TextChanged through as its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)]
    internal class WelnetixDynamicRichTextBox : WelnetixUserControl
    {
        private RichTextBox _rtb;
        private TableLayoutPanel _panel;
        private bool _mouseDown;
        private int _location;
        private int _height;

        public override String Text
        {
            get { return _rtb.Text; }
            set { _rtb.Text = value; }
        }

        /// <summary>
        /// When false, hovering and dragging do nothing, so the height stays fixed.
        /// </summary>
        public bool Dynamic
        {
            get { return _dynamic; }
            set { _dynamic = value; }
        }
        private bool _dynamic = true;

        public WelnetixDynamicRichTextBox()
        {
            DoubleBuffered = true;
            _panel = new TableLayoutPanel();
            _rtb = new RichTextBox();

            SuspendLayout();
            _panel.SuspendLayout();
            _panel.BackColor = SystemColors.Window;
            _panel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            _panel.ColumnCount = 1;
            _panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _panel.Controls.Add(_rtb, 0, 0);
            _panel.Dock = DockStyle.Fill;
            _panel.Margin = Padding.Empty;
            _panel.RowCount = 1;
            _panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _panel.MouseMove += delegate(Object s, MouseEventArgs a)
            {
                if (_dynamic)
                {
                    if (_mouseDown)
                    {
                        this.SuspendLayout();
                        _panel.SuspendLayout();
                        // The new height is the height at MouseDown plus the vertical drag, never
                        // less than MinimumSize.Height. For example, with height 100, a press at y
                        // 98 and a move to y 130 give 100 + 32 = 132.
                        this.Height = Math.Max(_height + (a.Y - _location), MinimumSize.Height);
                        _panel.ResumeLayout();
                        this.ResumeLayout();
                    }
                    else
                    {
                        // Within 5 px above the text box's height, in panel coordinates, the
                        // cursor becomes a resize arrow. MouseDown starts a drag only while that
                        // cursor is shown.
                        if ((a.Y > (_rtb.Height - 5)))
                        {
                            _panel.Cursor = Cursors.SizeNS;
                        }
                        else
                        {
                            _panel.Cursor = Cursors.Default;
                        }
                    }
                }
            };
            _panel.MouseDown += delegate(Object s, MouseEventArgs a)
            {
                if (_dynamic && (_panel.Cursor == Cursors.SizeNS))
                {
                    _mouseDown = true;
                    _location = a.Y;
                    _height = this.Height;
                }
            };
            _panel.MouseUp += delegate(Object s, MouseEventArgs a)
            {
                _mouseDown = false;
            };
            _rtb.BorderStyle = BorderStyle.None;
            _rtb.Cursor = Cursors.IBeam;
            _rtb.Dock = DockStyle.Fill;
            // The bottom margin of 5 leaves a strip of panel below the text box where the resize
            // cursor can be picked up.
            _rtb.Margin = new Padding(3, 3, 3, 5);
            _rtb.Font = new Font(FontFamily.GenericMonospace, 8.5f);
            _rtb.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
            this.Controls.Add(_panel);
            _panel.ResumeLayout();
            this.ResumeLayout();
        }
    }
}
