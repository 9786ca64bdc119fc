using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;

namespace Welnetix.Web.UI
{
    [Serializable()]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlType(Namespace="OmniSearch")]
    public class contentType
    {
        private textType titleField;
        private textType topTextField;
        private textType helpTextField;
        private textType centerTextField;
        private textType bottomTextField;
        private string helpPanelIDField;

        private Pair _values;
        protected OmniSearchLink _closeHelpLink;

        public Pair Values
        {
            set
            {
                this._values = value;
            }
        }

        public Boolean AutoHelp
        {
            get
            {
                return (helpText != null && helpPanelID != null && helpText.displayStateSpecified && helpText.displayState == displayStateType.AUTO);
            }
        }

        public HtmlTableCell CreateTitle(OmniSearchData compositeData, string cssStyle)
        {
            String title = GetText(this.title);

            if (title != null)
            {
                return CreateCell(compositeData, title, cssStyle);
            }
            else
            {
                return new HtmlTableCell();
            }
        }
        
        public HtmlTableCell CreateTopText(OmniSearchData compositeData, string cssStyle)
        {
            String text = GetText(topText);

            if (text != null)
            {
                return CreateCell(compositeData, text, cssStyle);
            }
            else
            {
                return new HtmlTableCell();
            }
        }

        public HtmlTableCell CreateHelpText(OmniSearchData compositeData, string cssStyle)
        {
            String helpText = GetText(this.helpText);

            if (helpText != null)
            {
                if (this.helpPanelID == null)
                {
                    return CreateCell(compositeData, helpText, cssStyle);
                }
                else
                {
                    DisplayHelpOnPanel(compositeData, helpText);
                }
            }

            return new HtmlTableCell();
        }

        public HtmlTableCell CreateCenterText(OmniSearchData compositeData, string cssStyle)
        {
            String text = GetText(centerText);

            if (text != null)
            {
                return CreateCell(compositeData, text, cssStyle);
            }
            else
            {
                return new HtmlTableCell();
            }
        }

        public HtmlTableCell CreateBottomText(OmniSearchData compositeData, string cssStyle)
        {
            String text = GetText(bottomText);

            if (text != null)
            {
                return CreateCell(compositeData, text, cssStyle);
            }
            else
            {
                return new HtmlTableCell();
            }
        }

        public void CreateControlContent(OmniSearchData compositeData, OmniSearchDiv container, Control content, OmniSearchDelegate onCloseHelpClicked)
        {
            String text = GetText(this.title);

            if ((text != null) && (this.title.displayState != displayStateType.BEFORECONTROLS))
            {
                container.Controls.Add(CreateDiv(compositeData, text, OmniSearchData.ControlTitleCss));
            }

            text = GetText(this.topText);

            if ((text != null) && (this.topText.displayState != displayStateType.BEFORECONTROLS))
            {
                container.Controls.Add(CreateDiv(compositeData, text, OmniSearchData.ControlTopTextCss));
            }

            if (onCloseHelpClicked != null)
            {
                text = GetText(this.helpText);

                if (text != null)
                {
                    if (this.helpPanelID != null)
                    {
                        DisplayHelpOnPanel(compositeData, text);
                    }
                    else
                    {
                        if (this._closeHelpLink == null)
                        {
                            this._closeHelpLink = new OmniSearchLink();                            
                        }

                        container.Controls.Add(new OmniSearchDiv(this._closeHelpLink.Create(compositeData, "Close", onCloseHelpClicked), OmniSearchData.CloseHelpCss));
                        container.Controls.Add(CreateDiv(compositeData, text, OmniSearchData.ControlHelpTextCss));
                    }
                }
            }

            container.Controls.Add(content);

            text = GetText(this.bottomText);

            if ((text != null) && (this.bottomText.displayState != displayStateType.BEFORECONTROLS))
            {
                container.Controls.Add(CreateDiv(compositeData, text, OmniSearchData.ControlBottomTextCss));
            }
        }

        public string GetText(textType type)
        {
            if ((type == null) || (String.IsNullOrEmpty(type.text.Text)))
            {
                return null;
            }
            else
            {
                string text = type.text.Text;

                if (this._values != null)
                {
                    if (this._values.First != null)
                    {
                        text = text.Replace(OmniSearchData.TOKEN_DISPLAYVALUE, (string)this._values.First);
                    }

                    if (this._values.Second != null)
                    {
                        text = text.Replace(OmniSearchData.TOKEN_VALUE, (string)this._values.Second);
                    }
                }

                return text;
            }
        }

        public contentType BinaryClone()
        {
            contentType content = null;

            IFormatter formatter = new BinaryFormatter();

            using (System.IO.Stream stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                content = (contentType)formatter.Deserialize(stream);
                stream.Close();
            }

            return content;
        }

        private HtmlTableCell CreateCell(OmniSearchData compositeData, string text, string cssStyle)
        {
            LiteralControl literal = new LiteralControl(text);

            compositeData.AddReplacementText(literal);

            HtmlTableCell cell = new HtmlTableCell();

            cell.Attributes["class"] = cssStyle;
            cell.Controls.Add(literal);

            return cell;
        }

        private OmniSearchDiv CreateDiv(OmniSearchData compositeData, string text, string cssStyle)
        {
            LiteralControl literal = new LiteralControl(text);

            compositeData.AddReplacementText(literal);

            OmniSearchDiv div = new OmniSearchDiv(cssStyle);

            div.Controls.Add(literal);

            return div;
        }

        private void DisplayHelpOnPanel(OmniSearchData compositeData, string text)
        {            
            panelsTypePanel panel = compositeData.FindPanel(helpPanelID, true);

            panel.panelType = panelTypeType.HELP;

            panel.DisplayHelp(text);
        }

        public textType title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public textType topText {
            get {
                return this.topTextField;
            }
            set {
                this.topTextField = value;
            }
        }
        
        public textType helpText {
            get {
                return this.helpTextField;
            }
            set {
                this.helpTextField = value;
            }
        }
        
        public textType centerText {
            get {
                return this.centerTextField;
            }
            set {
                this.centerTextField = value;
            }
        }
        
        public textType bottomText {
            get {
                return this.bottomTextField;
            }
            set {
                this.bottomTextField = value;
            }
        }
        
        public string helpPanelID {
            get {
                return this.helpPanelIDField;
            }
            set {
                this.helpPanelIDField = value;
            }
        }
    }    
}
