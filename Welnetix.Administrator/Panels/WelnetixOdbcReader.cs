/*
 * Wraps an ODBC data reader so that column reads never return DBNull. Each typed getter fetches
 * the raw value by column index and converts it, falling back to a default when the column is
 * null. Read and HasRows pass through to the wrapped reader, and OdbcReader exposes the reader
 * itself for anything else.
 */
using System;
using System.Data.Odbc;



namespace Welnetix.Administrator.Panels
{
    public class WelnetixOdbcReader
    {
        private OdbcDataReader _reader = null;

        /// <summary>
        /// Checks for a missing reader first, so the result is false rather than an exception when
        /// none was given.
        /// </summary>
        public bool HasRows { get { return _reader != null && _reader.HasRows; } }

        public OdbcDataReader OdbcReader { get { return _reader; } }

        public WelnetixOdbcReader(OdbcDataReader reader) { _reader = reader; }

        public bool Read()
        {
            return _reader.Read();
        }
        public string GetString(int i)
        {
            object o = _reader.GetValue(i);
            // A null column gives an empty string. The other getters fall back to 0 or
            // DateTime.MinValue, and Method.FormatDate shows DateTime.MinValue as an empty string.
            if (o != null && o.GetType() != typeof(System.DBNull))
                return Convert.ToString(o);
            return string.Empty;
        }
        public int GetInt32(int i)
        {
            object o = _reader.GetValue(i);
            if (o != null && o.GetType() != typeof(System.DBNull))
                return Convert.ToInt32(o);
            return 0;
        }
        public Int64 GetInt64(int i)
        {
            object o = _reader.GetValue(i);
            if (o != null && o.GetType() != typeof(System.DBNull))
                return Convert.ToInt64(o);
            return 0;
        }
        public DateTime GetDateTime(int i)
        {
            object o = _reader.GetValue(i);
            if (o != null && o.GetType() != typeof(System.DBNull))
                return Convert.ToDateTime(o);
            return DateTime.MinValue;
        }
        public double GetDouble(int i)
        {
            object o = _reader.GetValue(i);
            if (o != null && o.GetType() != typeof(System.DBNull))
                return Convert.ToDouble(o);
            return 0d;
        }
        /// <summary>
        /// Reads the column as seconds and uses the short form, so 42.5 shows as "42.5 sec" and 90
        /// as "1:30".
        /// </summary>
        public string GetElapsed(int i)
        {
            return Method.FormatElapsed(GetDouble(i));
        }
    }
    
}
