/*
 * Holds static OdxEnum tables that link schema enums (database type and subtype, datatype, column
 * usage, table type, index maintenance, table constraint) to text labels or numeric codes, plus
 * helpers for datatype strings. ParseDatatype splits text such as "VARCHAR(32)" into a
 * datatypeType and a length. It resolves the name through the DatatypeType table and uses
 * GetDefaultDatatypeLength when no size is written. IsDatatypeLengthRequired picks out the text,
 * CLOB and BLOB types. The tables are static field initializers, so they are built once for the
 * class and shared by every caller.
 */
using System;

namespace Welnetix.OmniAccess.EA {
    public static class OdxEA {
		/// <summary>
		/// Pairs each database type member with a text label; members not listed have no entry in
		/// this table.
		/// </summary>
		public static OdxEnum DatabaseType = new OdxEnum(typeof(databaseTypeType),
												new object[,] {{databaseTypeType.FLATFILE, "Flat File"},
															   {databaseTypeType.ORACLE, "Oracle"},
															   {databaseTypeType.SQLSERVER, "SQL Server"}});

		/// <summary>
		/// ORACLE and SQLSERVER appear here as well as in DatabaseType, but as members of a
		/// different enum, so the two tables do not collide.
		/// </summary>
		public static OdxEnum DatabaseSubtype = new OdxEnum(typeof(databaseSubtypeType),
												new object[,] {{databaseSubtypeType.ACCESS, "Access"},
															   {databaseSubtypeType.MYSQL, "MySQL"},
															   {databaseSubtypeType.ORACLE, "Oracle"},
															   {databaseSubtypeType.SQLSERVER, "SQL Server"}});
        
        /// <summary>
        /// Each datatype gets a numeric code in place of a label. The hundreds digit groups the
        /// family: 1xx text, 3xx signed integers, 4xx unsigned integers, 10xx dates. The x99 values
        /// are the WELNETIX variants. Codes must stay unique per type.
        /// </summary>
        public static OdxEnum DatatypeType = new OdxEnum(typeof(datatypeType), null,
		    new object[,] {{datatypeType.ANSIDATE,       1000},
		                   {datatypeType.ANSIDATETIME,   1200},
		                   {datatypeType.ANSITIME,       1100},
		                   {datatypeType.ASCIIDATE,      1008},
		                   {datatypeType.BIGINT,         303},
		                   {datatypeType.BLOB,           1900},
		                   {datatypeType.CDATETIME,      1205},
		                   {datatypeType.CHARACTER,      100},
		                   {datatypeType.CLOB,           1800},
		                   {datatypeType.CSTRING,        201},
		                   {datatypeType.DOUBLE,         605},
		                   {datatypeType.FLOAT,          600},
		                   {datatypeType.INTEGER,        300},
		                   {datatypeType.NATIONALCHARACTER, 102},
		                   {datatypeType.NATIONALCLOB,   1802},
		                   {datatypeType.NATIONALCSTRING,202},
		                   {datatypeType.NATIONALVARCHAR,1702},
		                   {datatypeType.ODBCDATE,       1007},
		                   {datatypeType.ODBCDATETIME,   1207},
		                   {datatypeType.ODBCTIME,       1101},
		                   {datatypeType.WELNETIXBLOB,    1999},
		                   {datatypeType.WELNETIXCLOB,    1899},
		                   {datatypeType.WELNETIXDATE,    1099},
		                   {datatypeType.WELNETIXDATETIME,1299},
                           {datatypeType.WELNETIXTIME,    1199},
		                   {datatypeType.WELNETIXVARCHAR, 1799},
		                   {datatypeType.ORACLEDATETIME, 1202},
		                   {datatypeType.SMALLINT,       302},
		                   {datatypeType.TINYINT,        301},
		                   {datatypeType.UNSIGNEDBIGINT, 403},
		                   {datatypeType.UNSIGNEDINTEGER,400},
		                   {datatypeType.UNSIGNEDSMALLINT,402},
		                   {datatypeType.UNSIGNEDTINYINT,401},
		                   {datatypeType.VARCHAR,        1700}});

