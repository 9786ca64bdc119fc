/*
 * Table layout panel with double buffering turned on at construction, and hidden from the designer
 * toolbox.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class BufferedTableLayoutPanel : TableLayoutPanel
    {
        public BufferedTableLayoutPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
