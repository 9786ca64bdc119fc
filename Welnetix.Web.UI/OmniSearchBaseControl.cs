/*
 * Abstract base for the search controls that a composite search builds: Create returns the web
 * control for one configured control, and the virtual hooks supply this control's criteria, row
 * counts and event reactions. The hooks default to no criteria (null), an unknown count (-1), user
 * input present (true) and no-op event handlers. Several pieces of state are created lazily and
 * then reused: the per-control data on the first access to CriteriaColumn or NumericCriteria, the
 * unique ID on the first GetUniqueID call, and the help link on the first CreateHelpLink call.
 * CreateLabels is a static helper that wraps a control in a table and places label cells around
 * it.
 */
using System;
using System.Data.Odbc;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Welnetix.Web.UI
{
    [Serializable()]
    public abstract class OmniSearchBaseControl
    {
        #region Abstract Methods

        /// <summary>
        /// Builds and returns the web control for this search control within the given panel and
        /// configuration entry; every concrete control must supply it.
        /// </summary>
        public abstract Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control);

        #endregion
        //-----------------------------------------------------------------------------------
        #region Variables

        protected OmniSearchControlData _controlData;

        protected string _booleanOperator = null;

        protected string _controlID = null;

        protected OmniSearchLink _helpLink = null;

        #endregion
        //-----------------------------------------------------------------------------------
        #region Properties

        public OmniSearchControlData Data { get { return _controlData; } set { _controlData = value; } }

        /// <summary>
        /// Creates the data object on first use, so CriteriaColumn and NumericCriteria can be set
        /// without a null check; the public Data getter can still return null until one of them is
        /// touched.
        /// </summary>
        private OmniSearchControlData ControlData
        {
            get
            {
                if (_controlData == null)
                    _controlData = new OmniSearchControlData();

                return _controlData;
            }
        }

        protected string CriteriaColumn
        {
            get { return ControlData.CriteriaColumn; }
            set { ControlData.CriteriaColumn = value; }
        }

        protected bool NumericCriteria
        {
            get { return ControlData.NumericCriteria; }
            set { ControlData.NumericCriteria = value; }
        }


        protected internal string BooleanOperator { get { return _booleanOperator; } }

        #endregion
        //-----------------------------------------------------------------------------------
        #region Utility Methods

        public virtual string GetCriteria(OmniSearchData compositeData, OmniSearchBaseControl caller)
        {
            // The default adds no condition to the composite criteria.
            return null;
        }

        public virtual string GetTargetCriteria(string sourceCriteria, OmniSearchBaseControl caller, bool useAndOperator)
        {
            return null;
        }

        /// <summary>
        /// Returns -1 when no count is available, the same value OmniSearchSlider.CalculateCount
        /// returns when it cannot produce a count.
        /// </summary>
        public virtual long GetRowCount(OmniSearchData compositeData, controlsTypeControl control) { return -1; }

        public virtual long GetTargetRowCount(string sourceCriteria) { return -1; }

        public virtual bool HasUserInput(OmniSearchData compositeData) { return true; }

        public virtual void ResetSearch() { }

        public virtual void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) { }

        public virtual void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control) { }

        public virtual void OnSelectAllClicked(object sender, OmniSearchEventArgs e) { }
        public virtual void OnSelectNoneClicked(object sender, OmniSearchEventArgs e) { }
        public virtual void OnSelectInvertClicked(object sender, OmniSearchEventArgs e) { }

        public virtual void OnIncludeClicked(object sender, OmniSearchEventArgs e) { }

        /// <summary>
        /// Char counts as numeric here. Type.GetTypeCode returns Empty for null and Object for
        /// Nullable types, so both give false, while an enum reports its underlying integer code
        /// and gives true.
        /// </summary>
        public static bool IsNumericType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// The first call fixes the ID from compositeData.UniqueControlID, and later calls return
        /// that cached value whatever compositeData is passed, so the control keeps one ID for the
        /// life of this instance.
        /// </summary>
        protected internal string GetUniqueID(OmniSearchData compositeData)
        {
            if (_controlID == null)
                _controlID = compositeData.UniqueControlID;
            return _controlID;
        }

        /// <summary>
        /// Reuses one OmniSearchLink per control and wires its click to the configuration entry's
        /// OnShowHelpClicked handler.
        /// </summary>
        protected LinkButton CreateHelpLink(OmniSearchData compositeData, controlsTypeControl control)
        {
            if (_helpLink == null)
                _helpLink = new OmniSearchLink();

            return _helpLink.Create(
                compositeData,
                "Help",
                new OmniSearchDelegate(control.OnShowHelpClicked));
        }

        protected static System.Web.UI.HtmlControls.HtmlTable CreateLabels(labelType[] labels, Control control)
        {
            return CreateLabels(labels, control, null);
        }

        /// <summary>
        /// The control starts alone in cell (0,0), and toRow and toCol track where it sits as rows
        /// and columns are inserted around it. For example, LEFT then TOP gives row 0 as [empty,
        /// TOP] and row 1 as [LEFT, control]. Labels with the same location share one cell, and
        /// their text is appended in order. cssClass is applied only to label cells, never to the
        /// control's cell.
        /// </summary>
        protected static System.Web.UI.HtmlControls.HtmlTable CreateLabels(labelType[] labels, Control control, string cssClass)
        {
            // Create result table

            System.Web.UI.HtmlControls.HtmlTable ret = new System.Web.UI.HtmlControls.HtmlTable();
            ret.Rows.Add(new System.Web.UI.HtmlControls.HtmlTableRow());
            ret.Rows[0].Cells.Add(new System.Web.UI.HtmlControls.HtmlTableCell());
            ret.Rows[0].Cells[0].Controls.Add(control);

            // Determine needed position changes

            int toRow = 0;
            int toCol = 0;

            foreach (labelType label in labels)
            {
                // Writes the default back into the caller's label object, not only into a local
                // value.
                if (!label.locationSpecified)
                    label.location = locationType.LEFT;

                // Add Cells to accomodate request

                System.Web.UI.HtmlControls.HtmlTableCell labelCell = null;

                switch (label.location)
                {
                    case locationType.LEFT:
                        // The first LEFT label inserts a cell at the start of every row, which
                        // moves the control to column 1. Later LEFT labels reuse that column.
                        if (toCol == 0)
                        {
                            for (int i = 0; i < ret.Rows.Count; i++)
                                ret.Rows[i].Cells.Insert(0, new System.Web.UI.HtmlControls.HtmlTableCell());
                            toCol = 1;
                        }

                        labelCell = ret.Rows[toRow].Cells[0];
                        break;

                    case locationType.TOP:
                        // The new top row gets as many cells as the control's row now has, so the
                        // columns stay aligned.
                        if (toRow == 0)
                        {
                            ret.Rows.Insert(0, new System.Web.UI.HtmlControls.HtmlTableRow());

                            for (int i = 0; i < ret.Rows[1].Cells.Count; i++)
                                ret.Rows[0].Cells.Add(new System.Web.UI.HtmlControls.HtmlTableCell());

                            toRow = 1;
                        }

                        labelCell = ret.Rows[0].Cells[toCol];
                        break;

                    case locationType.RIGHT:
                        // A column is added to every row only when the control is in the last
                        // column. Otherwise the existing cell to its right is used.
                        if ((toCol + 1) == ret.Rows[toRow].Cells.Count)
                        {
                            for (int i = 0; i < ret.Rows.Count; i++)
                                ret.Rows[i].Cells.Add(new System.Web.UI.HtmlControls.HtmlTableCell());
                        }

                        labelCell = ret.Rows[toRow].Cells[toCol + 1];
                        break;

                    case locationType.BOTTOM:
                        // A row is added only when the control is in the last row, and it is sized
                        // to the control's row.
                        if ((toRow + 1) == ret.Rows.Count)
                        {
                            ret.Rows.Add(new System.Web.UI.HtmlControls.HtmlTableRow());

                            for (int i = 0; i < ret.Rows[toRow].Cells.Count; i++)
                                ret.Rows[toRow + 1].Cells.Add(new System.Web.UI.HtmlControls.HtmlTableCell());
                        }

                        labelCell = ret.Rows[toRow + 1].Cells[toCol];
                        break;
                }

                // Stays null only when the location is none of the four handled values, and such a
                // label is skipped.
                if (labelCell != null)
                {
                    labelCell.Controls.Add(new LiteralControl(label.text.Text));

                    if (label.widthSpecified)
                        labelCell.Width = label.width.ToString();

                    if (cssClass != null)
                        labelCell.Attributes["class"] = cssClass;
                }
            }

            return ret;
        }

        #endregion
    }

}
