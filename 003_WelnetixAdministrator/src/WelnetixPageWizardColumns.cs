using System;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Last step of a new table in the table panel, after its layout: suggest the indexing, finish
    /// the table or cancel it (the panel deletes the placeholder table).
    /// </summary>
    internal class WelnetixPageWizardColumns : WelnetixUserControl
    {
        public event EventHandler ActiveChanged;
        public event EventHandler RecommendIndexes;
        public event EventHandler CancelRecommend;
        public event EventHandler NewTableCancelled;
        public event EventHandler NewTableCompleted;

        private bool _active;

        public bool Active
        {
            get { return _active; }
            set { _active = value; if (ActiveChanged != null) { ActiveChanged(this, EventArgs.Empty); } }
        }

        public WelnetixPageWizardColumns()
        {
            AutoSize = true;
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            foreach (var b in new[] { Tuple.Create("Suggest Indexing", (Func<EventHandler>)(() => RecommendIndexes)),
                Tuple.Create("Finish", (Func<EventHandler>)(() => NewTableCompleted)), Tuple.Create("Back", (Func<EventHandler>)null),
                Tuple.Create("Cancel", (Func<EventHandler>)(() => NewTableCancelled)) })
            {
                Button button = new Button { Text = b.Item1, AutoSize = true };
                button.Click += (s, a) =>
                {
                    if (b.Item2 == null) { Active = false; return; }
                    EventHandler handler = b.Item2();
                    if (handler != null) { handler(this, EventArgs.Empty); }
                };
                buttons.Controls.Add(button);
            }
            Controls.Add(buttons);
        }
    }
}
