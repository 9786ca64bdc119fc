/*
 * Shows a query's explain plan as plain text in a monospace, auto-sized label inside a scrolling
 * panel. CreateRuntimeControl builds the label and must run before PreRenderControl, which copies
 * the plan text from the composite data into it.
 */
namespace Welnetix.OmniSearch.Windows
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using LocalParsedCondition = Welnetix.OmniSearch.Configuration.ParsedCondition;
    using LocalOmniSearchData = Welnetix.OmniSearch.Configuration.OmniSearchData;

    using Welnetix.OmniSearch.Configuration;

    #region Plan
    internal class OmniSearchPlan : IOmniSearchPlan
    {
        private planType _data;
        private Label _plan;
        public OmniSearchPlan(planType plan)
        {
            _data = plan;
        }

        #region Realization
        public object CreateRuntimeControl(LocalOmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            _plan = new Label();
            _plan.Dock = DockStyle.Top;
            _plan.AutoSize = true;
            _plan.AutoEllipsis = false;
            // With mnemonics off, ampersands in the plan text show literally instead of marking an
            // access key.
            _plan.UseMnemonic = false;
            _plan.BorderStyle = BorderStyle.None;
            _plan.BackColor = Color.Transparent;
            _plan.Font = new Font(System.Drawing.FontFamily.GenericMonospace, 8.5f);
            // The auto-sized label grows with long plans, and the AutoScroll panel adds scroll
            // bars instead of clipping them.
            return new Panel{ Dock = DockStyle.Fill, AutoScroll = true, Controls = { _plan } };
        }
        public void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
        {
            // When no SQL was traced, the label keeps whatever text it showed last.
            if (e.CompositeData.Trace.CurrentSql.Count == 0)
            {
                return;
            }
            _plan.Text = e.CompositeData.Display.ExplainPlan;
        }
        public void UnloadControl()
        {
        }

        void OnParentChanged(object sender, EventArgs e)
        {
            _plan.BackColor = _plan.Parent.BackColor;
        }

        #endregion

    }

    #endregion
}
