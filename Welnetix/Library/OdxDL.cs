/*
 * Holds message and license-type codes as static ints, which the static constructor sets. It also
 * gives two wrappers that pass a fixed option string to the two-argument FormatSql.
 */
namespace Welnetix.Library
{
	public partial class OdxDL
	{
		public static int OACLI_MSG_CONNECTION_FAILED;

		public static int OACLI_MSG_TIMEOUT_OCCURRED;

		public static int OACLI_MSG_FILE_EXISTS;

		public static int OACLI_MSG_END_OF_DATA;

		public static int OACLI_LICENSE_TYPE_TRIAL;

		public static int OACLI_LICENSE_TYPE_EXTENDED_TRIAL;

		public static int OACLI_LICENSE_TYPE_DEVELOPER;

		public static int OACLI_LICENSE_TYPE_ENTERPRISE_CLASS;

		public static int OACLI_LICENSE_TYPE_STARTER;

		public static int OACLI_LICENSE_TYPE_SMALL_BUSINESS;

		public static int OACLI_LICENSE_TYPE_ENTERPRISE;

		/// <summary>
		/// The fields are not readonly, so they keep these values only until other code assigns
		/// them. The license codes do not follow declaration order, and none of them is 0.
		/// </summary>
		static OdxDL()
		{
			OACLI_LICENSE_TYPE_ENTERPRISE = 7;
			OACLI_LICENSE_TYPE_SMALL_BUSINESS = 6;
			OACLI_LICENSE_TYPE_STARTER = 5;
			OACLI_LICENSE_TYPE_ENTERPRISE_CLASS = 3;
			OACLI_LICENSE_TYPE_DEVELOPER = 2;
			OACLI_LICENSE_TYPE_EXTENDED_TRIAL = 1;
			OACLI_LICENSE_TYPE_TRIAL = 4;
			OACLI_MSG_END_OF_DATA = 11032;
			OACLI_MSG_FILE_EXISTS = 10116;
			OACLI_MSG_TIMEOUT_OCCURRED = 10165;
			OACLI_MSG_CONNECTION_FAILED = 17808;
		}

		public static string FormatSql(string stmt)
		{
			// A page width of 128 and a ';' terminator are used for whole statements.
			string option = "PAGEWIDTH=128 TERMINATOR=';'";
			return FormatSql(stmt, option);
		}

		internal static string FormatClause(string stmt)
		{
			// Clauses get a wider page, no formatting and lowercase reserved words.
			string option = "PAGEWIDTH=256 UNFORMATTED RESERVEDWORDS=LOWER";
			return FormatSql(stmt, option);
		}
	}
}
