/*
 * Shows a header row with a plus/minus picture and a prompt label, which hides or shows an
 * assigned content control and any link labels added below the prompt. The picture's current image
 * is the only expanded/collapsed state: IsExpanded compares it with the minus resource, and
 * Collapse and Expand swap it before RefreshContent applies visibility. Content must be set and
 * the panel must have a parent before Collapse, Expand or RefreshContent run, and ShowLinks needs
 * at least one AddLink first. Each click on the picture or prompt flips the state and then raises
 * ToggleClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [DefaultEvent("LinkClicked")]
    [ToolboxItem(false)]
    internal class WelnetixCollapsiblePanel : TableLayoutPanel
    {
        private List<LinkLabel> _links;

        private Label _prompt;
        private PictureBox _toggle;

        public event EventHandler ToggleClicked;
        public string PromptText
        {
            get { return _prompt.Text; }
            set { _prompt.Text = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsExpanded
        {
            // Compared by reference, so any image other than the minus resource reads as
            // collapsed.
            get { return _toggle.Image == WelnetixResources.minus; }
        }

        private Control _content;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Control Content
        {
            set { _content = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new TableLayoutColumnStyleCollection ColumnStyles
        {
            get { return base.ColumnStyles; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new TableLayoutRowStyleCollection RowStyles
        {
            get { return base.RowStyles; }
        }

        public WelnetixCollapsiblePanel()
        {
            DoubleBuffered = true;
            _prompt = new Label();
            _toggle = new PictureBox();
            // Reassigns the image matching the current state whenever the picture is enabled or
            // disabled, so IsExpanded keeps its value.
            _toggle.EnabledChanged += new
                EventHandler(delegate(object s, EventArgs a)
                {
                    _toggle.Image = 
                        IsExpanded ? WelnetixResources.minus : WelnetixResources.plus;
                });
            this.SuspendLayout();

            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle());
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            RowCount = 1;
            RowStyles.Add(new RowStyle());
            
            Controls.Add(_toggle, 0, 0);
            Controls.Add(_prompt, 1, 0);
            
            this.AutoSize = true;
            ResumeLayout();

            _prompt.AutoSize = true;
            _prompt.Dock = DockStyle.Fill;
            _prompt.Margin = new Padding(3, 3, 0, 0);
            _prompt.Dock = DockStyle.Top;
            _prompt.TextAlign = ContentAlignment.TopLeft;
            _prompt.Click += new EventHandler(OnToggle);

            // Panels start expanded.
            _toggle.Image = WelnetixResources.minus;
            _toggle.Margin = new Padding(3, 3, 1, 0);
            _toggle.Size = new Size(13, 13);
            _toggle.Click += new EventHandler(OnToggle);
        }

        public void Collapse()
        {
            _toggle.Image = WelnetixResources.plus;
            RefreshContent();
        }

        public void Expand()
        {
            _toggle.Image = WelnetixResources.minus;
            RefreshContent();
            // An empty grid stays hidden after RefreshContent, so focus moves only to content that
            // is shown.
            if(_content.Visible)
                _content.Focus();
        }

        public void RefreshContent()
        {
            // Suspending parent, panel and content together lets all visibility changes lay out
            // once when resumed.
            Parent.SuspendLayout();
            this.SuspendLayout();
            _content.SuspendLayout();
            if (IsExpanded)
            {
                DataGridView grid = _content as DataGridView;
                if (grid != null)
                {
                    // A grid with no rows stays hidden even when expanded.
                    grid.Visible = (grid.Rows.Count != 0);
                }
                else
                    _content.Visible = true;
            }
            else
                _content.Visible = false;
            if (_links != null)
                foreach (LinkLabel link in _links)
                    if (IsExpanded)
                        link.Visible = link.Tag == null || (bool)link.Tag;
                    else
                        link.Visible = false;
            _content.ResumeLayout();
            ResumeLayout();
            Parent.ResumeLayout();
        }

        // Mono measures an auto-sized table's prompt on one line: bounded by the panel's width, it
        // wraps there, as on .NET, and the links below it show.
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Example: width 200, picture 13 wide with horizontal margin 4, prompt margin 3 gives
            // a 180-wide cap; Math.Max keeps it from going negative on narrow panels, and height 0
            // leaves height unbounded.
            _prompt.MaximumSize = new Size(Math.Max(0, Width - _toggle.Width - _toggle.Margin.Horizontal - _prompt.Margin.Horizontal), 0);
            base.OnLayout(levent);
        }

        public LinkLabel AddLink(string text)
        {
            LinkLabel link = new LinkLabel();
            link.Text = text;
            link.AutoSize = true;
            link.Dock = DockStyle.Top;
            link.Margin = new Padding(3, 3, 0, 0);
            // Each link gets its own auto-sized row in the prompt's column; the first link lands
            // in row 1, under the prompt.
            RowCount++;
            RowStyles.Add(new RowStyle());
            Controls.Add(link, 1, RowStyles.Count - 1);
            if (_links == null)
                _links = new List<LinkLabel>();
            _links.Add(link);
            return link;
        }

        public void ShowLinks(bool visible)
        {
            // The flag is stored in each link's Tag and read by RefreshContent, so hidden links
            // stay hidden across later toggles.
            foreach (LinkLabel link in _links)
                link.Tag = visible;
            RefreshContent();
        }

        private void OnToggle(object sender, EventArgs e)
        {
            // Clicks do nothing until Content is set.
            if (_content == null)
                return;
            if (IsExpanded)
                Collapse();
            else
                Expand();
            if (ToggleClicked != null)
                ToggleClicked(this, EventArgs.Empty);
        }
    }
}
