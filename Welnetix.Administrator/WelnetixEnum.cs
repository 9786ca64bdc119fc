/*
 * Static helpers that list an enum type's values, either as boxed objects or as their names, and
 * that map a value back to an enum member by comparing names.
 */
using System;

namespace Welnetix.Administrator
{
    internal class WelnetixEnum
    {
        public static Object[] GetEnumValues(Type enumType)
        {
            Array a = Enum.GetValues(enumType);
            Object[] b = new Object[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = a.GetValue(i);
            }
            return b;
        }

        public static String[] GetEnumStringValues(Type enumType)
        {
            Array a = Enum.GetValues(enumType);
            String[] b = new String[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = a.GetValue(i).ToString();
            }
            return b;
        }

        /// <summary>
        /// Matches by ToString text, so a member name given as a string matches, and so does a
        /// value of another enum whose member name is the same. Returns null when nothing matches.
        /// value must not be null.
        /// </summary>
        public static Object GetEnumValue(Object value, Type enumType)
        {
            Object result = null;
            String stringValue = value.ToString();
            Array arrayOfValues = Enum.GetValues(enumType);
            foreach (Object enumValue in arrayOfValues)
            {
                if (enumValue.ToString() == stringValue)
                {
                    result = enumValue;
                    break;
                }
            }
            return result;
        }

        public static String GetStringValue(Object value)
        {
            // For example, Read_Only becomes "Read Only".
            return value.ToString().Replace('_', ' ');
        }
    }
}
