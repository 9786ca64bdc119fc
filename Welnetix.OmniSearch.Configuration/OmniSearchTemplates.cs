/*
 * Builds OmniSearch screen configurations for one table of a Welnetix environment by filling
 * placeholder tags in a template XML file. A public entry point first runs validateInput. Through
 * validateDsn, that step reads the datasource file's FILESPEC and loads the environment
 * description into pEnv, running oadecomp when the spec is an .env file to make a temporary XML
 * file; it then picks the template file path into fileTemplate. createTemplate then parses the
 * requested table name, walks pEnv to collect one TemplateColumn per qualifying column, reads the
 * template config and hands it to the QuickSearch, ActiveCounts or TreeSearch builder, which
 * clones placeholder panels, controls and tree nodes once per column. Because pEnv, fileTemplate
 * and the parsed name parts are instance fields shared between these steps, validation must run
 * before template creation on the same instance, and calls on one instance must not overlap.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using Welnetix.OmniAccess;
using Welnetix.OmniAccess.EA;

namespace Welnetix.OmniSearch.Configuration
{
    /// <summary>
    /// Public callers use DefaultOutputTemplate to write a new XML file, DefaultConfigsTemplate to
    /// get the built config object, or envTableList to list the tables that have at least one
    /// usable index.
    /// </summary>
    public class OmniSearchTemplates
    {
        /// <summary>
        /// Each value selects one template file under the config folder in validateInput and one
        /// builder in createTemplate.
        /// </summary>
        public enum templateChoicesEnum { ACTIVECOUNTS, QUICKSEARCH, TREESEARCH };
        /// <summary>
        /// Placeholder tags looked for in template files, replaced by the datasource path, table
        /// name, column name, column label or column description. The whole-string checks use
        /// Equals ignoring case, but every string.Replace through replace_tag is case-sensitive.
        /// </summary>
        static string dsn_replace = "#Datasource_Filename#";
        static string tblname_replace = "#Table_Name#";
        static string colname_replace = "#Column_Name#";
        static string collabel_replace = "#Column_Label#";
        static string coldesc_replace = "#Column_Description#";
        /// <summary>
        /// Full path of the template XML chosen by validateInput and read by createTemplate.
        /// </summary>
        string fileTemplate;
        /// <summary>
        /// Environment loaded by validateDsn; findTableName and envTableList read its databases,
        /// tables and indexes.
        /// </summary>
        environmentType pEnv;
        /// <summary>
        /// Environment, database and table parts set by parseTableName; each is null when the
        /// requested name did not include that part.
        /// </summary>
        string findEnvName;
        string findDBName;
        string findTblName;
        /// <summary>
        /// One column picked for the template. It holds the four names used to detect duplicates,
        /// the label and description used in prompts and help text, and the cardinality that
        /// chooses between checkbox list and textbox in the ActiveCounts builder.
        /// </summary>
        class TemplateColumn
        {
            private string env_name = null;
            private string db_name = null;
            private string tbl_name = null;
            private string col_name = null;
            private string col_label = null;
            private string col_desc = null;
            private int cardinality = 0;
            public TemplateColumn(string env, string db, string tb, string cn, string label, string description, string card)
            {
                this.env_name = env;
                this.db_name = db;
                this.tbl_name = tb;
                this.col_name = cn;
                this.col_label = label;
                this.col_desc = description;
                // Convert.ToInt32 turns a null string into 0, which is what a column without
                // statistics gets; a non-numeric string throws FormatException out of the
                // constructor.
                this.cardinality = Convert.ToInt32(card);
            }
            public string get_env() { return env_name; }
            public string get_db() { return db_name; }
            public string get_tb() { return tbl_name; }
            public string get_cn() { return col_name; }
            public string get_label() { return col_label; }
            public string get_desc() { return col_desc; }
            public int get_cardinality() { return cardinality; }
        }
        //************************
        private bool validateInput(string pDsn, string pTable, templateChoicesEnum pTemplate, ref string pErrorText)
        {
            // If WELNETIX_HOME is unset, the concatenation yields a relative path starting with
            // "\config", and the template read in createTemplate fails.
            string WelnetixHome = System.Environment.GetEnvironmentVariable("WELNETIX_HOME");
            string TemplateFolder = WelnetixHome + "\\config\\english\\omnisearch\\";
            bool isValid = false;
            // The datasource is checked first so pEnv is loaded before any template work. An empty
            // but non-null table name passes the check below; it then matches no table and fails
            // later in createTemplate with the no-qualifying-indexes message.
            if (validateDsn(pDsn, ref pErrorText))
            {
                if (pTable == null)
                {
                    pErrorText = "Table name is empty";
                    return isValid;
                }
                switch (pTemplate)
                {
                    case templateChoicesEnum.QUICKSEARCH:
                        fileTemplate = TemplateFolder + "QuickSearch.xml";
                        break;
                    case templateChoicesEnum.ACTIVECOUNTS:
                        fileTemplate = TemplateFolder + "ActiveCounts.xml";
                        break;
                    case templateChoicesEnum.TREESEARCH:
                        fileTemplate = TemplateFolder + "TreeSearch.xml";
                        break;
                    default:
                        pErrorText = "Invalid Template Type - " + pTemplate;
                        return isValid;
                }
                // Reached only after the environment loaded and fileTemplate was set;
                // createTemplate relies on both.
                isValid = true;
            }
            return isValid;
        }
        //************************
        private bool validateDsn(string pDsn, ref string pErrorText)
        {
            // Reads the datasource file, converts its FILESPEC with OdxDL.Translate and loads the
            // environment it names into pEnv. Every failure path returns false, and most of them
            // put a reason in pErrorText.
            string WelnetixHome = System.Environment.GetEnvironmentVariable("WELNETIX_HOME");
            // Path of the converter run for .env specs; like the template folder, it is built from
            // WELNETIX_HOME.
            string Welnetix_Exec = WelnetixHome + "\\bin\\oadecomp.exe";
            int numDsn = 0;
            string strDsn = null;
            string strFileSpec = null;
            // Only spaces are trimmed from the end of the spec; tabs and other whitespace stay.
            char[] trimPlusBlanks = { ' ' };
            bool isValid = false;
            // Set only after a successful conversion, so the delete at the end removes only the
            // temporary file made by oadecomp.
            bool attempt_oadecomp = false;
            if (pDsn == null)
            {
                pErrorText = "Datasource is empty";
                return isValid;
            }
            if (!File.Exists(pDsn))
            {
                pErrorText = pDsn + " does not exist";
                return isValid;
            }
            using (StreamReader file = File.OpenText(pDsn))
            {
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    // The prefix is matched ignoring case and Substring(9) drops its nine
                    // characters; when several lines match, the last one wins.
                    if (line.StartsWith("FILESPEC=", StringComparison.InvariantCultureIgnoreCase)) { strFileSpec = line.Substring(9); }
                }
                file.Close();
            }
            if (strFileSpec == null)
            {
                pErrorText = "FileSpec= is empty";
                return isValid;
            }
            //translate filespec to windows format get ride of eol
            if (OdxDL.Translate(ref strFileSpec) != 0)
            {
                // A nonzero result from Translate means failure; pErrorText is left as it was.
                return isValid;
            }
            string trimmedFileSpec = strFileSpec.TrimEnd(trimPlusBlanks);
            //XML validate..
            if (trimmedFileSpec.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                // An XML spec is read directly and, unlike a converted file, is not deleted
                // afterwards.
                strDsn = trimmedFileSpec;
            }
            else if (trimmedFileSpec.EndsWith(".env", StringComparison.InvariantCultureIgnoreCase))
            {
                String strUniqueName;
                int index;
                // Example: C:\data\sales.env has length 17, so index is 13 and the first candidate
                // is C:\data\sales.xml.
                index = trimmedFileSpec.Length - 4;  //.env
                strUniqueName = trimmedFileSpec.Substring(0, index) + ".xml";
                numDsn++;
                //*****
                while (File.Exists(strUniqueName) && numDsn < 100)
                {
                    // Each existing candidate moves on to the next numbered name: sales.xml, then
                    // sales2.xml, sales3.xml and so on. The loop stops once numDsn reaches 100.
                    numDsn++;
                    strUniqueName = trimmedFileSpec.Substring(0, index) + numDsn + ".xml";
                }
                if (numDsn > 100)
                {
                    pErrorText = "oadecomp can not find unique xml name after 100 tries";
                    return isValid;
                }
                //RUN oadecomp to create unique XML..
                Process process = new Process();
                // Declared outside try so the finally block can read and close them after the
                // wait.
                StreamReader standardOut = null;
                StreamReader standardError = null;
                try
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(Welnetix_Exec);
                    // Both paths are quoted so paths containing spaces reach oadecomp as single
                    // arguments.
                    startInfo.Arguments = "-silent -nooverwrite \"" + trimmedFileSpec + "\" \"" + strUniqueName + "\"";
                    startInfo.CreateNoWindow = true;
                    // UseShellExecute must be false for standard output and error to be
                    // redirected.
                    startInfo.UseShellExecute = false;
                    // Information to debug whats happening..
                    // Information will be in the pErrorText..
                    startInfo.ErrorDialog = false;
                    startInfo.RedirectStandardError = true;
                    startInfo.RedirectStandardOutput = true;

                    process.StartInfo = startInfo;
                    process.Start();
                    standardOut = process.StandardOutput;  //oadecomp writes query.do a readline to allow readline of errors
                    standardError = process.StandardError;
                    process.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // Raised when the converter cannot be started, for example when its path does
                    // not exist; the unique name is appended to the message.
                    pErrorText = e.Message + strUniqueName;
                }
                finally
                {
                    // standardOut is non-null only when Start succeeded, which guards the ExitCode
                    // read. On a nonzero exit the converter's standard output lines are appended
                    // to pErrorText, while standard error is closed unread.
                    if (standardOut != null)
                    {
                        if (process.ExitCode != 0)
                        {
                            string value;
                            while ((value = standardOut.ReadLine()) != null) pErrorText = pErrorText + value;
                        }
                        standardOut.Close();
                    }
                    if (standardError != null) standardError.Close();
                }
                // Any non-null pErrorText counts as failure here, so a value already set on entry
                // also makes this branch return false.
                if (pErrorText != null)
                {
                    return isValid;
                }
                attempt_oadecomp = true;   //allow file to be cleaned up later
                //****Dsn translated**
                strDsn = strUniqueName;
            }
            else
            {
                // Any extension other than .xml or .env, compared ignoring case after trimming, is
                // rejected.
                pErrorText = "Unable to handle FileSpec " + trimmedFileSpec;
                return isValid;
            }
            //at this point have the xml of the filespec
            try
            {
                // environmentType.Read deserializes the XML; if it throws, the assignment does not
                // happen and pEnv keeps its earlier value.
                pEnv = environmentType.Read(strDsn);
                //if here every thing looks valid...
                isValid = true;
            }
            catch (Exception e)
            {
                // The serializer wraps the cause; other exceptions give their own message.
                pErrorText = "Error in deserialize of Environment " + strDsn + " " + (e.InnerException != null ? e.InnerException.Message : e.Message);
            }

            // The converted file is deleted whether or not deserialization succeeded, so each call
            // converts the .env spec again.
            if (attempt_oadecomp)
            {
                if (File.Exists(strDsn)) { File.Delete(strDsn); }
            }
            return isValid;
        }

        //******************
        private bool createTemplate(string pDsn, string pTable, templateChoicesEnum pTemplate, ref config pConfig, ref string pErrorText)
        {
            // Collects the columns, reads the template and dispatches to the matching builder; it
            // assumes validateInput has just set pEnv and fileTemplate. findTableName returns
            // false on every path, so a table that is not found shows up as an empty dataArray and
            // the message below.
            ArrayList dataArray = new ArrayList();
            if (findTableName(pTable, pTemplate, ref dataArray))
            {
                pErrorText = "Error in finding table name " + pTable;
                return false;
            }
            if (dataArray.Count == 0)
            {
                pErrorText = "No qualifying indexes found for table " + pTable;
                return false;
            }
            try
            {
                // Each call reads the template file again, so the builders can edit the returned
                // config in place.
                pConfig = config.Read(fileTemplate);
            }
            catch (Exception e)
            {
                pErrorText = (e.InnerException != null ? e.InnerException.Message : e.Message);
                return false;
            }
            //find first non-null name in array..
            string correctTableName = null;
            // The first entry is a TemplateColumn whose table name comes from the environment, so
            // the template gets the stored spelling even when the request used another case, e.g.
            // orders matched to ORDERS.
            object theObject = dataArray[0];
            if (theObject != null)
            {
                TemplateColumn colData = (TemplateColumn)theObject;
                correctTableName = colData.get_tb();
            }
            else
            {
                // Falls back to the parsed table name from the request when the first slot is
                // null.
                correctTableName = findTblName;
            }
            // Each builder returns false when the template's panel and control counts do not match
            // what it expects.
            switch (pTemplate)
            {
                case templateChoicesEnum.QUICKSEARCH:
                    if (!createQuickSearchTemplate(pDsn, correctTableName, pConfig, dataArray))
                    {
                        pErrorText = "createQuickSearchTemplate had problem";
                        return false;
                    }
                    break;
                case templateChoicesEnum.ACTIVECOUNTS:
                    if (!createActiveCountsTemplate(pDsn, correctTableName, pConfig, dataArray))
                    {
                        pErrorText = "createActiveCountsTemplate had problem";
                        return false;
                    }
                    break;
                case templateChoicesEnum.TREESEARCH:
                    if (!createTreeSearchTemplate(pDsn, correctTableName, pConfig, dataArray))
                    {
                        pErrorText = "createTreeSearchTemplate had problem";
                        return false;
                    }
                    break;
            }

            return true;
        }
        //******************
        public bool DefaultOutputTemplate(string pDsn, string pTable, templateChoicesEnum pTemplate, string pOutputFile, ref string pErrorText)
        {
            // Builds the template and writes it to a new file, refusing to overwrite one; on
            // success pErrorText is cleared.
            string outputFile = null;
            config pConfig = null;
            char[] trimPlusBlanks = { ' ' };
            if (!validateInput(pDsn, pTable, pTemplate, ref pErrorText)) { return false; }
            // Checked after validation, so an invalid datasource is reported before a missing
            // output name.
            if (pOutputFile == null)
            {
                pErrorText = "OutputFile is empty";
                return false;
            }
            // Example: "report " becomes "report", then "report.xml"; "Report.XML" is kept as it
            // is because the suffix check ignores case.
            string trimmedFile = pOutputFile.TrimEnd(trimPlusBlanks);
            //XML validate..
            if (trimmedFile.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                outputFile = trimmedFile;
            }
            else
            {
                outputFile = trimmedFile + ".xml";
            }
            // Checked before building, so no template work is done for a file that would be
            // refused.
            if (File.Exists(outputFile))
            {
                pErrorText = outputFile + " already exists";
                return false;
            }
            //*******
            if (!createTemplate(pDsn, pTable, pTemplate, ref pConfig, ref pErrorText)) { return false; }
            pConfig.Write(outputFile, false);
            pErrorText = null;
            return true;
        }
        //******************
        public bool DefaultConfigsTemplate(string pDsn, string pTable, templateChoicesEnum pTemplate, ref config pConfig, ref string pErrorText)
        {
            // Same steps as DefaultOutputTemplate, but the built config is returned through
            // pConfig instead of being written.
            if (!validateInput(pDsn, pTable, pTemplate, ref pErrorText)) { return false; }
            if (!createTemplate(pDsn, pTable, pTemplate, ref pConfig, ref pErrorText)) { return false; }
            pErrorText = null;
            return true;
        }
        //************** verify that a single-component index covers a whole column
        public bool chkTblListIdxComponents(indexesTypeIndex pIdx, tablesTypeTable pTbl, ref int subOwnerNum)
        {
            // Returns true only for a non-subtable index with exactly one component whose column
            // exists in the table (name compared ignoring case) and whose component length is null
            // or equal to the column's length. A subtable index always yields false. Every
            // non-subtable index bumps subOwnerNum, and a subtable index bumps it only while it is
            // 0; callers reset it per owner table.
            int numberComponents = pIdx.indexComponents.indexComponent.Length;
            for (int idxPos = 0; idxPos < numberComponents; idxPos++)
            {
                indexComponentsTypeIndexComponent pIdxCompt = pIdx.indexComponents.indexComponent[idxPos];
                if (pIdx.dataclass == dataclassType.subtable)
                {
                    // Later components of a subtable index, and any subtable index met once the
                    // counter is nonzero, are skipped.
                    if ((idxPos != 0) || (subOwnerNum != 0)) continue;
                    subOwnerNum++;
                    break;
                }
                if (idxPos == 0)
                {
                    subOwnerNum++;
                    foreach (columnsTypeColumn pCol in pTbl.GetColumns())
                    {
                        if (pIdxCompt.columnName.Equals(pCol.name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if ((pIdxCompt.length == null) || (pIdxCompt.length == pCol.length))
                            {
                                // An index with two or more components never qualifies, even when
                                // its first column matches.
                                if (numberComponents == 1) return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        //******************** pTblNameList will have table names in env if table has indexes..
        public bool envTableList(string pDsn, StringCollection pTblNameList, ref string pErrorText)
        {
            // If the datasource is invalid, the list is left unchanged and the method returns
            // false; the reason is in pErrorText.
            if (validateDsn(pDsn, ref pErrorText))
            {
                // For each table, counts the indexes that are not regular, have components and
                // pass chkTblListIdxComponents. Tables with at least one such index are appended
                // to pTblNameList, and entries already in the list are kept.
                int numDB = pEnv.databases.database.Length;
                for (int DBPos = 0; DBPos < numDB; DBPos++)
                {
                    databasesTypeDatabase pDB = pEnv.databases.database[DBPos];
                    for (int tablePos = 0; tablePos < pDB.tables.table.Length; tablePos++)
                    {
                        tablesTypeTable pTbl = pDB.tables.table[tablePos];
                        int subOwnerNum = 0;
                        int indexCounter = 0;
                        string indexOwner = "";
                        //find the number of indices suitable for Quick Search
                        foreach (indexesTypeIndex pIdx in pTbl.GetIndexes())
                        {
                            // Regular indexes and indexes without components are never considered.
                            if (pIdx.type == indexTypeType.regular) continue;
                            if (pIdx.indexComponents.indexComponent.Length == 0) continue;
                            //**********
                            if (!indexOwner.Equals(pIdx.welnetixSettings.ownerTableName))
                            {
                                // subOwnerNum restarts whenever the owner table name differs from
                                // the previous index's, so the grouping depends on indexes of one
                                // owner being consecutive.
                                indexOwner = pIdx.welnetixSettings.ownerTableName;
                                subOwnerNum = 0;
                            }
                            if (chkTblListIdxComponents(pIdx, pTbl, ref subOwnerNum))
                            {
                                indexCounter++;
                            }
                        }
                        if (indexCounter != 0)
                        {
                            // With more than one database, names are qualified as database.table,
                            // e.g. sales.orders, which parseTableName later splits back into its
                            // two parts.
                            if (numDB != 1)
                            {
                                pTblNameList.Add(pDB.name + "." + pTbl.name);
                            }
                            else
                            {
                                pTblNameList.Add(pTbl.name);
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        //******************** 
        private bool duplicateDataArray(ref ArrayList colArray, string envname, string dbname, string tblname, string colname)
        {
            // Linear scan that stops at the first entry matching all four names. The comparisons
            // are case-sensitive, unlike the case-insensitive table and column lookups that fill
            // the list.
            bool res = false;
            object theObject = null;
            TemplateColumn colData = null;
            for (int loop = 0; res == false && loop < colArray.Count; loop++)
            {
                theObject = colArray[loop];
                if (theObject != null)
                {
                    colData = (TemplateColumn)theObject;
                    if (envname.Equals(colData.get_env())
                        && dbname.Equals(colData.get_db())
                        && tblname.Equals(colData.get_tb())
                        && colname.Equals(colData.get_cn()))
                    {
                        res = true;
                    }
                }
            }
            return res;
        }
        //********
        public bool chkAskExists(tablesTypeTable pTbl, templateChoicesEnum pTemplate, string colname)
        {
            // Only ACTIVECOUNTS is filtered; every other template accepts the column at once. For
            // ACTIVECOUNTS the column is accepted when some non-regular index with components has
            // it as its first component, compared case-sensitively.
            bool returnYes = true;
            switch (pTemplate)
            {
                case templateChoicesEnum.ACTIVECOUNTS:
                    returnYes = false; //check for ask indices
                    break;
                default:
                    return returnYes;
            }
            indexComponentsTypeIndexComponent pIdxCompt = null;
            foreach (indexesTypeIndex pIdx in pTbl.GetIndexes())
            {
                if (pIdx.type == indexTypeType.regular) continue;
                if (pIdx.indexComponents.indexComponent.Length == 0) continue;
                //**********
                int numberComponents = pIdx.indexComponents.indexComponent.Length;
                for (int idxPos = 0; idxPos < numberComponents; idxPos++)
                {
                    pIdxCompt = pIdx.indexComponents.indexComponent[idxPos];
                    if (idxPos == 0)
                    {
                        // Only the leading component counts, so a column that appears only later
                        // in a composite index is not accepted.
                        if (colname.Equals(pIdxCompt.columnName))
                        {
                            returnYes = true;
                        }
                    }
                }
                //found an index get out and return
                if (returnYes) break;
            }
            return returnYes;
        }
        //********
        public bool chkTblIdxComponents(indexesTypeIndex pIdx, tablesTypeTable pTbl, string envname, string dbname, templateChoicesEnum pTemplate, ref ArrayList pData, ref int subOwnerNum)
        {
            // Applies the same component checks as chkTblListIdxComponents and updates subOwnerNum
            // the same way. A qualifying single-column index must also pass chkAskExists and must
            // not already be in pData; it then appends one TemplateColumn and returns true.
            int numberComponents = pIdx.indexComponents.indexComponent.Length;
            indexComponentsTypeIndexComponent pIdxCompt;
            for (int idxPos = 0; idxPos < numberComponents; idxPos++)
            {
                pIdxCompt = pIdx.indexComponents.indexComponent[idxPos];
                if (pIdx.dataclass == dataclassType.subtable)
                {
                    if ((idxPos != 0) || (subOwnerNum != 0)) continue;
                    subOwnerNum++;
                    break;
                }
                if (idxPos == 0)
                {
                    subOwnerNum++;
                    foreach (columnsTypeColumn pCol in pTbl.GetColumns())
                    {
                        if (pIdxCompt.columnName.Equals(pCol.name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if ((pIdxCompt.length == null) || (pIdxCompt.length == pCol.length))
                            {
                                if ((numberComponents == 1) && chkAskExists(pTbl, pTemplate, pCol.name) && !duplicateDataArray(ref pData, envname, dbname, pTbl.name, pCol.name))
                                {
                                    string labelData = null;
                                    if (pCol.application != null && pCol.application.label != null)
                                    {
                                        // The label falls back to the column name, so every
                                        // TemplateColumn made here has a non-null label.
                                        labelData = pCol.application.label;
                                    }
                                    else
                                    {
                                        labelData = pCol.name;
                                    }
                                    string descData = null;
                                    if (pCol.documentation != null && pCol.documentation.description != null)
                                    {
                                        descData = pCol.documentation.description;
                                    }
                                    else
                                    {
                                        descData = null;
                                    }
                                    // Cardinality stays a string here; the TemplateColumn
                                    // constructor converts it, with null becoming 0.
                                    String cardData = pCol.statistics == null ? null : pCol.statistics.cardinality;
                                    pData.Add(new TemplateColumn(envname, dbname, pTbl.name, pCol.name, labelData, descData,cardData));
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        //***********
        private void parseTableName(string pParseName)
        {
            // Splits on dots and fills the parts from the right: env1.sales.orders gives
            // environment env1, database sales and table orders; sales.orders leaves the
            // environment null; orders sets only the table. With four or more parts, the whole
            // string becomes the table name.
            char[] splitChar = { '.' };
            string[] arrayParse = pParseName.Split(splitChar);
            // All three parts are cleared first so values from an earlier call on this instance do
            // not carry over.
            findTblName = findDBName = findEnvName = null;
            int dotPos = arrayParse.Length;
            if (dotPos > 3)
            {
                findTblName = pParseName;
                return;
            }
            if (dotPos > 0) findTblName = arrayParse[--dotPos];
            if (dotPos > 0) findDBName = arrayParse[--dotPos];
            if (dotPos > 0) findEnvName = arrayParse[--dotPos];
        }
        //**********
        private bool findTableName(string pTableName, templateChoicesEnum pTemplate, ref ArrayList pData)
        {
            // Applies each parsed part as a filter, all compared ignoring case. A given
            // environment name must equal pEnv.name, a given database name limits the databases
            // searched, and the table name must match. Columns from every matching table's indexes
            // are added to pData.
            bool foundTable = false;
            parseTableName(pTableName);
            if (findTblName == null) { return foundTable; }
            if ((findEnvName != null) && !(pEnv.name.Equals(findEnvName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return foundTable;
            }
            for (int DBPos = 0; DBPos < pEnv.databases.database.Length; DBPos++)
            {
                databasesTypeDatabase pDB = pEnv.databases.database[DBPos];
                if ((findDBName != null) && !(pDB.name.Equals(findDBName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    continue;
                }
                for (int tablePos = 0; tablePos < pDB.tables.table.Length; tablePos++)
                {
                    tablesTypeTable pTbl = pDB.tables.table[tablePos];
                    if (!pTbl.name.Equals(findTblName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }
                    //here pTbl.name == findTblName
                    int subOwnerNum = 0;
                    // The empty start value makes the first index with an owner name set
                    // indexOwner and reset subOwnerNum.
                    string indexOwner = "";
                    foreach (indexesTypeIndex pIdx in pTbl.GetIndexes())
                    {
                        if (pIdx.type == indexTypeType.regular) continue;
                        if (pIdx.indexComponents.indexComponent.Length == 0) continue;
                        //**********
                        if (!indexOwner.Equals(pIdx.welnetixSettings.ownerTableName))
                        {
                            indexOwner = pIdx.welnetixSettings.ownerTableName;
                            subOwnerNum = 0;
                        }
                        // The return value is ignored; columns arrive through pData.
                        chkTblIdxComponents(pIdx, pTbl, pEnv.name, pDB.name, pTemplate, ref pData, ref subOwnerNum);
                    }
                }
            }
            return foundTable;
        }
        //*************************
        private void replace_dsn_filename(string pDsn, config pConf)
        {
            // Only connection strings that consist solely of the placeholder (ignoring case) are
            // replaced. They become FILE= followed by the path the caller passed in, not the
            // translated XML path.
            for (int connectPos = 0; connectPos < pConf.connections.connection.Length; connectPos++)
            {
                string pString = pConf.connections.connection[connectPos].connectionString;
                if (pString.Equals(dsn_replace, StringComparison.InvariantCultureIgnoreCase))
                {
                    pConf.connections.connection[connectPos].connectionString = "FILE=" + pDsn;
                }
            }
        }
        //*************************
        private void replace_sql_tblname(controlsTypeControl control, string pTable)
        {
            // Only a grid result set control is changed; every occurrence of the table placeholder
            // in its SQL is replaced, matched case-sensitively.
            if (control.ItemElementName == ItemChoiceType2.gridResultSet)
            {
                gridResultSetType gridControl = (gridResultSetType)control.Item;
                gridControl.sql.Text = gridControl.sql.Text.Replace(tblname_replace, pTable);
            }
        }
        //************************
        private bool text_replace(contentType pContent)
        {
            //This function assumes that the textbox will always have the helpText
            bool retVal = false;
            // True when the help text contains the description placeholder; null content or null
            // help text gives false. A true result also means helpText is non-null, which
            // helpTextReplace needs.
            if (pContent != null && pContent.helpText != null)
            {
                retVal = pContent.helpText.text.Text.Contains(coldesc_replace);
            }
            return retVal;
        }
        //**********
        protected bool createQuickSearchTemplate(string pDsn, string pTable, config pConfig, ArrayList colArray)
        {
            // Expects three panels and two controls: a grid at controls[0] and a placeholder
            // textbox at controls[1]. Produces the grid followed by one textbox per column and
            // lists the column names in panels[0], while panels 1 and 2 are kept. The connection
            // string is filled in before the count check, so a false return still leaves it
            // changed.
            replace_dsn_filename(pDsn, pConfig);
            if (pConfig.panels.Length != 3 || pConfig.controls.Length != 2)
            {
                return false;
            }
            // change the pTable name in the grid control
            replace_sql_tblname(pConfig.controls[0], pTable);
            // Reset panels and controls -- control[1] will become control[x], panel[1] will be panel[x]

            controlsTypeControl control = pConfig.controls[1];
            textboxType pTextBox = (textboxType)control.Item;
            if (!pTextBox.colName.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase)
                    || !pTextBox.tblName.Equals(tblname_replace, StringComparison.InvariantCultureIgnoreCase)
                    || !pTextBox.prompt.label[0].text.Text.Equals(collabel_replace, StringComparison.InvariantCultureIgnoreCase))
            {
                // Returns true with only the connection string and grid SQL filled in when the
                // textbox lacks the placeholders, so the caller reports success.
                return true;    // should not happen
            }
            // Example: two columns CUSTNO and STATE give controls grid, CUSTNO, STATE and
            // panels[0] items CUSTNO, STATE; the placeholder textbox is dropped.
            controlsTypeControl[] newControlArray = new controlsTypeControl[colArray.Count + 1];
            newControlArray[0] = pConfig.controls[0];
            panelsTypePanel pPanel = pConfig.panels[0];
            pPanel.controls = new controlIdsType();
            pPanel.controls.Items = new Object[colArray.Count];
            contentType pContent = control.content;
            object theObject = null;
            TemplateColumn colData = null;
            string colName = null;
            string colDesc = null;
            // Checked once on the prototype; if it has no description placeholder, every new
            // textbox gets no content.
            bool contentHasText = text_replace(pContent);
            //*********
            for (int loop = 0; loop < colArray.Count; loop++)
            {
                theObject = colArray[loop];
                if (theObject != null)
                {
                    colData = (TemplateColumn)theObject;
                    colName = colData.get_cn();
                    // setup new control - new control ids use column name..
                    newControlArray[loop + 1] = cloneTextBox(colData, pTextBox, colName);
                    pPanel.controls.Items[loop] = colName;
                    colDesc = colData.get_desc();
                    if ((colDesc != null) && (contentHasText != false))
                    {
                        // if content contains anything replace collabel and coldesc with colName..
                        newControlArray[loop + 1].content = helpTextReplace(pContent, colData.get_label(), colDesc);
                    }
                    else
                    {
                        // Columns without a description get no help content, even when the
                        // prototype had some.
                        newControlArray[loop + 1].content = null;
                    }
                }
            }
            pConfig.controls = newControlArray;
            return true;
        }
        //***********
        protected bool createActiveCountsTemplate(string pDsn, string pTable, config pConfig, ArrayList colArray)
        {
            // Expects four panels and four controls: criteria tree, grid, checkbox list prototype
            // and textbox prototype, with panels[3] as the per-column panel prototype. The result
            // keeps panels 0 to 2 and controls 0 and 1, then adds one panel and one control per
            // column, both identified by the column name.
            replace_dsn_filename(pDsn, pConfig);
            if (pConfig.panels.Length != 4 || pConfig.controls.Length != 4)
            {
                return false;
            }
            copyNewCriteriaTree(pConfig.controls[0], colArray);
            // change the pTable name in the grid control
            replace_sql_tblname(pConfig.controls[1], pTable);
            panelsTypePanel pLabel = pConfig.panels[3];
            checkboxListType pcheckBoxList = (checkboxListType)pConfig.controls[2].Item;
            textboxType pTextBox = (textboxType)pConfig.controls[3].Item;
            object theObject = null;
            TemplateColumn colData = null;
            // Example: three columns give 3 + 3 = 6 panels and 2 + 3 = 5 controls; the prototypes
            // at panels[3], controls[2] and controls[3] are not carried over.
            panelsTypePanel[] newPanelArray = new panelsTypePanel[colArray.Count + 3];
            panelsTypePanel pPanel;
            controlsTypeControl[] newControlArray = new controlsTypeControl[colArray.Count + 2];
            int count;
            string colName = null;
            string colDesc = null;
            bool contentHasText = text_replace(pLabel.content);
            //*********
            for (int loop = 0; loop < 3; loop++) newPanelArray[loop] = pConfig.panels[loop];
            for (int loop = 0; loop < 2; loop++) newControlArray[loop] = pConfig.controls[loop];
            for (int loop = 0; loop < colArray.Count; loop++)
            {
                theObject = colArray[loop];
                if (theObject == null) continue;
                colData = (TemplateColumn)theObject;
                colName = colData.get_cn();
                // DeepClone gives each column its own panel, so setting panelID, content and
                // controls does not touch the prototype or the other columns.
                pPanel = newPanelArray[loop + 3] = pLabel.DeepClone();
                pPanel.panelID = colName;
                colDesc = colData.get_desc();
                if ((colDesc != null) && (contentHasText != false))
                {
                    // if content contains anything replace collabel and coldesc with colName..
                    pPanel.content = helpTextReplace(pLabel.content, colData.get_label(), colDesc);
                }
                else
                {
                    pPanel.content = null;
                }
                pPanel.controls = new controlIdsType();
                pPanel.controls.Items = new Object[1];
                pPanel.controls.Items[0] = colName;
                count = colData.get_cardinality();
                // A nonzero count below 100, e.g. 12, gets a checkbox list filled by the prototype
                // SQL; 0 (no statistics) or 250 gets a cloned textbox.
                if ((count != 0) && (count < 100))
                {
                    // Setup for new checkBoxList
                    checkboxListType pNew = new checkboxListType();

                    // The prototype SQL is cloned before its text is set, so the prototype stays
                    // intact for the next column.
                    controlSQLType pSql = copyControlSQLType(pcheckBoxList.displaySQL);
                    string sqlnew = pcheckBoxList.displaySQL.sql.Text;
                    // Column and table placeholders in the SQL are replaced; replace_tag leaves a
                    // tag in place when the replacement is null.
                    sqlnew = replace_tag(sqlnew, colname_replace, colName);
                    sqlnew = replace_tag(sqlnew, tblname_replace, pTable);
                    sqlnew = replace_tag(sqlnew, colname_replace, colName);
                    pSql.sql.Text = sqlnew;

                    pNew.displaySQL = pSql;
                    controlsTypeControl tNew = new controlsTypeControl();
                    // The control ID equals the column name, matching the entry put in the panel's
                    // controls above; only displaySQL is taken over from the prototype checkbox
                    // list.
                    tNew.controlID = colName;
                    tNew.ItemElementName = ItemChoiceType2.checkboxList;
                    tNew.Item = pNew;

                    newControlArray[loop + 2] = tNew;

                }
                else
                {
                    newControlArray[loop + 2] = cloneTextBox(colData, pTextBox, colName);
                }

            }
            pConfig.panels = newPanelArray;
            pConfig.controls = newControlArray;
            return true;
        }
        /***************************/
        protected bool createTreeSearchTemplate(string pDsn, string pTable, config pConfig, ArrayList colArray)
        {
            object theObject = null;
            TemplateColumn colData = null;
            panelsTypePanel pLabel = null;
            panelsTypePanel pNew = null;
            string colName = null;
            // Expects four panels and three controls: criteria tree, grid and a placeholder
            // textbox, with panels[3] as the per-column panel prototype. Each column gets a cloned
            // panel and a textbox control, both identified by the column name.
            replace_dsn_filename(pDsn, pConfig);
            if (pConfig.panels.Length != 4 || pConfig.controls.Length != 3)
            {
                return false;
            }
            // The tree and grid are edited before the textbox checks below, so a false return can
            // still leave pConfig partly changed.
            copyNewCriteriaTree(pConfig.controls[0], colArray);
            // change the pTable name in the grid control
            replace_sql_tblname(pConfig.controls[1], pTable);
            // confirm last control is textbox..
            if (pConfig.controls[2].ItemElementName != ItemChoiceType2.textbox)
            {
                return false;
            }
            pLabel = pConfig.panels[3];
            textboxType pTextBox = (textboxType)pConfig.controls[2].Item;
            if (!pTextBox.colName.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase)
                    || !pTextBox.tblName.Equals(tblname_replace, StringComparison.InvariantCultureIgnoreCase)
                    || !pTextBox.prompt.label[0].text.Text.Equals(collabel_replace, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;    // should not happen
            }
            // Reset panels and controls -- control[1] will become control[x], panel[1] will be panel[x]
            panelsTypePanel[] newPanelArray = new panelsTypePanel[colArray.Count + 3];    // new array size
            // Example: two columns give 3 + 2 = 5 panels and 2 + 2 = 4 controls.
            controlsTypeControl[] newControlArray = new controlsTypeControl[colArray.Count + 2];    // new array size
            int loop;    // copy first pos two arrays
            for (loop = 0; loop < 3; loop++) newPanelArray[loop] = pConfig.panels[loop];
            for (loop = 0; loop < 2; loop++) newControlArray[loop] = pConfig.controls[loop];

            string colDesc = null;
            bool contentHasText = text_replace(pLabel.content);
            //*********
            for (loop = 0; loop < colArray.Count; loop++)
            {
                theObject = colArray[loop];
                if (theObject != null)
                {
                    colData = (TemplateColumn)theObject;
                    colName = colData.get_cn();
                    // setup new controlInfo - id use column name..
                    pNew = newPanelArray[loop + 3] = pLabel.DeepClone();
                    // The panel ID equals the column name, the same value copyNewCriteriaTree puts
                    // in each tree node's dynamicPanelID, which ties that node to this panel.
                    pNew.panelID = colName;
                    colDesc = colData.get_desc();
                    if ((colDesc != null) && (contentHasText != false))
                    {
                        // if content contains anything replace collabel and coldesc with colName..
                        pNew.content = helpTextReplace(pLabel.content, colData.get_label(), colDesc);
                    }
                    else
                    {
                        pNew.content = null;
                    }
                    pNew.controls = new controlIdsType();
                    pNew.controls.Items = new Object[1];
                    pNew.controls.Items[0] = colName;
                    // setup new control - new control ids use column name..
                    newControlArray[loop + 2] = cloneTextBox(colData, pTextBox, colName);
                }
            }
            // The placeholder panel and textbox are not part of the new arrays, so they disappear
            // from the config.
            pConfig.panels = newPanelArray;
            pConfig.controls = newControlArray;
            return true;
        }
        /// <summary>
        /// Builds a new textbox control whose column and table names come from the column data and
        /// whose prompt label is copied from the prototype with the column's label. Only these
        /// fields and the control's ID and type are set; content is left for the caller.
        /// </summary>
        private static controlsTypeControl cloneTextBox(TemplateColumn data, textboxType pTextBox, string controlID)
        {
            textboxType pNew = new textboxType();
            pNew.colName = data.get_cn();
            pNew.tblName = data.get_tb();

            pNew.prompt = new promptType();
            pNew.prompt.label = labelType.copyNewLabel(pTextBox.prompt.label, data.get_label());

            controlsTypeControl pNewControl = new controlsTypeControl();
            pNewControl.controlID = controlID;
            pNewControl.ItemElementName = ItemChoiceType2.textbox;
            pNewControl.Item = pNew;
            return pNewControl;
        }
        /// <summary>
        /// Replaces the single tree's nodes with one clone of its first node per column, setting
        /// the label, the dynamicPanelID and the hover help from the column. It returns without
        /// change unless the control is a criteria tree with exactly one tree whose first node
        /// carries the label and column placeholders. Any other nodes in that tree are dropped
        /// along with the placeholder node.
        /// </summary>
        private void copyNewCriteriaTree(controlsTypeControl control, ArrayList colArray)
        {
            object theObject = null;
            TemplateColumn colData = null;
            if (control.ItemElementName != ItemChoiceType2.criteriaTree) return;
            criteriaTreeType criteria = (criteriaTreeType)control.Item;
            if (criteria.trees.tree.Length != 1) return;
            nodesTypeNode dummyNode = criteria.trees.tree[0].nodes[0];
            // confirmance labels and panels
            if (!dummyNode.label.Equals(collabel_replace, StringComparison.InvariantCultureIgnoreCase)
                    || !dummyNode.dynamicPanelID.Equals(colname_replace, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            // nodes to be malloc for these sizes
            nodesTypeNode[] newNodeArray = new nodesTypeNode[colArray.Count];
            // One node per column, in the same order as the panels the builders create.
            for (int loop = 0; loop < colArray.Count; loop++)
            {
                theObject = colArray[loop];
                if (theObject != null)
                {
                    colData = (TemplateColumn)theObject;
                    // BinaryClone gives each node its own copy, so editing one changes neither the
                    // others nor the prototype.
                    newNodeArray[loop] = (nodesTypeNode)OmniSearchData.BinaryClone(dummyNode);
                    newNodeArray[loop].label = colData.get_label();
                    newNodeArray[loop].dynamicPanelID = colData.get_cn();
                    // Hover help is taken from the prototype node each time, e.g. "Filter by
                    // #Column_Name#" becomes "Filter by STATE".
                    newNodeArray[loop].hoverHelp = replace_tag(dummyNode.hoverHelp, colname_replace, colData.get_cn());
                }
            }
            // Remove the dummy node
            criteria.trees.tree[0].nodes = newNodeArray;
        }
        /// <summary>
        /// Replaces every case-sensitive occurrence of tag; a null replacement returns the text
        /// unchanged, leaving the tag visible. Example: replacing the column tag in "Count of
        /// #Column_Name#" with STATE gives "Count of STATE".
        /// </summary>
        public static string replace_tag(string old_text, string tag, string replace_with)
        {
            string txt;
            if (replace_with != null)
            {
                txt = old_text.Replace(tag, replace_with);
            }
            else
            {
                txt = old_text;
            }
            return txt;
        }
        /// <summary>
        /// Returns a clone of pCurrent with the label and description tags in its help text
        /// replaced, leaving pCurrent intact for the next column; a null label or description
        /// leaves its tag in place.
        /// </summary>
        public contentType helpTextReplace(contentType pCurrent, string col_label, string col_desc)
        {
            // called only when pCurrent.helpText is not NULL..
            string txt = pCurrent.helpText.text.Text;
            if (col_label != null)
            {
                txt = replace_tag(txt, collabel_replace, col_label);
            }
            if (col_desc != null)
            {
                txt = replace_tag(txt, coldesc_replace, col_desc);
            }
            // The text was computed from the original before cloning and is written into the clone
            // only.
            contentType pNew = (contentType)pCurrent.BinaryClone();
            pNew.helpText.text.Text = txt;
            return pNew;
        }
        /// <summary>
        /// Deep copy through OmniSearchData.BinaryClone, so edits to the copy's SQL leave the
        /// prototype unchanged.
        /// </summary>
        static private controlSQLType copyControlSQLType(controlSQLType pDisplaySQL)
        {
            return (controlSQLType)OmniSearchData.BinaryClone(pDisplaySQL);
        }
    }
}
