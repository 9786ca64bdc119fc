using System;

namespace Welnetix.Metadata
{
    public partial class SampleData
    {
        public byte[] NativeData;

        public SampleDataType DataType;

        // first row might be header info
        public Boolean HeaderRow;

        // dataset contains single or double quotes
        public Boolean Quotes;

        // dataset contains empty or nothing
        // values
        public Boolean Nulls;

        public String ColumnSeparator;

        public String RecordSeparator;

        public String EscapeString;

        // count of the columns
        public Int32 ColumnCount;

        public String[] ColumnNames;

        public OdxColumnDatatype[] ColumnDatatypes;

        // count of rows
        public Int32 RowCount;

        // two-dimentional array of the columns and rows
        public String[,] RowData;

        public SampleData()
        {
            Init();
        }

        /// <summary>
        /// Only the format, flags and separator strings get defaults here; the bytes, column names,
        /// types and row data stay null and both counts stay zero until something sets them.
        /// </summary>
        private void Init()
        {
            this.DataType = SampleDataType.Unknown;
            // The escape and separator strings start empty rather than null.
            this.EscapeString = String.Empty;
            this.RecordSeparator = String.Empty;
            this.ColumnSeparator = String.Empty;
            this.Nulls = false;
            this.Quotes = false;
            this.HeaderRow = false;
        }
    }
}
