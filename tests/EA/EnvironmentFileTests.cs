/*
 * Builds a small environment in code, writes it to a temporary file and reads it back through
 * environmentType.Read, which is expected to validate the file against the schema. WriteSample is
 * shared by both tests and returns the written XML. One test inspects that text, and the other
 * tampers with it before reading.
 */
using System;
using System.IO;
using Welnetix.OmniAccess.EA;
using Xunit;

namespace Welnetix.Tests.EA
{
    // Read validates against %WELNETIX_HOME%/config/Welnetix.xsd (env.sh points it at the shipped one).
    public class EnvironmentFileTests
    {
        private static string WriteSample(string file)
        {
            environmentType env = new environmentType();
            env.name = "sales";
            // The default database takes the file's location. The read-back test expects its index
            // directory to be the file's directory plus "/idx/", and its name to be sales, the
            // environment's name.
            env.SetDefaultDatabase(file);
            tablesTypeTable customers = new tablesTypeTable(env.GetFirstDatabase());
            customers.name = "customers";
            env.GetFirstDatabase().AddTable(customers);
            columnsTypeColumn city = new columnsTypeColumn(customers);
            city.name = "city";
            city.datatype = datatypeType.CSTRING;
            // Length is held as a string in this model; GetLength returns it as the number 32.
            city.length = "32";
            customers.AddColumn(city);
            // Adds the unique constraint named ROWID that the read-back test looks up, then a
            // NORMAL index on city.
            customers.AddDefaultUniqueKey();
            customers.AddIndex(indexTypeType.NORMAL, "customers", city);
            // Overwrite must be true, because GetTempFileName has already created the file.
            env.Write(file, true);
            return File.ReadAllText(file);
        }

        [Fact]
        public void WrittenEnvironmentReadsBackWithItsTablesColumnsAndIndexes()
        {
            string file = Path.GetTempFileName();
            string xml = WriteSample(file);
            // The enum value CSTRING is written as the text "C STRING".
            Assert.Contains("<datatype>C STRING</datatype>", xml);

            environmentType env = environmentType.Read(file);
            databasesTypeDatabase db = env.GetFirstDatabase();
            Assert.Equal("sales", db.name);
            Assert.Equal(Path.GetDirectoryName(file) + "/idx/", db.GetDefaultNode().indexDirectory);
            tablesTypeTable tbl = db.GetTable("customers");
            Assert.Equal(datatypeType.CSTRING, tbl.GetColumn("city").datatype);
            Assert.Equal(32, tbl.GetColumn("city").GetLength());
            indexesTypeIndex idx = tbl.GetIndex("city", "customers");
            Assert.Equal(indexTypeType.NORMAL, idx.type);
            Assert.Equal("city", idx.indexComponents.indexComponent[0].columnName);
            Assert.Equal(tableConstraintType.UNIQUE, tbl.GetConstraint("ROWID").type);
            Assert.Equal(1, tbl.GetOdxIndexCount());
            File.Delete(file);
        }

        [Fact]
        public void ReadRefusesAnElementTheSchemaDoesNotHold()
        {
            string file = Path.GetTempFileName();
            string xml = WriteSample(file);
            // Inserts a physical element right after the table name; Read is expected to refuse
            // the file with an InvalidOperationException.
            File.WriteAllText(file, xml.Replace("<name>customers</name>", "<name>customers</name><physical>CUST</physical>"));
            Assert.ThrowsAny<InvalidOperationException>(() => environmentType.Read(file));
            File.Delete(file);
        }
    }
}
