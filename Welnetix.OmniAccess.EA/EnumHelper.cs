using System.Xml.Serialization;
using System.Reflection;

namespace Welnetix.OmniAccess.EA {
	public class EnumHelper {
		/// <summary>
		/// Only integer, floating and WELNETIXDATE types have a size here. Every other type returns
		/// the text "problem" rather than a number, so callers must check for it before parsing.
		/// </summary>
		public static string determine_datatype_length(datatypeType datatype) {
			switch (datatype) {
				case (datatypeType.TINYINT):	{return "1";}
				case (datatypeType.SMALLINT):	{return "2";}
				case (datatypeType.INTEGER):	{return "4";}
				case (datatypeType.BIGINT):	    {return "8";}
				case (datatypeType.FLOAT):		{return "4";}
				case (datatypeType.DOUBLE):		{return "8";}
				case (datatypeType.WELNETIXDATE):{return "4";}
				default: return "problem";
			}
		}

		/// <summary>
		/// Returns the XmlEnum name that the serializer writes for the value, or the member name
		/// when the field has no XmlEnum attribute.
		/// </summary>
		public static string enumToString(object value) {
			string memberName = value.ToString();
            string result = null;

			FieldInfo fi = value.GetType().GetField(memberName);

			object[] attrs = fi.GetCustomAttributes(true);
			foreach(object e in attrs) {
				if(e.GetType() == typeof(XmlEnumAttribute)) {
					XmlEnumAttribute a = (XmlEnumAttribute)e;
					result = a.Name;
					break;
				}
			}

            if (result == null) {
                return memberName;
            } else {
			    return result;
            }
		}
	}
}
