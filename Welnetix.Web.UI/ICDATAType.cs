/*
 * Defines two XML-serializable types for configuration text in the OmniSearch namespace.
 * ICDATAType reads and writes its own XML through IXmlSerializable. textType pairs one ICDATAType
 * with a displayState, and displayStateSpecified tells XmlSerializer whether that value is
 * present.
 */
namespace Welnetix.Web.UI {
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Text of a configuration element (SQL, labels, help texts); read from plain text or CDATA
    /// and written back as CDATA so SQL operators need no escaping.
    /// </summary>
    [System.SerializableAttribute()]
    public class ICDATAType : IXmlSerializable {

        private string textField;

        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        public XmlSchema GetSchema() {
            // Returning null is the expected GetSchema result for IXmlSerializable types.
            return null;
        }

        public void ReadXml(XmlReader reader) {
            // Reads text and CDATA content alike and moves past the end tag; it throws if the
            // element has child elements.
            this.textField = reader.ReadElementContentAsString();
        }

        public void WriteXml(XmlWriter writer) {
            // A null text writes an empty element, which reads back as an empty string rather than
            // null.
            if (this.textField != null) {
                writer.WriteCData(this.textField);
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class textType {

        private ICDATAType textField;

        private displayStateType displayStateField;

        /// <summary>
        /// XmlSerializer writes displayState only while this is true, and sets it on read only when
        /// the element is present.
        /// </summary>
        private bool displayStateFieldSpecified;

        public ICDATAType text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        public displayStateType displayState {
            get {
                return this.displayStateField;
            }
            set {
                this.displayStateField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayStateSpecified {
            get {
                return this.displayStateFieldSpecified;
            }
            set {
                this.displayStateFieldSpecified = value;
            }
        }
    }
}
