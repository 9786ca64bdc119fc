namespace Welnetix.OmniSearch.Configuration
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "OmniSearch")]
    public class controlViewType
    {
        private contentType contentField;
        private labelType insideCountLabelField;
        private labelType outsideCountLabelField;
        private initialValuesType initialValuesField;
        private bool initialValuesFieldSpecified;
        private bool selectAllButtonField;
        private bool selectAllButtonFieldSpecified;
        private bool clearAllButtonField;
        private bool clearAllButtonFieldSpecified;
        private bool invertButtonField;
        private bool invertButtonFieldSpecified;
        private bool fileInputField;
        private bool fileInputFieldSpecified;
        private int numberOfColumnsField;
        private bool numberOfColumnsFieldSpecified;
        private int maxColumnsField;
        private bool maxColumnsFieldSpecified;
        private int initialRowsField;
        private bool initialRowsFieldSpecified;
        private pagingType pagingField;
        public contentType content
        {
            get
            {
                return contentField;
            }
            set
            {
                contentField = value;
            }
        }
        public labelType insideCountLabel
        {
            get
            {
                return insideCountLabelField;
            }
            set
            {
                insideCountLabelField = value;
            }
        }
        public labelType outsideCountLabel
        {
            get
            {
                return outsideCountLabelField;
            }
            set
            {
                outsideCountLabelField = value;
            }
        }
        public initialValuesType initialValues
        {
            get
            {
                return initialValuesField;
            }
            set
            {
                initialValuesField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool initialValuesSpecified
        {
            get
            {
                return initialValuesFieldSpecified;
            }
            set
            {
                initialValuesFieldSpecified = value;
            }
        }
        public bool selectAllButton
        {
            get
            {
                return selectAllButtonField;
            }
            set
            {
                selectAllButtonField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool selectAllButtonSpecified
        {
            get
            {
                return selectAllButtonFieldSpecified;
            }
            set
            {
                selectAllButtonFieldSpecified = value;
            }
        }
        public bool clearAllButton
        {
            get
            {
                return clearAllButtonField;
            }
            set
            {
                clearAllButtonField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool clearAllButtonSpecified
        {
            get
            {
                return clearAllButtonFieldSpecified;
            }
            set
            {
                clearAllButtonFieldSpecified = value;
            }
        }
        public bool invertButton
        {
            get
            {
                return invertButtonField;
            }
            set
            {
                invertButtonField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool invertButtonSpecified
        {
            get
            {
                return invertButtonFieldSpecified;
            }
            set
            {
                invertButtonFieldSpecified = value;
            }
        }
        public bool fileInput
        {
            get
            {
                return fileInputField;
            }
            set
            {
                fileInputField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool fileInputSpecified
        {
            get
            {
                return fileInputFieldSpecified;
            }
            set
            {
                fileInputFieldSpecified = value;
            }
        }
        public int numberOfColumns
        {
            get
            {
                return numberOfColumnsField;
            }
            set
            {
                numberOfColumnsField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool numberOfColumnsSpecified
        {
            get
            {
                return numberOfColumnsFieldSpecified;
            }
            set
            {
                numberOfColumnsFieldSpecified = value;
            }
        }
        public int maxColumns
        {
            get
            {
                return maxColumnsField;
            }
            set
            {
                maxColumnsField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool maxColumnsSpecified
        {
            get
            {
                return maxColumnsFieldSpecified;
            }
            set
            {
                maxColumnsFieldSpecified = value;
            }
        }
        public int initialRows
        {
            get
            {
                return initialRowsField;
            }
            set
            {
                initialRowsField = value;
            }
        }
        [XmlIgnoreAttribute()]
        public bool initialRowsSpecified
        {
            get
            {
                return initialRowsFieldSpecified;
            }
            set
            {
                initialRowsFieldSpecified = value;
            }
        }
        public pagingType paging
        {
            get
            {
                return pagingField;
            }
            set
            {
                pagingField = value;
            }
        }

        public bool CheckAllValues { get { return !initialValuesSpecified || initialValues == initialValuesType.CHECKALL; } }

        public int DefaultNumberOfColumns { set { if (!numberOfColumnsSpecified) { if (!initialRowsSpecified || !maxColumnsSpecified) { numberOfColumns = value; } } } }

        public object CreateLinks(OmniSearchData compositeData, OmniSearchControlItem control)
        {
            Initialize(compositeData);
            return _view.CreateLinks(compositeData, control);
        }

        public object CreateInsideCountLabel(OmniSearchData compositeData)
        {
            Initialize(compositeData);
            return _view.CreateLabel(insideCountLabel);
        }

        public object CreateOutsideCountLabel(OmniSearchData compositeData)
        {
            Initialize(compositeData);
            return _view.CreateLabel(outsideCountLabel);
        }

        public bool LinkClicked(object sender) { return _view != null && _view.LinkClicked(sender); }

        public void CalcSize(int itemCount, out int colCount, out int rowCount)
        {
            if (numberOfColumnsSpecified && numberOfColumns <= 0)
            {
                throw new System.Exception("Invalid numberOfColumns number");
            }
            if (initialRowsSpecified && initialRows <= 0)
            {
                throw new System.Exception("Invalid initialRows number");
            }
            if (maxColumnsSpecified && maxColumns <= 0)
            {
                throw new System.Exception("Invalid maxColumns number");
            }
            if (numberOfColumns != 0)
            {
                colCount = numberOfColumns;
            }
            else if (initialRows != 0 && maxColumns != 0)
            {
                if (itemCount > initialRows)
                {
                    colCount = itemCount / initialRows;
                    if (colCount * initialRows < itemCount)          // do we have any remainders?
                    {
                        colCount++;
                    }
                    if (colCount > maxColumns)
                    {
                        colCount = maxColumns;
                    }
                }
                else
                {
                    colCount = 1;
                }
            }
            else
            {
                colCount = 1;
                if (itemCount > 15)
                {
                    colCount = itemCount / 15;
                    if (colCount == 1)
                    {
                        colCount++;
                    }
                }
                if (colCount > 5)
                {
                    colCount = 5;
                }
            }
            rowCount = itemCount / colCount;
            while (rowCount * colCount < itemCount)          // do we have any remainders?
            {
                rowCount++;
            }
        }

        protected IOmniSearchControlView _view;

        private void Initialize(OmniSearchData compositeData)
        {
            if (_view == null)
            {
                _view = compositeData.View.CreateControlView(this);
            }
        }
    }
}
