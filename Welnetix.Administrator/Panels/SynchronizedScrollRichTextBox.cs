using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace Welnetix.Administrator.Panels
{
    /// <summary>
    /// Rich text box that repeats each vertical scroll message to every registered peer.
    /// </summary>
    [ToolboxItem(false)]
    public class SynchronizedScrollRichTextBox : RichTextBox
    {
        private List<SynchronizedScrollRichTextBox> peers = new List<SynchronizedScrollRichTextBox>();

        public const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Peers are one-way: each box has to be added to the other's list to scroll both ways.
        /// </summary>
        public void AddPeer(SynchronizedScrollRichTextBox peer)
        {
            this.peers.Add(peer);
        }

        // Catchup from other Rich-TextBox
        private void DirectWndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // This fixes the bug if "AutoWordSelection" is enabled and the two RichTextBoxex are synchronized,
            // that the left RichTextBox automatically selects a whole word after scrolling
            if (!this.AutoWordSelection)
            {
                // Setting the property on and off again after the handle exists is what clears the
                // word selection, so both assignments are needed.
                this.AutoWordSelection = true;
                this.AutoWordSelection = false;
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_VSCROLL)
            {
                // Each time this RichTextBox scrolls, the peer(s) also scroll
                foreach (SynchronizedScrollRichTextBox peer in this.peers)
                {
                    // The message is re-addressed to the peer's handle with the same scroll
                    // parameters.
                    Message m2 = Message.Create(peer.Handle, m.Msg, m.WParam, m.LParam);
                    peer.DirectWndProc(ref m2);
                }
            }

            base.WndProc(ref m);
        }
    }
}
