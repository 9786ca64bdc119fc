/*
 * Every image property builds a new Bitmap through one helper, so each read returns a separate
 * object that the caller owns and must dispose. WelnetixResources relies on this: it makes a
 * colour transparent on the instance it gets, and later reads of the same property are unaffected.
 */
using System.Drawing;

namespace Welnetix.Administrator.Properties
{
    /// <summary>
    /// The program's images. No image of the product ships with the sources: each is a blank
    /// placeholder of its size, made anew on every read as a designer resource would be (nodes
    /// dispose of their own image).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Defaults give 16 by 16; the Bitmap constructor throws on a zero or negative size.
        /// </summary>
        static Bitmap Blank(int width = 16, int height = 16) { return new Bitmap(width, height); }

        /// <summary>
        /// These are getters, not cached fields, so two reads of one name return two distinct
        /// bitmaps that are not equal by reference.
        /// </summary>
        internal static Bitmap arrowLeft { get { return Blank(); } }
        internal static Bitmap arrowRight { get { return Blank(); } }
        internal static Bitmap check { get { return Blank(); } }
        internal static Bitmap checkmark { get { return Blank(); } }
        internal static Bitmap circle { get { return Blank(); } }
        internal static Bitmap close { get { return Blank(); } }
        internal static Bitmap closecur { get { return Blank(); } }
        internal static Bitmap database { get { return Blank(); } }
        internal static Bitmap defIcon { get { return Blank(); } }
        internal static Bitmap delete { get { return Blank(); } }
        internal static Bitmap edit { get { return Blank(); } }
        internal static Bitmap envicon { get { return Blank(); } }
        internal static Bitmap environment { get { return Blank(); } }
        internal static Bitmap envoffline { get { return Blank(); } }
        internal static Bitmap error { get { return Blank(); } }
        internal static Bitmap explorerCollapse { get { return Blank(); } }
        internal static Bitmap explorerExpand { get { return Blank(); } }
        internal static Bitmap fileSave { get { return Blank(); } }
        internal static Bitmap folder { get { return Blank(); } }
        internal static Bitmap host { get { return Blank(); } }
        internal static Bitmap hosticon { get { return Blank(); } }
        internal static Bitmap hostoffline { get { return Blank(); } }
        /// <summary>
        /// Only minus and plus (9 by 9) and WizardBanner (500 by 60) differ from the default size.
        /// </summary>
        internal static Bitmap minus { get { return Blank(9, 9); } }
        internal static Bitmap plus { get { return Blank(9, 9); } }
        internal static Bitmap progress { get { return Blank(); } }
        internal static Bitmap queryicon { get { return Blank(); } }
        internal static Bitmap table { get { return Blank(); } }
        internal static Bitmap WizardBanner { get { return Blank(500, 60); } }
        /// <summary>
        /// The icon comes from a fresh 16 by 16 bitmap through an icon handle, so each read also
        /// makes a new Icon.
        /// </summary>
        internal static Icon odxnet { get { return Icon.FromHandle(Blank().GetHicon()); } }
    }
}
