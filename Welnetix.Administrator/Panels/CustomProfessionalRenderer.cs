/*
 * Toolstrip renderer that paints with the flat color table above and turns off rounded edges, so
 * strips are drawn with square corners.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class CustomProfessionalRenderer : ToolStripProfessionalRenderer
    {
        
        public CustomProfessionalRenderer() 
            : base(new CustomProfessionalColorTable()) 
        { 
            this.RoundedEdges = false; 
        }
    }
}
