/*
 * Declares fixed-size value types that match the byte sizes of native C++ types, plus the public
 * enumerations the metadata layer uses for column, table, index, database, domain and sample-data
 * settings. No struct exposes a usable field: StructLayout Size sets how many bytes each occupies,
 * and the single private field only sets its alignment, so managed code can embed, copy or point
 * at one without reading its contents. The enums use explicit values, and several share member
 * names with different numbers, so converting between them has to go by name rather than by cast.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Welnetix;

/// <summary>
/// Size 16 overrides the 8 bytes the long field alone would need, so sizeof, arrays and embedding
/// all reserve 16 bytes; NativeCppClass marks the type as unmanaged, and UnsafeValueType marks it
/// as holding an unmanaged array that could be overrun.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass, UnsafeValueType]
internal struct timeb
{
	private long opaque;
}

namespace std
{
	/// <summary>
	/// Same size and layout attributes as the previous type but without UnsafeValueType.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
	internal struct _Container_proxy
	{
		private long opaque;
	}
}

/// <summary>
/// The only struct here whose field is an int, so its alignment is 4 rather than 8, and its
/// declared 36 bytes is a multiple of 4 but not of 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=36), NativeCppClass, UnsafeValueType]
internal struct tm
{
	private int opaque;
}

[StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass, UnsafeValueType]
internal struct type_info
{
	private long opaque;
}

[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass, UnsafeValueType]
internal struct utimbuf
{
	private long opaque;
}

namespace Localization
{
	/// <summary>
	/// Size 8 equals the long field, so in this type and every other 8-byte type below the field
	/// alone fills the struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct LanguageSupport
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
	internal struct ColStats
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct _Container_base12
	{
		private long opaque;
	}
}

namespace Welnetix.Library
{
	[StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass]
	internal struct ManagedString
	{
		private long opaque;
	}
}

namespace dl
{
	/// <summary>
	/// At 496 bytes, every by-value copy moves the whole block, so passing it by reference or
	/// pointer avoids the copy.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=496), NativeCppClass, UnsafeValueType]
	internal struct Ffl
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=344), NativeCppClass, UnsafeValueType]
	internal struct FileService
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
	internal struct _Fac_node
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct _Facet_base
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
	internal struct MemTracker
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct _Generic_error_category
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct _Iostream_error_category
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
	internal struct _Iterator_base12
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=104), NativeCppClass]
	internal struct _Locinfo
	{
		private long opaque;
	}
}

namespace dl
{
	/// <summary>
	/// At 4304 bytes this is the largest layout here, and a local of this type reserves all of it
	/// on the stack.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=4304), NativeCppClass, UnsafeValueType]
	internal struct Status
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=376), NativeCppClass, UnsafeValueType]
	internal struct Tbl
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
	internal struct TdfSample
	{
		private long opaque;
	}
}

namespace std
{
	/// <summary>
	/// This type and the next have equal size and attributes but are distinct types, so neither
	/// converts to the other without reinterpreting memory; the same holds for the two 32-byte
	/// types below.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=120), NativeCppClass, UnsafeValueType]
	internal struct Opaque120A
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=120), NativeCppClass, UnsafeValueType]
	internal struct Opaque120B
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
	internal struct _Ref_count_base
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=32), NativeCppClass, UnsafeValueType]
	internal struct Opaque32A
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=32), NativeCppClass, UnsafeValueType]
	internal struct Opaque32B
	{
		private long opaque;
	}
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
	internal struct Opaque8
	{
		private long opaque;
	}
}

namespace dl
{
	[StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass]
	internal struct Xml
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=360), NativeCppClass]
	internal struct column
	{
		private long opaque;
	}
}

namespace Welnetix
{
	/// <summary>
	/// Most 64-byte types below also carry UnsafeValueType, prejoinedTable being the exception,
	/// while every 88-byte type below omits it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct columnCardinalityTypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct columnDefaultEnum
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct columnDefaultType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct columnFormatType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct columnNodesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct columnTypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct columnsType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// In value order the members run UNIQUE 1, PROBABLY_UNIQUE 2, NEARLY_UNIQUE 3, HIGH 4, MEDIUM
	/// 5, LOW 6, VERY_LOW 7; UNKNOWN is 0 and sorts below UNIQUE, so a test such as value &lt;=
	/// NEARLY_UNIQUE also matches UNKNOWN unless UNKNOWN is excluded first.
	/// </summary>
	public enum OdxCardinalityType
	{
		HIGH = 4,
		LOW = 6,
		MEDIUM = 5,
		NEARLY_UNIQUE = 3,
		PROBABLY_UNIQUE = 2,
		UNIQUE = 1,
		UNKNOWN = 0,
		VERY_LOW = 7,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// Shares names with OdxDataClassType but not numbers: INTEGER is 3 here and 3 is FLOAT there,
	/// and FLOAT 6, DATE 10 and ROWID 15 have no member there at all, so casting through int gives
	/// the wrong member or an undefined value; only BINARY and CHARACTER line up.
	/// </summary>
	public enum OdxColumnDataclass
	{
		BINARY = 0,
		CHARACTER = 1,
		DATE = 10,
		FLOAT = 6,
		INTEGER = 3,
		ROWID = 15,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// NONE is 0 and is the default; the values cover 1 through 35 except 25, which no member
	/// names, so Enum.IsDefined returns false for 25 and ToString prints the bare number.
	/// </summary>
	public enum OdxColumnDatatypeType
	{
		ANSI_DATE = 15,
		ANSI_DATETIME = 22,
		ANSI_TIME = 19,
		ASCII_DATE = 17,
		BIGINT = 8,
		BLOB = 34,
		C_DATETIME = 24,
		CHARACTER = 1,
		CLOB = 31,
		DOUBLE = 14,
		FLOAT = 13,
		INTEGER = 5,
		NATIONAL_CHARACTER = 2,
		NATIONAL_CLOB = 32,
		NATIONAL_STRING = 4,
		NATIONAL_VARCHAR = 29,
		ODBC_DATE = 16,
		ODBC_DATETIME = 26,
		ODBC_TIME = 20,
		WELNETIX_BLOB = 35,
		WELNETIX_CLOB = 33,
		WELNETIX_DATE = 18,
		WELNETIX_DATETIME = 27,
		WELNETIX_TIME = 21,
		WELNETIX_VARCHAR = 30,
		ORACLE_DATETIME = 23,
		SMALLINT = 7,
		STRING = 3,
		TINYINT = 6,
		NONE = 0,
		UNSIGNED_BIGINT = 12,
		UNSIGNED_INTEGER = 9,
		UNSIGNED_SMALLINT = 11,
		UNSIGNED_TINYINT = 10,
		VARCHAR = 28,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// NULLS is 0, so an unset default type reads as NULLS rather than one of the user or time
	/// forms.
	/// </summary>
	public enum OdxColumnDefaultType
	{
		CURRENT_USER = 2,
		DATE = 5,
		NULLS = 0,
		SESSION_USER = 3,
		SYSTEM_USER = 4,
		TIME = 6,
		TIMESTAMP = 7,
		USER = 1,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// Members group by their leading letters and each group adds one field per step: YYYY forms 2
	/// to 8, YY forms 9 to 15, MM 16 to 21, DD 22 to 26, HH 27 to 30, NN 31 to 33, SS 34 to 35 and
	/// FF 36; for example YYYYMMDD is 4, two steps past YYYY at 2.
	/// </summary>
	public enum OdxColumnFormatType
	{
		/// <summary>
		/// The only lower-case member, and since it holds 0, default(OdxColumnFormatType) is empty.
		/// </summary>
		empty = 0,
		CC = 1,
		DD = 22,
		DDHH = 23,
		DDHHNN = 24,
		DDHHNNSS = 25,
		DDHHNNSSFF = 26,
		FF = 36,
		HH = 27,
		HHNN = 28,
		HHNNSS = 29,
		HHNNSSFF = 30,
		MM = 16,
		MMDD = 17,
		MMDDHH = 18,
		MMDDHHNN = 19,
		MMDDHHNNSS = 20,
		MMDDHHNNSSFF = 21,
		NN = 31,
		NNSS = 32,
		NNSSFF = 33,
		SS = 34,
		SSFF = 35,
		YY = 9,
		YYMM = 10,
		YYMMDD = 11,
		YYMMDDHH = 12,
		YYMMDDHHNN = 13,
		YYMMDDHHNNSS = 14,
		YYMMDDHHNNSSFF = 15,
		YYYY = 2,
		YYYYMM = 3,
		YYYYMMDD = 4,
		YYYYMMDDHH = 5,
		YYYYMMDDHHNN = 6,
		YYYYMMDDHHNNSS = 7,
		YYYYMMDDHHNNSSFF = 8,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// NATIVE is 0, so an unset column type reads as NATIVE.
	/// </summary>
	public enum OdxColumnType
	{
		NATIVE = 0,
		PSEUDOCOLUMN = 1,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=168), NativeCppClass]
	internal struct constraint
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
	internal struct constraintColumn
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct constraintColumns
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct constraintsType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// PRIMARY is 0, making it the default, and UniqueIndex at 4 is the only member not written in
	/// upper case.
	/// </summary>
	public enum OdxConstraintType
	{
		DISTINCT = 3,
		FOREIGN = 1,
		PRIMARY = 0,
		UNIQUE = 2,
		UniqueIndex = 4,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=56), NativeCppClass]
	internal struct controller
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// DEFAULT is -1 rather than 0, so default(OdxDataClassType) is BINARY; code that wants DEFAULT
	/// has to assign it explicitly.
	/// </summary>
	public enum OdxDataClassType
	{
		BINARY = 0,
		CHARACTER = 1,
		DATE = 4,
		DEFAULT = -1,
		FLOAT = 3,
		INTEGER = 2,
		ROWID = 5,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=216), NativeCppClass]
	internal struct database
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct databaseNodesType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// Numbers differ from OdxDatabaseType for the same names: MYSQL is 2 here and 4 there, so
	/// (OdxDatabaseType)(int)OdxDatabaseSubType.MYSQL gives SQLSERVER, and with UNKNOWN at -1 an
	/// unset subtype reads as ORACLE.
	/// </summary>
	public enum OdxDatabaseSubType
	{
		ACCESS = 3,
		MYSQL = 2,
		ORACLE = 0,
		SQLSERVER = 1,
		UNKNOWN = -1,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct databaseSubtypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct databaseTypeType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// UNKNOWN is -1, so an unset value reads as FILE; Heap through LargeMemory continue from MYSQL
	/// 4 as 5 to 9 with no gaps, and UNKNOWN is the only name carrying the same number in both
	/// database enums.
	/// </summary>
	public enum OdxDatabaseType
	{
		FILE = 0,
		MYSQL = 4,
		ODBC = 3,
		ORACLE = 1,
		SQLSERVER = 2,
		UNKNOWN = -1,
		Heap = 5,
		Sequential = 6,
		Partition = 7,
		CustomFile = 8,
		LargeMemory = 9,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct databasesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct dataclassType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct datatypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct environmentNodeTypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct environmentNodesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=304), NativeCppClass]
	internal struct environmentType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// NONE is 0, and each HYBRID_ member equals its base member plus 5, for example TR 2 and
	/// HYBRID_TR 7, or DR 4 and HYBRID_DR 9; LINKED_CHILD 5 and ASK 10 have no such pair.
	/// </summary>
	public enum OdxDomainType
	{
		ASK = 10,
		DR = 4,
		HYBRID_DR = 9,
		HYBRID_IDSI = 6,
		HYBRID_TR = 7,
		HYBRID_TRR = 8,
		IDSI = 1,
		LINKED_CHILD = 5,
		NONE = 0,
		TR = 2,
		TRR = 3,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// UNKNOWN is 3 rather than 0, so default(OdxEnvironmentNodeType) is PARTITIONED, not UNKNOWN.
	/// </summary>
	public enum OdxEnvironmentNodeType
	{
		PARTITIONED = 0,
		ROLLUP = 2,
		UNKNOWN = 3,
		UNPARTITIONED = 1,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=304), NativeCppClass]
	internal struct index
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=104), NativeCppClass]
	internal struct indexComponent
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct indexComponentsType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// DEFAULT is 2, while 0 is Sensitive, so an unset value already picks a concrete case
	/// rule.
	/// </summary>
	public enum OdxIndexCaseType
	{
		Insensitive = 1,
		Sensitive = 0,
		DEFAULT = 2,
		Both = 3,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=120), NativeCppClass]
	internal struct indexGroup
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=96), NativeCppClass]
	internal struct indexGroupIndex
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct indexGroupIndexes
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct indexGroupsType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// WELNETIX is 0, so maintenance left unset reads as WELNETIX rather than DBMS.
	/// </summary>
	public enum OdxIndexMaintenanceType
	{
		DBMS = 1,
		WELNETIX = 0,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct indexMaintenanceType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct indexNodesType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// Values run 0 to 9 with none missing, and Keywording is 0, so an unset option reads as
	/// Keywording; no member stands for the absence of an option.
	/// </summary>
	public enum OdxIndexOptionType
	{
		AGGREGATIONS = 8,
		Bitmap = 2,
		Excluded = 6,
		Keywording = 0,
		Phonetic = 7,
		Proximity = 1,
		RecordComplex = 5,
		RECORD_SPECIFIC = 4,
		Standalone = 3,
		PrejoinedTable = 9,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct indexOptionsEnum
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
	internal struct indexOptionsType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// UNKNOWN is 0, so an index state that is never assigned reads as UNKNOWN rather than
	/// AWAITING_BUILD or BUILT.
	/// </summary>
	public enum OdxIndexStateType
	{
		AWAITING_BUILD = 1,
		BUILT = 2,
		UNKNOWN = 0,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct indexStateType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct indexTypeType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// WELNETIX is 0, so default(OdxIndexType) is WELNETIX.
	/// </summary>
	public enum OdxIndexType
	{
		CUSTOM = 3,
		FULLTEXT = 2,
		NATIVE = 4,
		WELNETIX = 0,
		QUICKTEXT = 1,
		Table = 5,
		Word = 6,
		Name = 7,
		File = 8,
		Key = 9,
		Column = 10,
		Index = 11,
		Inverted = 12,
		Subindex = 13,
		INDICATOR = 14,
		RANGE = 15,
		SEGMENTED = 16,
		FULLTEXTSEARCH = 17,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct indexesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct nameType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	/// <summary>
	/// The node types differ only in size, 120, 264, 248, 96 and 96 bytes; node3 and node4 match in
	/// size and attributes yet remain separate types.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=120), NativeCppClass]
	internal struct node
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=264), NativeCppClass]
	internal struct node1
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=248), NativeCppClass]
	internal struct node2
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=96), NativeCppClass]
	internal struct node3
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=96), NativeCppClass]
	internal struct node4
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct welnetixDomainType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=152), NativeCppClass]
	internal struct welnetixSettings
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct optionsType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=192), NativeCppClass]
	internal struct partition
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct partitionsType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct physicalType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass]
	internal struct prejoinedTable
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct prejoinedTables
	{
		private long opaque;
	}
}

namespace Welnetix
{
	/// <summary>
	/// The statistics types range from 48 to 128 bytes, and equal-sized ones, such as this and
	/// statistics2 at 48 or statistics1, statistics3 and statistics4 at 72, are still distinct
	/// types that do not convert to one another.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=48), NativeCppClass]
	internal struct statistics
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
	internal struct statistics1
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=48), NativeCppClass]
	internal struct statistics2
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
	internal struct statistics3
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
	internal struct statistics4
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=80), NativeCppClass]
	internal struct statistics5
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=128), NativeCppClass]
	internal struct statistics6
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=416), NativeCppClass]
	internal struct table
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct tableCachingTypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct tableConstraintType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct tableNodesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct tablePersistenceType
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// DYNAMIC is 0, so caching stays DYNAMIC unless NONE is set explicitly.
	/// </summary>
	public enum OdxTableCachingType
	{
		DYNAMIC = 0,
		NONE = 1,
	}
}

namespace Welnetix.Metadata
{
	public enum OdxTablePersistenceType
	{
		/// <summary>
		/// PERMANENT is 0, so an unset persistence reads as PERMANENT rather than TEMPORARY.
		/// </summary>
		PERMANENT = 0,
		TEMPORARY = 1,
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// TABLE is 0, so an unset table type reads as TABLE; Enterprise at 3 follows ROLLUP_TABLE 2.
	/// </summary>
	public enum OdxTableType
	{
		PARTITIONED_TABLE = 1,
		ROLLUP_TABLE = 2,
		TABLE = 0,
		Enterprise = 3,
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct tableTypeType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=88), NativeCppClass]
	internal struct tablesType
	{
		private long opaque;
	}
}

namespace Welnetix
{
	[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
	internal struct tokenType
	{
		private long opaque;
	}
}

namespace dl
{
	/// <summary>
	/// At 520 bytes with UnsafeValueType, this is the second-largest layout here after Status, so
	/// by-value copies are costly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=520), NativeCppClass, UnsafeValueType]
	internal struct ofstream
	{
		private long opaque;
	}
}

namespace Welnetix.Metadata
{
	/// <summary>
	/// Unknown is 0, so sample data with no layout set reads as Unknown.
	/// </summary>
	public enum SampleDataType
	{
		Comma = 3,
		Fixed = 1,
		Other = 4,
		Tab = 2,
		Unknown = 0,
	}
}
