/*
 * Lets a user pick a table name from a list box shown as a dropdown through an
 * IWindowsFormsEditorService. Setting Instance finds a data source file on either an
 * OmniSearchDesignerActionList's Composite or an OmniSearch, and loads that file's table names
 * into the list. Setting TableName after that selects the matching entry. Clicking an entry stores
 * it as TableName and closes the dropdown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;
using System.Collections.Specialized;

namespace Welnetix.Web.UI
{
    [ToolboxItem(false)]
	public class OmniSearchTableNameControl : UserControl
	{
		private IContainer components;
		private ListBox listBox;
        /// <summary>
        /// Holds the current choice, which the setter and the click handler both overwrite.
        /// </summary>
        private string _tableName;
        private Object _instance;
        private IWindowsFormsEditorService _editorService;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify.
        /// </summary>
		private void InitializeComponent()
		{
            this.listBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox
            // 
            this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new System.Drawing.Point(0, 0);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(123, 121);
            this.listBox.TabIndex = 0;
            this.listBox.Click += new System.EventHandler(this.listBox_Click);
            // 
            // OmniSearchTableNameControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBox);
            this.Name = "OmniSearchTableNameControl";
            this.Size = new System.Drawing.Size(123, 123);
            this.ResumeLayout(false);

        }

        public string TableName
        {
            set
            {
                this._tableName = value;
                // A null name leaves the list unchanged. If the list is empty, the name becomes
                // its only item so it still shows. Otherwise FindStringExact picks the exact
                // match, and a name not in the list returns -1, which clears the selection.
                if (this._tableName != null)
                {
                    if (this.listBox.Items.Count == 0)
                    {
                        this.listBox.Items.Add(this._tableName);
                    }
                    else
                    {
                        this.listBox.SelectedIndex = this.listBox.FindStringExact(this._tableName);
                    }
                }
            }
            get
            {
                return this._tableName;
            }
        }

        public Object Instance
        {
            set
            {
                this._instance = value;
                // Each assignment loads names again and appends them to any items already in the
                // list.
                this.InitializeListBox();
            }
        }

        public OmniSearchTableNameControl():base()
        {
            InitializeComponent();
        }

        public OmniSearchTableNameControl(IWindowsFormsEditorService editorService)
            : base()
        {
            InitializeComponent();
            this._editorService = editorService;
        }

        /// <summary>
        /// Fill the listbox with the names of the tables in the selected data source.
        /// </summary>
        private void InitializeListBox()
        {
            String envName = null;

            // An instance of any other type, or a missing Composite or file name, leaves envName
            // null, so nothing is loaded.
            if (this._instance != null)
            {
                OmniSearchDesignerActionList actionList = this._instance as OmniSearchDesignerActionList;
                if (actionList != null) 
                {
                    if (actionList.Composite != null)
                        envName = actionList.Composite.DataSourceFile;
                }
                else
                {
                    OmniSearch omniSearch = this._instance as OmniSearch;
                    if (omniSearch != null)
                        envName = omniSearch.DataSourceFile;
                }
                
            }

            if (envName != null)
            {
                StringCollection files = new StringCollection();
                String extr_message = null;

                OmniSearchTemplates t = new OmniSearchTemplates();
                // Names are added only when envTableList reports success; on failure the list
                // keeps its current items.
                if (t.envTableList(envName, files, ref extr_message))
                {
                    foreach (String s in files)
                    {
                        this.listBox.Items.Add(s);
                    }
                }
            }
        }

        private void listBox_Click(object sender, EventArgs e)
        {
            this._tableName = (String)this.listBox.SelectedItem;
            // The editor service given to the second constructor closes the dropdown.
            this._editorService.CloseDropDown();
        }
	}
}
