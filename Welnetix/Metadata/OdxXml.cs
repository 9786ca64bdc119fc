using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnetix.Metadata
{
	/// <summary>
	/// Reading and writing helpers for the environment XML (namespace "Welnetix"), in place of the
	/// native parser the Update/Write code used.
	/// </summary>
	internal static class OdxXml
	{
		internal const string Namespace = "Welnetix";

		/// <summary>
		/// The values the schema (config/Welnetix.xsd) spells otherwise than the enum member.
		/// </summary>
		private static readonly Dictionary<object, string> s_schemaNames = new Dictionary<object, string>
		{
			{ OdxDatabaseType.FILE, "FLATFILE" },
			{ OdxDatabaseType.UNKNOWN, "NONE" },
			{ OdxTableType.PARTITIONED_TABLE, "PARTITIONED" },
			{ OdxTableType.ROLLUP_TABLE, "ROLLUP" },
			{ OdxIndexType.WELNETIX, "NORMAL" },
		};

		internal static XmlElement Child(XmlElement e, string name)
		{
			if (e != null)
				foreach (XmlNode n in e.ChildNodes)
					if (n is XmlElement c && c.LocalName == name)
						return c;
			return null;
		}

		internal static string Text(XmlElement e, string name)
		{
			XmlElement c = Child(e, name);
			return c == null ? string.Empty : c.InnerText.Trim();
		}

		/// <summary>
		/// The item elements of a list element, e.g. Items(table, "columns", "column").
		/// </summary>
		internal static List<XmlElement> Items(XmlElement e, string list, string item)
		{
			List<XmlElement> items = new List<XmlElement>();
			XmlElement l = Child(e, list);
			if (l != null)
				foreach (XmlNode n in l.ChildNodes)
					if (n is XmlElement c && c.LocalName == item)
						items.Add(c);
			return items;
		}

		internal static uint UInt(string s)
		{
			uint.TryParse(s, out uint v);
			return v;
		}

		internal static ulong ULong(string s)
		{
			ulong.TryParse(s, out ulong v);
			return v;
		}

		internal static DateTime Date(string s)
		{
			return string.IsNullOrEmpty(s) ? DateTime.MinValue : XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
		}

		/// <summary>
		/// Matches an enum member by its schema name, or by name ignoring case, spaces and
		/// underscores, so the schema's "AWAITING BUILD" reads as AWAITING_BUILD. Empty or unknown
		/// text gives def.
		/// </summary>
		internal static T Enum<T>(string s, T def)
		{
			foreach (KeyValuePair<object, string> p in s_schemaNames)
				if (p.Key is T && p.Value == s)
					return (T)p.Key;
			string key = s.Replace("_", "").Replace(" ", "").ToUpperInvariant();
			if (key.Length != 0)
				foreach (T v in System.Enum.GetValues(typeof(T)))
					if (v.ToString().Replace("_", "").ToUpperInvariant() == key)
						return v;
			return def;
		}

		/// <summary>
		/// An enum value as the schema spells it: words separated by spaces, e.g. "AWAITING BUILD".
		/// </summary>
		internal static string Name(object value)
		{
			if (s_schemaNames.TryGetValue(value, out string name))
				return name;
			return value.ToString().Replace('_', ' ');
		}

		internal static void Elem(XmlWriter w, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
				w.WriteElementString(name, Namespace, value);
		}

		internal static void Elem(XmlWriter w, string name, ulong value)
		{
			if (value != 0)
				w.WriteElementString(name, Namespace, value.ToString(CultureInfo.InvariantCulture));
		}

		internal static void Elem(XmlWriter w, string name, DateTime value)
		{
			if (value != DateTime.MinValue)
				w.WriteElementString(name, Namespace, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		internal static void Start(XmlWriter w, string name, string numberAttribute, uint number)
		{
			w.WriteStartElement(name, Namespace);
			if (number != 0)
				w.WriteAttributeString(numberAttribute, number.ToString(CultureInfo.InvariantCulture));
		}
	}
}
