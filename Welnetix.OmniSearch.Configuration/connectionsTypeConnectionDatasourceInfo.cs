namespace Welnetix.OmniSearch.Configuration {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    public class connectionsTypeConnectionDatasourceInfo {
        public static string fileSpecHelp = "Specify the Welnetix Environment File";
        public static string hostHelp = "Specify the Host Name where Welnetix resides";
        public static string portHelp = "Specify the Port Number where OdxNet is running";
        
        private string fileSpecField;
        
        private string hostField;
        
        private int portField;
        
        public string fileSpec {
            get {
                return this.fileSpecField;
            }
            set {
                this.fileSpecField = value;
            }
        }
        
        public string host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        public int port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
    }
}