		/// <summary>
		/// Shares the datatypeType enum with DatatypeType but pairs only the ten character and CLOB
		/// types with labels that carry a size, such as "CHARACTER(32)". Numeric, date and BLOB
		/// types have no entry here.
		/// </summary>
		public static OdxEnum FullDatatypeType = new OdxEnum(typeof(datatypeType),
			new object[,] {{datatypeType.CHARACTER,			"CHARACTER(32)"},
						   {datatypeType.CSTRING,			"C STRING(31)"},
						   {datatypeType.VARCHAR,			"VARCHAR(32)"},
						   {datatypeType.CLOB,				"CLOB(65535)"},
						   {datatypeType.WELNETIXVARCHAR,	"WELNETIX VARCHAR(32)"},
						   {datatypeType.WELNETIXCLOB,		"WELNETIX CLOB(65535)"},
						   {datatypeType.NATIONALCHARACTER,	"NATIONAL CHARACTER(32)"},
                           {datatypeType.NATIONALCSTRING,	"NATIONAL C STRING(31)"},
						   {datatypeType.NATIONALVARCHAR,	"NATIONAL VARCHAR(32)"},
						   {datatypeType.NATIONALCLOB,		"NATIONAL CLOB(65535)"}});

        /// <summary>
        /// Uses the same constructor form as DatatypeType, pairing each column usage with a number
        /// from 1 to 9 rather than a label.
        /// </summary>
        public static OdxEnum ColumnUsageType = new OdxEnum(typeof(columnUsageType), null,
			new object[,] {{columnUsageType.ADDRESS,		1},
						   {columnUsageType.CITY,			2},
						   {columnUsageType.STATE,			3},
						   {columnUsageType.COUNTY,			4},
						   {columnUsageType.COUNTRY,		5},
						   {columnUsageType.ZIPCODE,		6},
						   {columnUsageType.LATITUDE,		7},
						   {columnUsageType.LONGITUDE,		8},
						   {columnUsageType.AUTOID,		    9}});

		/// <summary>
		/// Built from the enum type alone, with no pairs table, as is IndexMaintenanceType below.
		/// </summary>
		public static OdxEnum TableType = new OdxEnum(typeof(tableTypeType));

		public static OdxEnum IndexMaintenanceType = new OdxEnum(typeof(indexMaintenanceType));

		public static OdxEnum TableConstraintType = new OdxEnum(typeof(tableConstraintType),
												new object[,] {{tableConstraintType.UNIQUE, "Unique Key"},
															   {tableConstraintType.PRIMARY, "Primary Key"},
															   {tableConstraintType.FOREIGN, "Foreign Key"}});

