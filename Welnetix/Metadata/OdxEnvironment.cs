using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// An Welnetix environment: its nodes and databases, read from the environment XML (root
	/// &lt;environment xmlns="Welnetix"&gt;) and written back to it or to DDL.
	/// </summary>
	public partial class OdxEnvironment
	{
		public uint Number;
		public string Name;
		public string Options;
		public int MaxThreads;
		public OdxEnvironmentNode[] Nodes;
		public OdxDatabase[] Databases;

		/// <summary>
		/// True when the environment names nodes; a stand-alone environment has none, and each of
		/// its databases has one node with no environment node.
		/// </summary>
		public bool IsGrid
		{
			get { return Nodes.Length != 0; }
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// A new environment with one database.
		/// </summary>
		public void Initialize()
		{
			Name = string.Empty;
			Options = string.Empty;
			Nodes = new OdxEnvironmentNode[0];
			Databases = new OdxDatabase[0];
			AddDatabase();
		}

		/// <summary>
		/// Reads the environment of an open connection, as its XML lines.
		/// </summary>
		public void Initialize(OdbcConnection connection)
		{
			using (OdbcCommand command = new OdbcCommand("select $line from $environment_xml", connection))
			using (OdbcDataReader reader = command.ExecuteReader())
			{
				Initialize(reader);
			}
		}

		/// <summary>
		/// Reads an environment returned as XML lines in the first column, as the $environment_xml
		/// table and the $helper command return it.
		/// </summary>
		public void Initialize(OdbcDataReader reader)
		{
			StringBuilder xml = new StringBuilder();
			while (reader.Read())
			{
				xml.Append(reader.GetString(0));
			}
			Initialize(xml.ToString());
		}

		public void Initialize(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement env = doc.DocumentElement;
			Number = OdxXml.UInt(env.GetAttribute("number"));
			Name = OdxXml.Text(env, "name");
			Options = OdxXml.Text(env, "options");
			MaxThreads = (int)OdxXml.UInt(OdxXml.Text(OdxXml.Child(env, "globalSettings"), "maxThreads"));
			Nodes = OdxXml.Items(env, "nodes", "node").ConvertAll(e => new OdxEnvironmentNode(this, e)).ToArray();
			Databases = OdxXml.Items(env, "databases", "database").ConvertAll(e => new OdxDatabase(this, e)).ToArray();
		}

		/// <summary>
		/// Writes the environment XML; an existing file is replaced only when overwrite is set.
		/// </summary>
		public void Write(string fileName, bool overwrite)
		{
			if (!overwrite && File.Exists(fileName))
				throw new IOException(string.Format("File {0} already exists.", fileName));
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true, IndentChars = "\t" };
			using (XmlWriter w = XmlWriter.Create(fileName, settings))
			{
				OdxXml.Start(w, "environment", "number", Number);
				OdxXml.Elem(w, "name", Name);
				if (MaxThreads != 0)
				{
					w.WriteStartElement("globalSettings", OdxXml.Namespace);
					OdxXml.Elem(w, "maxThreads", (ulong)MaxThreads);
					w.WriteEndElement();
				}
				OdxXml.Elem(w, "options", Options);
				if (Nodes.Length != 0)
				{
					w.WriteStartElement("nodes", OdxXml.Namespace);
					foreach (OdxEnvironmentNode n in Nodes)
						n.Write(w);
					w.WriteEndElement();
				}
				w.WriteStartElement("databases", OdxXml.Namespace);
				foreach (OdxDatabase db in Databases)
					db.Write(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}

		/// <summary>
		/// The statements that create this environment in fileName: the environment with its
		/// nodes, then each database's statements. Each statement ends with a semi-colon.
		/// </summary>
		public string[] CreateDDL(string fileName)
		{
			List<string> list = new List<string>();
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("create environment \"{0}\" ", Name));
			foreach (OdxEnvironmentNode n in Nodes)
				n.CreateDDL(sb);
			if (MaxThreads != 0)
				sb.Append(string.Format("max_threads {0} ", MaxThreads));
			if (!string.IsNullOrEmpty(Options))
				sb.Append(string.Format("options \"{0}\" ", Options));
			sb.Append(string.Format("in \"{0}\";\n", fileName));
			list.Add(sb.ToString());
			foreach (OdxDatabase db in Databases)
				db.CreateDDL(fileName, list);
			return list.ToArray();
		}

		/// <summary>
		/// The $helper command that scans the first database's source and returns its tables as
		/// environment XML; with recommend, the engine also recommends indexes.
		/// </summary>
		public string CreateHelperCommand(bool recommend)
		{
			StringBuilder sb = new StringBuilder();
			OdxDatabase db = Databases[0];
			sb.Append(string.Format("$helper database \"{0}\" ", db.Name));
			db.Nodes[0].CreateDDL(sb);
			if (recommend)
				sb.Append("with recommend");
			return sb.ToString().TrimEnd();
		}

		/// <summary>
		/// Finds a table by name in any database, or by "database.table".
		/// </summary>
		public OdxTable FindTable(string tableName)
		{
			foreach (OdxDatabase db in Databases)
			{
				OdxTable tbl = db.FindTable(tableName);
				if (tbl == null && tableName.StartsWith(db.Name + "."))
					tbl = db.FindTable(tableName.Substring(db.Name.Length + 1));
				if (tbl != null)
					return tbl;
			}
			return null;
		}

		public OdxEnvironmentNode FindNode(string nodeName)
		{
			foreach (OdxEnvironmentNode n in Nodes)
				if (n.Name.Equals(nodeName))
					return n;
			return null;
		}

		/// <summary>
		/// Adds a node named after its number and gives it to every database.
		/// </summary>
		public OdxEnvironmentNode AddNode()
		{
			uint number = 1;
			foreach (OdxEnvironmentNode n in Nodes)
				number = Math.Max(number, n.Number + 1);
			OdxEnvironmentNode node = new OdxEnvironmentNode(this, number);
			List<OdxEnvironmentNode> nodes = new List<OdxEnvironmentNode>(Nodes);
			nodes.Add(node);
			Nodes = nodes.ToArray();
			foreach (OdxDatabase db in Databases)
				db.AddNode(node);
			return node;
		}

		public void DeleteNode(OdxEnvironmentNode node)
		{
			foreach (OdxDatabase db in Databases)
				db.DeleteNode(node);
			List<OdxEnvironmentNode> nodes = new List<OdxEnvironmentNode>(Nodes);
			nodes.Remove(node);
			Nodes = nodes.ToArray();
		}

		/// <summary>
		/// Adds a database with one node per environment node (one unassigned node when there
		/// are none).
		/// </summary>
		public OdxDatabase AddDatabase()
		{
			OdxDatabase db = new OdxDatabase(this, (uint)Databases.Length + 1);
			List<OdxDatabase> dbs = new List<OdxDatabase>(Databases);
			dbs.Add(db);
			Databases = dbs.ToArray();
			return db;
		}

		public void DeleteDatabase(OdxDatabase db)
		{
			List<OdxDatabase> dbs = new List<OdxDatabase>(Databases);
			dbs.Remove(db);
			Databases = dbs.ToArray();
		}

		/// <summary>
		/// Tables that have at least one index.
		/// </summary>
		public int GetIndexedTableCount()
		{
			int count = 0;
			foreach (OdxDatabase db in Databases)
				foreach (OdxTable tbl in db.Tables)
					if (tbl.Indexes.Length != 0)
						count++;
			return count;
		}

		/// <summary>
		/// Orders each database's tables parents first.
		/// </summary>
		public void UnsortTables()
		{
			foreach (OdxDatabase db in Databases)
				db.UnsortTables();
		}
	}
}
