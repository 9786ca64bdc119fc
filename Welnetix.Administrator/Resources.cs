/*
 * Loads the project's embedded bitmaps into static fields, with one background color made
 * transparent in each, and provides a helper that paints a button's image with a vertical
 * two-color gradient. The fields are set when the class is first used, in declaration order, each
 * through MakeTransparent.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Welnetix.Administrator
{
    internal static class WelnetixResources
    {
        /// <summary>
        /// The key color differs by image: ten of these drop white, while closecur, delete,
        /// explorerCollapse and explorerExpand drop black.
        /// </summary>
        public static Bitmap arrowLeft = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.arrowLeft, Color.White);
        public static Bitmap arrowRight = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.arrowRight, Color.White);
        public static Bitmap check = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.check, Color.White);
        public static Bitmap circle = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.circle, Color.White);
        public static Bitmap close = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.close, Color.White);
        public static Bitmap closecur = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.closecur, Color.Black);
        public static Bitmap delete = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.delete, Color.Black);
        public static Bitmap minus = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.minus, Color.White);
        public static Bitmap plus = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.plus, Color.White);
        public static Bitmap checkmark = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.checkmark, Color.White);
        public static Bitmap error = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.error, Color.White);
        public static Bitmap explorerCollapse = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.explorerCollapse, Color.Black);
        public static Bitmap explorerExpand = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.explorerExpand, Color.Black);
        public static Bitmap environment = MakeTransparent(global::Welnetix.Administrator.Properties.Resources.environment, Color.White);

        // Summary:
        //      fills the button's image with a vertical gradient
        //      the color1 parameter is going to be the first color
        //      color2 will be the second color
        // Parameters:
        //     button: Button Control
        //     color1: Color
        //     color2: Color
        public static void SetButtonBackgroundColor(Button button, Color color1, Color color2)
        {
            // The bitmap takes the button's size at call time, so a later resize is not covered. A
            // zero width or height makes this constructor throw.
            Bitmap bmp = new Bitmap(button.Width, button.Height);

            using (Graphics graph = Graphics.FromImage(bmp))
            {
                Rectangle ImageSize = new Rectangle(0, 0, bmp.Width, bmp.Height);
                // In vertical mode color1 sits at the top edge and color2 at the bottom. For a
                // 100-pixel-tall button, row 50 shows roughly an even blend of the two.
                using (LinearGradientBrush brush = new LinearGradientBrush(ImageSize, color1, color2, LinearGradientMode.Vertical))
                {
                    graph.FillRectangle(brush, ImageSize);
                }
            }
            // The bitmap is not disposed here because the button keeps drawing it. Each call
            // replaces the button's previous image.
            button.Image = (Image)bmp;
        }

        private static Bitmap MakeTransparent(Bitmap bm, Color color)
        {
            // Changes the passed bitmap in place and returns that same object rather than a copy.
            bm.MakeTransparent(color);
            return bm;
        }
    }
}
