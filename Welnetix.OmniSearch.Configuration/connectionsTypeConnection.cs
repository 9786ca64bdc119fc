using System;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
	public class connectionsTypeConnection {
		
		private string connectionIDField;
		
		private string connectionStringField;

		private OmniSearchData _compositeData;

        private globalTypeOption[] _globalOptions;

        private searchTypeOptionsValues _searchOptions;

		public string connectionID {
			get {
				return this.connectionIDField;
			}
			set {
				this.connectionIDField = value;
			}
		}
		
		public string connectionString {
			get {
				return this.connectionStringField;
			}
			set {
				this.connectionStringField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string WelnetixConnectionString
		{
			get
			{
				var conn = connectionString;

				int index;

				if (conn.StartsWith("DRIVER"))
				{
					index = conn.IndexOf(';');
					if (index != -1)
					{
						conn = conn.Substring(index + 1);
					}
				}
				if (conn.StartsWith("ENV"))
				{
					index = conn.IndexOf('=');
					if (index != -1)
					{
						conn = conn.Substring(index + 1);
					}
				}
				index = conn.IndexOf(";AS=");
				if (index != -1)
				{
					conn = conn.Substring(0, index);
				}
				index = conn.IndexOf(";OPTIONS=");
				if (index != -1)
				{
					conn = conn.Substring(0, index);
				}

				return conn;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public OmniSearchOdbc Odbc { get; set; }

		public bool Same(connectionsTypeConnection source)
		{
			return ((source.connectionID == connectionID) && (source.WelnetixConnectionString == WelnetixConnectionString));
		}

		public void Initialize(OmniSearchData compositeData, globalTypeOption[] options, searchTypeOptionsValues searchOptions, 
			OmniSearchTraceData trace, OmniSearchClock clock, OmniSearchOdbc odbc)
		{
			if (Odbc != null) return;

			if (odbc == null)
			{
				Odbc = new OmniSearchOdbc(connectionString, compositeData, trace, clock, () =>
				{
					PerformPostConnect();
				});
			}
			else
			{
				Odbc = odbc;

				Odbc.Initialize(compositeData, trace, clock, () =>
				{
					PerformPostConnect();
				});
			}

			_compositeData = compositeData;
			_globalOptions = options;
            _searchOptions = searchOptions;
		}

		public void PerformConnect()
		{
			if (Odbc != null)
			{
				Odbc.Connect();
			}
		}

		public void PerformDisconnect()
		{
			if (Odbc != null)
			{
				Odbc.Disconnect();
			}
		}

        public void SetSearchOptions(searchTypeOptionsValues options)
        {
            _searchOptions = options;
            if ((Odbc != null) && Odbc.IsConnected)
            {
                ExecuteSearchOptions();
            }
        }

		public void Cancel(int index)
		{
			if (Odbc != null)
			{
				Odbc.Cancel(index);
			}
		}

		private void PerformPostConnect()
		{
			if (_compositeData != null)
			{
				_compositeData.View.CheckStatus();
			}

            if (_globalOptions != null)
            {
                ExecuteGlobalOptions();
            }
            if (_searchOptions != null)
            {
                ExecuteSearchOptions();
            }

			if (_compositeData != null)
			{
				_compositeData.View.CheckStatus();
			}
		}

        private void ExecuteGlobalOptions()
        {
            foreach (var item in _globalOptions)
            {
                Odbc.ExecuteNonQuery(string.Format("SET {0} {1}", item.name, item.value));
            }
        }

        private void ExecuteSearchOptions()
        {
            string powerSetOptions = null;
            if (_searchOptions.PowerSearch)
            {
                if (string.IsNullOrEmpty(_searchOptions.PowerSearchList) || _searchOptions.PowerSearchList == "DEFAULT")
                {
                    powerSetOptions = "SET POWERSEARCH ON";
                }
                else
                {
                    powerSetOptions = "SET POWERSEARCH " + _searchOptions.PowerSearchList;
                }
            }
            else
            {
                powerSetOptions = "SET POWERSEARCH OFF";
            }

            Odbc.ExecuteNonQuery(powerSetOptions);
        }
	}
}
