/*
 * Maps tables to objects over System.Data.Odbc by building SQL text with positional ?
 * placeholders. A Database owns one lazily created command and connection that every statement
 * reuses, so its parameter collection is shared state: each operation clears it and then adds
 * parameters in the same order as their placeholders. A Table is a list of Rows and gets its
 * column names from a cached template Row built by the overridable InstantiateRow. Row builds the
 * INSERT, UPDATE, DELETE and SELECT statements from its Columns. Column holds one value and reads
 * it from a data reader by ordinal. UserInput turns keyword text into the LIKE search terms that
 * Table.Query uses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Odbc;

namespace Welnetix.OmniAccess {
	public static class OdxOdbc {

        // ------------------- OdxOdbc.Database class -----------------------------------------------

        public class Database {
            /// <summary>
            /// Created on first use by Command and reset to null by Close; every statement and
            /// parameter list goes through this one instance.
            /// </summary>
            private OdbcCommand _command;

            /// <summary>
            /// The base class returns null for all three credentials, so subclasses must override
            /// them before CheckConnection can build a usable connection string.
            /// </summary>
            protected virtual string DataSource {
                get { return null; }
            }

            protected virtual string UserName {
                get { return null; }
            }

            protected virtual string Password {
                get { return null; }
            }

            /// <summary>
            /// Creates the command and an unopened connection on first access; CheckConnection
            /// opens that connection when a statement is about to run.
            /// </summary>
            private OdbcCommand Command {
                get {
                    if (_command == null) {
                        _command = new OdbcCommand();
                        _command.Connection = new OdbcConnection();
                        _command.CommandType = CommandType.Text;
                    }
                    return _command;
                }
            }

            public Database() {
            }

            /// <summary>
            /// Closes the connection and discards the command, so the next statement starts with a
            /// fresh command and an empty parameter list.
            /// </summary>
            public void Close() {
                if (_command != null) {
                    _command.Connection.Close();
                }
                _command = null;
            }

            public void ExecuteNonQuery(StringBuilder sql) {
                CheckConnection();

                Command.CommandText = sql.ToString();
                Command.ExecuteNonQuery();
            }

            public OdbcDataReader ExecuteReader(StringBuilder sql) {
                return ExecuteReader(sql.ToString());
            }

            public OdbcDataReader ExecuteReader(string sql) {
                CheckConnection();

                Command.CommandText = sql;
                return Command.ExecuteReader();
            }

            public void ClearParameters() {
                Command.Parameters.Clear();
            }

            /// <summary>
            /// Binds by position, because an ODBC text command matches parameters to ? in the order
            /// they were added. For DateTime columns the value is first truncated to whole seconds
            /// in the column itself, for example 10:15:30.457 becomes 10:15:30.000.
            /// </summary>
            public void AddParameter(Column column) {
                if (column.Datatype == OdbcType.DateTime) {
                    // strip the milliseconds.
                    column.Value = column.DateValue.AddMilliseconds(-column.DateValue.Millisecond);
                }
                Command.Parameters.Add(column.ParmName, column.Datatype).Value = column.Value;
            }

            /// <summary>
            /// Reconnects only when the connection is Closed or Broken, rebuilding the DSN/UID/PWD
            /// string from the overridable properties each time.
            /// </summary>
            private void CheckConnection() {
                if ((Command.Connection.State == ConnectionState.Broken) || (Command.Connection.State == ConnectionState.Closed)) {
                    Command.Connection.ConnectionString = string.Format("DSN={0};UID={1};PWD={2}",
                                                                        this.DataSource, this.UserName, this.Password);
                    Command.Connection.Open();
                }
            }
        } // class Database

        // ------------------- OdxOdbc.Table class -----------------------------------------------

        public class Table : List<OdxOdbc.Row> {
            private OdxOdbc.Database _db;
            private string _name;

            /// <summary>
            /// Built once and never added to the list; it supplies only column metadata and the
            /// SELECT text for every query the table runs.
            /// </summary>
            private Row _rowTemplate;

            public Database Database {
                get { return _db; }
            }

            public string Name {
                get { return _name; }
            }

            public Row RowTemplate {
                get {
                    if (_rowTemplate == null) {
                        _rowTemplate = InstantiateRow();
                    }
                    return _rowTemplate;
                }
            }

            public List<OdxOdbc.Column> Columns {
                get {
                    return RowTemplate.Columns;
                }
            }

            public Table(OdxOdbc.Database db, string name) {
                _db = db;
                _name = name;
            }

            public void Query(List<UserInput> inputList) {
                Query(inputList, null);
            }

            /// <summary>
            /// Runs every column against every input. An input with no column matches all columns,
            /// except that a text input skips Int columns; an input with a column matches only that
            /// column. Example: with columns Id(Int) and Name and the inputs "smith 42", this
            /// builds "Id LIKE ? OR Name LIKE ? OR Name LIKE ?" with p0=%42%, p1=%smith% and
            /// p2=%42%. With no matches the WHERE text stays empty and every row is loaded.
            /// </summary>
            public void Query(List<UserInput> inputList, string additionalCriteria) {
                StringBuilder whereClause = new StringBuilder();
                List<Column> parameters = new List<Column>();
                foreach (Column column in this.Columns) {
                    foreach (UserInput userInput in inputList) {

                        bool queryOk = false;
                        if (userInput.Column == null) {
                            queryOk = ((column.Datatype != OdbcType.Int) || (userInput.Type != OdxOdbc.UserInput.InputType.TEXT));
                        } else {
                            if (userInput.Column.Name == column.Name) {
                                queryOk = true;
                            }
                        }

                        if (queryOk) {
                            whereClause.Append(column.Name);
                            whereClause.Append(" LIKE ? OR ");

                            // Each parameter is added together with its placeholder, so the
                            // parameter list stays in placeholder order; p0, p1 and so on only
                            // name it, since binding is by position.
                            Column parameter = new Column(column.Name, OdbcType.VarChar, "p" + parameters.Count);
                            parameter.Value = "%" + userInput.Buffer + "%";
                            parameters.Add(parameter);
                        }
                    }
                }
                // Cuts the trailing " OR " (four characters) left by the last term.
                if (whereClause.Length > 0) {
                    whereClause.Length = whereClause.Length - 4;
                }

                this.Database.ClearParameters();
                foreach (Column parameter in parameters) {
                    this.Database.AddParameter(parameter);
                }
                // Load reaches the SELECT builder that does not clear parameters, so the LIKE
                // values added above are still bound when it runs.
                Load(whereClause.ToString(), additionalCriteria);
            }

            /// <summary>
            /// Replaces the contents with the rows whose searchColumn equals that column's value; a
            /// null searchColumn loads every row.
            /// </summary>
            public void Query(Column searchColumn) {
                Clear();

                using (OdbcDataReader reader = this.RowTemplate.ExecuteQuery(searchColumn)) {
                    while (reader.Read()) {

                        Row row = InstantiateRow();
                        row.Read(reader);
                        this.Add(row);
                    }
                }
            }

            public void Query(string whereClause) {
                Query(whereClause, null);
            }

            /// <summary>
            /// Clears the parameters first, so whereClause and additionalCriteria must be complete
            /// SQL with no ? placeholders.
            /// </summary>
            public void Query(string whereClause, string additionalCriteria) {
                this.Database.ClearParameters();
                Load(whereClause, additionalCriteria);
            }

            /// <summary>
            /// Each new row comes from InstantiateRow, so it has the same column order as the
            /// template whose SELECT produced the reader.
            /// </summary>
            private void Load(string whereClause, string additionalCriteria) {
                Clear();

                using (OdbcDataReader reader = this.RowTemplate.ExecuteQuery(whereClause, additionalCriteria)) {
                    while (reader.Read()) {

                        Row row = InstantiateRow();
                        row.Read(reader);
                        this.Add(row);
                    }
                }
            }

            public void Query() {
                Query(string.Empty);
            }

            /// <summary>
            /// Splits the keywords with no target column, so each term is searched in every column
            /// that Query(inputList) allows.
            /// </summary>
            public void Qualify(string keywords) {
                this.Query(UserInput.Parse(keywords, null));
            }

            /// <summary>
            /// The base Row has no columns; subclasses override this to return a Row subclass that
            /// registers its columns through AddColumn.
            /// </summary>
            protected virtual Row InstantiateRow() {
                return new Row(this);
            }
        } // class Table

        // ------------------- OdxOdbc.Row class -----------------------------------------------

        public class Row : EventArgs {
            private OdxOdbc.Table _table;
            private List<OdxOdbc.Column> _columns;

            public OdxOdbc.Database Database {
                get { return _table.Database; }
            }

            public OdxOdbc.Table Table {
                get { return _table; }
            }

            public List<OdxOdbc.Column> Columns {
                get { return _columns; }
            }

            public Row(OdxOdbc.Table table) {
                _table = table;
                _columns = new List<OdxOdbc.Column>();
            }

            /// <summary>
            /// Copies by index, so source must have at least as many columns in the same order;
            /// boxed values are shared, not cloned.
            /// </summary>
            public void CopyValues(Row source) {
                for (int i = 0; i < this.Columns.Count; i++) {
                    this.Columns[i].Value = source.Columns[i].Value;
                }
            }

            public void ClearValues() {
                foreach (OdxOdbc.Column column in this.Columns) {
                    column.Value = null;
                }
            }

            /// <summary>
            /// Leaves out the identity column, null values and DateTime values equal to
            /// DateTime.MinValue, which marks an unset date, so the database supplies their
            /// defaults. Each included column adds a name, a ? and a parameter in the same order.
            /// </summary>
            public void Insert() {
                this.Database.ClearParameters();

                OdxOdbc.Column identityColumn = null;

                StringBuilder valuesClause = new StringBuilder();
                StringBuilder insert = new StringBuilder();
                insert.Append("INSERT INTO ");
                insert.Append(this.Table.Name);
                insert.Append(" (");
                foreach (OdxOdbc.Column column in this.Columns) {
                    if (column.Identity) {
                        identityColumn = column;
                    } else if (column.Value != null) {
                        if ((column.Datatype != OdbcType.DateTime) || (column.DateValue != DateTime.MinValue)) {

                            insert.Append(column.Name);
                            insert.Append(",");

                            valuesClause.Append("?,");
                            this.Database.AddParameter(column);
                        }
                    }
                }

                // Both trims remove the trailing comma after the last name and the last
                // placeholder.
                insert.Length = insert.Length - 1;

                valuesClause.Length = valuesClause.Length - 1;

                insert.Append(") VALUES (");
                insert.Append(valuesClause.ToString());
                insert.Append(")");

                this.Database.ExecuteNonQuery(insert);

                // Reads @@IDENTITY on the same command and connection as the INSERT, so it returns
                // the key the insert just generated; the parameters are cleared first because the
                // INSERT's parameters are still bound.
                if (identityColumn != null) {
                    this.Database.ClearParameters();
                    using (OdbcDataReader identity = this.Database.ExecuteReader("SELECT @@IDENTITY")) {
                        if (identity.Read()) {
                            identityColumn.Value = identity.GetInt32(0);
                        }
                    }
                }
            }

            /// <summary>
            /// With no columns given, every column except searchColumn is updated. That exclusion
            /// compares references, so searchColumn must be one of this row's own Column objects.
            /// </summary>
            public void Update(Column searchColumn, params Column[] columns) {
                this.Database.ClearParameters();

                StringBuilder update = new StringBuilder();
                update.Append("UPDATE ");
                update.Append(this.Table.Name);
                update.Append(" SET ");

                if (columns.Length == 0) {
                    foreach (OdxOdbc.Column column in this.Columns) {
                        if (column != searchColumn) {

                            update.Append(column.Name);
                            // && binds tighter than ||, so this reads as "null, or a DateTime
                            // equal to MinValue"; such values are written as a literal NULL with
                            // no parameter, which keeps the placeholders and parameters aligned.
                            if ((column.Value == null) || (column.Datatype == OdbcType.DateTime) && (column.DateValue == DateTime.MinValue)) {
                                update.Append("=NULL,");
                            } else {
                                update.Append("=?,");
                                this.Database.AddParameter(column);
                            }
                        }
                    }
                } else {
                    foreach (OdxOdbc.Column column in columns) {
                        update.Append(column.Name);
                        if ((column.Value == null) || (column.Datatype == OdbcType.DateTime) && (column.DateValue == DateTime.MinValue)) {
                            update.Append("=NULL,");
                        } else {
                            update.Append("=?,");
                            this.Database.AddParameter(column);
                        }
                    }
                }
                // Drops the trailing comma after the last assignment.
                update.Length = update.Length - 1;

                update.Append(" WHERE ");
                update.Append(searchColumn.Name);
                update.Append("=?");
                // Added last because the WHERE placeholder comes after all SET placeholders.
                this.Database.AddParameter(searchColumn);

                this.Database.ExecuteNonQuery(update);
            }

            public void Delete(Column searchColumn) {
                this.Database.ClearParameters();

                StringBuilder delete = new StringBuilder();
                delete.Append("DELETE ");
                delete.Append(this.Table.Name);
                delete.Append(" WHERE ");
                delete.Append(searchColumn.Name);
                delete.Append("=?");
                this.Database.AddParameter(searchColumn);

                this.Database.ExecuteNonQuery(delete);
            }

            /// <summary>
            /// Loads the first matching row into this object. When nothing matches and searchColumn
            /// is set, it throws with the column name; when searchColumn is null and the table is
            /// empty, the current values are left unchanged.
            /// </summary>
            public void Query(Column searchColumn) {
                using (OdbcDataReader reader = this.ExecuteQuery(searchColumn)) {
                    if (reader.Read()) {
                        this.Read(reader);
                    } else if (searchColumn != null) {
                        throw new Exception("Unknown " + searchColumn.Name);
                    }
                }
            }

            /// <summary>
            /// Returns true when COUNT(*) is non-zero; if the reader yields no row, count stays 0
            /// and the result is false.
            /// </summary>
            public bool Exist(Column searchColumn) {
                this.Database.ClearParameters();

                StringBuilder select = new StringBuilder();
                select.Append("SELECT COUNT(*) FROM ");
                select.Append(this.Table.Name);
                select.Append(" WHERE ");
                select.Append(searchColumn.Name);
                select.Append(" = ?");
                this.Database.AddParameter(searchColumn);

                int count = 0;
                using (OdbcDataReader reader = this.Database.ExecuteReader(select)) {
                    if (reader.Read()) {
                        count = reader.GetInt32(0);
                    }
                }
                return (count != 0);
            }

            /// <summary>
            /// Column i reads ordinal i, which is correct only because both ExecuteQuery overloads
            /// list the columns in Columns order.
            /// </summary>
            public void Read(OdbcDataReader reader) {
                for (int i = 0; i < this.Columns.Count; i++) {
                    this.Columns[i].Read(reader, i);
                }
            }

            internal OdbcDataReader ExecuteQuery(Column searchColumn) {
                StringBuilder select = new StringBuilder();
                select.Append("SELECT ");
                foreach (OdxOdbc.Column column in this.Columns) {
                    select.Append(column.Name);
                    select.Append(",");
                }
                select.Length = select.Length - 1;
                select.Append(" FROM ");
                select.Append(this.Table.Name);

                // Clears here because this overload owns its only parameter; the string overload
                // below leaves existing parameters in place for Table.Query.
                this.Database.ClearParameters();
                if (searchColumn != null) {
                    select.Append(" WHERE ");
                    select.Append(searchColumn.Name);
                    select.Append(" = ?");
                    this.Database.AddParameter(searchColumn);
                }

                return this.Database.ExecuteReader(select);
            }

            /// <summary>
            /// Does not touch the parameter list, so any placeholders in whereClause must already
            /// be bound by the caller.
            /// </summary>
            internal OdbcDataReader ExecuteQuery(string whereClause, string additionalCriteria) {
                StringBuilder select = new StringBuilder();
                select.Append("SELECT ");
                foreach (OdxOdbc.Column column in this.Columns) {
                    select.Append(column.Name);
                    select.Append(",");
                }
                select.Length = select.Length - 1;
                select.Append(" FROM ");
                select.Append(this.Table.Name);

                // With both parts present it builds "WHERE (w) AND (a)". The parentheses matter
                // because w may be an OR chain, and without them AND would bind only to its last
                // term. With only a it builds "WHERE a"; with neither there is no WHERE clause.
                if (!string.IsNullOrEmpty(whereClause)) {
                    select.Append(" WHERE ");
                    if (string.IsNullOrEmpty(additionalCriteria)) {
                        select.Append(whereClause);
                    } else {
                        select.Append("(");
                        select.Append(whereClause);
                        select.Append(") AND (");
                        select.Append(additionalCriteria);
                        select.Append(")");
                    }
                } else {
                    if (!string.IsNullOrEmpty(additionalCriteria)) {
                        select.Append(" WHERE ");
                        select.Append(additionalCriteria);
                    }
                }

                return this.Database.ExecuteReader(select);
            }

            protected Column AddColumn(string name, OdbcType datatype) {
                return AddColumn(name, datatype, false);
            }

            /// <summary>
            /// The order of these calls fixes the SELECT column order and the reader ordinals used
            /// by Read.
            /// </summary>
            protected Column AddColumn(string name, OdbcType datatype, bool identity) {
                OdxOdbc.Column column = new OdxOdbc.Column(name, datatype, identity);
                this.Columns.Add(column);

                return column;
            }
        } // class Row

        // ------------------- OdxOdbc.Column class -----------------------------------------------

        public class Column {
            public string Name;
            public OdbcType Datatype;
            public object Value;
            public bool Identity;
            public string ParmName;

            /// <summary>
            /// Returns 0 for null, empty or unparseable text, because TryParse sets value to 0 on
            /// failure.
            /// </summary>
            public static int ParseInt(string text) {
                int value = 0;
                if (!string.IsNullOrEmpty(text)) {
                    int.TryParse(text, out value);
                }
                return value;
            }

            /// <summary>
            /// Dates are formatted as month/day/four-digit year. Text is returned as stored, which
            /// Read has already trimmed, and other types are converted and then trimmed.
            /// </summary>
            public string StrValue {
                get {
                    if (Value == null) {
                        return string.Empty;
                    }
                    switch (Datatype) {
                        case OdbcType.DateTime: return ((DateTime)Value).ToString("MM/dd/yyyy");
                        case OdbcType.Text: return (string)Value;
                        default: return Convert.ToString(Value).Trim();
                    }
                }
            }

            /// <summary>
            /// Uses an unboxing cast, so Value must hold a boxed int; any other type, such as a
            /// long, throws InvalidCastException.
            /// </summary>
            public int IntValue {
                get {
                    if (Value != null) {
                        return (int)Value;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// DateTime.MinValue stands for "no date" here, and Insert and Update test for it to
            /// skip the column or write NULL.
            /// </summary>
            public DateTime DateValue {
                get {
                    if (Value != null) {
                        return (DateTime)Value;
                    }
                    return DateTime.MinValue;
                }
            }

            public Column(string name, OdbcType datatype, bool identity) {
                Name = name;
                Datatype = datatype;
                Value = null;
                Identity = identity;
                ParmName = name;
            }

            /// <summary>
            /// Used by Table.Query to build VarChar search parameters that reuse a column's name
            /// but carry a generated parameter name.
            /// </summary>
            public Column(string name, OdbcType datatype, string parmName) {
                Name = name;
                Datatype = datatype;
                Value = null;
                Identity = false;
                ParmName = parmName;
            }

            /// <summary>
            /// A shallow copy: Value is shared with source.
            /// </summary>
            public Column(Column source) {
                this.Name = source.Name;
                this.Datatype = source.Datatype;
                this.Value = source.Value;
                this.Identity = source.Identity;
                this.ParmName = source.ParmName;
            }

            public Column Clone() {
                return new Column(this);
            }

            /// <summary>
            /// DBNull becomes null. DateTime and Int values are converted to their CLR types so
            /// that DateValue and IntValue can cast them, Text is trimmed, and any other type keeps
            /// the provider's raw value.
            /// </summary>
            public void Read(OdbcDataReader reader, int index) {
                if (reader.IsDBNull(index)) {
                    Value = null;
                } else {
                    switch (Datatype) {
                        case OdbcType.DateTime: Value = Convert.ToDateTime(reader.GetValue(index)); break;
                        case OdbcType.Int: Value = Convert.ToInt32(reader.GetValue(index)); break;
                        case OdbcType.Text: Value = Convert.ToString(reader.GetValue(index)).Trim(); break;
                        default: Value = reader.GetValue(index); break;
                    }
                }
            }
        } // class Column

        // ------------------- OdxOdbc.UserInput class -----------------------------------------------

        public class UserInput {
            public InputType Type;
            public string Buffer;
            public Column Column;

            public enum InputType { INTEGER, TEXT };

            /// <summary>
            /// Splits on spaces and commas and drops the empty pieces that adjacent separators
            /// leave, so "a, b" gives the two inputs "a" and "b". A null or empty buffer gives an
            /// empty list.
            /// </summary>
            public static List<OdxOdbc.UserInput> Parse(string buffer, Column column) {
                List<OdxOdbc.UserInput> lstUserInput = new List<UserInput>();
                if (!string.IsNullOrEmpty(buffer)) {
                    string[] arrValues = buffer.Split(new char[] { ' ', ',' });
                    foreach (string value in arrValues) {
                        if (!string.IsNullOrEmpty(value)) {
                            lstUserInput.Add(new OdxOdbc.UserInput(value, column));
                        }
                    }
                }
                return lstUserInput;
            }

            /// <summary>
            /// Classifies the input by whether the whole buffer parses as an int: "42" and "-7" are
            /// INTEGER, while "4.2" and "12a" are TEXT.
            /// </summary>
            public UserInput(string buffer, Column column) {
                Buffer = buffer;
                Column = column;

                int i = 0;
                Type = (int.TryParse(buffer, out i)) ? InputType.INTEGER : InputType.TEXT;
            }

            public UserInput(string buffer, InputType type, Column column) {
                Buffer = buffer;
                Type = type;
                Column = column;
            }
        } // class UserInput
    } // class OdxOdbc
}
