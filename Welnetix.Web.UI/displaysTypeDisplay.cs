namespace Welnetix.Web.UI {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="OmniSearch")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class displaysTypeDisplay {
        
        private string displayIDField;
        
        private string cssStylesheetField;

        private displaysTypeDisplayRow[] rowField;

        public System.Web.UI.Control CreatePanelControls(OmniSearchData compositeData, bool trace)
        {
            panelsTypePanel panel  = null;
            if (trace)
                panel = panelsTypePanel.CreateTracePanel(compositeData);

            compositeData.SetStyleSheet(String.IsNullOrEmpty(cssStylesheet) ? compositeData.DefaultStyleSheet : cssStylesheet);

            OmniSearchTable table = new OmniSearchTable();

            table.Attributes["class"] = "omniSearch-dsp";

            int maxColumnSpan = 0;

            for (int i = 0; i < row.Length; i++)
            {
                System.Web.UI.HtmlControls.HtmlTableRow tr;
                table.Rows.Add(tr = new System.Web.UI.HtmlControls.HtmlTableRow());
                displaysTypeDisplayRow xrow = row[i];

                tr.Attributes["class"] =
                    (xrow.cssClass != null) ?
                    xrow.cssClass : String.Format("omniSearch-dsp-row{0}", i + 1);

                int columnSpan = 0;

                for (int j = 0; j < xrow.column.Length; j++)
                {
                    System.Web.UI.HtmlControls.HtmlTableCell td;
                    tr.Cells.Add(td = new System.Web.UI.HtmlControls.HtmlTableCell());
                    displaysTypeDisplayRowColumn column = xrow.column[j];

                    td.Attributes["class"] =
                        (column.cssClass != null) ?
                        column.cssClass : String.Format("omniSearch-dsp-col{0}", j + 1);

                    if (column.spanSpecified)
                    {
                        td.ColSpan = column.span;
                        columnSpan += column.span;
                    }
                    else
                    {
                        columnSpan++;
                    }

                    td.VAlign = "top";

                    td.Controls.Add(compositeData.AddPanel(column.panelID, false).Create(compositeData));
                }

                if (maxColumnSpan < columnSpan)
                    maxColumnSpan = columnSpan;
            }

            if (trace && panel != null)
            {
                compositeData.AddPanel(panel);
                System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                td.Controls.Add(panel.Create(compositeData));
                table.AddCell(td, maxColumnSpan);
            }

            return table;
        }

        public string displayID {
            get {
                return this.displayIDField;
            }
            set {
                this.displayIDField = value;
            }
        }
        
        public string cssStylesheet {
            get {
                return this.cssStylesheetField;
            }
            set {
                this.cssStylesheetField = value;
            }
        }
        
        [XmlElementAttribute("row")]
        public displaysTypeDisplayRow[] row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
    }
}
