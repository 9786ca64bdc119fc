/*
 * Professional color table that draws the menu strip background flat, because both gradient ends
 * return the same system control color.
 */
using System.ComponentModel;
using System.Drawing;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class CustomProfessionalColorTable : System.Windows.Forms.ProfessionalColorTable
    {
        public override Color MenuStripGradientBegin { get { return SystemColors.Control; } }
        public override Color MenuStripGradientEnd { get { return SystemColors.Control; } }
    }
}
