/*
 * Maps the root element of a configuration file to configs through XmlSerializer. The static Read
 * methods load a whole file or pick one config from it, and Write saves the object to a file or
 * returns it as an XmlDocument.
 */
namespace Welnetix.Web.UI {
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of a search configuration file: &lt;configs xmlns="OmniSearch"&gt; holding one or more
    /// &lt;config&gt; elements, each chosen by its configID.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="OmniSearch")]
    [XmlRoot(Namespace="OmniSearch", IsNullable=false)]
    public class configs {

        private configsConfig[] configField;

        /// <summary>
        /// Because there is no array wrapper, each config element is a direct child of the root.
        /// </summary>
        [XmlElement("config")]
        public configsConfig[] config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }

        public static configs Read(string filename) {
            try {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
                    return (configs)new XmlSerializer(typeof(configs)).Deserialize(fs);
                }
            }
            catch (Exception e) {
                // Any failure to open or parse the file is rethrown with the file name and the
                // original message, and the original exception is kept as the inner exception.
                throw new Exception(string.Format("Unable to read {0}\n{1}", filename, e.Message), e);
            }
        }

        /// <summary>
        /// An empty configID picks the first configuration of the file.
        /// </summary>
        public static configsConfig Read(string filename, string configID) {
            configs file = Read(filename);

            if (file.config != null) {
                for (int index = 0; index < file.config.Length; index++) {
                    // The first match wins, so a later config with the same ID is never returned;
                    // an empty configID returns index 0.
                    if (String.IsNullOrEmpty(configID) || file.config[index].configID == configID) {
                        return file.config[index];
                    }
                }
            }
            // The same exception covers a file with no config elements and an ID that matches
            // none.
            throw new Exception("Invalid Config ID");
        }

        public void Write(string filename, bool overwrite) {
            // With overwrite false, CreateNew throws if the file already exists; with true, an
            // existing file is truncated.
            using (FileStream fs = new FileStream(filename, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write)) {
                new XmlSerializer(typeof(configs)).Serialize(fs, this);
            }
        }

        public XmlDocument Write() {
            XmlDocument doc = new XmlDocument();

            using (MemoryStream s = new MemoryStream()) {
                new XmlSerializer(typeof(configs)).Serialize(s, this);
                // The stream must be rewound to the start, or Load would find nothing left to read
                // after Serialize.
                s.Seek(0L, SeekOrigin.Begin);
                doc.Load(s);
            }
            return doc;
        }
    }
}
