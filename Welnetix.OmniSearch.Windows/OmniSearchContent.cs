/*
 * Turns a content configuration's texts into WinForms controls. Each `Create...TextControl`
 * returns a literal for its text, or `OmniSearchLiteral.Empty` when the text is null. Help text
 * goes to a separate help panel instead when `helpPanelID` is set. `CreateContentControl` stacks
 * the title, top text, an optional Close link with help, the supplied content and the bottom text
 * into one column of a `TableLayoutPanel`, with `AddRow` appending a new row for each.
 */
using System.Configuration;
using System.Windows.Forms;
using Configuration = Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchContent : Configuration.IOmniSearchContent
    {
        Configuration.contentType _data;
        LinkLabel _closeHelpLink;

        public OmniSearchContent(Configuration.contentType content)
        {
            _data = content;
        }

        public object CreateTitleControl(Configuration.OmniSearchData compositeData, string style)
        {
            string text = _data.TitleText;
            if (text != null)
                return new OmniSearchLiteral( text, compositeData );

            return OmniSearchLiteral.Empty;
        }

        public object CreateTopTextControl(Configuration.OmniSearchData compositeData, string style)
        {
            string text = _data.TopText;
            if (text != null)
                return new OmniSearchLiteral( text, compositeData );

            return OmniSearchLiteral.Empty;
        }

        public object CreateHelpTextControl(Configuration.OmniSearchData compositeData, string style)
        {
            string text = _data.HelpText;
            if (text != null)
            {
                // With a panel ID set, the help is shown on that panel and `Empty` is returned, so
                // nothing appears inline.
                if (_data.helpPanelID != null)
                    _data.DisplayHelpOnPanel(compositeData, text);
                else
                    return new OmniSearchLiteral( text, compositeData );
            }

            return OmniSearchLiteral.Empty;
        }

        public object CreateCenterTextControl(Configuration.OmniSearchData compositeData, string style)
        {
            string text = _data.CenterText;
            if (text != null)
                return new OmniSearchLiteral( text, compositeData );

            return OmniSearchLiteral.Empty;
        }

        public object CreateBottomTextControl(Configuration.OmniSearchData compositeData, string style)
        {
            string text = _data.BottomText;
            if (text != null)
                return new OmniSearchLiteral( text, compositeData );

            return OmniSearchLiteral.Empty;
        }

        public void CreateContentControl(Configuration.OmniSearchData compositeData, object container, object content, Configuration.OmniSearchDelegate closeHelpDelegate)
        {
            // A container that is not a `TableLayoutPanel` is ignored and nothing is added.
            TableLayoutPanel tlp = container as TableLayoutPanel;
            if (tlp == null)
                return;

            string text = _data.TitleText;
            // The title is added in bold, and a `displayState` of none hides it even when text is
            // set.
            if (text != null && _data.title.displayState != Configuration.displayStateType.none)
            {
                OmniSearchLiteral ctl = new OmniSearchLiteral( text, compositeData);
                ctl.Bold = true;
                tlp.Controls.Add(ctl, 0, AddRow(tlp));
            }
            text = _data.TopText;
            if (text != null && _data.topText.displayState != Configuration.displayStateType.none)
                tlp.Controls.Add(new OmniSearchLiteral( text, compositeData ), 0, AddRow(tlp));

            // Help is laid out only when a close delegate is supplied; `OmniSearchControl` passes
            // null, so its content never shows inline help.
            if (closeHelpDelegate != null)
            {
                text = _data.HelpText;
                if (text != null)
                {
                    if (_data.helpPanelID != null)
                        _data.DisplayHelpOnPanel(compositeData, text);
                    else
                    {
                        _closeHelpLink = new LinkLabel();
                        _closeHelpLink.Text = "Close";
                        // Clicking Close raises `closeHelpDelegate` through an `OmniSearchEvent`
                        // built with `compositeData`.
                        _closeHelpLink.MouseClick += new OmniSearchEvent(closeHelpDelegate, compositeData).DoEvent;
                        tlp.Controls.Add(_closeHelpLink, 0, AddRow(tlp));
                        tlp.Controls.Add(new OmniSearchLiteral(text, compositeData), 0, AddRow(tlp));
                    }
                }
            }
            // The content sits after the help and before the bottom text, and the cast yields null
            // when the content is not a `Control`.
            tlp.Controls.Add(content as Control, 0, AddRow(tlp));
            text = _data.BottomText;
            if (text != null && _data.bottomText.displayState != Configuration.displayStateType.none)
                tlp.Controls.Add( new OmniSearchLiteral( text, compositeData), 0, AddRow(tlp));
        }

        /// <summary>
        /// Makes sure a single column exists, then raises `RowCount` and adds a row style,
        /// returning the new style's index as the row to place the control in; on an empty panel,
        /// the first call returns 0 and the next returns 1.
        /// </summary>
        int AddRow(TableLayoutPanel tlp)
        {
            if (tlp.ColumnCount == 0)
            {
                tlp.ColumnCount = 1;
                tlp.ColumnStyles.Add(new ColumnStyle());
            }
            tlp.RowCount++;
            return tlp.RowStyles.Add(new RowStyle());
        }
    }
}
