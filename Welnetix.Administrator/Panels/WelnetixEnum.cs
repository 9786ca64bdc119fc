/*
 * Converts enum types to plain arrays and maps values between enums by name. GetEnumValues and
 * GetEnumStringValues list every member of an enum type in the order Enum.GetValues returns them,
 * either boxed or as names. GetStringValue turns a value's underscores into spaces for display.
 */
using System;


namespace Welnetix.Administrator.Panels
{
    public class WelnetixEnum
    {
        public static object[] GetEnumValues(Type enumType)
        {
            Array values = Enum.GetValues(enumType);
            object[] items = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                items[i] = values.GetValue(i);
            return items;
        }

        public static string[] GetEnumStringValues(Type enumType)
        {
            Array values = Enum.GetValues(enumType);
            string[] items = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                items[i] = values.GetValue(i).ToString();
            return items;
        }
        /// <summary>
        /// Matching is by exact, case-sensitive member name, so a value from another enum, or a
        /// plain string, can map across. Null is returned when no member matches.
        /// </summary>
        public static object GetEnumValue(object value, Type enumType)
        {
            object newValue = null;
            string oldValue = value.ToString();
            Array values = Enum.GetValues(enumType);
            foreach (object item in values)
            {
                if (item.ToString() == oldValue)
                {
                    newValue = item;
                    break;
                }
            }
            return newValue;
        }

        public static string GetStringValue(object value)
        {
            return value.ToString().Replace('_', ' ');
        }
    }
}
