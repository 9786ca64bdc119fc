namespace Welnetix.Web.UI
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
	public class labelType {
		
		private ICDATAType textField;
		
		private locationType locationField;
		
        private bool locationFieldSpecified;
        private alignmentType alignmentField;

		private bool alignmentFieldSpecified;

        private int widthField;

        private bool widthFieldSpecified;

        public labelType BinaryClone()
        {
            labelType obj = null;
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(labelType));
            using (System.IO.Stream memStream = new System.IO.MemoryStream())
            {
                serializer.Serialize(memStream, this);
                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                obj = (labelType)serializer.Deserialize(memStream);
                memStream.Close();
            }
            return obj;
        }

        public static labelType[] copyNewLabel(labelType[] pLabel,String newtext){
            labelType[] newLabel = new labelType[pLabel.Length];
            for (int i = 0; i < pLabel.Length; i++)
                newLabel[i] = pLabel[i].labelNewLabel(newtext);
            return newLabel;
        }

        public labelType labelNewLabel(String newtext)
        {
            labelType newLabel = BinaryClone();
            newLabel.text.Text = newtext;
            return newLabel;
        }

        public labelType() {
		}
		
		/// <remarks/>
		public ICDATAType text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
		
		/// <remarks/>
		public locationType location {
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool locationSpecified {
			get {
				return this.locationFieldSpecified;
			}
			set {
				this.locationFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public alignmentType alignment {
			get {
				return this.alignmentField;
			}
			set {
				this.alignmentField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool alignmentSpecified {
			get {
				return this.alignmentFieldSpecified;
			}
			set {
				this.alignmentFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public int width {
			get {
				return this.widthField;
			}
			set {
				this.widthField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool widthSpecified {
			get {
				return this.widthFieldSpecified;
			}
			set {
				this.widthFieldSpecified = value;
			}
		}
	}

}
