/*
 * Checks the metadata model against one sample environment held in memory: two tables joined by a
 * primary and a foreign key, a word index, a key index and an index group across both tables.
 * Tests load it and check that cross-references resolve, write it out and read it back through the
 * model and through the schema-bound environmentType reader, then check generated DDL, SQL
 * formatting and the checks that guard deletions.
 */
using System;
using System.IO;
using System.Linq;
using Welnetix.Library;
using Welnetix.Metadata;
using Xunit;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Tests.Metadata
{
	public class MetadataTests
	{
		/// <summary>
		/// CUSTOMERS has ID and NAME VARCHAR(40), a word index NAME and key PK1; ORDERS has ORDERID
		/// and CUSTID, a key index CUSTID and FK1 referring to PK1; index group IG01 is owned by
		/// ORDERS.
		/// </summary>
		const string Xml = @"<environment xmlns=""Welnetix""><name>Sales</name><databases><database number=""1""><name>DB</name>
<nodes><node type=""ODBC""><physical>DSN=sales</physical></node></nodes>
<indexGroups><indexGroup number=""1""><name>IG01</name><ownerTableName>ORDERS</ownerTableName><indexGroupIndexes>
<indexGroupIndex><tableName>ORDERS</tableName><indexName>CUSTID</indexName></indexGroupIndex>
<indexGroupIndex><tableName>CUSTOMERS</tableName><indexName>NAME</indexName></indexGroupIndex></indexGroupIndexes></indexGroup></indexGroups>
<tables><table number=""1""><name>CUSTOMERS</name>
<indexes><index type=""Word""><name>NAME</name><indexComponents><indexComponent><columnName>NAME</columnName></indexComponent></indexComponents></index></indexes>
<constraints><constraint type=""PRIMARY""><name>PK1</name><constraintColumns><constraintColumn><name>ID</name></constraintColumn></constraintColumns></constraint></constraints>
<columns><column><name>ID</name><datatype>INTEGER</datatype></column><column><name>NAME</name><datatype>VARCHAR</datatype><length>40</length></column></columns></table>
<table number=""2""><name>ORDERS</name>
<indexes><index type=""Key""><name>CUSTID</name><indexComponents><indexComponent><columnName>CUSTID</columnName></indexComponent></indexComponents></index></indexes>
<constraints><constraint type=""FOREIGN""><name>FK1</name><constraintColumns><constraintColumn><name>CUSTID</name></constraintColumn></constraintColumns>
<referenceConstraintName>PK1</referenceConstraintName><referenceTableName>CUSTOMERS</referenceTableName></constraint></constraints>
<columns><column><name>ORDERID</name><datatype>INTEGER</datatype></column><column><name>CUSTID</name><datatype>INTEGER</datatype></column></columns></table>
</tables></database></databases></environment>";

		static OdxEnvironment Load(string xml)
		{
			var env = new OdxEnvironment();
			// Initialize takes the XML text itself, not a path, so the written file is read into a
			// string first.
			env.Initialize(xml);
			return env;
		}

		static void AssertModel(OdxEnvironment env)
		{
			var db = env.Databases.Single();
			Assert.Equal("DSN=sales", db.Nodes[0].Physical);
			Assert.Equal(new[] { "CUSTOMERS", "ORDERS" }, db.Tables.Select(t => t.Name));
			var customers = db.FindTable("CUSTOMERS");
			var orders = db.FindTable("ORDERS");
			Assert.Equal("VARCHAR(40)", customers.FindColumn("NAME").Datatype.ToString());
			// NAME comes after the INTEGER column ID, and the model places it at offset 4.
			Assert.Equal(4, customers.FindColumn("NAME").Offset);
			Assert.Same(customers.FindConstraint("PK1"), orders.FindConstraint("FK1").ReferenceConstraint);
			// The link also runs the other way: the primary key lists the one foreign key that
			// refers to it.
			Assert.Same(orders.FindConstraint("FK1"), customers.FindConstraint("PK1").ForeignReferences.Single());
			Assert.Equal(new[] { customers }, orders.ParentTables);
			Assert.Same(customers.Indexes[0], customers.FindColumn("NAME").Index);
			Assert.Equal("IG01", db.MultiTableIndexGroups.Single().Name);
			// Member indexes are written as table.index, in the group's order.
			Assert.Equal("ORDERS.CUSTID,CUSTOMERS.NAME", db.MultiTableIndexGroups[0].IndexNames);
		}

		[Fact]
		public void EnvironmentXmlLoadsAndWritesBack()
		{
			var env = Load(Xml);
			AssertModel(env);
			string file = Path.GetTempFileName();
			try
			{
				// GetTempFileName has already created the file, so writing without the overwrite
				// flag throws IOException.
				Assert.Throws<IOException>(() => env.Write(file, false));
				env.Write(file, true);
				// The same checks on the reloaded copy confirm the write lost nothing.
				AssertModel(Load(File.ReadAllText(file)));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void WrittenEnvironmentReadsBackThroughTheSchemaCheckedModel()
		{
			string file = Path.GetTempFileName();
			try
			{
				Load(Xml).Write(file, true);
				// Reads through the schema-bound environmentType rather than OdxEnvironment.
				var db = environmentType.Read(file).GetFirstDatabase();
				var orders = db.GetTable("ORDERS");
				Assert.Equal(new[] { "ORDERID", "CUSTID" }, orders.GetColumns().Select(c => c.name));
				Assert.Equal(datatypeType.VARCHAR, db.GetTable("CUSTOMERS").GetColumn("NAME").datatype);
				Assert.Equal(indexTypeType.Key, orders.GetIndexes().Single().type);
				Assert.Equal("CUSTID", orders.GetIndexes()[0].indexComponents.indexComponent[0].columnName);
				Assert.Equal("CUSTOMERS", orders.GetConstraint("FK1").referenceTableName);
				Assert.Equal(tableConstraintType.PRIMARY, db.GetTable("CUSTOMERS").GetConstraint("PK1").type);
				Assert.Equal("NAME", db.indexGroups.indexGroup[0].indexGroupIndexes.indexGroupIndex[1].indexName);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void DdlOfTableWithIndexAndForeignKey()
		{
			string[] ddl = Load(Xml).CreateDDL("sales.xml");
			// ddl[1] is the database statement; the node value "DSN=sales" comes out as dsn
			// "sales".
			Assert.Equal("create database \"DB\" type ODBC dsn \"sales\" in \"sales.xml\";\n", ddl[1]);
			Assert.Equal("create table \"DB\".\"ORDERS\" (\"ORDERID\" INTEGER, \"CUSTID\" INTEGER Key, "
				+ "constraint FK1 FOREIGN (\"CUSTID\") references \"CUSTOMERS\") in \"sales.xml\";\n", ddl[3]);
			// The owner table is given in parentheses; its own index CUSTID stays unqualified,
			// while the other table's index is qualified.
			Assert.Equal("create index group (\"DB\".\"ORDERS\")\"DB\".\"IG01\" (\"CUSTID\", \"CUSTOMERS\".\"NAME\") in \"sales.xml\";\n", ddl[4]);
			// A double quote in a node's value is doubled, as in every quoted text of the statement.
			var env = Load(Xml);
			env.Databases[0].Nodes[0].Password = "pa\"ss";
			Assert.Contains(" password \"pa\"\"ss\" ", env.CreateDDL("sales.xml")[1]);
		}

		[Fact]
		public void FormatSqlWrapsAndUnformatSqlRestores()
		{
			string sql = "select name, city from customers where city = 'Paris'  and name like 'A%' order by name";
			// Lines are limited to 24 characters and the terminator ';' is added at the end.
			string formatted = OdxDL.FormatSql(sql, "PAGEWIDTH=24 TERMINATOR=';'");
			string[] lines = formatted.Split('\n');
			Assert.All(lines, l => Assert.True(l.Length <= 24, l));
			// Keywords are upper-cased, each clause starts a line, and AND is indented by two
			// spaces.
			Assert.Equal("WHERE city = 'Paris'", lines.Single(l => l.StartsWith("WHERE")));
			Assert.Equal("  AND name LIKE 'A%'", lines.Single(l => l.Contains("AND")));
			Assert.EndsWith(";", formatted);
			// Unformatting joins everything into a single line with single spaces, so the double
			// space before "and" comes back as one.
			Assert.Equal("SELECT name, city FROM customers WHERE city = 'Paris' AND name LIKE 'A%' ORDER BY name",
				OdxDL.UnformatSql(formatted));
		}

		[Fact]
		public void ReferencedColumnIsNotDeleted()
		{
			var db = Load(Xml).Databases[0];
			var orders = db.FindTable("ORDERS");
			// CUSTID is used by FK1, so the check throws and names the constraint.
			var ex = Assert.Throws<Exception>(() => orders.FindColumn("CUSTID").CheckReferences());
			Assert.Contains("FK1", ex.Message);
			var customers = db.FindTable("CUSTOMERS");
			ex = Assert.Throws<Exception>(() => customers.FindColumn("NAME").CheckReferences());
			// NAME belongs to index group IG01, which the message lists.
			Assert.Contains("index group(s):\n  IG01", ex.Message);
			var orderId = orders.FindColumn("ORDERID");
			// ORDERID has no references; the check passes and the column can be deleted.
			orderId.CheckReferences();
			orders.DeleteColumn(orderId);
			Assert.Equal(new[] { "CUSTID" }, orders.Columns.Select(c => c.Name));

			// A key of another table under the referenced key's name is not referenced.
			db = Load(Xml.Replace("<constraints><constraint type=\"FOREIGN\">", "<constraints><constraint type=\"PRIMARY\"><name>PK1</name>"
				+ "<constraintColumns><constraintColumn><name>ORDERID</name></constraintColumn></constraintColumns></constraint><constraint type=\"FOREIGN\">")).Databases[0];
			// The PK1 added to ORDERS is not referenced; CUSTOMERS' PK1 still throws because FK1
			// names CUSTOMERS as its table.
			db.FindTable("ORDERS").FindConstraint("PK1").CheckReferences("Unable to delete constraint");
			Assert.Throws<Exception>(() => db.FindTable("CUSTOMERS").FindConstraint("PK1").CheckReferences("Unable to delete constraint"));
		}
	}
}
