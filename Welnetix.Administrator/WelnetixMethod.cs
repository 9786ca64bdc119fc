/*
 * Static helpers that turn values into display text and back: they trim ODBC error messages and
 * format times, dates, counts and byte sizes as short strings. ParseNumber reads the
 * "million"/"billion" form that FormatNumber writes. The DateTime overload of FormatDate shows a
 * NULL date from WelnetixOdbcReader as blank. The path helpers split names on either slash, and
 * PromptForIndexDirectory is the method here that shows a dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    internal class WelnetixMethod
    {
        public static void Trace(string format, params object[] args)
        {
        }

        /// <summary>
        /// Messages starting with "ERROR [U" lose their first 14 characters; all others are
        /// returned unchanged.
        /// </summary>
        public static string FormatOdbcException(Exception ex)
        {
            string text = ex.Message;

            if (text.StartsWith("ERROR [U"))
            {
                text = text.Substring(14);
            }
            return text;
        }

        /// <summary>
        /// Under one hour gives m:ss, e.g. 5 minutes 7 seconds gives "5:07"; otherwise h:mm:ss,
        /// e.g. "1:02:03".
        /// </summary>
        public static string FormatTime(TimeSpan ts)
        {
            if (ts.Hours == 0)
            {
                return string.Format("{0}:{1:00}", ts.Minutes, ts.Seconds);
            }
            return string.Format("{0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        public static string FormatDate(DateTime time, bool utc)
        {
            // MinValue is what WelnetixOdbcReader.GetDateTime returns for NULL, so it shows as
            // blank.
            if (time == DateTime.MinValue)
            {
                return string.Empty;
            }
            // ConvertTimeFromUtc treats an Unspecified Kind as UTC, which is the Kind the string
            // overload passes in.
            if (utc)
            {
                time = TimeZoneInfo.ConvertTimeFromUtc(time, TimeZoneInfo.Local);
            }
            // Uses the current culture: month abbreviation, day, year and 12-hour time, then the
            // am/pm designator in lower case with no space before it.
            return string.Format("{0}{1}", time.ToString("MMM d, yyyy h:mm"), time.ToString("tt").ToLower());
        }

        public static string FormatDate(string time, bool utc)
        {
            if (string.IsNullOrEmpty(time))
            {
                return string.Empty;
            }
            // A value that does not start with a digit is taken as readable text and returned as
            // it is.
            if (!char.IsDigit(time[0]))
            {
                return time;
            }

            // strip the trailing z
            time = time.Substring(0, time.Length - 1);

            if (string.IsNullOrWhiteSpace(time))
            {
                return string.Empty;
            }
            // Fields are read at fixed offsets of a yyyy-MM-ddTHH:mm:ss layout (year 0–3, month
            // 5–6, day 8–9, hour 11–12, minute 14–15, second 17–18); the separator characters are
            // not checked.
            return FormatDate(new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(5, 2)), int.Parse(time.Substring(8, 2)),
                int.Parse(time.Substring(11, 2)), int.Parse(time.Substring(14, 2)), int.Parse(time.Substring(17, 2))), utc);
        }

        public static string FormatElapsed(TimeSpan span)
        {
            return FormatElapsed(span.TotalSeconds);
        }

        /// <summary>
        /// value is in seconds. The short form goes through FormatTime, so 3725 gives "1:02:05".
        /// The long form lists only nonzero parts, so 3725 gives "1 hour 2 minutes 5.0 sec". It
        /// counts whole seconds only, so anything under one second gives an empty string.
        /// </summary>
        public static string FormatElapsed(double value, bool longFormat = false)
        {
            if (longFormat)
            {
                TimeSpan span = new TimeSpan((long)(value * TimeSpan.TicksPerSecond));
                StringBuilder sb = new StringBuilder();

                if (span.Days == 1)
                {
                    sb.Append("1 day ");
                }
                else if (span.Days > 1)
                {
                    sb.Append(span.Days.ToString() + " days ");
                }

                if (span.Hours == 1)
                {
                    sb.Append("1 hour ");
                }
                else if (span.Hours > 1)
                {
                    sb.Append(span.Hours.ToString() + " hours ");
                }

                if (span.Minutes == 1)
                {
                    sb.Append("1 minute ");
                }
                else if (span.Minutes > 1)
                {
                    sb.Append(span.Minutes.ToString() + " minutes ");
                }

                if (span.Seconds > 0)
                {
                    sb.Append(string.Format("{0:N1} sec", span.Seconds));
                }

                return sb.ToString();
            }

            return FormatTime(new TimeSpan((long)(value * TimeSpan.TicksPerSecond)));
        }

        /// <summary>
        /// Below one million the value is grouped with N0. Above that, one decimal is kept, then
        /// trailing zeros and then the dot are trimmed, in that order: 10,000,000 becomes "10.0",
        /// then "10.", then "10 million", while 1,500,000 gives "1.5 million".
        /// </summary>
        public static string FormatNumber(long value)
        {
            if (value < 1000000)
            {
                return string.Format("{0:N0}", value);
            }
            string amount;
            string unit;
            if (value < 1000000000)
            {
                amount = string.Format("{0:N1}", value / 1000000.0f);
                unit = "million";
            }
            else
            {
                amount = string.Format("{0:N1}", value / 1000000000.0f);
                unit = "billion";
            }
            amount = amount.TrimEnd('0');
            amount = amount.TrimEnd('.');
            return string.Format("{0} {1}", amount, unit);
        }

        /// <summary>
        /// Integer division truncates, so 1536 gives "1 KB". Values under 1024 have no unit. Only
        /// zero with blankWhenZero set returns null.
        /// </summary>
        public static string FormatBytes(ulong value, bool blankWhenZero = false)
        {
            // Zero without blankWhenZero falls through to "0". The thresholds are powers of 1024,
            // so 5,000,000 gives "4 MB".
            if (value == 0)
            {
                if (blankWhenZero)
                {
                    return null;
                }
            }
            if (value < 1024)
            {
                return string.Format("{0:N0}", value);
            }
            else if (value < 1048576)
            {
                return string.Format("{0:N0} KB", value / 1024);
            }
            else if (value < 1073741824)
            {
                return string.Format("{0:N0} MB", value / 1048576);
            }
            return string.Format("{0:N0} GB", value / 1073741824);
        }

        /// <summary>
        /// Reverses FormatNumber: removing 8 characters drops the unit and the space before it, so
        /// "1.5 million" gives 1,500,000. Plain numbers accept invariant comma grouping, so "1,234"
        /// gives 1234. Text that fails to parse returns 0.
        /// </summary>
        public static long ParseNumber(string value)
        {
            long val = 0;

            if (value.EndsWith("million"))
            {
                value = value.Substring(0, value.Length - 8);
                float num;
                if (float.TryParse(value, out num))
                {
                    val = Convert.ToInt64(num * 1000000);
                }
            }
            else if (value.EndsWith("billion"))
            {
                value = value.Substring(0, value.Length - 8);
                float num;
                if (float.TryParse(value, out num))
                {
                    val = Convert.ToInt64(num * 1000000000);
                }
            }
            else
            {
                long.TryParse(value, NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val);
            }
            return val;
        }

        /// <summary>
        /// An ordinal, case-sensitive match that is false whenever either side is null, empty or
        /// whitespace, even when both sides are.
        /// </summary>
        public static bool SameString(string a, string b)
        {
            return !string.IsNullOrWhiteSpace(a) && !string.IsNullOrWhiteSpace(b) && a.Equals(b);
        }

        /// <summary>
        /// Only three-letter extensions are found: "a.txt" gives "txt", while "a.json" and a blank
        /// name give null.
        /// </summary>
        public static string GetExtension(string filename)
        {
            if (!string.IsNullOrWhiteSpace(filename))
            {
                if (filename.Length >= 4 && filename[filename.Length-4] == '.')
                {
                    return filename.Substring(filename.Length-3);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text after the last / or \; a blank name, or one with no separator, comes
        /// back unchanged.
        /// </summary>
        public static string GetShortFilename(string filename)
        {
            char[] delimiters = { '/', '\\' };

            int offset = string.IsNullOrWhiteSpace(filename) ? -1 : filename.LastIndexOfAny(delimiters);
            if (offset == -1)
            {
                return filename;
            }
            return filename.Substring(offset+1);
        }

        /// <summary>
        /// Returns the text before the last / or \, without the separator: "C:\a\b.txt" gives
        /// "C:\a". No separator, or blank input, gives an empty string.
        /// </summary>
        public static string GetDirectory(string path)
        {
            string dir = string.Empty;
            if (!string.IsNullOrWhiteSpace(path))
            {
                char[] delimiters = { '/', '\\' };

                int offset = path.LastIndexOfAny(delimiters);
                if (offset != -1)
                {
                    dir = path.Substring(0, offset);
                }
            }
            return dir;
        }

        /// <summary>
        /// Only a drive-letter form such as "C:..." counts as absolute; a leading separator, blank
        /// input and anything else count as relative.
        /// </summary>
        public static bool IsRelativePath(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                if (path[0] == '/' || path[0] == '\\')
                {
                    return true;
                }
                else if (path.Length > 1 && path[1] == ':')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The browser starts at indexDirectory if it exists, otherwise at initialDirectory joined
        /// with it and resolved by DirectoryInfo.FullName. Cancel returns indexDirectory as it was
        /// given, not the resolved path.
        /// </summary>
        public static string PromptForIndexDirectory(string initialDirectory, string indexDirectory)
        {
            string initial = null;
            if (!string.IsNullOrWhiteSpace(indexDirectory))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(indexDirectory);
                if (dirInfo.Exists)
                {
                    initial = dirInfo.FullName;
                }
                else
                {
                    initial = string.Format(@"{0}{1}{2}", initialDirectory, Path.DirectorySeparatorChar, indexDirectory);
                    dirInfo = new DirectoryInfo(initial);
                    initial = dirInfo.FullName;
                }
            }

            string dir = null;

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = initial;
                dialog.ShowNewFolderButton = true;
                dialog.Description = "Please select a folder below:";

                dir = dialog.ShowDialog(Form.ActiveForm) == DialogResult.OK ? dialog.SelectedPath : indexDirectory;
            }

            return dir;
        }
    }
}
