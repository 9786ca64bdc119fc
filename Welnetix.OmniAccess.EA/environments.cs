namespace Welnetix.OmniAccess.EA
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Diagnostics;
    using System;
    using System.IO;


    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="Welnetix")]
    [XmlRootAttribute("environments", Namespace="Welnetix", IsNullable=false)]
    public class environmentsType {
        
        private string numEnvironmentsField;
        
        private environmentsTypeEnvironment[] environmentField;
        
        [XmlElementAttribute(DataType="positiveInteger")]
        public string numEnvironments {
            get {
                return this.numEnvironmentsField;
            }
            set {
                this.numEnvironmentsField = value;
            }
        }
        
        [XmlElementAttribute("environment")]
        public environmentsTypeEnvironment[] environment {
            get {
                return this.environmentField;
            }
            set {
                this.environmentField = value;
            }
        }

        ///<summary>Deserializes workflow markup into an Object graph.</summary>
        ///<returns>An environmentsType object being deserialized.</returns>
        ///<param name="filename">A string that represents the XML file to deserialize.</param>
        public static environmentsType Read(string filename) {
            environmentsType result = null;
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                System.Xml.Serialization.XmlSerializer serializer = CreateSerializer();
                result = ((environmentsType)(serializer.Deserialize(fs)));
                fs.Close();
            }
            return result;
        }
        ///<summary>Serializes current environmentsType object into a file.</summary>
        ///<param name="filename">A string that is filename to write the serialized XML to.</param>
        ///<param name="overwrite">A bool that represents whether or not to overwrite the target file if it exists.</param>
        public void Write(string filename, bool overwrite) {
            System.IO.FileMode fileMode = System.IO.FileMode.CreateNew;
            if (overwrite) {
                fileMode = System.IO.FileMode.Create;
            }
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, fileMode, System.IO.FileAccess.Write)) {
                System.Xml.Serialization.XmlSerializer serializer = CreateSerializer();
                serializer.Serialize(fs, this);
                fs.Close();
            }
        }
        private static void UnknownNodeError(object sender, XmlNodeEventArgs e){
            throw new Exception(String.Format("Unknown Node Name: {0} at line {1} position {2}", e.Name, e.LineNumber, e.LinePosition));
        }
        private static void UnknownAttributeError(object sender, XmlAttributeEventArgs e){   
            throw new Exception(String.Format("Unknown Attribute Name: {0} with a value of {1} at line {2} position {3}", e.Attr.Name, e.Attr.Value, e.LineNumber, e.LinePosition));
        }
        ///<summary>Creates an XmlSerializer to be used when serializing current environmentsType object.</summary>
        ///<returns>An System.Xml.Serialization.XmlSerializer object to be used when serializing current environmentsType object.</returns>
        private static System.Xml.Serialization.XmlSerializer CreateSerializer() {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(environmentsType));
            serializer.UnknownNode += new XmlNodeEventHandler(UnknownNodeError);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(UnknownAttributeError);
            return serializer;
        }

        [XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] XAttributes;
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class environmentsTypeEnvironment {
        
        private string nameField;
        
        private string titleField;
        
        private environmentsTypeEnvironmentGlobalSettings globalSettingsField;
        
        private applicationType applicationField;
        
        private documentationType documentationField;
        
        private databasesType databasesField;
        
        private string filenameField;
        
        private string numberField;
        
        [XmlElementAttribute(DataType="token")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [XmlElementAttribute(DataType="token")]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public environmentsTypeEnvironmentGlobalSettings globalSettings {
            get {
                return this.globalSettingsField;
            }
            set {
                this.globalSettingsField = value;
            }
        }
        
        public applicationType application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        public documentationType documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public databasesType databases {
            get {
                return this.databasesField;
            }
            set {
                this.databasesField = value;
            }
        }
        
        [XmlAttributeAttribute()]
        public string filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        [XmlAttributeAttribute(DataType="positiveInteger")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="Welnetix")]
    public class environmentsTypeEnvironmentGlobalSettings {
        
        private string centuryThresholdField;
        
        private string dataCacheField;
        
        private string metadataCacheField;
        
        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string centuryThreshold {
            get {
                return this.centuryThresholdField;
            }
            set {
                this.centuryThresholdField = value;
            }
        }
        
        [XmlElementAttribute(DataType="positiveInteger")]
        public string dataCache {
            get {
                return this.dataCacheField;
            }
            set {
                this.dataCacheField = value;
            }
        }
        
        [XmlElementAttribute(DataType="positiveInteger")]
        public string metadataCache {
            get {
                return this.metadataCacheField;
            }
            set {
                this.metadataCacheField = value;
            }
        }
    }
}
