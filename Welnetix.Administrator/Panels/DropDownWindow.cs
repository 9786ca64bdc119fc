/*
 * A popup whose whole content is one hosted control. The popup takes the control's size, and the
 * host is resized to follow the popup from then on. Setting OwnerItem to a control that sits
 * inside another DropDownWindow links this popup to that outer popup's host item, which chains
 * nested popups. IsClosed records whether the last close request went through.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    internal class DropDownWindow : ToolStripDropDown
    {
        private ToolStripControlHost _host = null;
        private bool _closed;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Control Content
        {
            set
            {
                // Each set adds another host item to Items, while _host refers only to the newest
                // one.
                this._host = new ToolStripControlHost(value);
                // With no margin or padding and a fixed size, the control fills the popup exactly.
                // Setting Size on the next lines triggers OnSizeChanged, which resizes the host to
                // match.
                this._host.Margin = this._host.Padding = Padding.Empty;
                this._host.AutoSize = false;

                this.Items.Add(this._host);
                this.Size = value.Size;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Control OwnerItem
        {
            set
            {
                Control parent = value;

                // Walks the ancestors of the given control, not the control itself. If none of
                // them is a DropDownWindow, the base OwnerItem stays unchanged.
                while ((parent = parent.Parent) != null)
                {
                    if (parent is DropDownWindow)
                    {
                        base.OwnerItem = ((DropDownWindow)parent).Host;
                        break;
                    }
                }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripControlHost Host
        {
            get { return this._host; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsClosed
        {
            get { return this._closed; }
        }

        public DropDownWindow()
        {
            this.DoubleBuffered = true;
            this.Margin = this.Padding = Padding.Empty;
            this.AutoSize = false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this._host != null)
            {
                // Keeps the hosted content filling the popup. This is skipped until Content has
                // been assigned.
                this._host.Size = this.Size;
            }
        }
        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.OnClosing(e);
            // Set after the base handlers run, so a handler that cancels the close leaves this
            // false. Nothing here resets it when the popup opens again.
            this._closed = !e.Cancel;
        }
    }
}
