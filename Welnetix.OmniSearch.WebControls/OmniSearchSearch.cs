/*
 * Renders New, Save, Load and Options links for a search panel and handles their clicks. Save and
 * Load set _activeLink and add a name prompt; OK calls the view's SaveSearch or LoadSearch with
 * the configured directory, and OK and Cancel then reset _activeLink and rebuild the links alone.
 * CreateRuntimeControl re-adds the prompt while _activeLink is not NONE, so an open prompt
 * survives the next request. The Options link opens a div of option controls whose client
 * callbacks are answered by PerformCallbackEvent, which reads or writes
 * compositeData.SearchOptions.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Config = Welnetix.OmniSearch.Configuration;
using Data = Welnetix.OmniSearch.Configuration.OmniSearchData;

namespace Welnetix.OmniSearch.WebControls
{
	internal class OmniSearchSearch : Config.IOmniSearchSearch
	{
		#region Constants...

		/// <summary>
		/// Records which prompt, if any, is open. NONE means only the links are shown.
		/// </summary>
		private enum activeLinkType
		{
			NONE,
			SAVE_SEARCH,
			LOAD_SEARCH
		}

		#endregion Constants...

		#region Variables...

		protected Config.searchType	_data;

		/// <summary>
		/// Each ID is taken once from compositeData.UniqueControlID on the first prompt and reused,
		/// so recreated prompt controls keep the same IDs on later requests.
		/// </summary>
		protected string _nameID;
		protected string _cbID;
		protected string _btnOKID;
		protected string _btnCancelID;

		/// <summary>
		/// The link objects are created once in the constructor. UnloadControl releases their
		/// controls but keeps the objects.
		/// </summary>
		protected OmniSearchLink _newLink;
		protected OmniSearchLink _saveLink;
		protected OmniSearchLink _loadLink;
		protected OmniSearchLink _optionsLink;

		/// <summary>
		/// These hold the current request's controls and are set to null by UnloadControl.
		/// </summary>
		TextBox				_name;
		CheckBox			_cb;
		System.Web.UI.Control	_content;

		activeLinkType		_activeLink;

		#endregion Variables...

		#region Constructor...

		public OmniSearchSearch(Config.searchType search)
		{
			_data = search;
			_newLink = new OmniSearchLink();
			_saveLink = new OmniSearchLink();
			_loadLink = new OmniSearchLink();
			_optionsLink = new OmniSearchLink();
		}

		/// <summary>
		/// Exposes the ID of the Options link.
		/// </summary>
		public string ClientID
		{
			get { return _optionsLink.ID; }
		}

		#endregion Constructor...

		#region Searching...

		public object CreateRuntimeControl(Data compositeData, Config.panelsTypePanel panel, Welnetix.OmniSearch.Configuration.controlsTypeControl control)
		{
			// A fresh container is built on each call; CreateAllLinks and CreatePrompt append into
			// it.
			_content = new Control();

			CreateAllLinks(compositeData);
			// When a prompt was left open, it is rebuilt so that its OK and Cancel click handlers
			// exist for this request.
			if (_activeLink != activeLinkType.NONE)
			{
				CreatePrompt(compositeData);
			}

			// Read-only mode disables New and Save after they are built. Load and Options remain
			// enabled.
			if (compositeData.ReadOnly)
				_newLink.Enabled = _saveLink.Enabled = false;

			return _content;
		}

		public void UnloadControl()
		{
			_name = null;
			_cb = null;
			_content = null;

			_newLink.UnloadControl();
			_saveLink.UnloadControl();
			_loadLink.UnloadControl();
			_optionsLink.UnloadControl();
		}

		#endregion Searching...

		#region Callbacks...

		/// <summary>
		/// 'g' returns four '1'/'0' flags in the order PowerSearch, AutoComplete,
		/// AutoCompleteCount, RollUp; for example "1010" means PowerSearch and AutoCompleteCount
		/// are on. 's' is followed by '|'-separated items. Any other leading character returns
		/// null.
		/// </summary>
		public string PerformCallbackEvent(Config.OmniSearchData compositeData, Config.controlsTypeControl control, string args)
		{
			switch (args[0])
			{
				case 'g':
					return string.Format("{0}{1}{2}{3}",
						compositeData.SearchOptions.PowerSearch ? '1' : '0',
						compositeData.SearchOptions.AutoComplete ? '1' : '0',
						compositeData.SearchOptions.AutoCompleteCount ? '1' : '0',
						compositeData.SearchOptions.RollUp ? '1' : '0');

				case 's':
					foreach (string s in args.Substring(1).Split('|'))
					{
						// Items shorter than two characters, such as a bare "p", carry no value
						// and are skipped.
						if (string.IsNullOrEmpty(s) || s.Length < 2) continue;
						switch (s[0])
						{
							case 'p':
								// The first character picks the setting. For example,
								// "sp1|a0|nMain" sets PowerSearch true, AutoComplete false and
								// CurrentConnectionID to "Main".
								compositeData.SearchOptions.PowerSearch = (s[1] == '1');
								break;
							case 'a':
								compositeData.SearchOptions.AutoComplete = (s[1] == '1');
								break;
							case 'c':
								compositeData.SearchOptions.AutoCompleteCount = (s[1] == '1');
								break;
							case 'r':
								compositeData.SearchOptions.RollUp = (s[1] == '1');
								break;
							case 'n':
								// 'n' and 'l' take the rest of the item as a string, so these
								// values cannot contain '|' because it splits items.
								compositeData.CurrentConnectionID = s.Substring(1);
								break;
							case 'l':
								compositeData.SearchOptions.PowerSearchList = s.Substring(1);
								break;
						}
					}
					return "ok";
			}
			return null;
		}

		#endregion Callbacks...

		#region Options...

		private void CreateAllLinks(Data compositeData)
		{
			// While a prompt is open, the Save, Load and New link buttons are rendered disabled.
			bool linkEnabled = (_activeLink == activeLinkType.NONE);
			// Only the first link's div gets clear:left, which starts the row on a new line. Later
			// divs get null and float beside it.
			String clearStyle = "left";

			// Each link appears only when its flag is both specified and true.
			if (_data.allowNewSpecified && _data.allowNew)
			{
				_content.Controls.Add(CreateLink(_newLink.Create(compositeData, "New Search", new Config.OmniSearchDelegate(OnNewSearchClicked)), linkEnabled, clearStyle));
				clearStyle = null;
			}

			if (_data.allowSaveSpecified && _data.allowSave)
			{
				_content.Controls.Add(CreateLink(_saveLink.Create(compositeData, "Save Search", new Config.OmniSearchDelegate(OnSaveSearchClicked)), linkEnabled, clearStyle));
				clearStyle = null;
			}

			if (_data.allowLoadSpecified && _data.allowLoad)
			{
				_content.Controls.Add(CreateLink(_loadLink.Create(compositeData, "Load Search", new Config.OmniSearchDelegate(OnLoadSearchClicked)), linkEnabled, clearStyle));
				clearStyle = null;
			}

			if (_data.options != null && _data.options.OptionSpecified)
			{
				// Replaces compositeData.SearchOptions with the configured values each time the
				// links are built.
				compositeData.SearchOptions = _data.options.Values;

				CompositeControl composite = (CompositeControl)compositeData.View;
				HyperLink link = _optionsLink.CreateHyperLink(compositeData, "Options");

				OmniSearchDiv optionsDiv = new OmniSearchDiv();
				// The options div ID is derived from the link ID, and the option control IDs are
				// derived from the div ID.
				optionsDiv.ID = link.ID + "opts";
				optionsDiv.CssClass = "optsDiv";
				// These handlers keep the client variable inOptionsDiv true only while the pointer
				// is over the div.
				optionsDiv.Attributes["onmouseover"] = "inOptionsDiv=true;";
				optionsDiv.Attributes["onmouseout"] = "inOptionsDiv=false;";
				optionsDiv.Controls.Add(CreateOptionsControl(compositeData, _data.options, link.ClientID, optionsDiv.ID));

				// Clicking the link issues a page callback to the composite control with arguments
				// from optionsGetArgs; the reply goes to the client function optionsGetResult.
				link.NavigateUrl = "javascript:" + composite.Page.ClientScript.GetCallbackEventReference(
					composite,
					string.Format("optionsGetArgs('{0}','{1}','{2}_{1}')", link.ClientID, optionsDiv.ID, composite.ID),
					"optionsGetResult", null);

				// With no LinkButton, CreateLink returns just the styled div, and the HyperLink
				// and options div are added to it here.
				OmniSearchDiv divLink = CreateLink(null, linkEnabled, clearStyle);
				divLink.Controls.Add(link);
				divLink.Controls.Add(optionsDiv);

				_content.Controls.Add(divLink);
			}
		}


		private OmniSearchDiv CreateLink(LinkButton lb, bool enabled, string clearStyle)
		{
			OmniSearchDiv div = new OmniSearchDiv();
			// Each link sits in its own left-floated div with 8px padding. The LinkButton's own
			// padding is removed so that only the div's padding applies.
			div.Style["padding"] = "8px";
			div.Style["float"] = "left";
			div.Style["clear"] = clearStyle;

			if (lb != null)
			{
				div.Controls.Add(lb);
				lb.Enabled = enabled;
				lb.Style.Remove("padding");
			}

			return div;
		}


		private void CreatePrompt(Data compositeData)
		{
			// Layout: line break, "Search Name:" with a text box, OK and Cancel buttons, then a
			// checkbox on the next line.
			_content.Controls.Add(new LiteralControl("<br>"));

			Literal text = new Literal();
			_content.Controls.Add(text);
			text.Text = "Search Name: ";

			_name = new TextBox();
			if (_nameID == null) _nameID = compositeData.UniqueControlID;
			_name.ID = _nameID;
			_content.Controls.Add(_name);
			// Focus goes to the name box when the prompt appears.
			compositeData.SetFocus(_name);

			Button ok = new Button();
			if (_btnOKID == null) _btnOKID = compositeData.UniqueControlID;
			ok.ID = _btnOKID;
			// OmniSearchEvent binds compositeData to the handler, which receives it as
			// e.CompositeData.
			ok.Click += new EventHandler(new Config.OmniSearchEvent(new Config.OmniSearchDelegate(OnButtonOKClicked), compositeData).DoEvent);
			_content.Controls.Add(ok);

			Button cancel = new Button();
			if (_btnCancelID == null) _btnCancelID = compositeData.UniqueControlID;
			cancel.ID = _btnCancelID;
			cancel.Text = "Cancel";
			cancel.Click += new EventHandler(new Config.OmniSearchEvent(new Config.OmniSearchDelegate(OnButtonCancelClicked), compositeData).DoEvent);
			_content.Controls.Add(cancel);

			_cb = new CheckBox();
			if (_cbID == null) _cbID = compositeData.UniqueControlID;
			_cb.ID = _cbID;

			_content.Controls.Add(new LiteralControl("<br>"));
			_content.Controls.Add(_cb);

			// The OK caption and the checkbox meaning depend on the mode: overwrite when saving,
			// read only when loading.
			switch (_activeLink)
			{
				case activeLinkType.SAVE_SEARCH:
					ok.Text = "Save";
					_cb.Text = "Overwrite File";
					break;

				case activeLinkType.LOAD_SEARCH:
					ok.Text = "Load";
					_cb.Text = "Read Only";
					break;
			}
		}


		private OmniSearchTable CreateOptionsControl(Data compositeData, Config.searchTypeOptions options, string linkID, string divID)
		{
			CompositeControl composite = (CompositeControl)compositeData.View;
			// Every option control runs this callback, passing optionsSetArgs with the link ID;
			// the reply goes to optionsSetResult.
			string callback = "return " + composite.Page.ClientScript.GetCallbackEventReference(
				composite,
				string.Format("optionsSetArgs('{0}')", linkID),
				"optionsSetResult", null);

			OmniSearchTable table = new OmniSearchTable();
			table.CellSpacing = 5;
			CheckBox cb;

			if (options.powerSearchSpecified)
			{
				cb = new CheckBox();
				// Control IDs are the div ID plus a fixed suffix: _ps, _psl, _ac, _acc, _ru, _con
				// and _btn.
				cb.ID = divID + "_ps";
				cb.Text = "PowerSearch";
				cb.Attributes["onclick"] = callback;
				cb.Checked = options.Values.PowerSearch;
				table.AddRow().AddColumn(cb);

				TextBox ps = new TextBox();
				ps.ID = divID + "_psl";
				ps.Text = options.Values.PowerSearchList;
				ps.Width = 80;
				// The list box is editable only while PowerSearch is on.
				ps.Enabled = options.Values.PowerSearch;
				table.AddRow().AddColumn(new LiteralControl("&nbsp&nbsp&nbsp&nbsp&nbspList:"), ps);
			}

			if (options.autoCompleteSpecified)
			{
				cb = new CheckBox();
				cb.ID = divID + "_ac";
				cb.Text = "AutoComplete";
				cb.Attributes["onclick"] = callback;
				cb.Checked = options.Values.AutoComplete;
				table.AddRow().AddColumn(cb);

				// The count option is offered only inside the AutoComplete block, because it needs
				// autoCompleteSpecified as well.
				if (options.autoCompleteCountSpecified)
				{
					cb = new CheckBox();
					cb.ID = divID + "_acc";
					cb.Text = "Display Count&nbsp&nbsp";
					cb.Attributes["onclick"] = callback;
					cb.Checked = options.Values.AutoCompleteCount;
					table.AddRow().AddColumn(new LiteralControl("&nbsp&nbsp&nbsp&nbsp"), cb);
				}
			}

			if (options.rollUpSpecified)
			{
				cb = new CheckBox();
				cb.ID = divID + "_ru";
				cb.Text = "Rollup Table";
				cb.Attributes["onclick"] = callback;
				cb.Checked = options.Values.RollUp;
				table.AddRow().AddColumn(cb);
			}

			// The connection list appears unless there is exactly one connection. With zero
			// connections it renders empty.
			if (compositeData.Configuration.connections.connection.Length != 1)
			{
				table.AddRow().AddColumn(new LiteralControl("&nbsp;"));
				table.AddRow().AddColumn(new LiteralControl("Connection:"));

				DropDownList cbConn = new DropDownList();
				cbConn.ID = divID + "_con";
				cbConn.Attributes["onchange"] = callback;
				cbConn.Width = new Unit("100%");

				int index = 0;
				foreach (Welnetix.OmniSearch.Configuration.connectionsTypeConnection connection in compositeData.Configuration.connections.connection)
				{
					cbConn.Items.Add(connection.connectionID);
					// The item whose ID equals CurrentConnectionID is selected. If none matches,
					// the list keeps its default first item.
					if (string.Compare(connection.connectionID, compositeData.CurrentConnectionID) == 0)
						cbConn.SelectedIndex = index;
					index++;
				}

				table.AddRow().AddColumn(cbConn);
			}

			table.AddRow().AddColumn(new LiteralControl("&nbsp;"));
			Button btn = new Button();
			btn.ID = divID + "_btn";
			btn.Text = "OK";
			// OK is a postback button. The next lines centre it by aligning the first cell of the
			// last row.
			btn.Click += new EventHandler(new Config.OmniSearchEvent(new Config.OmniSearchDelegate(OnButtonOKOptionClicked), compositeData).DoEvent);
			table.AddRow().AddColumn(btn);
			table.Rows[table.Rows.Count - 1].Cells[0].Align = "center";

			return table;
		}

		private void OnNewSearchClicked(object sender, Config.OmniSearchEventArgs e)
		{
			// New resets the search through the shared data.
			e.CompositeData.PerformResetSearch();
		}
		
		private void OnSaveSearchClicked(object sender, Config.OmniSearchEventArgs e)
		{
			// Disables the links, records the mode and adds the prompt into this request's
			// container.
			_newLink.Enabled = _saveLink.Enabled = _loadLink.Enabled = false;
			_activeLink = activeLinkType.SAVE_SEARCH;
			CreatePrompt(e.CompositeData);
		}

		private void OnLoadSearchClicked(object sender, Config.OmniSearchEventArgs e)
		{
			_newLink.Enabled = _saveLink.Enabled = _loadLink.Enabled = false;
			_activeLink = activeLinkType.LOAD_SEARCH;
			CreatePrompt(e.CompositeData);
		}

		private void OnButtonOKClicked(object sender, Config.OmniSearchEventArgs e)
		{
			// An empty name does nothing and leaves the prompt open.
			if (string.IsNullOrEmpty(_name.Text)) return;

			switch (_activeLink)
			{
				case activeLinkType.SAVE_SEARCH:
					// The checkbox is passed as the third argument: overwrite when saving, read
					// only when loading.
					e.CompositeData.View.SaveSearch(_data.directory, _name.Text, _cb.Checked);
					break;

				case activeLinkType.LOAD_SEARCH:
					e.CompositeData.View.LoadSearch(_data.directory, _name.Text, _cb.Checked);
					break;
			}
			// After saving or loading, the prompt is torn down exactly as Cancel does.
			OnButtonCancelClicked(sender, e);
		}

		private void OnButtonCancelClicked(object sender, Config.OmniSearchEventArgs e)
		{
			_newLink.Enabled = _saveLink.Enabled = _loadLink.Enabled = true;
			_activeLink = activeLinkType.NONE;
			// Clearing the container removes the prompt, and only the links are rebuilt.
			_content.Controls.Clear();
			CreateAllLinks(e.CompositeData);
		}

		private void OnButtonOKOptionClicked(object sender, Config.OmniSearchEventArgs e)
		{
			// Applies the power search setting and marks the count as changed.
			e.CompositeData.SetPowerSearch();
			e.CountChanged = true;
		}

		#endregion Options...
	}
}
