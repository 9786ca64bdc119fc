/*
 * Holds one export job: a select statement with its criteria, a target file, file options, an
 * overwrite flag and an ODBC connection ID. From these, ExportSql builds an EXPORT statement and
 * Export runs it through OmniSearchData. Query parts are delegated to an OmniSearchSqlAttribute,
 * so changing them here changes the select that gets exported.
 */
using System;
using System.IO;
using System.Text;

namespace Welnetix.Web.UI {

    [Serializable()]
    public class OmniSearchExportAttribute {
        protected string _filename;
        protected string _fileOptions;
        protected bool _overwriteFile;
        protected string _connectionID;
        /// <summary>
        /// Not serialized, so after deserialization it is null until CompositeData is set again,
        /// and file names then go untranslated.
        /// </summary>
        [NonSerialized()] private OmniSearchData _compositeData;

        protected OmniSearchSqlAttribute _sqlAttribute;

        public string SelectSql { get { return _sqlAttribute.Sql; } }
        /// <summary>
        /// Rebuilt on every read. With no options and overwrite on, it yields EXPORT, the select,
        /// TO "file", then WITH TDF,DELETE.
        /// </summary>
        public string ExportSql {
            get {
                
                StringBuilder sql = new StringBuilder();

                sql.Append("EXPORT ");
                sql.Append(SelectSql);

                // The path is translated only when composite data has been supplied; otherwise the
                // stored file name is used as given.
                string tFilename = this._compositeData != null ? this._compositeData.TranslatePath(this._filename) : this._filename;
                sql.Append(String.Format(" TO \"{0}\"", tFilename));

                if (String.IsNullOrEmpty(this.FileOptions))
                    sql.Append(" WITH TDF");
                else sql.Append(String.Format(" WITH {0}", this.FileOptions));

                // DELETE is appended after a comma to whichever WITH clause was chosen above.
                if (this.OverwriteFile) sql.Append(",DELETE");

                return sql.ToString();
            }
        }
        public string SqlSelectOptions { get { return _sqlAttribute.SelectOptions; } set { _sqlAttribute.SelectOptions = value; } }
        public string SqlItemlist { get { return _sqlAttribute.Itemlist; } set { _sqlAttribute.Itemlist = value; } }
        public string SqlFrom { get { return _sqlAttribute.From; } set { _sqlAttribute.From = value; } }
        public string SqlWhere { get { return _sqlAttribute.Where; } set { _sqlAttribute.Where = value; } }
        public string Criteria { get { return _sqlAttribute.Criteria; } }
        public string SqlGroupBy { get { return _sqlAttribute.GroupBy; } set { _sqlAttribute.GroupBy = value; } }
        public string SqlHaving { get { return _sqlAttribute.Having; } set { _sqlAttribute.Having = value; } }
        public string SqlOrderBy { get { return _sqlAttribute.OrderBy; } set { _sqlAttribute.OrderBy = value; } }
        public string SqlOptions { get { return _sqlAttribute.Options; } set { _sqlAttribute.Options = value; } }

        public string Filename { get { return _filename; } set { _filename = value; } }
        public string FileOptions { get { return _fileOptions; } set { _fileOptions = value; } }
        public bool OverwriteFile { get { return _overwriteFile; } set { _overwriteFile = value; } }
        public string ConnectionID { get { return _connectionID; } set { _connectionID = value; } }

        protected internal OmniSearchData CompositeData { set { this._compositeData = value; } }

        public OmniSearchExportAttribute(string sql, string criteria, string filename, string fileOptions, bool overwriteFile, string connectionID) {
            this._sqlAttribute = new OmniSearchSqlAttribute(sql, criteria);
            this._filename = filename;
            this._fileOptions = fileOptions;
            this._overwriteFile = overwriteFile;
            this._connectionID = connectionID;
        }

        /// <summary>
        /// Changes the criteria inside the delegated SQL attribute, so the next SelectSql and
        /// ExportSql reflect it.
        /// </summary>
        protected internal void SetCriteria(string criteria) {
            this._sqlAttribute.Criteria = criteria;
        }

        /// <summary>
        /// Returns whatever row count ExecuteNonQuery reports for the built statement on this job's
        /// connection.
        /// </summary>
        protected internal long Export(OmniSearchData compositeData) {
            return compositeData.ExecuteNonQuery(this.ExportSql, this.ConnectionID);
        }
    }
}
