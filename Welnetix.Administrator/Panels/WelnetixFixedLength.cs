/*
 * Shows raw sample bytes as text lines and turns mouse drags into byte offsets. The Content setter
 * maps bytes to characters, splits them on '\n', and records in _starts each line's offset in the
 * byte run. That lets a line and column convert to a byte index and back, and the character size
 * measured there serves both painting and hit-testing. OnPaint draws the highlights, then the
 * selection, then the text over them, all shifted by the scroll position. The mouse handlers keep
 * an anchor from press to release, and SelectionChanged fires only on release with a non-empty
 * range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
    /// <summary>
    /// The bytes of a fixed-length sample in the new-table wizard: a read-only monospace view of
    /// its first records, one character a byte (line ends break the lines, bytes that do not
    /// print show as '.'). Dragging the mouse selects a byte range (SelectionStart/Length, then
    /// SelectionChanged), Enter raises EnterKeyPressed, and Highlight colours one column's bytes
    /// in the first three records.
    /// </summary>
    internal class WelnetixFixedLength : Panel
    {
        /// <summary>
        /// Only the first 8192 bytes of a sample are shown; the rest are dropped.
        /// </summary>
        private const Int32 MAX_BYTES = 8192;
        /// <summary>
        /// PreserveGraphicsTranslateTransform makes TextRenderer follow the scroll translation set
        /// in OnPaint. NoPadding keeps the text on the measured character grid.
        /// </summary>
        private const TextFormatFlags TEXT_FORMAT = TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsTranslateTransform;

        public event EventHandler SelectionChanged;
        public event KeyEventHandler EnterKeyPressed;

        public Color Row1Color { get; set; }
        public Color Row2Color { get; set; }
        public Color Row3Color { get; set; }
        public Int32 SelectionStart { get; private set; }
        public Int32 SelectionLength { get; private set; }

        private String[] _lines = new String[0];
        /// <summary>
        /// _starts[i] is the byte index of line i's first character.
        /// </summary>
        private Int32[] _starts = new Int32[0];
        /// <summary>
        /// Each entry holds a start byte, a length and a colour.
        /// </summary>
        private readonly List<Tuple<Int32, Int32, Color>> _highlights = new List<Tuple<Int32, Int32, Color>>();
        private SizeF _char;
        /// <summary>
        /// -1 means no drag is under way.
        /// </summary>
        private Int32 _anchor = -1;

        public WelnetixFixedLength()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            TabStop = true;
            SetStyle(ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.Fixed3D;
            Cursor = Cursors.IBeam;
            Font = new Font(FontFamily.GenericMonospace, 8.5f);
        }

        public Byte[] Content
        {
            set
            {
                Char[] text = new Char[value == null ? 0 : Math.Min(value.Length, MAX_BYTES)];
                for (Int32 i = 0; i < text.Length; i++)
                    text[i] = (value[i] == '\n') || ((value[i] >= 32) && (value[i] < 127)) ? (Char)value[i] : '.';
                _lines = new String(text).Split('\n');
                _starts = new Int32[_lines.Length];
                Int32 longest = 0;
                for (Int32 i = 0; i < _lines.Length; i++)
                {
                    // Split removed one '\n' byte per line, so each line starts one past the
                    // previous line's end. For example, "ab\ncd" gives starts 0 and 3.
                    _starts[i] = i == 0 ? 0 : _starts[i - 1] + _lines[i - 1].Length + 1;
                    longest = Math.Max(longest, _lines[i].Length);
                }
                // The character width is a tenth of the width of ten zeros, measured in the same
                // font and flags as the drawing.
                _char = new SizeF(TextRenderer.MeasureText(new String('0', 10), Font, Size.Empty, TEXT_FORMAT).Width / 10f, Font.Height);
                AutoScrollMinSize = new Size((Int32)(longest * _char.Width) + 1, (Int32)(_lines.Length * _char.Height));
                // New content drops the old highlights and selection, since their offsets belong
                // to the previous bytes.
                _highlights.Clear();
                SelectionStart = SelectionLength = 0;
                Invalidate();
            }
        }

        /// <summary>
        /// Colours length bytes at offset in each of the first three records: the lines of the
        /// sample, or recordLength bytes each when it has no line ends.
        /// </summary>
        public void Highlight(Int32 recordLength, Int32 offset, Int32 length)
        {
            _highlights.Clear();
            Color[] colors = { Row1Color, Row2Color, Row3Color };
            for (Int32 row = 0; row < colors.Length; row++)
            {
                // A single line means the sample has no line ends, so row r starts at r ×
                // recordLength. For example, recordLength 100 and offset 5 give 5, 105 and 205.
                // With lines, a row starts at its line start, and rows beyond the last line are
                // skipped.
                if (_lines.Length == 1)
                    _highlights.Add(Tuple.Create(row * recordLength + offset, length, colors[row]));
                else if (row < _lines.Length)
                    _highlights.Add(Tuple.Create(_starts[row] + offset, length, colors[row]));
            }
            Invalidate();
        }

        public void ResetHighlight()
        {
            _highlights.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // AutoScrollPosition is zero or negative, so translating by it scrolls everything
            // drawn below.
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            foreach (Tuple<Int32, Int32, Color> h in _highlights)
                Fill(e.Graphics, h.Item1, h.Item2, h.Item3);
            // The selection is filled after the highlights so it covers them; the text is drawn
            // last, over both.
            Fill(e.Graphics, SelectionStart, SelectionLength, SystemColors.Highlight);
            for (Int32 i = 0; i < _lines.Length; i++)
                TextRenderer.DrawText(e.Graphics, _lines[i], Font, new Point(0, (Int32)(i * _char.Height)), ForeColor, TEXT_FORMAT);
        }

        private void Fill(Graphics g, Int32 start, Int32 length, Color color)
        {
            // The range's line is the last one starting at or before start, and the length is
            // clipped to that line's end. With starts 0 and 3 and two-character lines, start 1
            // with length 4 paints one cell. When no line qualifies, the result is -1 and nothing
            // is painted.
            Int32 line = Array.FindLastIndex(_starts, s => s <= start);
            if (line >= 0)
                length = Math.Min(length, _starts[line] + _lines[line].Length - start);
            if ((line < 0) || (length <= 0))
                return;
            using (Brush brush = new SolidBrush(color))
                g.FillRectangle(brush, (start - _starts[line]) * _char.Width, line * _char.Height, length * _char.Width, _char.Height);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets Enter reach OnKeyDown after a click.
            Focus();
            // Any mouse button starts a selection here; only the left button extends it while
            // moving.
            _anchor = IndexAt(e.Location);
            SetSelection(_anchor, _anchor);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((_anchor != -1) && (e.Button == MouseButtons.Left))
                SetSelection(_anchor, IndexAt(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_anchor == -1)
                return;
            SetSelection(_anchor, IndexAt(e.Location));
            _anchor = -1;
            // A click without a drag leaves length 0 and raises no event.
            if ((SelectionLength > 0) && (SelectionChanged != null))
                SelectionChanged(this, EventArgs.Empty);
        }

        private void SetSelection(Int32 anchor, Int32 index)
        {
            SelectionStart = Math.Min(anchor, index);
            // For example, anchor 10 and index 4 give start 4 and length 6.
            SelectionLength = Math.Abs(index - anchor);
            Invalidate();
        }

        /// <summary>
        /// The byte at a point, or the end of its line.
        /// </summary>
        private Int32 IndexAt(Point p)
        {
            if (_lines.Length == 0)
                return 0;
            // Points above or below the text clamp to the first or last line.
            Int32 line = Math.Max(0, Math.Min(_lines.Length - 1, (Int32)((p.Y - AutoScrollPosition.Y) / _char.Height)));
            // The column is rounded, so a click on a character's right half lands after it. The
            // column is clamped to the line's length, so a point past the end gives the line's
            // end.
            Int32 column = (Int32)Math.Round((p.X - AutoScrollPosition.X) / _char.Width);
            return _starts[line] + Math.Max(0, Math.Min(_lines[line].Length, column));
        }

        protected override Boolean IsInputKey(Keys keyData)
        {
            // Making Return an input key delivers it to this control's OnKeyDown instead of
            // letting the form process it first.
            return (keyData == Keys.Return) || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if ((e.KeyCode == Keys.Return) && (EnterKeyPressed != null))
                EnterKeyPressed(this, e);
        }
    }
}
