/*
 * Wraps a metadata column for a search-building UI. The constructor works out three values from
 * the column: a display caption from its name, a default control type from its cardinality, and a
 * lowercase index-type label. Selected, CurrentType, Node and TableProperty are plain slots that
 * callers fill, and TableProperty links back to the owning table wrapper. Equality by column name
 * and the fixed ControlTypes list let these objects be used in pickers and lists.
 */
namespace Welnetix.OmniSearch.Windows
{
    using Welnetix.Metadata;
    using Welnetix.OmniSearch.Configuration;
    using System;

    public class ColumnProperty
    {
        #region Locals

        private TableProperty _tableProperty;
        private bool _selected;
        private OdxColumn _column;
        private string _text;
        private ControlType _controlType;
        private ControlType _currentType;
        private nodesTypeNode _node;
        private string _index;

        #endregion
        #region Properties

        public TableProperty TableProperty
        {
            get
            {
                return _tableProperty;
            }
            set
            {
                _tableProperty = value;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public OdxColumn Column
        {
            get
            {
                return _column;
            }
            set
            {
                _column = value;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public ControlType ControlType
        {
            get
            {
                return _controlType;
            }
            set
            {
                _controlType = value;
            }
        }

        public ControlType CurrentType
        {
            get
            {
                return _currentType;
            }
            set
            {
                _currentType = value;
            }
        }

        public nodesTypeNode Node
        {
            get
            {
                return _node;
            }
            set
            {
                _node = value;
            }
        }

        public string Index
        {
            get
            {
                return _index;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Shows the raw column name in list controls and falls back to an empty string when the
        /// name is null; Column itself must already be set.
        /// </summary>
        public override string ToString()
        {
            return _column.Name ?? string.Empty;
        }

        /// <summary>
        /// Lowercases the whole string, turns each underscore into a space and capitalizes the
        /// first letter at the start and after each underscore. For example "ORDER_DATE" becomes
        /// "order_date" and then "Order Date", and "A__B" gives "A  B". A null source throws on
        /// ToLower.
        /// </summary>
        public static string ProperCase(string source)
        {
            char[] chars;
            bool upper;

            chars = source.ToLower().ToCharArray();
            upper = true;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '_')
                {
                    chars[i] = ' ';
                    upper = true;
                }
                else if (upper)
                {
                    chars[i] = char.ToUpper(chars[i]);
                    upper = false;
                }
            }

            return new string(chars);
        }

        #endregion
        #region Constructors

        public ColumnProperty(OdxColumn column)
        {
            this.Column = column;
            this.Text = ColumnProperty.ProperCase(column.Name);
            // Columns with 1 to 99 distinct values default to a drop-down list. Zero, negative
            // values and 100 or more fall back to a text box, so cardinality 100 gives TextBox.
            this.ControlType = (column.Cardinality > 0 && column.Cardinality < 100) ? ControlType.DropDownList : ControlType.TextBox;
            // Index stays null for unindexed columns; otherwise it holds the index type's enum
            // name in lowercase.
            if (column.Index != null)
            {
                _index = column.Index.Type.ToString().ToLower();
            }
        }

        #endregion
        #region Object Members

        /// <summary>
        /// Matches on column name alone, so wrappers of two same-named columns compare equal; prop
        /// must not be null. This overloads object.Equals rather than overriding it, so only calls
        /// typed as ColumnProperty reach it.
        /// </summary>
        public bool Equals(ColumnProperty prop)
        {
            return prop.Column.Name == this.Column.Name;
        }

        /// <summary>
        /// Builds a new five-entry array on every read, so a caller that changes its copy does not
        /// affect other callers.
        /// </summary>
        public static ControlType[] ControlTypes
        {
            get
            {
                return new ControlType[] {
                    ControlType.DropDownList,
                    ControlType.CheckBoxList,
                    ControlType.RangeSlider,
                    ControlType.Slider,
                    ControlType.TextBox
                };
            }
        }

        #endregion
    }
}
