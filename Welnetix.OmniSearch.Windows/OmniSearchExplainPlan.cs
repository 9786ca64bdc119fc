/*
 * Shows the explain-plan text of each query result, switching between a single scrolling panel and
 * a set of tabs. CreateRuntimeControl must run first: it builds the outer Content panel, which
 * holds PlanTab with one plan tab. The caller sets ResultSetData before each PreRenderControl. For
 * one result, PreRenderControl moves the lone plan panel out of the tabs. For several, it moves
 * that panel back and grows or trims the tabs to one per result, filling each through FillPlan.
 * MainPlan is non-null exactly while the single-panel layout is shown.
 */
namespace Welnetix.OmniSearch.Windows
{
    using Welnetix.OmniSearch.Configuration;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;

    internal class OmniSearchExplainPlan : IOmniSearchPlan
    {
        #region Constants

        private const string TAB_NAME = "Query";

        #endregion
        #region Properties

        /// <summary>
        /// Set by the caller before each PreRenderControl; only this class reads it.
        /// </summary>
        public dataResultSetType ResultSetData
        {
            private get;
            set;
        }

        private planType Data
        {
            get;
            set;
        }

        private OmniSearchPanel.TabbedPanel PlanTab
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the plan panel while it sits directly in Content instead of tab 0; null while the
        /// tabbed layout is shown.
        /// </summary>
        private Panel MainPlan
        {
            get;
            set;
        }

        private Panel Content
        {
            get;
            set;
        }

        #endregion
        #region Constructors

        public OmniSearchExplainPlan(planType plan)
        {
            this.Data = plan;
        }

        #endregion
        #region IOmniSearchPlan Members

        public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
        {
            this.PlanTab = new OmniSearchPanel.TabbedPanel(true);
            this.PlanTab.Dock = DockStyle.Fill;
            this.PlanTab.BackColor = SystemColors.Control;
            // This first caption follows the same "Query n" pattern that later tabs get from
            // TAB_NAME.
            this.PlanTab.TabPages.Add("Query 1");
            this.PlanTab.TabPages[0].Controls.Add(this.CreatePlan());
            this.PlanTab.SelectedTab = this.PlanTab.TabPages[0];
            this.Content = new Panel();
            this.Content.Padding = new Padding(6);
            this.Content.Dock = DockStyle.Fill;
            this.Content.Controls.Add(this.PlanTab);

            return this.Content;
        }

        public void PreRenderControl(OmniSearchEventArgs e, controlsTypeControl control)
        {
            Panel panel;
            int count;

            // A null result array hides the whole view and leaves the layout and tabs as they are
            // for the next call.
            if (this.ResultSetData.GridResults == null)
            {
                this.Content.Visible = false;
            }
            else
            {
                this.Content.Visible = true;

                count = this.ResultSetData.GridResults.Length;

                // single result set
                if (count == 1)
                {
                    if (this.MainPlan == null)
                    {
                        // assume singular plan is on the panel and remove it from the panel
                        this.MainPlan = this.PlanTab.TabPages[0].Controls[0] as Panel;
                        this.PlanTab.TabPages[0].Controls.Remove(this.MainPlan);
                        // replace with expanded plan panel set to fill the results
                        this.Content.Controls.Remove(this.PlanTab);
                        this.Content.Controls.Add(this.MainPlan);
                        // Tabs after the first are dropped and their plan panels disposed. PlanTab
                        // itself is kept, detached, so the tabbed layout can be restored later.
                        while (this.PlanTab.TabPages.Count > 1)
                        {
                            panel = this.PlanTab.TabPages[1].Controls[0] as Panel;
                            panel.Dispose();

                            this.PlanTab.TabPages.RemoveAt(1);
                        }
                    }

                    // fill out the plan
                    this.FillPlan(this.MainPlan, 0);
                }
                // multiple results expected
                else
                {
                    // are we showing one tab?
                    if (this.MainPlan != null)
                    {
                        // remove it from the content control
                        this.Content.Controls.Remove(this.MainPlan);
                        this.Content.Controls.Add(this.PlanTab);

                        // put it in the first tab
                        this.PlanTab.TabPages[0].Controls.Add(this.MainPlan);

                        // Clearing MainPlan marks the tabbed layout as active, so a later single
                        // result detaches the panel again.
                        this.MainPlan = null;
                    }

                    // Tabs are added here as needed; tabs past the current result count, except
                    // the first, are removed below.
                    for (int i = 0; i < this.ResultSetData.GridResults.Length; i++)
                    {
                        // are we creating a new tab?
                        if (i == this.PlanTab.TabPages.Count)
                        {
                            // Tabs are added in order, so the new one lands at index i. With one
                            // tab and three results, "Query 2" and "Query 3" are created at i = 1
                            // and i = 2.
                            this.PlanTab.TabPages.Add(string.Format("{0} {1}", OmniSearchExplainPlan.TAB_NAME, i + 1));

                            this.PlanTab.TabPages[i].Controls.Add(this.CreatePlan());
                        }

                        // fill out the plan
                        this.FillPlan(this.PlanTab.TabPages[i].Controls[0] as Panel, i);
                    }

                    // Trims trailing tabs down to one per result but never below one, so an empty
                    // non-null array keeps tab 0 with its previous text.
                    while (this.PlanTab.TabPages.Count > count && this.PlanTab.TabPages.Count > 1)
                    {
                        panel = this.PlanTab.TabPages[this.PlanTab.TabPages.Count - 1].Controls[0] as Panel;
                        panel.Dispose();

                        this.PlanTab.TabPages.RemoveAt(this.PlanTab.TabPages.Count - 1);
                    }

                    // Each refresh resets the view to the first query.
                    this.PlanTab.SelectedIndex = 0;
                }
            }
        }

        public void UnloadControl()
        {
        }

        #endregion
        #region Private Helpers

        /// <summary>
        /// Expects a panel built by CreatePlan, whose first child is the plan label, and an index
        /// within GridResults.
        /// </summary>
        private void FillPlan(Panel panel, int index)
        {
            Label label;

            label = panel.Controls[0] as Label;
            label.Text = this.ResultSetData.GridResults[index].Statement.ExplainPlan;
        }

        /// <summary>
        /// Builds one plan view: an auto-sized label inside a padded, auto-scrolling panel, so wide
        /// or long plans scroll instead of being cut off.
        /// </summary>
        private Panel CreatePlan()
        {
            Label plan;
            Panel panel;

            plan = new Label();
            plan.Dock = DockStyle.None;
            plan.Location = new Point(10, 10);
            plan.AutoSize = true;
            plan.AutoEllipsis = false;
            // With mnemonics off, any '&' in the plan text is shown literally.
            plan.UseMnemonic = false;
            plan.BorderStyle = BorderStyle.None;
            plan.BackColor = Color.Transparent;
            // A monospaced font keeps the plan's columns lined up.
            plan.Font = new Font(FontFamily.GenericMonospace, 8.5F);

            // give the label focus when hovering mouse so we can select the text
            plan.MouseEnter += delegate(Object s, EventArgs a)
            {
                Label label;

                label = s as Label;
                label.Focus();
            };

            // add the label to a panel so we have overflow
            panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.Padding = new Padding(10);
            panel.AutoScroll = true;
            panel.Controls.Add(plan);

            return panel;
        }

        #endregion
    }
}
