/*
 * Builds the search text box as an auto-postback TextBox whose TextChanged stores the typed text
 * in the configuration and sets CountChanged. When autocomplete is configured, it adds a
 * suggestion div below the box in a two-row table and stores the client handlers and callback
 * scripts as attributes. OmniSearchPrompt then adds any labels, and an optional Help row goes on
 * top. Everything is wrapped in an OmniSearchWebControl that is disabled in read-only mode.
 * PerformEventCompleted must run after CreateRuntimeControl and before UnloadControl, because it
 * uses _textBox.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Config = Welnetix.OmniSearch.Configuration;
using Data = Welnetix.OmniSearch.Configuration.OmniSearchData;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchTextBox : Config.IOmniSearchTextBox
	{
		#region Variables...

		protected Config.textboxType			_data;

		/// <summary>
		/// The ID is taken once and reused, so the recreated box keeps its ID across requests and
		/// its TextChanged postback still matches.
		/// </summary>
		protected string					_controlID;
		protected OmniSearchLink	_helpLink;

		TextBox								_textBox;

		#endregion Variables...

		#region Constructor...

		public OmniSearchTextBox(Config.textboxType textBox)
		{
			_data = textBox;
		}

		public string ClientID
		{
			get
			{
				// Returns null before CreateRuntimeControl and after UnloadControl.
				if (_textBox == null) return null;
				return _textBox.ClientID;
			}
		}

		#endregion Constructor...

		#region Textbox...

		public object CreateRuntimeControl(Data compositeData, Config.panelsTypePanel panel, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{
			// Create the textbox control
			//
			if (string.IsNullOrEmpty(_controlID))
				_controlID = compositeData.UniqueControlID;
			_textBox = new TextBox();
			_textBox.ID = _controlID;
			_textBox.AutoPostBack = true;
			_textBox.Text = _data.Text;
			// "enableviewstate" must be false because the ondosearch handler will reset
			// the text to the default.
			_textBox.EnableViewState = false;
			_textBox.TextChanged += new EventHandler(new Config.OmniSearchEvent(new Config.OmniSearchDelegate(OnTextChanged), compositeData).DoEvent);
			_textBox.CssClass = "txtbox";

			System.Web.UI.Control content = _textBox;

			// Create the auto complete control
			//
			if (_data.autoComplete != null)
			{
				CompositeControl composite = (CompositeControl)compositeData.View;

				OmniSearchDiv autoCompleteDiv = new OmniSearchDiv();
				autoCompleteDiv.ID = _textBox.ID + "ac";
				autoCompleteDiv.CssClass = "acomDiv";
				// The div carries the acomScrollText callback script, with the reply going to
				// acomScrollResult, plus the rows-per-page setting.
				autoCompleteDiv.Attributes["cb"] = composite.Page.ClientScript.GetCallbackEventReference(composite, "acomScrollText()", "acomScrollResult", null);
				autoCompleteDiv.Attributes["dc"] = _data.autoComplete.RowPerPage.ToString();

				_textBox.Attributes["onKeyUp"] = string.Format("return acomKeyUp(event,this,'{0}');", autoCompleteDiv.ID);
				_textBox.Attributes["onKeyDown"] = string.Format("return acomKeyDown(event,this,'{0}');", autoCompleteDiv.ID);
				_textBox.Attributes["cb"] = composite.Page.ClientScript.GetCallbackEventReference(composite, "acomText()", "acomResult", null);
				// "mk" is written only when minKeystrokes is specified and greater than zero.
				if (_data.autoComplete.minKeystrokesSpecified && _data.autoComplete.minKeystrokes > 0)
					_textBox.Attributes["mk"] = _data.autoComplete.minKeystrokes.ToString();

				// Two rows: the text box on top and the suggestion div directly below.
				HtmlTable microTable = new HtmlTable();
				microTable.CellPadding = 0;
				microTable.CellSpacing = 0;
				microTable.Border = 0;
				microTable.Rows.Add(new HtmlTableRow());
				microTable.Rows[0].Cells.Add(new HtmlTableCell());
				microTable.Rows[0].Cells[0].Controls.Add(content);
				microTable.Rows.Add(new HtmlTableRow());
				microTable.Rows[1].Cells.Add(new HtmlTableCell());
				microTable.Rows[1].Cells[0].Controls.Add(autoCompleteDiv);

				content = microTable;
			}

			// Add promps if specified
			//
			content = (Control)OmniSearchPrompt.Create(_data.prompt, content, _textBox);

			// Add Help if specified
			//
			if (control.VisibleHelpLink)
			{
				LinkButton linkHelp = CreateHelpLink(compositeData, control);

				// When the result is already a table (the prompt grid, or the autocomplete table
				// when no labels exist), the Help row is inserted into it. Otherwise the content
				// is wrapped in a one-cell table.
				HtmlTable table = content as HtmlTable;
				if (table == null)
				{
					table = new HtmlTable();
					table.Rows.Add(new HtmlTableRow());
					table.Rows[0].Cells.Add(new HtmlTableCell());
					table.Rows[0].Cells[0].Controls.Add(content);
					content = table;
				}

				HtmlTableCell cell;
				HtmlTableRow row = new HtmlTableRow();
				row.Cells.Add(cell = new HtmlTableCell());
				cell.Controls.Add(linkHelp);
				table.Rows.Insert(0, row);

				// The Help cell spans the widest row, with a minimum of 1. For example, the 3-cell
				// prompt grid gives ColSpan 3, aligned right.
				int count = 1;
				for (int lp = 0; lp < table.Rows.Count; lp++)
				{
					if (count < table.Rows[lp].Cells.Count)
						count = table.Rows[lp].Cells.Count;
				}
				cell.ColSpan = count;
				cell.Align = "right";
			}

			OmniSearchWebControl container = new OmniSearchWebControl();
			container.Controls.Add(content);

			// If read only mode then disable the control
			//
			if (compositeData.ReadOnly)
				container.Enabled = false;

			return container;
		}

		#endregion Textbox...

		#region Event Handlers...

		public void ResetSearch()
		{
			// Restores the box to the configured text.
			if (_textBox != null) _textBox.Text = _data.Text;
		}
		
		public void PerformEventCompleted(Config.OmniSearchEventArgs e, Welnetix.OmniSearch.Configuration.panelsTypePanel panel, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{
			OmniSearchControl.SetAutoHelp(e.CompositeData, _textBox, control, "onFocus", "onBlur", false);
			if (_data.autoComplete != null)
			{
				// acomBlur is placed before any onBlur left by SetAutoHelp; for example, "x();"
				// becomes "acomBlur();x();".
				string oldBlur, blur = "acomBlur();";
				oldBlur = _textBox.Attributes["onBlur"];
				if (!string.IsNullOrEmpty(oldBlur))
					blur += oldBlur;
				_textBox.Attributes["onBlur"] = blur;
			}
		}

		public void UnloadControl()
		{
			_textBox = null;
		}

		#endregion Event Handlers...

		#region Helpers...

		private LinkButton CreateHelpLink(Data compositeData, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{
			// The help link object is created once and reused on later builds.
			if (_helpLink == null)
				_helpLink = new OmniSearchLink();
			return _helpLink.Create(compositeData, "Help", new Config.OmniSearchDelegate(control.OnShowHelpClicked));
		}

		#endregion Helpers...

		#region Textbox Events...

		private void OnTextChanged(object sender, Config.OmniSearchEventArgs e)
		{
			TextBox tb = sender as TextBox;
			// Only a TextBox sender is accepted; anything else throws with the sender's string.
			if (tb == null) throw new System.Exception("Invalid object: " + (sender == null ? null : sender.ToString()));
			// Writing the typed text into the configuration makes it the value used by later
			// rebuilds and by ResetSearch.
			_data.Text = tb.Text;
			e.CountChanged = true;
		}


		#endregion Textbox Events...
	}
}
