/*
 * Implements the SQL interface with no behaviour: CreateRuntimeControl returns an empty Control,
 * DisplayTimer returns an empty string, and the other methods do nothing. Only the configuration
 * passed to the constructor is held.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Config = Welnetix.OmniSearch.Configuration;
using Data = Welnetix.OmniSearch.Configuration.OmniSearchData;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchSql : Config.IOmniSearchSql
	{
		#region Variables...

		protected Config.sqlType	_data;

		#endregion Variables...

		#region Constructor...

		public OmniSearchSql(Config.sqlType sql)
		{
			_data = sql;
		}

		#endregion Constructor...

		#region Sql...

		public object CreateRuntimeControl(Data compositeData, Config.panelsTypePanel panel, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{
			return new Control();
		}
		
		public void PreRenderControl(Config.OmniSearchEventArgs e, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{}
		
		public void UpdateResultView()
		{}
		
		public void DisplayProgress(int line, string msg, bool append)
		{}
	
		public string DisplayTimer(bool visible)
		{
			return string.Empty;
		}

		public void UnloadControl()
		{
		}

		#endregion Sql...
	}
}
