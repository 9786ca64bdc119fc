/*
 * Builds the runtime WinForms control for one configured control item and shows its help.
 * `CreateRuntimeControl` asks the item for its control when the panel is visible and uses a blank
 * `Control` otherwise. When content is configured, it can hook focus help onto the control and
 * wrap it with its content texts in a `TableLayoutPanel`. Focus entering and leaving the hooked
 * control calls `ShowHelp`, which sets and clears the help text on the panel named by
 * `helpPanelID`. `CreateRuntimeControl` stores `compositeData`, which those focus handlers later
 * pass to `ShowHelp`.
 */
using System;
using System.Windows.Forms;
using Configuration = Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
    internal class OmniSearchControl : Configuration.IOmniSearchControl
    {
        Configuration.controlsTypeControl _data;
        Configuration.OmniSearchData _compositeData;

        public OmniSearchControl(Configuration.controlsTypeControl control)
        {
            _data = control;
        }

        #region IOmniSearchControl Members

        public object CreateRuntimeControl(Configuration.OmniSearchData compositeData, Configuration.panelsTypePanel panel)
        {
            // Controls must be an OmniSearchControlItem
            Configuration.OmniSearchControlItem item = _data.Item as Configuration.OmniSearchControlItem;
            if (item == null)
                return new Control(_data.ItemElementName + " is not implemented");

            // Stored for the focus handlers that `SetAutoHelp` attaches.
            _compositeData = compositeData;
            Control retVal;

            if (panel.Visible)
            {
                retVal = (Control) item.CreateRuntimeControl( compositeData, panel, _data );
            }
            else
            {
                // A hidden panel gets an empty placeholder control.
                retVal = new Control();
            }

            if (_data.content != null)
            {
                if (_data.content.AutoHelp)
                {
                    SetAutoHelp(retVal);
                }
                TableLayoutPanel tlp = new TableLayoutPanel();
                tlp.Dock = DockStyle.Fill;
                tlp.AutoSize = true;
                tlp.Margin = Padding.Empty;
                _data.content.CreateContentControl( compositeData, tlp, retVal, null );
                // When the table holds only one control, that control is the content with no texts
                // around it, so the unwrapped control is returned.
                if (tlp.Controls.Count != 1)
                    retVal = tlp;
            }

            return retVal;
        }

        public void PerformEventCompleted(Welnetix.OmniSearch.Configuration.OmniSearchEventArgs e, Welnetix.OmniSearch.Configuration.panelsTypePanel panel)
        {
        }

        public void ShowHelp(Configuration.OmniSearchData compositeData, bool show)
        {
            // Without a help panel ID there is nowhere to show help, so nothing happens.
            if (_data.content.helpPanelID == null)
                return;

            Configuration.panelsTypePanel panel = compositeData.FindPanel(_data.content.helpPanelID, false);
            if (panel != null)
            {
                // Showing passes the help text and hiding passes null; the composite data is then
                // told the event has completed.
                panel.DisplayHelp(show ? _data.content.HelpText : null);
                compositeData.PerformEventCompleted(false);
            }
        }

        public void SetFloatLeft()
        {
        }

        public OmniSearchSql FindSqlWindow()
        {
            OmniSearchSql sqlView = null;
            // Returns null when the item is not an `sqlType` or its `View` is not an
            // `OmniSearchSql`.
            Configuration.sqlType def = _data.Item as Configuration.sqlType;
            if (def != null)
                sqlView = def.View as OmniSearchSql;
            return sqlView;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every call returns true, so the loop stops after the first child, and the handlers end
        /// up on the leaf reached by following first children down. For example, for a panel whose
        /// first child is a text box, `Enter` and `Leave` go on the text box, and a control with no
        /// children gets them itself.
        /// </summary>
        bool SetAutoHelp(Control ctl)
        {
            bool hasAuto = false;
            foreach (Control c in ctl.Controls)
            {
                hasAuto = SetAutoHelp(c);
                if (hasAuto) break;
            }

            if (!hasAuto)
            {
                ctl.Enter += new EventHandler(OnEnter);
                ctl.Leave += new EventHandler(OnLeave);
                hasAuto = true;
            }

            return hasAuto;
        }

        void OnMouseEnter(object sender, EventArgs e)
        {
            ShowHelp(_compositeData, true );
        }
        void OnMouseLeave(object sender, EventArgs e)
        {
            ShowHelp(_compositeData, false );
        }
        void OnEnter(object sender, EventArgs e)
        {
            ShowHelp(_compositeData, true);
        }
        void OnLeave(object sender, EventArgs e)
        {
            ShowHelp(_compositeData, false);
        }
        #endregion
    }
}
