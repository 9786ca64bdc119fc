/*
 * Converts values of an enum type to display strings and back, and to and from integer codes.
 * ToString picks a value's text from the optional names table first, then from an XmlEnumAttribute
 * on the enum field, and finally from the value's own name. Values and Parse both use ToString, so
 * Parse accepts exactly the strings that Values lists. The Convert overloads search the optional
 * code table in both directions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welnetix.OmniAccess.EA
{
    public class OdxEnum
    {
        Type _type;
        /// <summary>
        /// Each row holds an enum value in column 0 and its display string in column 1. When null,
        /// the attribute lookup is used instead.
        /// </summary>
        object[,] _names;
        /// <summary>
        /// Each row holds an enum value in column 0 and a boxed int code in column 1.
        /// </summary>
        object[,] _oaTable;

        public OdxEnum(Type type)
        {
            _type = type;
        }

        public OdxEnum(Type type, object[,] names)
        {
            _type = type;
            _names = names;
        }

        public OdxEnum(Type type, object[,] names, object[,] oaTable)
        {
            _type = type;
            _names = names;
            _oaTable = oaTable;
        }

        public string[] Values
        {
            get
            {
                List<string> list = new List<string>();
                foreach (var v in Enum.GetValues(_type))
                {
                    list.Add(ToString(v));
                }
                return list.ToArray();
            }
        }

        public string ToString(object obj)
        {
            if (obj == null) { return "Unknown"; }

            string name = null;
            if (_names != null)
            {
                for (int i = 0; i < _names.GetLength(0); i++)
                {
                    // object.Equals compares boxed enum values by value, and the first matching
                    // row wins.
                    if (object.Equals(_names[i, 0], obj))
                    {
                        name = (string)_names[i, 1];
                        break;
                    }
                }
            }
            if (name == null)
            {
                // For an undefined number or a combined flags value, the ToString text is not a
                // field name, so this returns null and that text becomes the result.
                FieldInfo field = obj.GetType().GetField(obj.ToString());
                if (field != null)
                {
                    object[] attrs = field.GetCustomAttributes(true);
                    foreach (var attr in attrs)
                    {
                        if (attr.GetType() == typeof(System.Xml.Serialization.XmlEnumAttribute))
                        {
                            System.Xml.Serialization.XmlEnumAttribute e = (System.Xml.Serialization.XmlEnumAttribute)attr;
                            name = e.Name;
                            break;
                        }
                    }
                }
                if (name == null)
                {
                    name = obj.ToString();
                }
            }
            return name;
        }
        public object Parse(string value)
        {
            object obj = null;
            foreach (Enum e in Enum.GetValues(_type))
            {
                // The comparison is case-sensitive. If two values share a string, the first in
                // GetValues order is returned. If nothing matches, the result is null.
                if (ToString(e) == value)
                {
                    obj = e;
                    break;
                }
            }
            return obj;
        }

        public object Convert(int oaType)
        {
            object obj = null;
            if (_oaTable != null)
            {
                for (int i = 0; i < _oaTable.GetLength(0); i++)
                {
                    // The unboxing cast throws if column 1 holds anything other than an int.
                    if ((int)_oaTable[i, 1] == oaType)
                    {
                        obj = _oaTable[i, 0];
                        break;
                    }
                }
            }
            return obj;
        }

        public int Convert(object xmlType)
        {
            // Returning 0 for a missing table or an unmatched value cannot be told apart from a
            // row whose code is 0.
            int oaType = 0;
            if (_oaTable != null)
            {
                for (int i = 0; i < _oaTable.GetLength(0); i++)
                {
                    if (object.Equals(_oaTable[i, 0], xmlType))
                    {
                        oaType = (int)_oaTable[i, 1];
                        break;
                    }
                }
            }
            return oaType;
        }
    }
}
