using System.Drawing;

namespace Welnetix.Administrator.Utilities.Properties
{
    /// <summary>
    /// Images of the utilities: blank placeholders of their size (no image of the product ships).
    /// </summary>
    internal static class Resources
    {
        static Bitmap Blank(int width = 16, int height = 16) { return new Bitmap(width, height); }

        internal static Bitmap error { get { return Blank(32, 32); } }
        internal static Bitmap folder { get { return Blank(); } }
        internal static Bitmap information { get { return Blank(32, 32); } }
        internal static Bitmap question { get { return Blank(32, 32); } }
        internal static Bitmap spinner { get { return Blank(18, 18); } }
        internal static Bitmap WizardBanner { get { return Blank(500, 60); } }
    }
}
