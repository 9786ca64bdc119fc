/*
 * Records traced SQL statements in CurrentSql and, on Reset, moves them into CumulativeSql.
 * Tracing stays on if Initialize runs before the first Check. If Check runs first, it clears
 * CurrentSql and switches tracing off, after which Add, SetClock and Reset do nothing. History
 * splits a trailing elapsed time out of the SQL text and rewrites 24-hour timestamps in 12-hour
 * form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Welnetix.OmniSearch.Configuration
{
	[Serializable]
	public class OmniSearchTraceData
	{
		public class History
		{
			public string TimeStamp { get; set; }
			public string Elapsed { get; set; }
			public string Sql { get; set; }
			public bool Formatted { get; set; }
			public string UnformattedSql { get; set; }

			public string SqlElapsed
			{
				get
				{
					return string.Format("{0} ({1})", Sql, Elapsed);
				}
			}
			/// <summary>
			/// sql must not be null. When no elapsed value is given, a trailing parenthesis ending
			/// in seconds, minutes or hours is split off: 'SELECT 1 (2 seconds)' gives Sql 'SELECT
			/// 1' and Elapsed '2 seconds'. If that parenthesis opens before the last line break,
			/// nothing is split.
			/// </summary>
			public History(string timestamp, string elapsed, string sql)
			{
				TimeStamp = timestamp;
				Elapsed = elapsed;
				Sql = sql.Trim();

				if (string.IsNullOrWhiteSpace(elapsed))
				{
					string s = Sql;
					int i = s.LastIndexOf('(');
					if (i != -1)
					{
						if (s.EndsWith("seconds)") || s.EndsWith("minutes)") || s.EndsWith("hours)"))
						{
							int j = s.LastIndexOf(Environment.NewLine);
							if (j == -1)
							{
								Sql = s.Substring(0, i).Trim();
								Elapsed = s.Substring(i).Trim();
							}
							else if (i >= j)
							{
								if (j + Environment.NewLine.Length == i)
								{
									Sql = s.Substring(0, j).Trim();
									Elapsed = s.Substring(i).Trim();
								}
								else
								{
									Sql = s.Substring(0, i).Trim();
									Elapsed = s.Substring(i).Trim();
								}
							}
							if (string.IsNullOrEmpty(Elapsed) == false && Elapsed.StartsWith("(") == true && Elapsed.EndsWith(")") == true)
							{
								Elapsed = Elapsed.Substring(1, Elapsed.Length - 2);
							}
						}
					}
				}
				if (string.IsNullOrWhiteSpace(TimeStamp) == false)
				{
					DateTime t = DateTime.MinValue;
					// A time of 14:05:06 in the MM/dd/yyyy HH:mm:ss format becomes 02:05:06 PM. A
					// timestamp in any other format is kept as given.
					if (DateTime.TryParseExact(TimeStamp, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
						DateTimeStyles.None, out t) == true)
					{
						TimeStamp = t.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
					}
				}
			}
		}

		protected bool _init;
		public List<History> CumulativeSql { get; set; }
		public List<History> CurrentSql { get; set; }

		protected bool _active = true;

		public OmniSearchTraceData()
		{
			CumulativeSql = new List<History>();
			CurrentSql = new List<History>();
		}

		public void Initialize()
		{
			_init = true;
		}

		public void Check()
		{
			if (_init == false)
			{
				_init = true;
				_active = false;
				CurrentSql.Clear();
			}
		}

		/// <summary>
		/// The clock is reset after it is read, so the next statement is timed from this point.
		/// </summary>
		public void Add(string sql, OmniSearchClock clock)
		{
			if (_init == true && _active == false)
			{
				return;
			}
			CurrentSql.Add(new OmniSearchTraceData.History(clock.GetStartingTime(),
				clock.GetElapsedTime(OmniSearchClockType.ODBC, false), sql));
			clock.Reset();
		}

		public void SetClock(OmniSearchClock clock)
		{
			if (_init == true && _active == false)
			{
				return;
			}
			// Updates the most recent entry. A statement read before any was traced, such as the
			// schema read when a page connects, has none.
			if (CurrentSql.Count == 0) return;
			CurrentSql[CurrentSql.Count - 1].Elapsed = clock.GetElapsedTime(OmniSearchClockType.ODBC, false);
		}

		public void Reset()
		{
			Reset(false);
		}

		/// <summary>
		/// With false, the current statements move into the cumulative list. With true, the
		/// cumulative list is emptied and the current statements are discarded too.
		/// </summary>
		public void Reset(bool cumulative)
		{
			if (_init == true && _active == false)
			{
				return;
			}
			if (cumulative == true)
			{
				CumulativeSql.Clear();
			}
			else
			{
				foreach (History h in CurrentSql)
				{
					CumulativeSql.Add(h);
				}
			}
			CurrentSql.Clear();
		}
	}
}
