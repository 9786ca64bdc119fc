/*
 * Builds a small progress view once, in the constructor: an auto-sized one-column table with an
 * image cell above a centered text cell. It starts hidden, with no image and a single-space label.
 * CreateRuntimeControl returns that same table on every call and ignores its arguments, so only
 * one parent can host it at a time. The progress settings passed in are kept in _data.
 */
namespace Welnetix.OmniSearch.Windows
{
    using Welnetix.OmniSearch.Configuration;
    using System.Windows.Forms;
    using System.Drawing;

    internal class OmniSearchProgress : IOmniSearchProgress
    {
        #region Locals

        private progressType _data;
        private PictureBox _picture;
        private OmniSearchLiteral _label;
        private TableLayoutPanel _content;

        #endregion
        #region Constructors

        public OmniSearchProgress(progressType progress)
        {
            _data = progress;
            _content = new TableLayoutPanel();
            _content.Dock = DockStyle.None;
            // With no dock and no anchor, the table keeps its relative place, not an edge, as its
            // container resizes.
            _content.Anchor = AnchorStyles.None;
            _content.AutoSize = true;
            _content.ColumnCount = 1;
            _content.RowCount = 2;
            _picture = new PictureBox();
            _picture.Dock = DockStyle.Fill;
            _picture.SizeMode = PictureBoxSizeMode.CenterImage;
            _picture.Margin = Padding.Empty;
            _picture.Image = null;
            _label = new OmniSearchLiteral(" ", true);
            _label.TextAlign = ContentAlignment.MiddleCenter;
            _label.Margin = Padding.Empty;
            _content.Controls.Add(_picture, 0, 0);
            _content.Controls.Add(_label, 0, 1);
            _content.Visible = false;
        }

        #endregion
        #region IOmniSearchProgress Members

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            return _content;
        }

        #endregion
    }
}
