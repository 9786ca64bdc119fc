using System;
using System.Collections.Generic;

namespace Welnetix.OmniSearch.Configuration {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
	public class connectionsType {
		
		private connectionsTypeConnection[] connectionField;
		
		private string defaultConnectionField;
		
		private defaultConnectionTypeType defaultConnectionTypeField;
		
		private bool defaultConnectionTypeFieldSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute("connection")]
		public connectionsTypeConnection[] connection {
			get {
				return this.connectionField;
			}
			set {
				this.connectionField = value;
			}
		}
		
		public string defaultConnection {
			get {
				return this.defaultConnectionField;
			}
			set {
				this.defaultConnectionField = value;
			}
		}
		
		public defaultConnectionTypeType defaultConnectionType {
			get {
				return this.defaultConnectionTypeField;
			}
			set {
				this.defaultConnectionTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool defaultConnectionTypeSpecified {
			get {
				return this.defaultConnectionTypeFieldSpecified;
			}
			set {
				this.defaultConnectionTypeFieldSpecified = value;
			}
		}

		public connectionsTypeConnection[] Connections
		{
			get { return connection ?? new connectionsTypeConnection[0]; }
		}

		public string[] IDList
		{
			get
			{
				if (connection == null) return new string[0];

				var list = new List<string>();
				foreach (var conn in connection)
				{
					list.Add(conn.connectionID);
				}

				return list.ToArray();
			}
		}

		public void AddConnection(connectionsTypeConnection connection)
		{
			if (this.connection == null)
			{
				this.connection = new connectionsTypeConnection[1];
				this.connection[0] = connection;
			}
			else
			{
				var list = new List<connectionsTypeConnection>(this.connection);
				list.Add(connection);
				this.connection = list.ToArray();
			}
		}

		public void DeleteConnection(string connectionId)
		{
			var found = false;
			if (connection != null)
			{
				var list = new List<connectionsTypeConnection>();
				foreach (var one in connection)
				{
					if (one.connectionID == connectionId)
					{
						found = true;
					}
					else
					{
						list.Add(one);
					}
				}

				if (found)
				{
					connection = list.ToArray();
					return;
				}
			}

			throw new Exception("Connection " + connectionId + " not found");
		}
	}
}
