/*
 * Builds QuickSearch, ActiveCounts or TreeSearch screen configurations for one table. It loads a
 * datasource's environment description and fills a placeholder XML template with one entry per
 * qualifying column. A public entry point first validates input: it reads the DSN file, resolves
 * its FILESPEC to an environments XML (converting .env files with an external tool) and picks the
 * template path. createTemplate then finds matching tables and collects single-column index
 * columns as TemplateColumn records, and the builder for the chosen template rewrites the loaded
 * template. pEnvs, fileTemplate and the find* name parts are instance state written by earlier
 * steps and read by later ones, so validation must run first and concurrent calls on one instance
 * would overwrite each other.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using Welnetix.OmniAccess.DL;
using Welnetix.OmniAccess.EA;

namespace Welnetix.Web.UI
{
    public class OmniSearchTemplates
    {

        /// <summary>
        /// Each value selects both the template file in validateInput and the builder that
        /// createTemplate runs.
        /// </summary>
        public enum templateChoicesEnum : int { ACTIVECOUNTS, QUICKSEARCH, TREESEARCH };

        /// <summary>
        /// Placeholder tokens carried by the templates. Whole-value checks compare them ignoring
        /// case, but String.Replace and Contains match them case-sensitively, so inside help text
        /// and SQL a token must appear in exactly this case to be replaced.
        /// </summary>
        static string dsn_replace = "#Datasource_Filename#";
        static string tblname_replace = "#Table_Name#";
        static string colname_replace = "#Column_Name#";
        static string collabel_replace = "#Column_Label#";
        static string coldesc_replace =  "#Column_Description#";

        /// <summary>
        /// Upper limit on dot-separated parts (environment, database, table) in a requested table
        /// name; parseTableName keeps a name with more parts whole as the table name.
        /// </summary>
        private const Int32 MAXENVPLUSFILE = 3;

        /// <summary>
        /// Full path of the template XML chosen by validateInput and loaded by createTemplate; it
        /// is only assigned once validateInput reaches a valid template choice.
        /// </summary>
        private string fileTemplate;
        /// <summary>
        /// Environment tree loaded by validateDsn and walked by envTableList and findTableName, so
        /// it reflects whichever DSN was validated last on this instance.
        /// </summary>
        private environmentsType pEnvs;

        /// <summary>
        /// Parts of the requested name set by parseTableName; a null environment or database part
        /// lets findTableName accept any environment or database.
        /// </summary>
        private string findEnvName;
        private string findDBName;
        private string findTblName;


        /// <summary>
        /// One qualifying column with the environment, database and table it came from, plus the
        /// label and description used for generated controls and the cardinality that picks the
        /// ActiveCounts panel kind.
        /// </summary>
        private class TemplateColumn
        {

            private String env_name;
            private String db_name;
            private String tbl_name;
            private String col_name;
            private String col_label;
            private String col_desc;
            private Int32 cardinality;

            /// <summary>
            /// card is parsed with Convert.ToInt32, so a null string gives cardinality 0 and
            /// non-numeric text throws FormatException out of the whole build.
            /// </summary>
            public TemplateColumn (String env, String db, String tb, String cn, String label, String description, String card)
            {
                this.env_name = env;
                this.db_name = db;
                this.tbl_name = tb;
                this.col_name = cn;
                this.col_label = label;
                this.col_desc = description;
                this.cardinality = Convert.ToInt32(card);
            }

            public string get_env() { return env_name; }
            public string get_db() { return db_name; }
            public string get_tb() { return tbl_name; }
            public string get_cn() { return col_name; }
            public string get_label() { return col_label; }
            public string get_desc() { return col_desc; }
            public Int32  get_cardinality() { return cardinality;  }

        }

        /// <summary>
        /// Validates the DSN (which also loads pEnvs), rejects a null table name and stores the
        /// template path for pTemplate. On false the reason is in pErrorText; a DSN failure leaves
        /// whatever validateDsn wrote there.
        /// </summary>
        private bool validateInput (string pDsn, string pTable, templateChoicesEnum pTemplate, ref string pErrorText)
        {
            bool success = false;
            string home_dir = Environment.GetEnvironmentVariable("WELNETIX_HOME");
            string dir;

            // Templates are looked up under %WELNETIX_HOME%\config\english\omnisearch\. If the
            // variable is unset, the path starts at "\config".
            dir = home_dir + "\\config\\english\\omnisearch\\" ;

            if (validateDsn(pDsn, ref pErrorText))
            {
                if (pTable == null)
                {
                    pErrorText = "Table name is empty";
                }
                else
                {
                    if (pTemplate ==  templateChoicesEnum.QUICKSEARCH)
                    {
                        this.fileTemplate = dir + "QuickSearch.xml";
                    }
                    else if (pTemplate == templateChoicesEnum.ACTIVECOUNTS)
                    {
                        this.fileTemplate = dir + "ActiveCounts.xml";
                    }
                    else if (pTemplate == templateChoicesEnum.TREESEARCH)
                    {
                        this.fileTemplate = dir + "TreeSearch.xml";
                    } else
                    {
                        // Reached only for a value cast into the enum that is outside the three
                        // named choices.
                        pErrorText = "Invalid Template Type - " + pTemplate.ToString();
                        return false;
                    }
                    success = true;
                }
            }
            return (success);
        }

        /// <summary>
        /// Reads the DSN text file, takes its FILESPEC value, translates it and deserializes the
        /// environments it names into pEnvs. A .xml spec is read in place. A .env spec is first
        /// converted by the external converter into a new .xml beside it, then read, and then that
        /// generated file is deleted. Returns true only when environmentsType.Read succeeds; pEnvs
        /// is assigned only then.
        /// </summary>
        private bool validateDsn (string pDsn, ref string pErrorText)
        {
            bool success = false;
            string home_dir = Environment.GetEnvironmentVariable("WELNETIX_HOME");
            // Converter executable under WELNETIX_HOME\bin, used only for .env specs.
            string oadacomp = home_dir + "\\bin\\oadecomp.exe";
            int numFiles = 0;
            string textFileName = null;
            string envFileName = null;
            char[] trimChar = {' '};
            bool readEnv = false;

            if (pDsn == null)
            {
                pErrorText = "Datasource is empty";
            }
            else
            {
                if (!File.Exists(pDsn))
                {
                    pErrorText = pDsn + " does not exist";
                } else

                {
                    // Every line is scanned, so the last FILESPEC= line wins; the prefix test
                    // ignores case, so fileSpec= counts too.
                    using (StreamReader sr = File.OpenText(pDsn))
                    {
                        string line = null;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("FILESPEC=", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // 9 is the length of "FILESPEC=", so "FILESPEC=C:\envs\sales.env"
                                // yields "C:\envs\sales.env"; everything after the equals sign is
                                // kept, including leading spaces.
                                envFileName = line.Substring(9);
                            }
                        }
                        sr.Close();
                    }
                    // Only a missing FILESPEC line is rejected here; an empty value goes on to
                    // translation and is judged by the extension test below.
                    if (envFileName == null)
                    {
                        pErrorText = "FileSpec= is empty";
                    }
                    else {

                        // run the FileSpec through dl_translate

                        if (DLCommandClass.call_dl_translate(ref envFileName) == 0)
                        {
                            string newFileName;

                            // Only trailing spaces are trimmed, so padding after the name does not
                            // defeat the extension test; a nonzero translate result skips
                            // everything below and the method returns false.
                            newFileName = envFileName.TrimEnd(trimChar);
                            if (newFileName.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
                            {
                                textFileName = newFileName;
                                readEnv = true;
                            }
                            else  if (newFileName.EndsWith(".env", StringComparison.InvariantCultureIgnoreCase))
                            {
                                string locFileName;
                                // Drops the 4-character .env suffix and first tries the same base
                                // name with .xml; numFiles becomes 1, which later marks the output
                                // as generated and due for deletion.
                                locFileName = newFileName.Substring(0, (newFileName.Length - 4));
                                textFileName = locFileName + ".xml";
                                numFiles++;
                                // Probes for a name not yet on disk: with sales.xml taken,
                                // numFiles becomes 2 and sales2.xml is tried, then sales3.xml,
                                // stopping once numFiles reaches 100.
                                while (File.Exists (textFileName) && numFiles < 100)
                                {
                                    numFiles++;
                                    textFileName = locFileName + numFiles.ToString() + ".xml";
                                }
                                if (numFiles > 100 )
                                {
                                    pErrorText = "oadecomp can not find unique xml name after 100 tries";
                                }
                                else
                                {
                                    Process proc = new Process();
                                    ProcessStartInfo startInfo = null;
                                    StreamReader output = null, error = null;
                                    bool converted = false;
                                    try
                                    {
                                          // The arguments pass -silent, -nooverwrite, the source
                                          // .env and the chosen .xml, with each path quoted so
                                          // spaces survive.
                                          startInfo = new ProcessStartInfo(oadacomp);
                                          startInfo.Arguments = "-silent -nooverwrite \"" + newFileName + "\" \"" + textFileName + "\"";
                                          startInfo.CreateNoWindow = true;
                                          // UseShellExecute must be false for the standard output
                                          // and error streams to be redirected.
                                          startInfo.UseShellExecute = false;
                                          startInfo.ErrorDialog = false;
                                          startInfo.RedirectStandardError = true;
                                          startInfo.RedirectStandardOutput = true;
                                          proc.StartInfo = startInfo;
                                          proc.Start();
                                          output = proc.StandardOutput;
                                          error = proc.StandardError;
                                          // Blocks until the converter exits, so its exit code is
                                          // final before the finally block reads it.
                                          proc.WaitForExit();
                                    } catch (System.ComponentModel.Win32Exception e) {
                                        // Raised when the executable cannot be started, for
                                        // example when it is not found; the target xml name is
                                        // appended directly after the message.
                                        pErrorText = e.Message + textFileName;
                                    } finally
                                    {
                                        // output is set only after the process has started, so
                                        // this block runs only for a started converter; on a
                                        // nonzero exit code its standard output lines are appended
                                        // to pErrorText with no separator between them.
                                        if (output != null)
                                        {
                                            if (proc.ExitCode != 0)
                                            {
                                                pErrorText = "oadecomp failed for " + textFileName + " ";
                                                string line = null;
                                                while ((line = output.ReadLine()) != null)
                                                {
                                                    pErrorText += line;
                                                }
                                            }
                                            else
                                            {
                                                converted = true;
                                            }
                                            output.Close();
                                            error.Close();
                                        }
                                    }
                                    // converted is set only when oadecomp started and exited with
                                    // a zero exit code.
                                    if (converted)
                                    {
                                            readEnv = true;
                                    }
                                }
                            } else  // not env or xml
                            {
                                pErrorText = "Unable to handle FileSpec " + newFileName;
                            }

                            // readEnv is true for a .xml spec or a successful conversion; on a
                            // read failure the inner exception's message, when there is one, is
                            // reported instead of the outer one.
                            if (readEnv)
                            {
                                try
                                {
                                    pEnvs = environmentsType.Read(textFileName);
                                    success = true;
                                } catch (Exception e)
                                {
                                    pErrorText = "Error in deserialize of Environment " + textFileName + " " +   (e.InnerException != null ? e.InnerException.Message : e.Message);
                                }
                            }

                            // delete the xml file generated from the env file
                            if (numFiles > 0)
                            {
                                if (readEnv)
                                {
                                    // Only a file produced from a .env spec is deleted (numFiles
                                    // stays zero for a .xml spec), and only after conversion
                                    // succeeded, so a .xml named by FILESPEC is never removed
                                    // here.
                                    File.Delete(textFileName);
                                }

                            }
                        }
                             
                    }
                }
            }
             return (success);
        }


        /// <summary>
        /// Collects qualifying columns for pTable, loads the template chosen by validateInput into
        /// pConfigs and lets the builder for pTemplate rewrite it in place. It depends on pEnvs and
        /// fileTemplate, so validateInput must have succeeded on this instance first. When a
        /// builder fails, pConfigs still refers to the partly rewritten template.
        /// </summary>
        private bool createTemplate (string pDsn, string pTable, templateChoicesEnum pTemplate, ref configs pConfigs, ref string pErrorText)
        {
            ArrayList resultsArray = new ArrayList();

            // findTableName fills resultsArray through the ref parameter; those columns are what
            // the builders turn into controls.
            if (findTableName(pTable, pTemplate, ref resultsArray))
            {
                pErrorText = "Error in finding table name " + pTable;
                return(false);
            }

            // An empty list means the table was not found, had no eligible single-column index, or
            // (for ActiveCounts) none of its indexed columns leads a unique index.
            if (resultsArray.Count == 0)
            {
                pErrorText = "No qualifying indexes found for table " + pTable;
                return (false);
            }

            /* correct the table name even if a pattern was specified  */

                String correctTableName = null;
                object item;
                TemplateColumn column;

                 // The name is taken from the first collected column, so a request for orders
                 // matched ignoring case becomes the defined spelling, e.g. Orders; when several
                 // databases match, the first one found supplies the name.
                 item = resultsArray[0];
                 if (item != null)
                 {
                     column = (TemplateColumn)item;
                     correctTableName = column.get_tb();
                 } else
                 {
                     correctTableName = this.findTblName;
                 }

             try
                {
                    // The template file is read again on every call, so earlier builds do not
                    // affect the placeholders this build works on.
                    pConfigs = configs.Read(this.fileTemplate);
                } catch (Exception e)
                {
                    pErrorText = (e.InnerException != null ? e.InnerException.Message : e.Message);
                    return (false);
                }

            // Only the builder matching pTemplate runs; each checks the template's panel layout
            // and returns false when it differs.
            if (pTemplate == templateChoicesEnum.QUICKSEARCH)
            {
                if (!createQuickSearchTemplate(pDsn, correctTableName, pConfigs, resultsArray))
                {
                    pErrorText = "createQuickSearchTemplate had problem";
                    return false;
                }
            } else if (pTemplate == templateChoicesEnum.ACTIVECOUNTS)
            {
                if (!createActiveCountsTemplate(pDsn, correctTableName, pConfigs, resultsArray))
                {
                    pErrorText = "createActiveCountsTemplate had problem";
                    return false;
                }
            } else if (pTemplate == templateChoicesEnum.TREESEARCH)
            {
                if (!createTreeSearchTemplate(pDsn, correctTableName, pConfigs, resultsArray))
                {
                    pErrorText = "createTreeSearchTemplate had problem";
                    return false;
                }
            }
            return(true);
        }

        /// <summary>
        /// Builds the template for pTable from pDsn and writes it to pOutputFile, refusing to
        /// overwrite an existing file. Returns false with pErrorText set on failure and clears
        /// pErrorText on success.
        /// </summary>
        public Boolean DefaultOutputTemplate (string pDsn, string pTable, templateChoicesEnum pTemplate, string pOutputFile, ref string pErrorText)
        {
           
            string newOutput = null;
            configs pConfigs = null;
            char[] trimChar = {' '};

            if (!validateInput(pDsn, pTable, pTemplate, ref pErrorText))
            {
                return false;
            }

            if (pOutputFile == null)
            {
                pErrorText = "OutputFile is empty";
                return false;
            } 
            
            string locFile;
            // Trailing spaces are dropped and .xml is added unless already present in any case:
            // "report " becomes report.xml, while Report.XML is kept as is.
            locFile = pOutputFile.TrimEnd(trimChar);
            
            if (locFile.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                newOutput = locFile;
            }
            else {
                newOutput = locFile + ".xml";
            }

            // The existence check comes before the build, so no work is done for an output that
            // would be rejected.
            if (File.Exists(newOutput))
            {
                    pErrorText = newOutput + " already exists";
                    return false;
            }

            if (!createTemplate(pDsn, pTable, pTemplate, ref pConfigs, ref pErrorText ))
            {
                return false;
            }
            
            // The file is written only after the build succeeded, so a failed build leaves no
            // output file.
            pConfigs.Write(newOutput, false);
            pErrorText = null;

            return(true);
        }

         /// <summary>
         /// Same validation and build as DefaultOutputTemplate, but the result is handed back in
         /// pConfigs instead of being written; pConfigs is replaced by the loaded template once
         /// loading succeeds.
         /// </summary>
         public Boolean DefaultConfigsTemplate (string pDsn, string pTable, templateChoicesEnum pTemplate, ref configs pConfigs, ref string pErrorText )
        {
            if (!validateInput(pDsn, pTable, pTemplate, ref pErrorText))
            {
                return false ;
            }
            
            if (!createTemplate(pDsn, pTable, pTemplate, ref pConfigs, ref pErrorText))
            {
                return false;
            }
            
            pErrorText = null;

            return (true);
        }

        /// <summary>
        /// Reports whether pIdx is a single-field index whose first component names a column of
        /// pTbl with a matching length; envTableList uses it to decide whether a table is listed.
        /// subOwnerNum is a counter shared by consecutive indexes of one owner table and is raised
        /// by the first-field checks below.
        /// </summary>
        public bool chkTblListIdxComponents(indexesTypeIndex pIdx, tablesTypeTable pTbl, ref Int32 subOwnerNum)
        {
            indexComponentsTypeIndexComponent indexTypeComponent;
            Int32 indexCount = pIdx.indexComponents.indexComponent.Length;
            Int32 i, j;
            Int32 requiredColCount = 0;

            /*
            * count number of index components
            */

            for (i = 0; i < indexCount; i++)
            {
                // Only components with type 0 (fields) are counted, so an index of one field plus
                // non-field components still counts as single-column.
                indexTypeComponent = pIdx.indexComponents.indexComponent [i];

                if (indexTypeComponent.type == 0)    // field
                {
                    requiredColCount++;
                }
            }


            /*
            * check that the first field of the index is a column of the table
            */

            for (i = 0; i < indexCount; i++)
            {
                indexTypeComponent = pIdx.indexComponents.indexComponent[i];

                if (indexTypeComponent.type == 0)    // field
                {
                    // A subtable index never returns true here: its first field only raises
                    // subOwnerNum while the counter is still zero, and every other field is
                    // skipped.
                    if (pIdx.dataclass == dataclassType.subtable)
                    {
                        if ((i != 0)||(subOwnerNum != 0))
                        {
                            continue;
                        }
                        subOwnerNum++;
                        break;
                    } else if (i == 0)
                    {
                        // For other indexes only the component at position 0 is examined; if it is
                        // not a field, no later component can qualify because i is no longer 0.
                        subOwnerNum++;

                        for (j = 0; j < pTbl.columns.column.Length; j++)
                        {
                            columnsTypeColumn col = pTbl.columns.column[j];
                            // Column names match ignoring case, and a null component length counts
                            // as matching any column length.
                            if (indexTypeComponent.columnName.Equals(col.name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                /*
                                * length of index component has to match
                                * the length of the column
                                */

                                if ((indexTypeComponent.length == null) || (indexTypeComponent.length == col.length))
                                {
                                    // Returns as soon as the column matches and the index has
                                    // exactly one field; a multi-field index falls through to
                                    // false.
                                    if (requiredColCount == 1)    	// single column index
                                    {
                                        return (true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return(false);
        }

        /// <summary>
        /// Validates pDsn (loading pEnvs) and appends to pTblNameList every table that has at least
        /// one eligible single-column NORMAL index. Returns false only when the DSN fails
        /// validation, with whatever validateDsn left in pErrorText; true with nothing added means
        /// no table qualified.
        /// </summary>
        public bool envTableList(string pDsn, System.Collections.Specialized.StringCollection pTblNameList,  ref string pErrorText)
        {
            if (validateDsn(pDsn, ref pErrorText))
            {
                Int32 ownerTableNum;
                Int32 maxEnv = pEnvs.environment.Length;
                for (Int32 i = 0; i < maxEnv; i++)
                {
                    environmentsTypeEnvironment env = pEnvs.environment[i];
                    Int32 maxDB = env.databases.database.Length;
                    // ownerTableNum only bounds the database loop and equals the database count.
                    ownerTableNum = maxDB;
                    for (Int32 j = 0; j < ownerTableNum; j++)
                    {
                        databasesTypeDatabase db = env.databases.database[j];
                        for (Int32 k = 0; k < db.tables.table.Length; k++)
                        {
                            tablesTypeTable tbl = db.tables.table[k];
                            if (tbl.indexes != null && tbl.indexes.index.Length > 0)
                            {
                                Int32 subOwnerNum = 0;
                                Int32 foundIndexes = 0;
                                String prevOwner = "";

                                for (Int32 l = 0; l < tbl.indexes.index.Length; l++)
                                {
                                    indexesTypeIndex idx = tbl.indexes.index[l];
                                    // Only indexes with a specified type of NORMAL and at least
                                    // one component are considered.
                                    if (idx.typeSpecified && idx.type == indexTypeType.NORMAL && idx.indexComponents.indexComponent.Length > 0)
                                    {
                                        // Grouped indexes are reduced to one: an index passes when
                                        // it has no group number, is in group "0", or is the
                                        // master index named by its group.
                                        if ((idx.welnetixSettings.groupNumber == null) || (idx.welnetixSettings.groupNumber.Equals("0")) ||       
                                            (idx.name.Equals(idx.welnetixSettings.groupMasterIndexName)))
                                        {
                                            // subOwnerNum restarts at zero whenever the owner
                                            // table differs from the previous considered index, so
                                            // consecutive indexes of the same owner share one
                                            // counter.
                                            if (prevOwner != idx.welnetixSettings.ownerTableName)
                                            {
                                                prevOwner = idx.welnetixSettings.ownerTableName;
                                                subOwnerNum = 0;
                                            }

                                            // One qualifying index is enough, so the loop stops
                                            // and the table is listed once.
                                            if (chkTblListIdxComponents(idx, tbl, ref subOwnerNum))
                                            {
                                                foundIndexes++;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (foundIndexes > 0)
                                {
                                    // Names are qualified just enough to be unique: env.db.table
                                    // when there are several environments, db.table when there is
                                    // one environment with several databases, otherwise the bare
                                    // table name. parseTableName reads these forms back when a
                                    // listed name is passed to a build.
                                    if (maxEnv != 1)
                                    {
                                        pTblNameList.Add(env.name + "." + db.name + "." + tbl.name);
                                    }
                                    else if (maxDB != 1)
                                    {
                                        pTblNameList.Add(db.name + "." + tbl.name);
                                    } else
                                    {
                                        pTblNameList.Add(tbl.name);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            else
            {
                return (false);
            }
            return (true);
        }


        /// <summary>
        /// Reports whether colArray already holds a column with the same environment, database,
        /// table and column name; all four compare case-sensitively and null entries are skipped.
        /// </summary>
        private bool duplicateDataArray (ref ArrayList colArray, string envname, string dbname, string tblname, string colname)
        {
            Boolean found = false;
            object item;
            TemplateColumn column;
   
            for (int n = 0; !found && n < colArray.Count; n++)
            {
                 item = colArray[n];
                 if (item != null)
                 {
                     column = (TemplateColumn)item;
                     if (envname.Equals(column.get_env()) && dbname.Equals(column.get_db()) && tblname.Equals(column.get_tb()) && colname.Equals(column.get_cn()))
                     {
                            found = true;
                     }
                 }
            }
            return (found);
       }

        /* ASK must be first indexComponent of unique index */

        public bool chkAskExists(tablesTypeTable pTbl, templateChoicesEnum pTemplate, string colname)
        {
            // Every template except ACTIVECOUNTS accepts the column without checking. For
            // ACTIVECOUNTS the column must be the field at position 0 of some UNIQUE index of
            // pTbl, compared case-sensitively; a table without indexes gives false.
            Boolean found = true;

            if (pTemplate == templateChoicesEnum.ACTIVECOUNTS)
            {
                found = false;
                if (pTbl.indexes != null && pTbl.indexes.index.Length > 0)
                {
                    for (Int32 l = 0; !found && l < pTbl.indexes.index.Length; l++)
                    {
                        indexesTypeIndex idx = pTbl.indexes.index[l];
                        if (idx.typeSpecified && idx.type == indexTypeType.UNIQUE && idx.indexComponents.indexComponent.Length > 0)
                        {
                            indexComponentsTypeIndexComponent indexTypeComponent;
                            Int32 indexCount = idx.indexComponents.indexComponent.Length;
                            for (Int32 i = 0; !found && i < indexCount; i++)
                            {
                                indexTypeComponent = idx.indexComponents.indexComponent[i];
                                if ((i == 0) && (indexTypeComponent.type == 0) && (colname.Equals(indexTypeComponent.columnName)))
                                {
                                        found = true;
                                }
                            }
                        }
                    }
                }
            }
            return (found);
        }

        /// <summary>
        /// Same eligibility test as chkTblListIdxComponents, plus two conditions: the column must
        /// pass chkAskExists for pTemplate and must not already be in pData. A qualifying column is
        /// appended to pData as a TemplateColumn and true is returned.
        /// </summary>
        public bool chkTblIdxComponents(indexesTypeIndex pIdx, tablesTypeTable pTbl, string envname, string dbname,
            templateChoicesEnum pTemplate, ref ArrayList pData, ref Int32 subOwnerNum)
        {
            indexComponentsTypeIndexComponent indexTypeComponent;
            Int32 indexCount = pIdx.indexComponents.indexComponent.Length;
            Int32 i, j;
            Int32 requiredColCount = 0;
            String label;
            String description;

            /*
            * count number of index components
            */

            for (i = 0; i < indexCount; i++)
            {
                indexTypeComponent = pIdx.indexComponents.indexComponent[i];

                if (indexTypeComponent.type == 0)    // field
                {
                    requiredColCount++;
                }
            }


            /*
            * check that the first field of the index is a column of the table
            */

            for (i = 0; i < indexCount; i++)
            {
                indexTypeComponent = pIdx.indexComponents.indexComponent[i];

                if (indexTypeComponent.type == 0)    // field
                {
                    // As in chkTblListIdxComponents, a subtable index only adjusts subOwnerNum and
                    // never adds a column.
                    if (pIdx.dataclass == dataclassType.subtable)
                    {
                        if ((i != 0)||(subOwnerNum != 0))
                        {
                            continue;
                        }
                        subOwnerNum++;
                        break;
                    } else if (i == 0)
                    {
                        subOwnerNum++;

                        for (j = 0; j < pTbl.columns.column.Length; j++)
                        {
                            columnsTypeColumn col = pTbl.columns.column[j];
                            if (indexTypeComponent.columnName.Equals(col.name, System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                /*
                                * length of index component has to match
                                * the length of the column
                                */

                                if ((indexTypeComponent.length == null) || (indexTypeComponent.length == col.length))
                                {
                                    // For ActiveCounts a single-field index whose column heads no
                                    // unique index is skipped; for the other templates
                                    // chkAskExists always passes.
                                    if ((requiredColCount == 1) && chkAskExists(pTbl, pTemplate, col.name))    			/* single column index*/	
                                    {
                                        // Several indexes can lead with the same column; only the
                                        // first one found adds it.
                                        if (!duplicateDataArray (ref pData, envname, dbname, pTbl.name, col.name))
                                        {
                                            // The label falls back to the column name, so a column
                                            // CUSTNO without an application label is shown as
                                            // CUSTNO.
                                            if ((col.application != null) && (col.application.label != null))
                                            {
                                                label = col.application.label;
                                            } else
                                            {
                                                label = col.name;
                                            }
                                            // A null description later makes the builders give
                                            // this column no help text instead of substituting it.
                                            if ((col.documentation != null) && (col.documentation.description != null))
                                            {
                                                description = col.documentation.description;
                                            }
                                            else
                                            {
                                                description = null;
                                            }

                                            // col.cardinality is passed as text and converted to a
                                            // number by the TemplateColumn constructor.
                                            pData.Add(new TemplateColumn(envname, dbname, pTbl.name, col.name, label, description, col.cardinality));
                                            return (true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return(false);
        }

        /// <summary>
        /// Splits a dotted name from the right into table, database and environment parts, clearing
        /// all three first so nothing carries over from an earlier call. Sales.Orders gives
        /// database Sales and table Orders; Prod.Sales.Orders adds environment Prod; A.B.C.D has
        /// more than three parts and is kept whole as the table name.
        /// </summary>
        private void parseTableName (string pParseName)
        {

            char[] separator = { '.' };
            // Split keeps empty parts, so .Orders gives an empty, non-null database part that must
            // then equal a database name.
            string[] strNames = pParseName.Split(separator);
            Int32 numStrings = strNames.Length;

            this.findTblName = null;
            this.findDBName = null;
            this.findEnvName = null;

            if (numStrings > MAXENVPLUSFILE)
            {
                this.findTblName = pParseName;
            } else
            {
                if (numStrings > 0)
                {
                    numStrings--;
                    findTblName = strNames[numStrings];
                }
                if (numStrings > 0)
                {
                    numStrings--;
                    findDBName = strNames[numStrings];
                }
                if (numStrings > 0)
                {
                    numStrings--;
                    findEnvName = strNames[numStrings];
                }
            }
            return;
        }

        /// <summary>
        /// Walks pEnvs for tables named findTblName, ignoring case, limited to the requested
        /// environment and database when given, and lets chkTblIdxComponents append the qualifying
        /// columns of each eligible index to pData. Unlike envTableList it goes on after the first
        /// qualifying index, so a table contributes one column per eligible single-column index.
        /// The return value is false on every path, and callers read the outcome from pData.
        /// </summary>
        private bool findTableName (string pTableName, templateChoicesEnum pTemplate, ref ArrayList pData)
        {
            Boolean anySuccess = false;

            // Must run first, because the matching below reads the find* fields it sets.
            parseTableName(pTableName);

            if (findTblName != null)
            {
                for (Int32 i = 0; i < pEnvs.environment.Length; i++)
                {
                    environmentsTypeEnvironment env = pEnvs.environment[i];
                    if (findEnvName == null || env.name.Equals(findEnvName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        for (Int32 j = 0; j < env.databases.database.Length; j++)
                        {
                            databasesTypeDatabase db = env.databases.database[j];
                            if (findDBName == null || db.name.Equals(findDBName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                for (Int32 k = 0; k < db.tables.table.Length; k++)
                                {
                                    tablesTypeTable tbl = db.tables.table[k];
                                    // Tables without indexes are skipped, since only index columns
                                    // are collected.
                                    if (tbl.name.Equals(findTblName, StringComparison.InvariantCultureIgnoreCase) && tbl.indexes != null && tbl.indexes.index.Length > 0)
                                    {
                                        Int32 subOwnerNum = 0;

                                        String prevOwner = "";
                                        for (Int32 l = 0; l < tbl.indexes.index.Length; l++)
                                        {
                                            indexesTypeIndex idx = tbl.indexes.index[l];
                                            if (idx.typeSpecified && idx.type == indexTypeType.NORMAL && idx.indexComponents.indexComponent.Length > 0)
                                            {
                                                if ((idx.welnetixSettings.groupNumber == null) || (idx.welnetixSettings.groupNumber.Equals("0")) || 
                                                    (idx.name.Equals(idx.welnetixSettings.groupMasterIndexName)))
                                                {
                                                    // Same owner-table counter reset as in envTableList.
                                                    if (prevOwner != idx.welnetixSettings.ownerTableName)
                                                    {
                                                        prevOwner = idx.welnetixSettings.ownerTableName;
                                                        subOwnerNum = 0;
                                                    }

                                                    // The result is not needed here: a qualifying column
                                                    // has already been appended to pData.
                                                    chkTblIdxComponents(idx, tbl, env.name, db.name, pTemplate, ref pData, ref subOwnerNum);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return (anySuccess);
        }

        /// <summary>
        /// Puts pDsn into every connection whose datasourceName is the datasource placeholder in
        /// any case; connections that name a real datasource are left alone.
        /// </summary>
        private void replace_dsn_filename(string pDsn, configsConfig pConf)
        {
            /*
           *	Set datasource name for <connection> tag
           */

            for (Int32 i = 0; i < pConf.connections.connection.Length; i++)
            {
                string name = pConf.connections.connection[i].datasourceName;
                if (name.Equals(dsn_replace, StringComparison.InvariantCultureIgnoreCase))
                {
                    pConf.connections.connection[i].datasourceName = pDsn;
                }
            }
        }

        /// <summary>
        /// Substitutes the table name only when the panel holds exactly one gridResultSet control;
        /// any other layout is left unchanged without an error.
        /// </summary>
        private void replace_sql_tblname(panelsTypePanel pPanel, string pTable)
        {
            if (pPanel.controls.Length == 1 && pPanel.controls[0].ItemElementName == ItemChoiceType2.gridResultSet)
            {
                gridResultSetType gridSet = (gridResultSetType)pPanel.controls[0].Item;
                // Replace is case-sensitive and changes every occurrence, e.g. SELECT * FROM
                // #Table_Name# becomes SELECT * FROM Orders.
                gridSet.sql.Text = gridSet.sql.Text.Replace(tblname_replace, pTable);
            }
        }

        /// <summary>
        /// True when the help text contains the description placeholder; a missing content,
        /// helpText or text gives false. The builders use it to decide whether copies of this
        /// content get per-column help text.
        /// </summary>
        private Boolean test_replace (contentType pContent)
        {
            Boolean rval = false;
 
            if (pContent != null && pContent.helpText != null && pContent.helpText.text != null)
            {
                rval = (pContent.helpText.text.Text.Contains(coldesc_replace));
            }
            return(rval);
        }

 
        /// <summary>
        /// Expects exactly one config with three panels. Panel 0's single placeholder textbox is
        /// replaced by one textbox per column, and panel 2's grid SQL gets the table name. If panel
        /// 0 lacks the placeholder shape it is left as is and the method still returns true.
        /// </summary>
        protected Boolean createQuickSearchTemplate(string pDsn, string pTable, configs pConfig, ArrayList colArray)
        {
            if (pConfig.config.Length != 1)
            {
                return false;
            }
            configsConfig conf = pConfig.config[0];
            // The datasource is filled in before the panel count is checked, so a template
            // rejected below has already been changed.
            replace_dsn_filename(pDsn, conf);

            if (conf.panels.Length != 3)
            {
                return false;
            }

            panelsTypePanel panel1 = conf.panels[0];

            // The placeholder textbox is recognised by its column name, table name and first
            // prompt label all being placeholder tokens, compared ignoring case.
            if (panel1.controls.Length == 1 && panel1.controls[0].ItemElementName == ItemChoiceType2.textbox)
            {
                textboxType text = (textboxType)panel1.controls[0].Item;

                if (text.colName.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase)
                    && text.tblName.Equals(tblname_replace, StringComparison.InvariantCultureIgnoreCase)
                    && text.prompt.label[0].text.Text.Equals(collabel_replace,StringComparison.InvariantCultureIgnoreCase))
                {
                    // One control per collected column, in resultsArray order, replacing the
                    // single template control.
                    controlsTypeControl[] newControls = new controlsTypeControl[colArray.Count];
                    contentType conCheck = panel1.controls[0].content;
                    object item;
                    TemplateColumn column;
                    string  desc;

                    // Decided once from the template content, which is the source for every
                    // column's help text.
                    Boolean chkDesc = test_replace(conCheck);

                 for (Int32 n=0; n < colArray.Count; n++)
                 {
                      item = colArray[n];
                      if (item != null)
                      {
                          column = (TemplateColumn)item;

                          // The new textbox takes only its prompt label format from the template;
                          // column and table come from the collected column.
                          cloneTextBox(column, text, newControls, n);

                          desc = column.get_desc();
                          // Help text is produced only when the column has a description and the
                          // template help mentions the description placeholder; otherwise the
                          // control gets no content.
                          if ((desc != null)&&(chkDesc != false))
                          {
                              newControls[n].content = this.helpTextReplace(conCheck, column.get_label(), desc);
                          }
                          else
                          {
                              newControls[n].content = null;
                          }
                      }
                 }

                    panel1.controls = newControls;
                }
            }

            // Panel 2's grid SQL receives the table name; replace_sql_tblname itself checks that
            // the panel holds a grid.
            replace_sql_tblname(conf.panels[2], pTable);

            return (true);
        }


        /// <summary>
        /// Expects one config with five panels: a criteria tree in 0, grid SQL in 2, a checklist
        /// prototype in 3 and a textbox prototype in 4. Panels 0 to 2 are kept as clones, and the
        /// two prototypes are replaced by one panel per column, so two columns give five panels and
        /// ten give thirteen.
        /// </summary>
        protected Boolean createActiveCountsTemplate (string pDsn, string pTable, configs pConfig, ArrayList colArray)
        {
            if (pConfig.config.Length != 1)
            {
                return false;
            }

            configsConfig conf = pConfig.config[0];
            replace_dsn_filename(pDsn, conf);

            if (conf.panels.Length != 5)
            {
                return false;
            }

            // Only panel 0 is rewritten into one tree node per column; copyNewCriteriaTree returns
            // without change if it has another shape.
            copyNewCriteriaTree(conf.panels[0], colArray);

            replace_sql_tblname(conf.panels[2], pTable);

            panelsTypePanel panel1 = conf.panels[3];
            panelsTypePanel panel2 = conf.panels[4];

            // The casts expect each prototype as the first control of its panel; another layout
            // throws InvalidCastException here instead of returning false.
            checkboxListType chkBox = (checkboxListType)panel1.controls[0].Item;
            textboxType textbox = (textboxType)panel2.controls[0].Item;


            object item;
            TemplateColumn column;
            // Three slots for the kept panels plus one per column.
            panelsTypePanel[] newPanels = new panelsTypePanel[colArray.Count + 3];

            panelsTypePanel p;

            Int32 card;
            String colName = null;
            String desc;

            // Cloned after copyNewCriteriaTree and replace_sql_tblname have run, so the clones
            // already carry the per-column tree nodes and the table name.
            for (Int32 n = 0; n < 3; n++)
            {
                newPanels[n] = conf.panels[n].DeepClone();
            }

            // Each prototype's own help text decides whether its copies get help text.
            Boolean chk = test_replace(panel1.content);
            Boolean chkText = test_replace(panel2.content);

            for (Int32 n = 0; n < colArray.Count; n++)
            {
                item = colArray[n];
                if (item != null)
                {
                    column = (TemplateColumn)item;

                    colName = column.get_cn();
                    card = column.get_cardinality();
                    // Columns with a small non-zero value count get a checkbox list: cardinality
                    // 12 gives a checklist panel, while 0 (which a missing value also becomes) or
                    // 250 gives a textbox panel.
                    if ((card != 0) && (card < 100))
                    {
                        /*
                        copy checklist panel for each column
                        checklist panel content format
						<panelID>#Column_Name#_List</panelID>
						<content>
							<helpText>
								<text>#Column_Label#</text>
							</helpText>
						</content>
                        */

                        newPanels[n + 3] = panel1.DeepClone();
                        p = newPanels[n + 3];

                        // The panel id is the bare column name, matching the dynamicPanelID that
                        // copyNewCriteriaTree gives this column's tree node.
                        p.panelID = colName;

                        /*
                      checklist panel content taged with <controlName> replace "#Column_Name#"

                       <controlName>#Database_Name#.#Owner_Table_Name#.#Column_Name#_list</controlName>  

					   <dynamic>
							<AttributeValueListDsn>
							  <displayField>#Column_Name#</displayField>
							  <fromList>#Owner_Table_Name#</fromList>
							  <orderBy>#Column_Name#</orderBy>
							  <where>
								  <predicates>
									<![CDATA[ 
									  #Database_Name#.#Owner_Table_Name#.#Column_Name# <> ''
									]]> 
									</predicates>
								</where>
							  </AttributeValueListDsn>
						  </dynamic>
                        */

                        controlsTypeControl[] chkControl = new controlsTypeControl[1];


                        desc = column.get_desc();
                        if ((desc != null)&&(chk != false))
                        {
                            p.content = helpTextReplace(panel1.content, column.get_label(), desc);
                        } else
                        {
                            p.content = null;
                        }

                        // A new list is built with only displaySQL set; other settings of the
                        // prototype list are not carried over.
                        checkboxListType chkList = new checkboxListType();

                        // The SQL element is copied so the text set below does not change the
                        // prototype used by later columns.
                        controlSQLType chkDisplay = copyControlSQLType(chkBox.displaySQL);

                        string newtext = chkBox.displaySQL.sql.Text;

                        // Column and table placeholders are substituted in the prototype SQL text;
                        // a null column name leaves the text unchanged through replace_tag.
                        newtext = replace_tag(newtext, colname_replace, colName);
                        newtext = replace_tag(newtext, tblname_replace, pTable);
                        newtext = replace_tag(newtext, colname_replace, colName);

                        chkDisplay.sql.Text = newtext;
                        chkList.displaySQL = chkDisplay;

                        // ItemElementName names the choice element for Item and has to agree with
                        // the checkboxList object stored there.
                        controlsTypeControl sc = new controlsTypeControl();
                        sc.ItemElementName = ItemChoiceType2.checkboxList;
                        chkControl[0] = sc;
                        chkControl[0].Item = chkList;

                        p.controls = chkControl;
                    }
                    else
                    {
                        /*
                        copy textBoxes for columns that don't qualify for a checkList
                        textbox panel content format 
								<panelID>#Database_Name#.#Owner_Table_Name#.#Column_Name#_s</panelID>
								<content>
									<helpText>
									  <text>Search on #Column_Label#</text>
									</helpText>
								</content>
								<controlName>#Database_Name#.#Owner_Table_Name#.#Column_Name#_s</controlName>
								<dynamic>
								  <ComparisonList>
									<colName>#Column_Name#</colName>
									<tblName>#Owner_Table_Name#</tblName>
									<filterType>COUNT</filterType>
								  </ComparisonList>
								</dynamic>
                        */
                        newPanels[n + 3] = panel2.DeepClone();
                        p = newPanels[n + 3];

                        // Same panel id rule as the checklist branch, so each tree node matches a
                        // panel whichever kind it is.
                        p.panelID = colName;

                        controlsTypeControl[] newControls = new controlsTypeControl[1];

                        desc = column.get_desc();
                        if ((desc != null)&&(chkText != false))
                        {
                            p.content = helpTextReplace(panel2.content, column.get_label(), desc);
                        } else
                        {
                            p.content = null;
                        }

                        // Index 0 because newControls holds only this one textbox.
                        cloneTextBox(column, textbox, newControls, 0);


                        p.controls = newControls;
                    }
                }
            }

            // Replaces all five template panels; prototypes 3 and 4 do not appear in the result.
            conf.panels = newPanels;

            return (true);
        }

        /// <summary>
        /// Expects one config with four panels: a criteria tree in 0, grid SQL in 2 and a textbox
        /// prototype in 3. The result keeps clones of panels 0 to 2 and adds one textbox panel per
        /// column, so three columns give six panels. Unlike QuickSearch, a prototype without the
        /// placeholder shape makes it return false.
        /// </summary>
        protected Boolean createTreeSearchTemplate(string pDsn, string pTable, configs pConfig, ArrayList colArray)
        {
            object item;
            TemplateColumn column;
            panelsTypePanel pref;
            panelsTypePanel p;

            string desc;

            if (pConfig.config.Length != 1)
            {
                return false;
            }

            configsConfig conf = pConfig.config[0];
            replace_dsn_filename(pDsn, conf);

            if (conf.panels.Length != 4)
            {
                return false;
            }

            // The tree and grid are rewritten before the prototype is checked, so a false return
            // can follow these changes.
            copyNewCriteriaTree(conf.panels[0], colArray);

            replace_sql_tblname(conf.panels[2], pTable);

            pref = conf.panels[3];

            if (pref.controls.Length != 1 || pref.controls[0].ItemElementName != ItemChoiceType2.textbox)
                {
                return false;
            }

            textboxType text = (textboxType)pref.controls[0].Item;

            // Same placeholder test as QuickSearch applies to its panel 0.
            if (text.colName.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase)
                && text.tblName.Equals(tblname_replace, StringComparison.InvariantCultureIgnoreCase)
                && text.prompt.label[0].text.Text.Equals(collabel_replace, StringComparison.InvariantCultureIgnoreCase))
            {

                // Three kept panels plus one per column; the prototype itself is dropped.
                panelsTypePanel[] newPanels = new panelsTypePanel[colArray.Count + 3];
                Int32 i;

                for (i = 0; i < 3; i++)
                {
                    newPanels[i] = conf.panels[i].DeepClone();
                }

                Boolean chk = test_replace(pref.content);

                for (Int32 n = 0; n < colArray.Count; n++)
                {
                    item = colArray[n];
                    if (item != null)
                    {
                        column = (TemplateColumn)item;

                        newPanels[n + 3] = pref.DeepClone();
                        p = newPanels[n + 3];
                        // The panel id is the column name, so it matches the tree node made for
                        // that column.
                        p.panelID = column.get_cn();

                        desc = column.get_desc();
                        if ((desc != null) && (chk != false))
                        {
                            p.content = helpTextReplace(pref.content, column.get_label(), desc);
                        } else
                        {
                            p.content = null;
                        }

                        controlsTypeControl[] newControls = new controlsTypeControl[1];
                        cloneTextBox(column, text, newControls, 0);

                        p.controls = newControls;
                    }
                }

                conf.panels = newPanels;
            }
            else
            {
                return false;
            }

            return (true);
        }

        /// <summary>
        /// Fills slot n of pNewControls with a new textbox bound to the column's name and table.
        /// Only the prompt label is derived from the template, via labelType.copyNewLabel with the
        /// column label; other settings of pTextBox are not copied.
        /// </summary>
        private static void cloneTextBox(TemplateColumn data, textboxType pTextBox, controlsTypeControl[] pNewControls, Int32 n)
        {
            /*
            <panelID>#Database_Name#.#Owner_Table_Name#.#Column_Name#_s</panelID>
            <controlName>#Database_Name#.#Owner_Table_Name#.#Column_Name#_s</controlName>
            <label>#Column_Label#:</label>
            <dynamic>
              <ComparisonList>
                <colName>#Column_Name#</colName>
                <tblName>#Owner_Table_Name#</tblName>
              </ComparisonList>
            </dynamic>
            */
            textboxType text = new textboxType();

            text.colName = data.get_cn();
            text.tblName = data.get_tb();

            text.prompt = new promptType();
            text.prompt.label = labelType.copyNewLabel(pTextBox.prompt.label, data.get_label());
            controlsTypeControl sc = new controlsTypeControl();
            sc.ItemElementName = ItemChoiceType2.textbox;
            pNewControls[n] = sc;
            pNewControls[n].Item = text;
        }



        /// <summary>
        /// Turns the criteria tree's placeholder node into one node per column. The panel must hold
        /// exactly one criteriaTree control with one tree whose first node has the label
        /// placeholder and the column-name placeholder as dynamicPanelID; any other shape returns
        /// without change. The node array is replaced entirely, so nodes after the first are not
        /// kept.
        /// </summary>
        private static void copyNewCriteriaTree(panelsTypePanel pPanel, ArrayList colArray)
        {
            object item;

            if (pPanel.controls.Length != 1 || pPanel.controls[0].ItemElementName != ItemChoiceType2.criteriaTree)
            {
                return;
            }
            criteriaTreeType critTree = (criteriaTreeType)pPanel.controls[0].Item;

            if (critTree.trees.tree.Length != 1)
            {
                return;
            }

            nodesTypeNode node = critTree.trees.tree[0].nodes[0];

            if (!node.label.Equals(collabel_replace, StringComparison.InvariantCultureIgnoreCase)
                || !node.dynamicPanelID.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            // One node per column, in the same order as the panels the builders create.
            nodesTypeNode[] newNodes = new nodesTypeNode[colArray.Count];

            for (Int32 n = 0; n < colArray.Count; n++)
            {
                item = colArray[n];
                if (item != null)
                {
                    TemplateColumn column = (TemplateColumn)item;


                    /* 
                     * Use alternative, non-shallow copy, to get desired results.
                     */

                    nodesTypeNode nodeCopy = null;

                    // A BinaryFormatter round trip through a memory stream copies the whole node
                    // graph, so each column's node gets its own nested objects; Serialize throws
                    // if the node type is not serializable.
                    System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    System.IO.Stream stream = new System.IO.MemoryStream();
                    using (stream)
                    {
                        formatter.Serialize(stream, node);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        nodeCopy = (nodesTypeNode)formatter.Deserialize(stream);
                    }


                    newNodes[n] = nodeCopy;
                    // label and dynamicPanelID replace the placeholders outright; hoverHelp comes
                    // from the prototype with the column placeholder replaced, e.g. "Counts for
                    // #Column_Name#" becomes "Counts for CUSTNO".
                    newNodes[n].label = column.get_label();
                    newNodes[n].dynamicPanelID = column.get_cn();
                    newNodes[n].hoverHelp = replace_tag(node.hoverHelp, colname_replace, column.get_cn());
                }
            }
            critTree.trees.tree[0].nodes = newNodes;
        }

        /// <summary>
        /// Replaces every case-sensitive occurrence of tag; a null replace_with leaves the text as
        /// is, whereas String.Replace with null would delete the tag.
        /// </summary>
        public static string replace_tag(string old_text, string tag, string replace_with)
        {
            string rval;
            if (replace_with != null)
            {
                rval = old_text.Replace(tag, replace_with);
            }
            else
            {
                rval = old_text;
            }
            return (rval);
        }
        /// <summary>
        /// Fills the label and description placeholders of pCurrent's help text and returns the
        /// result inside the object from pCurrent.BinaryClone. For example "#Column_Label#:
        /// #Column_Description#" with label Customer and description Account number becomes
        /// "Customer: Account number".
        /// </summary>
        public contentType helpTextReplace (contentType pCurrent, string col_label, string col_desc)
        {

            /*
			 *  we don't really want the desc passed in when its null
			 */
            string locData = pCurrent.helpText.text.Text;

            if (col_label != null)
            {
                 locData = replace_tag (locData, collabel_replace, col_label);
            }

 
            if (col_desc != null)
            {
                locData = replace_tag(locData, coldesc_replace, col_desc);
            } 

            contentType locContent = null;

           // The replaced text is set on the clone rather than on pCurrent.
           locContent = pCurrent.BinaryClone ();
           locContent.helpText.text.Text = locData;

           return (locContent);
        }

        /// <summary>
        /// Returns a copy of pDisplaySQL made by a BinaryFormatter round trip through a memory
        /// stream, so the caller can change the copy's SQL text without touching the prototype's.
        /// </summary>
        private static controlSQLType copyControlSQLType(controlSQLType pDisplaySQL)
        {
            controlSQLType newDisplaySQL=null;
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.Stream stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, pDisplaySQL);
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                newDisplaySQL = (controlSQLType)formatter.Deserialize(stream);
                stream.Close();
            }

            return (newDisplaySQL);
        }



    }
}
