namespace Welnetix.Web.UI {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="OmniSearch")]
    public class promptType {
        
        private int widthField;
        
        private bool widthFieldSpecified;
        
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private labelType[] labelField;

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
        
        /// <remarks/>
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool heightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("label")]
        public labelType[] label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public System.Web.UI.Control Create(System.Web.UI.WebControls.WebControl content) {
            if (this.widthSpecified) {
                content.Width = this.width;
            }
            if (this.heightSpecified) {
                content.Height = this.height;
            }
            if (this.label == null) {
                return content;
            }
            return CreateLabels(label, content);
        }

        public System.Web.UI.WebControls.TextBox CreateTextBox(OmniSearchData compositeData, string id, string selection, OmniSearchDelegate routine, System.Web.UI.HtmlControls.HtmlTable table) {
            System.Web.UI.WebControls.TextBox textBox = CreateTextBox(compositeData, id, selection, routine);
            CreateLabels(table, label, textBox, true);
            return textBox;
        }

        public static System.Web.UI.WebControls.TextBox CreateTextBox(OmniSearchData compositeData, string id, string selection, OmniSearchDelegate routine) {
			System.Web.UI.WebControls.TextBox textBox = new System.Web.UI.WebControls.TextBox();
				textBox.ID = id;
				textBox.AutoPostBack = true;
                textBox.Text = selection;
                textBox.TextChanged += new System.EventHandler(new OmniSearchEvent(routine, compositeData, EventType.TextChanged).DoEvent);
            return textBox;
		}
		
        public static System.Web.UI.HtmlControls.HtmlTable CreateLabels(labelType[] labels, System.Web.UI.Control control) {
            return CreateLabels(labels, control, null);
        }

        public static System.Web.UI.HtmlControls.HtmlTable CreateLabels(labelType[] labels, System.Web.UI.Control control, string cssClass) {
            return CreateLabels(null, labels, control, false, cssClass);
        }
		
        public static System.Web.UI.HtmlControls.HtmlTable CreateLabels(System.Web.UI.HtmlControls.HtmlTable table, labelType[] labels, System.Web.UI.Control control, bool sameRow) {
            return CreateLabels(table, labels, control, sameRow, null);
        }

        public static System.Web.UI.HtmlControls.HtmlTable CreateLabels(System.Web.UI.HtmlControls.HtmlTable table, labelType[] labels, System.Web.UI.Control control, bool sameRow, string cssClass) {
            if (table == null || table.Rows.Count == 0) {
                sameRow = false;
            }            
            if (table == null) {
                table = new System.Web.UI.HtmlControls.HtmlTable();
            }

            int iRow = 0;
            int iColumn = 0;
            if (sameRow) {
                iRow = table.Rows.Count - 3;
                if(iRow < 0) {
                    iRow = 0;
                }
                iColumn = table.Rows[iRow].Cells.Count;
            }
            else {
                iRow = table.Rows.Count;
                iColumn = 0;
            }
            for(int extendRow = 0; extendRow < 3; extendRow++) {
                if (!sameRow) {
                    table.Rows.Add(new System.Web.UI.HtmlControls.HtmlTableRow());
                }
                for(int extendColumn = 0; extendColumn < 3; extendColumn++) {
                    table.Rows[iRow + extendRow].Cells.Add(new System.Web.UI.HtmlControls.HtmlTableCell());
                }
            }

            table.Rows[iRow + 1].Cells[iColumn + 1].Controls.Add(control);
			
			// Add labels...
			if(labels != null) {
		        foreach (labelType entry in labels) {
		            if (!entry.locationSpecified) {
                        entry.location = locationType.LEFT;
                    }
   	
		            System.Web.UI.HtmlControls.HtmlTableCell tableCell = null;
					switch(entry.location) {
						case locationType.LEFT:
		                    tableCell = table.Rows[iRow + 1].Cells[iColumn + 0];
							break;
						case locationType.TOP:
		                    tableCell = table.Rows[iRow + 0].Cells[iColumn + 1];
							break;
						case locationType.RIGHT:
		                tableCell = table.Rows[iRow + 1].Cells[iColumn + 2];
							break;
						case locationType.BOTTOM:
		                tableCell = table.Rows[iRow + 2].Cells[iColumn + 1];
							break;
					}
	
		            if (tableCell != null) {
		                tableCell.Controls.Add(new System.Web.UI.LiteralControl(entry.text.Text));
		                if (entry.widthSpecified) {
		                    tableCell.Width = entry.width.ToString();
						}
		                if (entry.alignmentSpecified) {
		                    switch (entry.alignment) {
		                        case alignmentType.LEFT:
		                            tableCell.Align = "left";
								    break;
		                        case alignmentType.RIGHT:
		                            tableCell.Align = "right";
								    break;
							}
						}
                        if (cssClass != null) {
                            tableCell.Attributes["class"] = cssClass;
                        }
                    }
		        }
            }
            return table;
		}
    }
}
