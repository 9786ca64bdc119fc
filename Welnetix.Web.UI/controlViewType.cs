/*
 * Holds the XML settings for a check box list view, along with helpers the list control calls.
 * CreateLinks builds a cell of Select All, Clear All and Invert links wired to the control's
 * handlers, and LinkClicked recognises those same links by their IDs. CalcSize works out the grid
 * of columns and rows, and the count label properties build right-aligned cells from labelType
 * text.
 */
namespace Welnetix.Web.UI {
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Xml.Serialization;

    /// <summary>
    /// Layout of a check box list (columns and rows) and its Select All / Clear All / Invert links
    /// and count headers.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="OmniSearch")]
    public class controlViewType {

        public contentType content { get; set; }
        public labelType insideCountLabel { get; set; }
        public labelType outsideCountLabel { get; set; }
        public initialValuesType initialValues { get; set; }
        [XmlIgnore()]
        public bool initialValuesSpecified { get; set; }
        public bool selectAllButton { get; set; }
        public bool clearAllButton { get; set; }
        public bool invertButton { get; set; }
        public int numberOfColumns { get; set; }
        [XmlIgnore()]
        public bool numberOfColumnsSpecified { get; set; }
        public int maxColumns { get; set; }
        [XmlIgnore()]
        public bool maxColumnsSpecified { get; set; }
        public int initialRows { get; set; }
        [XmlIgnore()]
        public bool initialRowsSpecified { get; set; }

        // Created once per view, so the IDs LinkClicked compares against stay the same between requests.
        private OmniSearchLink _selectAllLink = new OmniSearchLink();
        private OmniSearchLink _clearAllLink = new OmniSearchLink();
        private OmniSearchLink _invertLink = new OmniSearchLink();

        /// <summary>
        /// True when initialValues is absent or is CHECKALL.
        /// </summary>
        public bool CheckAllValues { get { return !initialValuesSpecified || initialValues == initialValuesType.CHECKALL; } }

        /// <summary>
        /// This write-only setter applies only when numberOfColumns is unspecified and initialRows
        /// and maxColumns are not both specified. It sets numberOfColumns without setting its
        /// Specified flag, and CalcSize still sees it because CalcSize tests numberOfColumns != 0.
        /// </summary>
        public int DefaultNumberOfColumns { set { if (!numberOfColumnsSpecified && (!initialRowsSpecified || !maxColumnsSpecified)) { numberOfColumns = value; } } }

        /// <summary>
        /// Each read builds a new cell, or returns null when no label text is set.
        /// </summary>
        public HtmlTableCell InsideCountLabel { get { return CreateLabel(insideCountLabel); } }

        public HtmlTableCell OutsideCountLabel { get { return CreateLabel(outsideCountLabel); } }

        /// <summary>
        /// The cell holding the configured links, or null when none is configured.
        /// </summary>
        public HtmlTableCell CreateLinks(OmniSearchData compositeData, OmniSearchBaseControl control) {
            HtmlTableCell links = new HtmlTableCell();
            if (selectAllButton) {
                links.Controls.Add(_selectAllLink.Create(compositeData, "Select All", new OmniSearchDelegate(control.OnSelectAllClicked)));
            }
            if (clearAllButton) {
                links.Controls.Add(_clearAllLink.Create(compositeData, "Clear All", new OmniSearchDelegate(control.OnSelectNoneClicked)));
            }
            if (invertButton) {
                links.Controls.Add(_invertLink.Create(compositeData, "Invert", new OmniSearchDelegate(control.OnSelectInvertClicked)));
            }
            // When no link is configured, the method returns null rather than an empty cell, so
            // callers must test for null.
            if (links.Controls.Count == 0) {
                return null;
            }
            links.Align = "center";
            return links;
        }

        public bool LinkClicked(object sender) {
            System.Web.UI.WebControls.LinkButton link = sender as System.Web.UI.WebControls.LinkButton;
            // Any sender that is not a LinkButton returns false.
            return link != null && (link.ID == _selectAllLink.ID || link.ID == _clearAllLink.ID || link.ID == _invertLink.ID);
        }

        /// <summary>
        /// Columns come from numberOfColumns, else from initialRows up to maxColumns, else one
        /// column per 15 items (at most 5); rows are what the columns need.
        /// </summary>
        public void CalcSize(int itemCount, out int colCount, out int rowCount) {
            // Only values marked as specified are checked; an unspecified zero means the setting
            // is not set.
            if ((numberOfColumnsSpecified && numberOfColumns <= 0) || (initialRowsSpecified && initialRows <= 0) || (maxColumnsSpecified && maxColumns <= 0)) {
                throw new System.Exception("Invalid numberOfColumns, initialRows or maxColumns number");
            }
            // A nonzero numberOfColumns wins, including one set through DefaultNumberOfColumns.
            if (numberOfColumns != 0) {
                colCount = numberOfColumns;
            }
            else if (initialRows != 0 && maxColumns != 0) {
                // This is ceiling division capped at maxColumns: 40 items with initialRows 10 and
                // maxColumns 3 give 4 columns, capped to 3. Zero items still give 1 column.
                colCount = System.Math.Min(System.Math.Max(1, (itemCount + initialRows - 1) / initialRows), maxColumns);
            }
            else {
                // 15 items or fewer give 1 column, 16 give 2, 60 give 4, and 100 give 6, capped to
                // 5.
                colCount = itemCount > 15 ? System.Math.Min(System.Math.Max(2, itemCount / 15), 5) : 1;
            }
            // Ceiling division: 40 items in 3 columns need 14 rows, and 0 items need 0 rows.
            rowCount = (itemCount + colCount - 1) / colCount;
        }

        private static HtmlTableCell CreateLabel(labelType label) {
            if (label == null || label.text == null) {
                return null;
            }
            HtmlTableCell cell = new HtmlTableCell();
            cell.Controls.Add(new LiteralControl(label.text.Text));
            cell.Align = "right";
            return cell;
        }
    }
}
