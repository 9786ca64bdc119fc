using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnetix.Metadata;

// Screens of the environment editor and the new-environment wizard that the first commit lacks
// (issues 12 and 13): only the members their callers use, so that the program builds. Their
// content is still to be written.
namespace Welnetix.Administrator
{
    internal class WelnetixPanelEnvironment : WelnetixUserControl
    {
        public WelnetixPanelEnvironment(WelnetixController controller) { }
        public void InitializePanel(WelnetixTreeNodeEnvironment envNode) { }
        public void UpdatePanel() { }
        public void RefreshScroll() { }
        public void EndEdit() { }
        public void AddNewDatabase() { }
        public void AddNewNode() { }
        public void ExecuteUpdate(string task) { }
        public void PerformToolUpdate(string task) { }
    }

    internal class WelnetixDialogOpen : WelnetixDialog
    {
        public WelnetixDialogOpen(WelnetixController controller) { }
        public WelnetixEnvironmentFile OdxEnvironmentFile { get; private set; }
        public void InitializeDialog(List<WelnetixConnection> connections, WelnetixConnection connection) { }
    }

    internal class WelnetixDialogSave : WelnetixDialog
    {
        public WelnetixDialogSave(WelnetixController controller) { }
        public WelnetixEnvironmentFile OdxEnvironmentFile { get; private set; }
        public void InitializeDialog(List<WelnetixConnection> connections, WelnetixEnvironmentFile envFile) { }
    }

    internal class WelnetixPageDatabaseNode : WelnetixPopupPage
    {
        public event EventHandler ClearError;
        public event EventHandler EnterKeyPressed;
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabaseNode node, bool popup = false) { }
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxDatabaseNode node, Label status) { }
        public bool CheckInput(Label status) { return true; }
        public void ResetStatus() { }
    }

    internal class WelnetixPageTableNode : WelnetixPopupPage
    {
        public void InitializePage(OdxTableNode node) { }

        /// <summary>
        /// Wraps a table node for binding its fields on the table panel.
        /// </summary>
        internal class Data : WelnetixUserData
        {
            private OdxTableNode _node;

            public string Physical { get { return _node.Physical; } set { _node.Physical = value; } }
            public OdxIndexMaintenanceType IndexMaintenance { get { return _node.IndexMaintenance; } set { _node.IndexMaintenance = value; } }
            public OdxTableCachingType Caching { get { return _node.Caching; } set { _node.Caching = value; } }
            public string AutoFilter { get { return _node.AutoFilter; } set { _node.AutoFilter = value; } }
            public string Options { get { return _node.Options; } set { _node.Options = value; } }

            public Data(OdxTableNode node) { _node = node; }
            public void SetSource(OdxTableNode node) { _node = node; }
        }
    }

    internal class WelnetixPageIndex : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxIndex index) { }
    }

    internal class WelnetixPageIndexGroup : WelnetixPopupPage
    {
        public void InitializePage(OdxIndexGroup group) { }
    }

    internal class WelnetixPageColumn : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxColumn column) { }
    }

    internal class WelnetixPageConstraint : WelnetixPopupPage
    {
        public void InitializePage(OdxConstraint constraint, WelnetixEnvironmentFile envFile) { }
    }

    internal class WelnetixPageIndexOptions : WelnetixPopupPage
    {
        public WelnetixPageIndexOptions(WelnetixIndexOptions options) { }
    }

    internal class WelnetixPageWizardTableDetail : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxTable table, bool readOnly) { }
    }

    internal class WelnetixPageActivityDetail : WelnetixPopupPage
    {
        public void InitializePage(object[] connection, object[] statement) { }
    }

    internal class WelnetixDatatype : WelnetixUserControl
    {
        public event EventHandler ValueChanged;
        public void Initialize(OdxColumn column) { }
        public void Show(DataGridView grid, int column, int row) { }
    }

    internal class WelnetixPageWizardEnvironment : WelnetixUserControl
    {
        public event EventHandler ClearError;
        public event EventHandler EnterKeyPressed;
        public void InitializePage(List<WelnetixConnection> connections, WelnetixEnvironmentFile envFile) { }
        public bool CheckInput(Label status) { return true; }
        public void ResetStatus() { }
        public void SetActiveControl() { }
    }

    internal class WelnetixPageWizardTable : WelnetixUserControl
    {
        public event EventHandler ClearError;
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ExpandLayout;
        public event EventHandler<WelnetixPanelWizard.WizardEventArgs> ShowImportButton;
        public event EventHandler NewTableCancelled;
        public WelnetixPageWizardColumns WizardColumns { get; set; }
        public OdxTable OdxTable { get; private set; }
        public void InitializePage(WelnetixEnvironmentFile envFile) { }
        public void EditTable(OdxTable table, bool isNew) { OdxTable = table; }
        public void SetNameFocus() { }
        public bool ValidateNewTable(Label status) { return true; }
        public bool buttonBack_Click() { return false; }
        public void buttonImport_Click() { }
        public void RefreshScroll() { }
        public void DisplayButtons(bool visible) { }
    }

    internal class WelnetixPageWizardColumns : WelnetixUserControl
    {
        public event EventHandler ActiveChanged;
        public event EventHandler RecommendIndexes;
        public event EventHandler CancelRecommend;
        public event EventHandler NewTableCancelled;
        public event EventHandler NewTableCompleted;
        public bool Active { get; set; }
    }
}
