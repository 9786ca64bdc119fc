/*
 * Builds a four-button row for the last step of a new table and turns clicks into events for the
 * owning panel. Suggest Indexing, Finish and Cancel each raise an event. Back only clears Active,
 * which raises ActiveChanged. Suggest Indexing raises RecommendIndexes on a BackgroundWorker, and
 * while that worker exists the same button raises CancelRecommend instead.
 */
using System;
using System.ComponentModel;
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
        private Button _suggest;
        private BackgroundWorker _recommend;

        /// <summary>
        /// The setter raises ActiveChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set { _active = value; if (ActiveChanged != null) { ActiveChanged(this, EventArgs.Empty); } }
        }

        public WelnetixPageWizardColumns()
        {
            AutoSize = true;
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            // Each handler is read through a lambda at click time, so subscribers added after
            // construction are still raised. A null lambda marks Back.
            foreach (var b in new[] { Tuple.Create("Suggest Indexing", (Func<EventHandler>)(() => Recommend)),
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
                // Keeps only the first button, Suggest Indexing, whose text Recommend switches.
                _suggest = _suggest ?? button;
            }
            Controls.Add(buttons);
        }

        // The panel asks the server for the indexing on a worker thread; meanwhile the button cancels it.
        private void Recommend(object sender, EventArgs e)
        {
            // A worker still exists, so this click is a cancel request. The worker ends only when
            // the RecommendIndexes handlers return.
            if (_recommend != null)
            {
                if (CancelRecommend != null) { CancelRecommend(this, EventArgs.Empty); }
                return;
            }
            if (RecommendIndexes == null) { return; }
            _suggest.Text = "Cancel Suggest";
            _recommend = new BackgroundWorker();
            // Subscribers run on the worker thread, not the UI thread, and an exception they throw
            // comes back as a.Error below.
            _recommend.DoWork += (s, a) => RecommendIndexes(this, EventArgs.Empty);
            _recommend.RunWorkerCompleted += (s, a) =>
            {
                // Clearing the field lets the next click start a new request.
                _recommend = null;
                _suggest.Text = "Suggest Indexing";
                if (a.Error != null) { WelnetixMessageBox.Error(a.Error); }
            };
            _recommend.RunWorkerAsync();
        }
    }
}
