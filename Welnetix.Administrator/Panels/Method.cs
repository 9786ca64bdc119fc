/*
 * Static helpers that turn raw values into display text and back: ODBC error messages, time spans,
 * dates, elapsed seconds, large counts and byte sizes, plus small string and path checks and a
 * folder picker. FormatNumber and ParseNumber form a pair, because the parser reads the "million"
 * and "billion" suffixes the formatter writes. The elapsed-time formatter builds on FormatTime.
 * The string overload of FormatDate parses a fixed-position timestamp and then hands off to the
 * DateTime overload. GetIndexDirectory is the only member with UI, and it shows a modal folder
 * dialog over the active form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Text;


namespace Welnetix.Administrator.Panels
{
    internal class Method
    {
        /// <summary>Returns a formatted string based on the ODBC excpetion</summary>
        /// <param name="ex">The ODBC exception to format</param>
        /// <returns>The formatted string</returns>
        public static String FormatOdbcException(Exception ex)
        {
            string message = ex.Message;
            // Messages beginning with this marker lose their first 14 characters before "Error: "
            // is added in front; any other message is kept whole.
            if (message.StartsWith("ERROR [U"))
                message = message.Substring(14);
            return String.Format("Error: {0}", message);
        }

        /// <summary>Returns a nicely formatted time in v:m:s format</summary>
        /// <param name="ts">Time Span</param>
        /// <returns>Formated string MM:SS or HH:MM:SS if Hours is greater than 0</returns>
        public static string FormatTime(TimeSpan ts)
        {
            // Only the Hours, Minutes and Seconds components are used, so 125 seconds gives "2:05"
            // and 3725 seconds gives "1:02:05"; minutes are zero-padded only when hours are shown.
            if (ts.Hours == 0)
                return String.Format("{0}:{1:00}", ts.Minutes, ts.Seconds);
            else
                return String.Format("{0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }



        /// <summary>
        /// Takes a date and formats it in the MMM d, yyyy h:mmtt format
        /// </summary>
        /// <param name="time">The date to format</param>
        /// <param name="utc">True if the date is in UTC and has to be converted to local time</param>
        /// <returns>Returns the formatted date, or an empty string for DateTime.MinValue</returns>
        public static string FormatDate(DateTime time, bool utc)
        {
            // DateTime.MinValue stands for no date, which matches what
            // WelnetixOdbcReader.GetDateTime returns for a null column.
            if (time == DateTime.MinValue)
                return String.Empty;
            if (utc)
                time = TimeZoneInfo.ConvertTimeFromUtc(time, TimeZoneInfo.Local);
            // The AM/PM designator is lowercased and joined to the minutes with no space, so the
            // result ends like "3:07pm" under the current culture's designators.
            return String.Format("{0}{1}", time.ToString("MMM d, yyyy h:mm"), time.ToString("tt").ToLower());
        }

        /// <summary>
        /// Reads a timestamp string with the year at offset 0, month at 5, day at 8, hour at 11,
        /// minute at 14 and second at 17, followed by one trailing character. Text that does not
        /// start with a digit is returned unchanged, so non-date labels pass straight through.
        /// </summary>
        public static string FormatDate(string time, bool utc)
        {
            // time must be non-empty, because its first character is read before any length check.
            if (!Char.IsDigit(time[0]))
                return time;
            // Drops the trailing character before parsing; the empty check that follows only
            // catches an input of a single digit.
            time = time.Substring(0, time.Length - 1);
            if (string.IsNullOrEmpty(time))
                return string.Empty;
            return Method.FormatDate(new DateTime(int.Parse(time.Substring(0, 4)),
                                                  int.Parse(time.Substring(5, 2)),
                                                  int.Parse(time.Substring(8, 2)),
                                                  int.Parse(time.Substring(11, 2)),
                                                  int.Parse(time.Substring(14, 2)),
                                                  int.Parse(time.Substring(17, 2))), utc);
        }

        /// <summary>Returns a string containing the formated value of the TimeSpan</summary>
        public static string FormatElapsed(TimeSpan span, bool longFormat = false)
        {
            // Converts to total seconds, so the days and hours of the span are kept.
            return Method.FormatElapsed(span.TotalSeconds, longFormat);
        }
        /// <summary>Returns a string containing the formated value of the Time in seconds</summary>
        public static string FormatElapsed(double value, bool longFormat = false)
        {
            // In short form, values up to 60 seconds print with one decimal, such as "42.5 sec".
            // Longer values go through FormatTime, so 90.4 seconds becomes "1:30".
            if (longFormat)
            {
                // Rebuilt from ticks so the value splits into day, hour, minute and second
                // components. Each component is written only when it is non-zero, and in singular
                // form when it is one.
                TimeSpan ts = new TimeSpan((long)(value * TimeSpan.TicksPerSecond));
                
                StringBuilder sb = new StringBuilder();

                if (ts.Days == 1)
                    sb.Append("1 day ");
                else if (ts.Days > 1)
                    sb.Append(ts.Days.ToString() + " days ");

                if (ts.Hours == 1)
                    sb.Append("1 hour ");
                else if (ts.Hours > 1)
                    sb.Append(ts.Hours.ToString() + " hours ");

               
                if (ts.Minutes == 1)
                    sb.Append("1 minute ");
                else if (ts.Minutes > 1)
                    sb.Append(ts.Minutes.ToString() + " minutes ");

                // Seconds is a whole number here, so N1 shows one zero decimal: 3725 gives "1 hour
                // 2 minutes 5.0 sec". Zero gives an empty string, and 3720 gives "1 hour 2 minutes
                // " with a trailing space.
                if (ts.Seconds > 0)
                    sb.Append(String.Format("{0:N1} sec", ts.Seconds));

                return sb.ToString();
            }
            else if (value <= 60)
                return String.Format("{0:N1} sec", value);
            else
                return Method.FormatTime(new TimeSpan((long)(value * TimeSpan.TicksPerSecond)));
        }

        /// <summary>Returns a string containing the forematted value of the number</summary>
        public static string FormatNumber(long value)
        {
            // Values below one million are printed in full with group separators; larger values
            // are scaled to millions or billions with one decimal.
            if (value < 1000000)
                return String.Format("{0:N0}", value);

            string amount, unit;
            if (value < 1000000000)
            {
                amount = String.Format("{0:N1}", (float)value / 1000000);
                unit = "million";
            }
            else
            {
                amount = String.Format("{0:N1}", (float)value / 1000000000);
                unit = "billion";
            }
            // Trailing zeros and then a trailing dot are trimmed, so 1,500,000 gives "1.5 million"
            // and 2,000,000 goes from "2.0" to "2 million".
            string str = amount.TrimEnd(new char[] { '0' });
            amount = str.TrimEnd(new char[] { '.' });
            return String.Format("{0} {1}", amount, unit);
        }

        /// <summary>
        /// Sizes use 1024-based units and integer division, so 1536 prints "1 KB". When blankWhenZero is set,
        /// zero returns null instead of "0".
        /// </summary>
        public static string FormatBytes(ulong value, bool blankWhenZero = false)
        {
            if (value == 0 && blankWhenZero)
                return null;

            if (value < 1024)
                return String.Format("{0:N0}", value);
            if (value < 1048576)
                return String.Format("{0:N0} KB", value / 1024);
            if (value < 1073741824)
                return String.Format("{0:N0} MB", value / 1048576);
            return String.Format("{0:N0} GB", value / 1073741824);
        }

        /// <summary>Parses a long integer that is formattted as a number</summary>
        public static long ParseNumber(string value)
        {
            // Reverses FormatNumber. A "million" or "billion" suffix is cut off together with the
            // space before it (8 characters), and the rest is parsed as a float and scaled, so
            // "1.5 million" gives 1500000. Any other text is read as an invariant-culture integer
            // that may contain thousands separators. Input that cannot be parsed returns 0.
            long num = 0;

            if (value.EndsWith("million"))
            {
                value = value.Substring(0, value.Length - 8);
                float fnum;
                if (Single.TryParse(value, out fnum))
                    num = Convert.ToInt64(fnum * 1000000);
            }
            else if (value.EndsWith("billion"))
            {
                value = value.Substring(0, value.Length - 8);
                float fnum;
                if (Single.TryParse(value, out fnum))
                    num = Convert.ToInt64(fnum * 1000000000);
            }
            else
                Int64.TryParse(value, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out num);
            return num;
        }

        /// <summary>
        /// Two null or empty strings count as different; otherwise the comparison is an ordinal,
        /// case-sensitive match.
        /// </summary>
        public static bool SameString(string a, string b)
        {
            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
            {
                return a.Equals(b);
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the text after the last forward slash or backslash, so "logs/run.txt" gives
        /// "run.txt"; null, empty or slash-free names come back unchanged.
        /// </summary>
        public static string GetShortFilename(string filename)
        {
            int i = (string.IsNullOrEmpty(filename)) ? -1 : filename.LastIndexOfAny(new char[] { '/', '\\' });
            if (i == -1)
                return filename;
            return filename.Substring(i + 1);
        }

        /// <summary>
        /// path must be non-empty. A leading slash or backslash counts as relative here, and only a
        /// colon in the second position (a drive letter) marks a path as absolute.
        /// </summary>
        public static bool IsRelativePath(string path)
        {
            if (path[0] == '/' || path[0] == '\\')
                return true;
            if (path.Length > 1 && path[1] == ':')
                return false;
            return true;
        }

        /// <summary>
        /// Lets the user pick a folder, starting from indexDirectory when it is set. An existing
        /// directory is used as is; otherwise indexDirectory is appended to initialDirectory and
        /// made absolute. If the dialog is cancelled, indexDirectory is returned unchanged, even
        /// when null or empty.
        /// </summary>
        public static string GetIndexDirectory(string initialDirectory, string indexDirectory)
        {
            string basePath = null;
            
            if (!String.IsNullOrEmpty(indexDirectory))
            {
                DirectoryInfo info = new DirectoryInfo(indexDirectory);
                if (info.Exists)
                    basePath = info.FullName;
                else
                {
                    // The join uses the platform separator, and DirectoryInfo.FullName then
                    // resolves dot segments without needing the folder to exist.
                    basePath = String.Format("{0}{1}{2}", initialDirectory, Path.DirectorySeparatorChar, indexDirectory);
                    info = new DirectoryInfo(basePath);
                    basePath = info.FullName; // this normalizes
                }
            }

            string indexPath = null;
            // force them to select a directory
            using (FolderBrowserDialog fileDialog = new FolderBrowserDialog())
            {
                fileDialog.SelectedPath = basePath;
                fileDialog.ShowNewFolderButton = true;
                fileDialog.Description = "Please select a folder below:";
                indexPath = (fileDialog.ShowDialog(Form.ActiveForm) == DialogResult.OK) ? fileDialog.SelectedPath : indexDirectory;
            }

            return indexPath;
        }

        public static void Trace(String format, params object[] args)
        {
        }

    }
}
