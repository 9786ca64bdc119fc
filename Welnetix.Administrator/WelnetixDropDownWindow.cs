using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Popup that hosts a single control and takes that control's size.
    /// </summary>
    [ToolboxItem(false)]
    internal class WelnetixDropDownWindow : ToolStripDropDown
    {
        private ToolStripControlHost _host;
        private bool _closed;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Control Content
        {
            set
            {
                // The host has no margin or padding and no autosize, so the window size set below
                // is exactly the content size.
                _host = new ToolStripControlHost(value);
                _host.Margin = _host.Padding = Padding.Empty;
                _host.AutoSize = false;
                this.Items.Add(_host);
                Size = value.Size;
            }
        }

        /// <summary>
        /// Walks up the given control's parents to the nearest enclosing WelnetixDropDownWindow and
        /// uses its host as owner item, so a popup opened from inside another popup is chained to
        /// it. If none is found the owner stays unchanged. The value must not be null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Control OwnerItem
        {
            set
            {
                Control control = value;
                while ((control = control.Parent) != null)
                {
                    if (control is WelnetixDropDownWindow)
                    {
                        base.OwnerItem = ((WelnetixDropDownWindow)control).Host;
                        return;
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolStripControlHost Host
        {
            get { return _host; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsClosed
        {
            get { return _closed; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                return WelnetixDialog.SetDoubleBuffered(base.CreateParams);
            }
        }

        public WelnetixDropDownWindow()
        {
            DoubleBuffered = true;
            this.Margin = Padding = Padding.Empty;
            this.AutoSize = false;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_host != null)
            {
                // Keeps the hosted control filling the window on every resize.
                _host.Size = this.Size;
            }
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.OnClosing(e);
            // Stays false when a closing handler cancelled the close.
            _closed = !e.Cancel;
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            // A closed window is not shown again. Disposed on the UI thread; under Mono the
            // finalizer disposes the hosted control on its own thread, which ends the program.
            BeginInvoke((MethodInvoker)Dispose);
        }

        // Mono takes Enter as a click on the host once the mouse has been over it and closes the
        // window; the hosted control takes the key.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return keyData != Keys.Enter && base.ProcessDialogKey(keyData);
        }
    }
}
