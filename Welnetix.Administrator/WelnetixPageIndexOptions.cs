using System;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The options of a column's index (case, keywording, proximity, bitmap, standalone, excluded,
    /// phonetic), a popup of the columns grid's index-options cell.
    /// </summary>
    internal class WelnetixPageIndexOptions : WelnetixPopupPage
    {
        public WelnetixPageIndexOptions(WelnetixIndexOptions options)
        {
            AddOptions(this, options);
            options.DataChanged += (s, a) => OnDataChanged();
        }

        internal static void AddOptions(WelnetixPopupPage page, WelnetixIndexOptions options)
        {
            string[] names = { "Case Insensitive", "Keywording", "Proximity", "Bitmap", "Standalone", "Excluded", "Phonetic" };
            CheckBox[] boxes = Array.ConvertAll(names, n => page.AddCheck(n, false, null));
            options.BindOptions(boxes[0], boxes[1], boxes[2], boxes[3], boxes[4], boxes[5], boxes[6]);
        }
    }
}
