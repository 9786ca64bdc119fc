/*
 * Wraps an OdbcDataReader so that typed column reads never return DBNull. Each getter returns a
 * default for a null column (an empty string, 0, or DateTime.MinValue, which FormatDate shows as
 * blank) and converts any other value through Convert.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace Welnetix.Administrator
{
    internal class WelnetixOdbcReader
    {
        private OdbcDataReader _reader;

        /// <summary>
        /// False rather than an exception when no reader was given.
        /// </summary>
        public bool HasRows => _reader != null && _reader.HasRows;

        public OdbcDataReader OdbcReader => _reader;

        public WelnetixOdbcReader(OdbcDataReader reader)
        {
            _reader = reader;
        }

        public bool Read()
        {
            return _reader.Read();
        }
        
        public string GetString(int i)
        {
            object value = _reader.GetValue(i);

            if (value != null && value.GetType() != typeof(DBNull))
            {
                return Convert.ToString(value);
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert rounds a fractional value to the nearest integer, ties to even: 2.5 gives 2 and
        /// 3.5 gives 4.
        /// </summary>
        public int GetInt32(int i)
        {
            object value = _reader.GetValue(i);
            if (value != null && value.GetType() != typeof(DBNull))
            {
                return Convert.ToInt32(value);
            }

            return 0;
        }

        public long GetInt64(int i)
        {
            object value = _reader.GetValue(i);
            if (value != null && value.GetType() != typeof(DBNull))
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }

        public DateTime GetDateTime(int i)
        {
            object value = _reader.GetValue(i);
            if (value != null && value.GetType() != typeof(DBNull))
            {
                return Convert.ToDateTime(value);
            }

            return DateTime.MinValue;
        }

        public double GetDouble(int i)
        {
            object value = _reader.GetValue(i);
            if (value != null && value.GetType() != typeof(DBNull))
            {
                return Convert.ToDouble(value);
            }

            return 0;
        }

        /// <summary>
        /// Reads the column as seconds and formats it in the short m:ss or h:mm:ss form.
        /// </summary>
        public string GetElapsed(int i)
        {
            return WelnetixMethod.FormatElapsed(GetDouble(i));
        }
    }
}
