/*
 * A Label that can paint a horizontal gradient background, draw its text turned 90 or 270 degrees,
 * carry a tooltip, and outline itself while the mouse is over it when used as a button. The
 * property flags are read only inside the paint overrides. Mouse enter and leave set the hover
 * flag and invalidate, so OnPaint draws or clears the outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Welnetix.Administrator.Utilities
{
    public class AdministratorLabel : Label
    {
        private bool _gradient = false;
        private bool _vertical = false;
        private DrawMode _textDrawMode = DrawMode.TopBottom;
        private bool _buttonLabel= false;
        /// <summary>
        /// Hover flag, changed only while ButtonLabel is true and read by OnPaint to decide whether
        /// to draw the outline.
        /// </summary>
        private bool _inMouse = false;
        /// <summary>
        /// Created on the first ToolTipText assignment; until then the getter returns an empty
        /// string.
        /// </summary>
        private ToolTip _toolTip = null;

        #region Properties

        /// <summary>
        /// None of these setters call Invalidate, so a change shows only at the next repaint.
        /// </summary>
        public bool Gradient
        {
            get 
            {
                return _gradient;
            }
            set
            {
                _gradient = value;
            }
        }
        
        public bool Vertical 
        {
            get 
            {
                return _vertical;
            }
            set
            {
                _vertical = value;
            }
        }

        public DrawMode TextDrawMode
        {
            get 
            {
                return _textDrawMode;
            }
            set
            {
                _textDrawMode = value;
            }
        }

        public bool ButtonLabel
        {
            get
            {
                return _buttonLabel;
            }
            set
            {
                _buttonLabel = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                if (_toolTip != null)
                    return _toolTip.GetToolTip(this);
                else
                    return string.Empty;
            }
            set
            {
                if (_toolTip == null)
                {
                    _toolTip = new ToolTip();
                }
                    _toolTip.SetToolTip(this, value);
            }
        }

        #endregion

        public enum DrawMode
        {
            TopBottom,
            BottomUp
        }

        public AdministratorLabel()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            // The gradient fades from BackColor at the left edge to WhiteSmoke at the right and is
            // painted over the base background.
            if(_gradient)
                pevent.Graphics.FillRectangle(new LinearGradientBrush(this.ClientRectangle,this.BackColor,Color.WhiteSmoke,LinearGradientMode.Horizontal),this.ClientRectangle);
        }		    
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);

            // The background repaint hides the horizontal text base.OnPaint drew, before the text is
            // drawn rotated.
            if (_vertical)
            {
                Pen p = new Pen(this.BackColor,0f);
                SolidBrush br = new SolidBrush(this.BackColor);

                // With a gradient, calling OnPaintBackground repaints both the base fill and the
                // gradient, so the label does not lose its gradient in vertical mode.
                if (_gradient)
                    OnPaintBackground(e);
                else
                {
                    e.Graphics.DrawRectangle(p,0,0,this.Size.Width,this.Size.Height);
                    e.Graphics.FillRectangle(br,0,0,this.Size.Width,this.Size.Height);
                }

                p.Dispose();
                br.Dispose();

                SolidBrush b = new SolidBrush(base.ForeColor);

                if (_textDrawMode == DrawMode.BottomUp)
                {
                    // Moving the origin to the bottom-left corner and rotating 270 degrees makes
                    // the text run upward; for a label 100 high, the text starts at (0,100).
                    e.Graphics.TranslateTransform(0,this.Size.Height);
                    e.Graphics.RotateTransform(270);
                    e.Graphics.DrawString(this.Text,this.Font,b,0,0);
                }
                else
                {
                    // Moving the origin to the top-right corner and rotating 90 degrees makes the
                    // text run downward from the top.
                    e.Graphics.TranslateTransform(this.Size.Width,0);
                    e.Graphics.RotateTransform(90);
                    e.Graphics.DrawString(this.Text,this.Font,b,0,0,StringFormat.GenericTypographic);
                }

                b.Dispose();
                // Clears the rotation so the hover outline below is drawn in normal coordinates.
                e.Graphics.ResetTransform();
            }

            if(_buttonLabel && _inMouse)
            {
                Pen linePen = new Pen(this.ForeColor,1);

                // Subtracting one keeps the right and bottom edges inside the client area; an 80
                // by 20 label gets an outline from (0,0) to (79,19).
                e.Graphics.DrawRectangle(linePen,0,0,(this.Size.Width-1),(this.Size.Height-1));

                linePen.Dispose();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter (e);
            if(_buttonLabel)
            {
                _inMouse = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);
            if(_buttonLabel)
            {
                _inMouse = false;
                this.Invalidate();
            }
        }
    }
}
