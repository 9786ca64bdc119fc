using System;
using System.Collections.Generic;

namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Provides convenient methods use with enum.
    /// </summary>
    public static class AdministratorEnum
    {
        /// <summary>
        /// The default enum string.
        /// </summary>
        static string _unknown = "Unknown";

        /// <summary>
        /// Converts the list of objects to list of strings.
        /// </summary>
        /// <param name="source">source to convert.</param>
        /// <returns>The list of strings.</returns>
        public static string[] List(object[,] source)
        {
            // Each row is {code, name}. This returns only the names, in row order, so a row's
            // position in the result need not equal its code.
            string[] list = new string[source.GetLength(0)];

            for (int index = 0; index < source.GetLength(0); index++)
            {
                list[index] = (string)source[index, 1];
            }

            return list;
        }

        /// <summary>
        /// Converts an integer value to string.
        /// </summary>
        /// <param name="type">The value to convert to string.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>Returns unknown if not found.</returns>
        public static string ToString(int type, object[,] list)
        {
            string result = _unknown;

            if (list != null)
            {
                for (int index = 0; index < list.GetLength(0); index++)
                {
                    // The first row with a matching code wins. A non-int in column 0 throws an
                    // InvalidCastException.
                    if ((int)list[index, 0] == type)
                    {
                        result = (string)list[index, 1];

                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Converts an integer value to string.
        /// </summary>
        /// <param name="type">The value to convert to string.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>Returns unknown if not found.</returns>
        public static string ToString(int type, string[] list)
        {
            // Only the upper bound is checked, so a negative type throws instead of returning
            // "Unknown".
            if (list == null || type > list.GetUpperBound(0))
            {
                return _unknown;
            }

            return list[type];
        }

        /// <summary>
        /// Converts an instance of Array to string.
        /// </summary>
        /// <param name="type">The enum value to convert.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>The string enum.</returns>
        public static string ToString(int type, Array list)
        {
            // Assumes a zero-based, one-dimensional array of strings. GetValue throws on a
            // negative index.
            if (list == null || type > list.GetUpperBound(0))
            {
                return _unknown;
            }

            return (string)list.GetValue(type);
        }

        /// <summary>
        /// Parses a string value to integer enum.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>The index of the value, or 0 if not found.</returns>
        public static int Parse(string value, string[] list)
        {
            // A missing value and a value at index 0 both return 0, so callers can't tell them
            // apart.
            if (list != null)
            {
                for (int index = 0; index < list.Length; index++)
                {
                    // The comparison is ordinal and case-sensitive. With duplicate entries, the
                    // first index wins.
                    if (list[index] == value)
                    {
                        return index;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Parses a string value to integer enum.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>The index of the value, or 0 if not found.</returns>
        public static int Parse(string value, Array list)
        {
            if (list != null)
            {
                int index = 0;

                foreach (object source in list)
                {
                    // The cast throws if an element is not a string or null.
                    if ((string)source == value)
                    {
                        return index;
                    }

                    index++;
                }
            }

            return 0;
        }

        /// <summary>
        /// Parses a string value to integer enum.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="list">The list to search.</param>
        /// <returns>The code paired with the value, or 0 if not found.</returns>
        public static int Parse(string value, object[,] list)
        {
            if (list != null)
            {
                for (int index = 0; index < list.GetLength(0); index++)
                {
                    if ((string)list[index, 1] == value)
                    {
                        // Returns the code in column 0, not the row index. An unmatched name
                        // returns 0, which may also be a real code.
                        return (int)list[index, 0];
                    }
                }
            }

            return 0;
        }
    }
}
