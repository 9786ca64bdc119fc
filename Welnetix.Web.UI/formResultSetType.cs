using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Xml.Serialization;

namespace Welnetix.Web.UI
{
	[Serializable]
	[XmlType(Namespace="OmniSearch")]
	[DesignerCategory("code")]
	[DebuggerStepThrough()]
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class formResultSetType : OmniSearchBaseControl
	{
		#region Declaration
		protected long _row;
		protected long _currentRow;
		protected long _lastRow = -1;
		protected string _criteria;
		protected formResultSetType.ColumnInfo[] _columnInfo;
		[NonSerialized()]
		private HtmlTable _content;
		protected OmniSearchLink _previousLink = new OmniSearchLink();
		protected OmniSearchLink _nextLink = new OmniSearchLink();
		private contentType contentField;
		private ICDATAType sqlField;
		private string exportPanelIDField;
		#endregion Declaration
		
		#region Create
		public override Control Create(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			_content = new HtmlTable();

			if (_columnInfo != null)
			{
				this.FillForm(compositeData);
			}

			return _content;
		}

		public override void PerformPostEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
		{
			string criteria = e.CompositeData.GetCriteria(null);
			
			if (_row != _currentRow || criteria != _criteria)
			{
				if (_criteria != criteria)
				{
					_row = 0;
					_lastRow = -1;
					_criteria = criteria;
				}

				//Build a SQL statement that only grabs one row
				string sql = this.sql.Text.TrimStart(null);
				int index = sql.IndexOf(" ");
				sql = string.Format("{0} top 1 skip {1} {2}", sql.Substring(0, index), _row, sql.Substring(index)).Replace(OmniSearchData.TOKEN_CRITERIA, criteria);
				
				using (OdbcDataReader dr = e.CompositeData.ExecuteReader(sql, control.connectionID))
				{
					List<formResultSetType.ColumnInfo> columns = new List<formResultSetType.ColumnInfo>();
					ColumnInfo column;
					DataTable schema = dr.GetSchemaTable();

					foreach (DataRow row in schema.Rows)
					{
						column = new formResultSetType.ColumnInfo();
						column.Name = row.ItemArray[0].ToString();
						column.Size = (int)row.ItemArray[2];
						columns.Add(column);
					}

					if (dr.Read())
					{
						for (int i = 0; i < columns.Count; i++)
						{
							columns[i].Content = dr.GetValue(i).ToString();
						}

						_columnInfo = columns.ToArray();
						_currentRow = _row;
					}
					else if (_row == 0)
					{
						_columnInfo = null;
						_currentRow = 0;
						_lastRow = 0;
					}
					else
					{
						_row--;
						_lastRow = _currentRow;
					}
				
					dr.Close();

					FillForm(e.CompositeData);
				}
			}
		}

		private void FillForm(OmniSearchData compositeData)
		{
			this._content.Rows.Clear();

			if (content != null)
			{
				AddRow(content.CreateTitle(compositeData, OmniSearchData.ControlTitleCss));
				AddRow(content.CreateTopText(compositeData, OmniSearchData.ControlTopTextCss));
			}

			HtmlTableCell cell = new HtmlTableCell();
			cell.Controls.Add(_previousLink.Create(compositeData, "<", new OmniSearchDelegate(this.OnPreviousClicked)));
			cell.Controls.Add(_nextLink.Create(compositeData, ">", new OmniSearchDelegate(this.OnNextClicked)));
			cell.Controls.Add(new LiteralControl(string.Format("Row: {0}", _currentRow + 1)));
			
			AddRow(cell);

			if (_columnInfo != null)
			{
				for (int i = 0; i < _columnInfo.Length; i++)
				{
					HtmlTableCell c1 = new HtmlTableCell();
					c1.Controls.Add(new LiteralControl(_columnInfo[i].Name));

					HtmlTableCell c2 = new HtmlTableCell();
					TextBox textBox;
					c2.Controls.Add(textBox = new TextBox());
					textBox.ReadOnly = true;
					textBox.MaxLength = textBox.Columns = _columnInfo[i].Size;
					textBox.Text = _columnInfo[i].Content;
					
					AddRow(c1, c2);
				}
			}
			
			if (content != null)
			{
				AddRow(content.CreateBottomText(compositeData, OmniSearchData.ControlBottomTextCss));
			}
		}

		private void AddRow(HtmlTableCell cell1, HtmlTableCell cell2)
		{
			if (cell1 != null && cell1.Controls.Count != 0)
			{
				HtmlTableRow row;

				_content.Rows.Add(row = new HtmlTableRow());
				row.Cells.Add(cell1);
				
				if (cell2 != null)
				{
					row.Cells.Add(cell2);
				}
				else
				{
					cell1.ColSpan = 2;
				}
			}
		}
		
		private void AddRow(HtmlTableCell cell)
		{
			AddRow(cell, null);
		}
		#endregion Create

		#region Event Handling
		private void OnPreviousClicked(object sender, OmniSearchEventArgs e)
		{
			if (_row > 0)
			{
				_row--;
			}
		}
		private void OnNextClicked(object sender, OmniSearchEventArgs e)
		{
			if (_lastRow != _row)
			{
				_row++;
			}
		}
		#endregion Event Handling

		#region Properties
		public contentType content {
			get {
				return this.contentField;
			}
			set {
				this.contentField = value;
			}
		}
		
		public ICDATAType sql {
			get {
				return this.sqlField;
			}
			set {
				this.sqlField = value;
			}
		}
		
		public string exportPanelID {
			get {
				return this.exportPanelIDField;
			}
			set {
				this.exportPanelIDField = value;
			}
		}	
		#endregion Properties

		#region ColumnInfo
		[Serializable]
		public class ColumnInfo
		{
			#region Declaration
			private string _name;
			private int _size;
			private string _content;
			#endregion Declaration
			
			#region Properties
			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}
			public int Size
			{
				get { return _size; }
				set { _size = value; }
			}
			public string Content
			{
				get { return _content; }
				set { _content = value; }
			}
			#endregion Properties
		}
		#endregion ColumnInfo
	}
}
