/*
 * Extension-method wrappers that forward an exception, a string comparison, file-name trimming and
 * SQL formatting to WelnetixMessageBox, WelnetixMethod and OdxDL, so each helper can be called on
 * the value itself; none adds logic.
 */
using System;
using Welnetix.Library;

namespace Welnetix.Administrator
{
    /// <summary>
    /// The extension forms in which the environment file calls the program's helpers.
    /// </summary>
    internal static class WelnetixExtensions
    {
        public static void Error(this Exception ex)
        {
            WelnetixMessageBox.Error(ex);
        }

        public static bool SameString(this string a, string b)
        {
            return WelnetixMethod.SameString(a, b);
        }

        public static string TrimFileName(this string filename, int length)
        {
            return OdxDL.TrimFileName(filename, length);
        }

        public static string FormatSql(this string stmt, string options)
        {
            return OdxDL.FormatSql(stmt, options);
        }
    }
}
