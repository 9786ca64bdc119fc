/*
 * Holds the text of a query file kept on a remote host and moves it between the host and a local
 * file. Read downloads the file, loads its whole text into the content field and then removes the
 * local copy. Write saves the content to the local file inside a background worker, uploads it,
 * and then removes the local copy. Both depend on LocalName naming the same local file that the
 * base download and upload calls use.
 */
using System;
using System.IO;
using Welnetix.Administrator.Utilities;

namespace Welnetix.Administrator.QueryAnalyzer
{
    internal class WelnetixQueryFile : AdministratorHost.File
    {
        /// <summary>
        /// Filled by Read or by the Content setter, and written out exactly as it is by Write.
        /// </summary>
        private String _content;
        public String Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public WelnetixQueryFile()
            : base()
        {

        }

        /// <param name="source"></param>
        public WelnetixQueryFile(AdministratorHost.File source)
        {
            // Only the host name and port are copied from the source, so the content stays unset
            // until Read is called.
            Connection.HostName = source.Connection.HostName;
            Connection.Port = source.Connection.Port;
        }

        /// <returns></returns>
        public override FileType GetFileType()
        {
            return FileType.WelnetixQuery;
        }

        public override void Read()
        {
            try
            {
                DownloadFile("DELETE");
                // Cleared before the file is opened, so a failed open leaves no text from an
                // earlier read.
                _content = String.Empty;
                using (StreamReader streamReader = new StreamReader(LocalName))
                {
                    _content = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            finally
            {
                // Runs even when the download or the read throws, so the local copy is removed
                // either way.
                DeleteLocalFile();
            }
        }

        public override void Write()
        {
            AdministratorBackgroundWorker worker = new AdministratorBackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(
                delegate(Object sender, System.ComponentModel.DoWorkEventArgs e)
                {
                    try
                    {
                        worker.Status = "Saving Query...";
                        // Passing false overwrites the local file instead of appending, so the
                        // upload carries only the current content.
                        using (StreamWriter streamWriter = new StreamWriter(LocalName, false))
                        {
                            streamWriter.Write(_content);
                            streamWriter.Close();
                        }

                        UploadFile(null);
                    }
                    finally
                    {
                        // Removes the local copy even when the write or the upload throws.
                        DeleteLocalFile();
                    }
                }
            );

            // The save and upload run only inside the DoWork handler, so nothing is written until
            // Run starts the worker.
            worker.Run();
        }
    }
}
