using System;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Text;
using Welnetix.Metadata;
using Welnetix.Library;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Welnetix Environment File
    /// </summary>
    internal class WelnetixEnvironmentFile
    {
        #region "Events"

        /// <summary>
        /// Modified Changed Event
        /// </summary>
        public event EventHandler ModifiedChanged;

        #endregion

        #region "Private Properties"

        /// <summary>
        /// File ID
        /// </summary>
        private string _fileID { get; set; }

        #endregion

        #region "Public Property"

        /// <summary>
        /// Filename
        /// </summary>
        public string Name { get { return WelnetixMethod.GetShortFilename(FullName); } }

        /// <summary>
        /// Full filename
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Directory name
        /// </summary>
        public string Directory
        {
            // Both slash kinds are accepted, because remote hosts may use either separator. A name
            // with no separator, such as "env.xml", gives an empty directory.
            get
            {
                // Verify filename
                if (FullName == null)
                {
                    // Return
                    return string.Empty;
                }

                // Locate the last /
                int pos = FullName.LastIndexOfAny(new[] { '/', '\\' });

                // Verify position
                if (pos == -1)
                {
                    // Return
                    return string.Empty; 
                }

                // Return
                return FullName.Substring(0, pos);
            }
        }

        /// <summary>
        /// File ID
        /// </summary>
        public string FileID
        {
            // A blank ID triggers a lookup through the connection. A failed lookup is swallowed
            // and returns null/blank, and it is retried on the next read because nothing is
            // cached.
            get
            {
                // Check for value
                if (string.IsNullOrWhiteSpace(_fileID))
                {
                    // Check for value
                    try
                    {
                        // Get the fileID
                        _fileID = OdxConnection.GetFileID(FullName);
                    }
                    catch (Exception) { }
                }

                // Return
                return _fileID;
            }
        }

        /// <summary>
        /// Environment ID
        /// </summary>
        public int EnvironmentID { get; private set; }

        /// <summary>
        /// Odx Connection
        /// </summary>
        public WelnetixConnection OdxConnection { get; set; }

        /// <summary>
        /// Odx Environment
        /// </summary>
        public OdxEnvironment OdxEnvironment { get; private set; }

        /// <summary>
        /// Connection string
        /// </summary>
        public string ConnectionString
        {
            // The host is placed in brackets before the path, for example
            // "[server1]C:\env\sales.xml".
            get { return string.Format("[{0}]{1}", OdxConnection.HostName, FullName); }
        }

        /// <summary>
        /// ODBC Connection
        /// </summary>
        public OdbcConnection OdbcConnection
        {
            // Each read asks the connection for a new ODBC connection, so the caller is
            // responsible for disposing it.
            get { return OdxConnection.GetOdbcConnection(null, FullName); }
        }

        /// <summary>
        /// Is Opened
        /// </summary>
        public bool IsOpened
        {
            // Open is defined only by having a loaded environment. CloseContent clears it, and a
            // failed OpenContent leaves it null.
            get { return OdxEnvironment != null; }
        }

        /// <summary>
        /// Is New File
        /// </summary>
        public bool IsNewFile { get; private set; }

        /// <summary>
        /// Is Modified
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Is Empty
        /// </summary>
        public bool IsEmpty
        {
            // Only the first database's table count is checked. A missing environment also counts
            // as empty.
            get { return OdxEnvironment == null || OdxEnvironment.Databases.Length == 0 || OdxEnvironment.Databases[0].Tables.Length == 0; }
        }

        /// <summary>
        /// Is simple environment
        /// </summary>
        public bool IsSimpleEnvironment
        {
            // OdxEnvironment must be non-null here, since there is no null check. Every caller in
            // this class assigns it first, but CopyContent can pass null through.
            get 
            {
                // Check for grid
                if (OdxEnvironment.IsGrid)
                {
                    // Return
                    return false;
                }

                // Check for single database
                if (OdxEnvironment.Databases.Length != 1)
                {
                    // Return
                    return false;
                }

                // Read the stater license
                var staterLicense = OdxConnection.IsStaterLicense;

                // Return
                return true;
            }
        }

        /// <summary>
        /// View Mode
        /// </summary>
        public int ViewMode { get; set; }

        /// <summary>
        /// Definition Table (dictionary editing)
        /// </summary>
        public OdxTable UpdateTable { get; set; }

        /// <summary>
        /// Advanced Mode (pmt editing)
        /// </summary>
        public bool AdvancedMode { get; set; }

        /// <summary>
        /// Task Update (table compare)
        /// </summary>
        public WelnetixTaskUpdate UpdateTask { get; set; }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="odxConnection"></param>
        /// <param name="filename"></param>
        /// <param name="fileID"></param>
        public WelnetixEnvironmentFile(WelnetixConnection odxConnection, string filename = null, string fileID = null)
        {
            // Initialize
            OdxConnection = odxConnection;
            // A supplied ID is kept and FileID skips its lookup. A null or blank ID makes FileID
            // resolve it through the connection when it is first read.
            _fileID = fileID;
            // The file starts unopened. Either CreateNewEnvironment or OpenContent must run before
            // members that use OdxEnvironment are called.
            OdxEnvironment = null;
            // Nothing is raised here, because ModifiedChanged only fires from SetModifiedFlag.
            IsModified = IsNewFile = false;
            // ViewMode and AdvancedMode both start at their defaults. AdvancedMode is recalculated
            // from the file's features whenever content is loaded.
            ViewMode = 0;
            // A relative name is expanded through the connection, and a blank name leaves FullName
            // null. In that case Directory returns empty, and save paths would fail.
            AdvancedMode = false;

            // Check for value
            if (string.IsNullOrWhiteSpace(filename))
            {
                // Initialize
                FullName = null;
            }
            else if (WelnetixMethod.IsRelativePath(filename))
            {
                // Create the full path
                FullName = odxConnection.CreateFullPath(filename);
            }
            else
            {
                // Copy the filename
                FullName = filename;
            }
        }
        
        #endregion

        #region "Methods"

        /// <summary>
        /// Create New Odx Environment File
        /// </summary>
        public void CreateNewEnvironment()
        {
            // Create and initialize new environment
            OdxEnvironment = new OdxEnvironment();
            // Setting both flags marks the file as unsaved and new. The first
            // SetModifiedFlag(false), called by SaveContent, clears IsNewFile as well.
            OdxEnvironment.Initialize();

            // Initialize
            IsModified = IsNewFile = true;

            // Initialize
            AdvancedMode = false;
        }

        /// <summary>
        /// Open Contents
        /// </summary>
        public bool OpenContent()
        {
            // Get the content
            try
            {
                // Create dialog and refresh files in group
                using (var dlg = new WelnetixDialogStatus(FullName))
                {
                    // Refresh the contents
                    dlg.ShowDialog(() =>
                    {
                        // Initialize connection
                        using (var odbcConnection = OdxConnection.GetOdbcConnection(dlg, FullName))
                        {
                            // Update the fields
                            OdxEnvironment = new OdxEnvironment();
                            // IsSimpleEnvironment reads OdxEnvironment, so the environment must be
                            // assigned and initialized before the license check and the
                            // AdvancedMode update that follow.
                            OdxEnvironment.Initialize(odbcConnection);

                            // Check for enterprise license required
                            if (!IsSimpleEnvironment)
                            {
                                // Verify license
                                if (OdxConnection.IsStaterLicense || OdxConnection.IsSmallBusinessLicense)
                                {
                                    // Throw error
                                    throw new Exception("The feature used in this environment file requires an Welnetix Enterprise Edition.");
                                }
                            }

                            // Switch view mode according to file features
                            AdvancedMode = !IsSimpleEnvironment;

                            // Update environment ID
                            using (var odbcCommand = new OdbcCommand("$ENVIRONMENTID", odbcConnection))
                            {
                                // Get the environment ID
                                EnvironmentID = odbcCommand.ExecuteNonQuery();
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Initialize
                OdxEnvironment = null;

                // Show
                ex.Error();
            }

            // Return
            return OdxEnvironment != null;
        }

        /// <summary>
        /// Open Contents
        /// </summary>
        public void OpenContent(WelnetixOdbcReader reader)
        {
            // Create and initialize new environment
            OdxEnvironment = new OdxEnvironment();
            // The reader's connection is used directly, and no environment ID is fetched here, so
            // EnvironmentID keeps whatever value it had before.
            OdxEnvironment.Initialize(reader.OdbcReader);

            // Switch view mode according to file features
            AdvancedMode = !IsSimpleEnvironment;
        }

        /// <summary>
        /// Refresh Contents
        /// </summary>
        public void RefreshContent()
        {
            // Initialize connection
            using (var odbcConnection = OdxConnection.GetOdbcConnection(null, FullName))
            {
                // Update the fields
                OdxEnvironment = new OdxEnvironment();
                // Unlike OpenContent, this method has no dialog and no catch. A failure propagates
                // to the caller and can leave OdxEnvironment holding a partly initialized
                // instance.
                OdxEnvironment.Initialize(odbcConnection);

                // Switch view mode according to file features
                AdvancedMode = !IsSimpleEnvironment;
            }
        }
        
        /// <summary>
        /// Saved the Contents
        /// </summary>
        public bool SaveContent(WelnetixDialogStatus dlg, bool createSql, bool overwrite)
        {
            // Initialize
            var saved = true;

            // When a status dialog is passed, errors are rethrown so the dialog's caller handles
            // them. Without a dialog, the error is shown here and the method returns false.
            try
            {
                // Update dialog
                if (dlg != null)
                {
                    // FullName must be set before saving, since it is dereferenced here and below
                    // without a null check.
                    dlg.SetTitle(FullName.TrimFileName(50));
                    dlg.UpdateMessage("Saving environment...");
                }

                // Write the environment
                if (OdxConnection.IsLocal)
                {
                    // Local connection
                    OdxEnvironment.Write(FullName, overwrite);
                }
                else
                {
                    // Remote connection
                    OdxConnection.CreateEnvironment(GenerateCreateStmt(FullName));
                }
                
                // Clear modified flag (its handlers redraw the explorer and the menus)
                OnUiThread(dlg, () => { SetModifiedFlag(false); return true; });

                // Check for create SQL
                if (createSql && FullName.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Create the filename
                    var filename = FullName.Substring(0, FullName.Length - 3) + "sql";
                    // Both the local .sql file and the remote command format every statement with
                    // this same terminator setting, so the two outputs stay consistent.
                    var terminator = "PAGEWIDTH=80 TERMINATOR=';'";

                    // Check for existing file
                    if (string.IsNullOrWhiteSpace(OdxConnection.GetFileID(filename)))
                    {
                        // Prompt
                        if (OnUiThread(dlg, () => WelnetixMessageBox.Prompt("Create SQL File", "Would you like to create \"{0}\"?\nIt will contain the create statements for this environment file.", filename)) == false)
                        {
                            // Clear
                            filename = null;
                        }
                    }
                    else
                    {
                        // Prompt
                        if (OnUiThread(dlg, () => WelnetixMessageBox.Prompt("Update SQL File", "\"{0}\" exists.\nDo you want to update this file?", filename)) == false)
                        {
                            // Clear
                            filename = null;
                        }
                    }

                    // Check for filename
                    if (filename != null)
                    {
                        // Write the SQL
                        if (OdxConnection.IsLocal)
                        {
                            // Open the sql file
                            using (var writer = new StreamWriter(filename, false))
                            {
                                // Write each statement                            
                                foreach (var sql in OdxEnvironment.CreateDDL(Name))
                                {
                                    // Write
                                    writer.WriteLine(sql.FormatSql(terminator).Replace("\n", "\r\n"));

                                    // Separator
                                    writer.WriteLine();
                                }

                                // Close
                                writer.Close();
                            }
                        }
                        else
                        {
                            // Create the create sql
                            var sb = new StringBuilder();
                            // Remote saves send one command string: the $SAVEFILE prefix names the
                            // target file, and the DDL statements follow with no line-break
                            // conversion. The local branch instead writes CRLF lines with a blank
                            // line between statements.
                            sb.Append(string.Format("$SAVEFILE,A,0,{0};", filename));
                            foreach (var sql in OdxEnvironment.CreateDDL(Name))
                            {
                                // Format
                                sb.Append(sql.FormatSql(terminator));
                            }

                            // Write
                            OdxConnection.ExecuteNonQuery(sb.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Check for status dialog
                if (dlg != null)
                {
                    // Bubble
                    throw;
                }
                
                // Show
                ex.Error();

                // Complete
                saved = false;
            }

            // Return
            return saved;
        }

        /// <summary>
        /// Runs a step of a save on the status dialog's thread, the UI thread, as UpdateMessage does;
        /// without a dialog the caller is on it already. Under Mono, a window shown or text drawn from
        /// the worker thread corrupts the font caches that it shares with the UI thread.
        /// </summary>
        private static T OnUiThread<T>(WelnetixDialogStatus dlg, Func<T> step)
        {
            return dlg == null ? step() : (T)dlg.Invoke(step);
        }

        /// <summary>
        /// Saved the Contents to a temp file
        /// </summary>
        public string SaveToTempFile()
        {
            // Create temp filename
            var fileInfo = new FileInfo(FullName);
            // The temp name is the file's own name with a "~$" prefix, in the same directory, so
            // "C:\env\sales.xml" gives "C:\env/~$sales.xml". Local writes always overwrite an
            // earlier temp file.
            var tempFilename = string.Format("{0}/~${1}", fileInfo.DirectoryName, fileInfo.Name);

            // Check for local
            if (OdxConnection.IsLocal)
            {
                // Local connection
                OdxEnvironment.Write(tempFilename, true);
            }
            else
            {
                // Remote connection
                OdxConnection.CreateEnvironment(GenerateCreateStmt(tempFilename));
            }

            // Return
            return tempFilename;
        }

        /// <summary>
        /// The create statements of the environment and its first database, without tables, in a
        /// temporary environment: the server names the file given as "$TEMPFILE$".
        /// </summary>
        public string GenerateTempCreate()
        {
            string[] ddl = OdxEnvironment.CreateDDL("$TEMPFILE$");
            return (ddl[0] + ddl[1]).Replace("\n", "");
        }

        /// <summary>
        /// Generates a create statement from the environment's creation DDL. It is
        /// the ability to flatten an XML environment into a $CREATE statement. This
        /// is used when the configuration is on a remote machine.
        /// </summary>
        /// <param name="filename">Name of saved flatt create statement</param>
        /// <returns>Create statement as text</returns>
        private string GenerateCreateStmt(string filename)
        {
            // Create the command
            var sb = new StringBuilder();

            // DDL output is in 79 char lines.  We need to remove the line breaks on remote environments
            foreach (var sql in OdxEnvironment.CreateDDL(filename))
            {
                // Remove newline
                sb.Append(sql.Replace("\n", ""));
            }

            // Return
            return sb.ToString();
        }

        /// <summary>
        /// Copy Contents
        /// </summary>
        public void CopyContent(WelnetixEnvironmentFile source)
        {
            // Copy
            FullName = source.FullName;
            // This reads the source's FileID property, not its field, so the source may do a lazy
            // lookup here. The environment object itself is shared between the two files, not
            // copied.
            _fileID = source.FileID;
            // The connection must be assigned before the AdvancedMode line below, because
            // IsSimpleEnvironment reads through it.
            OdxConnection = source.OdxConnection;
            // Modified and new-file flags are not copied, so they keep this instance's values.
            OdxEnvironment = source.OdxEnvironment;

            // Switch view mode according to file features
            AdvancedMode = !IsSimpleEnvironment;
        }

        /// <summary>
        /// Copy Contents
        /// </summary>
        public void CopyContent(OdxEnvironment odxEnvironment)
        {
            // Copy
            OdxEnvironment = odxEnvironment;

            // Switch view mode according to file features
            AdvancedMode = !IsSimpleEnvironment;
        }

        /// <summary>
        /// Closed the contents
        /// </summary>
        public void CloseContent()
        {
            // Clear
            OdxEnvironment = null;

            // Initialize
            SetModifiedFlag(false);
        }

        /// <summary>
        /// Is Same Filename
        /// </summary>
        /// <param name="odxConnection"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool IsSameFilename(WelnetixConnection odxConnection, string filename)
        {
            // Compare
            return OdxConnection.IsSameHost(odxConnection) && FileID.SameString(OdxConnection.GetFileID(filename));
        }

        /// <summary>
        /// Is Same File
        /// </summary>
        /// <param name="odxEnvironmentFile"></param>
        /// <returns></returns>
        public bool IsSameFile(WelnetixEnvironmentFile odxEnvironmentFile)
        {
            // Compare
            return IsSameFile(odxEnvironmentFile.OdxConnection, odxEnvironmentFile.FileID);
        }

        /// <summary>
        /// Is Same File
        /// </summary>
        /// <param name="odxConnection"></param>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public bool IsSameFile(WelnetixConnection odxConnection, string fileID)
        {
            // Compare
            return OdxConnection.IsSameHost(odxConnection) && FileID.SameString(fileID);
        }

        /// <summary>
        /// Format directory name - absolute or relative
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="relative"></param>
        /// <returns></returns>
        public string FormatDirectoryName(string dir, bool relative)
        {
            // Check for relative directory
            var relativeDir = WelnetixMethod.IsRelativePath(dir);

            // Check for relative
            if (relative && relativeDir == false)
            {
                // Create the directory infos
                var dirInfo = new DirectoryInfo(FullName);
                // Walks upward from dir until its parent has the same file ID as this
                // environment's directory, then strips that prefix. File IDs are compared instead
                // of path strings, so different spellings of the same directory still match. If
                // nothing matches, dir is returned unchanged.
                var thisDir = new DirectoryInfo(dir);

                // Get the directory id of this environment's parent
                var parentID = OdxConnection.GetFileID(dirInfo.Parent.FullName);

                // While there's a parent directory
                while (thisDir.Parent != null)
                {
                    // Get the fileID of the parent directory
                    var thisID = OdxConnection.GetFileID(thisDir.Parent.FullName);

                    // Compare
                    if (parentID.SameString(thisID))
                    {
                        // Get relative directory name
                        dir = dir.Substring(thisDir.Parent.FullName.Length + 1);

                        // Complete
                        break;
                    }

                    // Up one
                    thisDir = thisDir.Parent;
                }
            }
            else if (relative == false)
            {
                // Check for relative directory name
                if (relativeDir)
                {
                    // Create the directory info
                    var dirInfo = new DirectoryInfo(FullName);

                    // Append to this file's directory (parent)
                    dir = string.Format("{0}{1}{2}", dirInfo.Parent.FullName, Path.DirectorySeparatorChar, dir);

                    // Update to absolute directory info
                    dirInfo = new DirectoryInfo(dir);

                    // Get the directory
                    dir = dirInfo.FullName;
                }
            }

            // Return
            return dir;
        }

        /// <summary>
        /// Format filename - absolute or relative
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="relative"></param>
        /// <returns></returns>
        public string FormatFilename(string filename, bool relative)
        {
            // Check for relative filename
            var relativeFile = WelnetixMethod.IsRelativePath(filename);

            // Check for relative
            if (relative)
            {
                // Check for absolute file
                if (relativeFile == false)
                {
                    // Create the file infos
                    var fileInfo = new FileInfo(filename);

                    // Get the directory name
                    var dir = fileInfo.DirectoryName;

                    // Create the directory infos
                    var dirInfo = new DirectoryInfo(FullName);
                    // The walk starts at the file path itself, so the first parent checked is the
                    // file's own directory. A file in the environment's directory leaves an empty
                    // dir, and only the bare file name is returned.
                    var thisDir = new DirectoryInfo(filename);

                    // Get the directory id of this environment's parent
                    var fileID = OdxConnection.GetFileID(dirInfo.Parent.FullName);

                    // While there's a parent directory
                    while (thisDir.Parent != null)
                    {
                        // Get the fileID of the parent directory
                        var thisID = OdxConnection.GetFileID(thisDir.Parent.FullName);

                        // Compare
                        if (fileID.SameString(thisID))
                        {
                            // Get relative directory name
                            dir = dir.Length > thisDir.Parent.FullName.Length ? dir.Substring(thisDir.Parent.FullName.Length + 1) : string.Empty;

                            // Complete
                            break;
                        }

                        // Up one
                        thisDir = thisDir.Parent;
                    }

                    // Compose
                    if (string.IsNullOrWhiteSpace(dir))
                    {
                        // Set just the filename
                        filename = fileInfo.Name;
                    }
                    else
                    {
                        // Set relative path and filename
                        filename = string.Format("{0}/{1}", dir, fileInfo.Name);
                    }
                }
            }
            else if (relativeFile)
            {
                // Create the file info
                var fileInfo = new FileInfo(FullName);

                // Compose the filename
                filename = string.Format("{0}/{1}", fileInfo.DirectoryName, filename);

                // Update to absolute file info
                fileInfo = new FileInfo(filename);

                // Get the filename
                filename = fileInfo.FullName;
            }

            // Return
            return filename;
        }

        /// <summary>
        /// Set Modified Flag
        /// </summary>
        /// <param name="modified"></param>
        public void SetModifiedFlag(bool modified)
        {
            // Initialize
            IsModified = modified;

            // Special case for new file
            if (IsNewFile && modified == false)
            {
                // Initialize
                IsNewFile = false;
            }

            // Check for event
            if (ModifiedChanged != null)
            {
                // Raise event
                ModifiedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get Open Connections
        /// NOTE: only a remote connection is supported
        /// </summary>
        /// <param name="dlg"></param>
        /// <returns></returns>
        public DataTable GetOpenConnections(WelnetixDialogStatus dlg = null)
        {
            // Return
            return OdxConnection.GetOpenConnections(dlg, EnvironmentID);
        }

        /// <summary>
        /// Get Open Statements
        /// NOTE: only a remote connection is supported
        /// </summary>
        /// <returns></returns>
        public DataTable GetOpenStatements(WelnetixDialogStatus dlg = null)
        {
            // Return
            return OdxConnection.GetOpenStatements(dlg, EnvironmentID);
        }
        #endregion
    }
}