        /// <summary>
        /// Returns true for the twelve character, CLOB and BLOB types only; every numeric, date,
        /// time and unknown type falls through the switch and keeps false.
        /// </summary>
        public static bool IsDatatypeLengthRequired(datatypeType type) {
            bool result = false;

            switch (type) {
                case datatypeType.CHARACTER:
                case datatypeType.NATIONALCHARACTER:
                case datatypeType.CSTRING:
                case datatypeType.NATIONALCSTRING:
                case datatypeType.VARCHAR:
                case datatypeType.NATIONALVARCHAR:
                case datatypeType.WELNETIXVARCHAR:
                case datatypeType.CLOB:
                case datatypeType.NATIONALCLOB:
                case datatypeType.WELNETIXCLOB:
                case datatypeType.BLOB:
                case datatypeType.WELNETIXBLOB:
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The caller gets UNKNOWN and 0 whenever the name cannot be resolved, because the catch
        /// below swallows the failure and leaves the starting values in place.
        /// </summary>
        public static void ParseDatatype(string datatype, out datatypeType type, out int length){
            length = 0;
            type = datatypeType.UNKNOWN;
            // Strips surrounding double quotes, single quotes and spaces. This runs before the try
            // block, so a null argument is not caught here.
            datatype = datatype.Trim('\"', '\'', ' ');

            string len = null;
            // Example: "'VARCHAR(20)'" is trimmed to "VARCHAR(20)", '(' is found at index 7, len
            // becomes "20" and the name becomes "VARCHAR".
            int ndx = datatype.IndexOf('(');
            if (ndx != -1) {
                // Takes everything after '(' and trims the trailing ')'. A size such as "10,2"
                // stays in len and makes TryParse below fail.
                len = datatype.Substring(ndx + 1).Trim(')');
                datatype = datatype.Substring(0, ndx);
            }

            try {
                // DatatypeType.Parse is the only call in the try that can throw. If it throws,
                // type is still UNKNOWN and length is still 0.
                type = (datatypeType)DatatypeType.Parse(datatype);
                if (null == len) {
                    // No "(n)" was given, so the length comes from the per-type default. For
                    // example, "INTEGER" gives 4 and "CLOB" gives 65535.
                    length = GetDefaultDatatypeLength(type);
                } else {
                    // If the size text is not a whole number, TryParse sets length to 0, and the
                    // adjustments below still run. A CSTRING then ends up with 1.
                    Int32.TryParse(len, out length);

                    // This is for MySQL; the returned length includes one additional character
                    // OR DATE types return the length as twice as long as they actually are.
                    if (type == datatypeType.CSTRING) {
                        // For example, "CSTRING(31)" yields length 32.
                        length = length + 1;
                    } else if(type == datatypeType.WELNETIXDATE) {
                        // A WELNETIXDATE written with "(8)" is stored as length 4.
                        length = length / 2;
                    }
                }
            } catch (Exception) {}
        }

        /// <summary>
        /// Supplies the length used when ParseDatatype sees no "(n)". Integer and floating sizes
        /// are byte counts matching EnumHelper.determine_datatype_length. Each date and time format
        /// has its own fixed value, and the CLOB and BLOB types use 65535.
        /// </summary>
        private static int GetDefaultDatatypeLength(datatypeType type){
            switch (type) {
                case datatypeType.CHARACTER:
                case datatypeType.NATIONALCHARACTER:
                case datatypeType.VARCHAR:
                case datatypeType.NATIONALVARCHAR:
                    // These types return 0, unlike CSTRING and NATIONALCSTRING, which return 1 and
                    // 2.
                    return 0;
                case datatypeType.CSTRING:
                    return 1;
                case datatypeType.NATIONALCSTRING:
                    return 2;
                case datatypeType.WELNETIXVARCHAR:
                    return 4;
                case datatypeType.CLOB:
                case datatypeType.NATIONALCLOB:
                case datatypeType.WELNETIXCLOB:
                    return 65535;
                case datatypeType.INTEGER:
                case datatypeType.UNSIGNEDINTEGER:
                    return 4;
                case datatypeType.TINYINT:
                case datatypeType.UNSIGNEDTINYINT:
                    return 1;
                case datatypeType.SMALLINT:
                case datatypeType.UNSIGNEDSMALLINT:
                    return 2;
                case datatypeType.BIGINT:
                case datatypeType.UNSIGNEDBIGINT:
                    return 8;
                case datatypeType.FLOAT:
                    return 4;
                case datatypeType.DOUBLE:
                    return 8;
                case datatypeType.ANSIDATE:
                    return 10;
                case datatypeType.ODBCDATE:
                    return 6;
                case datatypeType.ASCIIDATE:
                    return 8;
                case datatypeType.WELNETIXDATE:
                    return 4;
                case datatypeType.ANSITIME:
                    return 11;
                case datatypeType.ODBCTIME:
                    return 6;
                case datatypeType.WELNETIXTIME:
                    return 4;
                case datatypeType.ANSIDATETIME:
                    return 22;
                case datatypeType.ORACLEDATETIME:
                    return 7;
                case datatypeType.CDATETIME:
                    return 4;
                case datatypeType.ODBCDATETIME:
                    return 20;
                case datatypeType.WELNETIXDATETIME:
                    return 8;
                case datatypeType.BLOB:
                case datatypeType.WELNETIXBLOB:
                    return 65535;
                // UNKNOWN and any datatype not listed above also get 0, the same value
                // ParseDatatype starts with.
                default:
                    return 0;
            }
        }
	}
}
