/*
 * Shows a configured text field as a Windows Forms TextBox with its configured text, an optional
 * auto-complete and a prompt. The typed text is written back to the configuration when focus
 * leaves the box or Return is pressed. Either way the event is marked as having changed the count.
 */
using System;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchTextBox : IOmniSearchTextBox
	{
		private textboxType _data;
		private System.Windows.Forms.TextBox _textBox;
		private OmniSearchAutoComplete _autoComplete;
		private OmniSearchData _compositeData;

		public OmniSearchTextBox(textboxType textBox)
		{
			_data = textBox;
		}
	 
		public string ClientID 
		{ 
			get { return null; } 
		}
 

		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// Kept for OnKeyDown, which builds its own event from this data.
			_compositeData = compositeData;
			_textBox = new System.Windows.Forms.TextBox();
			
			_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			_textBox.Text = _data.Text;
			_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown);
			_textBox.Leave += new OmniSearchEvent(OnLeave, compositeData).DoEvent;
			if (_data.autoComplete != null)
			{
				_autoComplete = new OmniSearchAutoComplete(compositeData, control, _data, _textBox);
			}
			return OmniSearchPrompt.Create(_data.prompt, null, _textBox);
		}

		public void ResetSearch()
		{
			if (_textBox != null)
			{
				_textBox.Text = _data.Text;
			}
		}

		public void PerformEventCompleted(OmniSearchEventArgs e, panelsTypePanel panel, controlsTypeControl control)
		{
		}

		public void UnloadControl()
		{
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
      if (e.KeyCode == System.Windows.Forms.Keys.Return)
      {
        // Return runs the same OnLeave handler through an OmniSearchEvent, just as losing focus
        // does, so the text is saved while the box keeps focus.
        new OmniSearchEvent(OnLeave, _compositeData).DoEvent(sender, new System.EventArgs());
      }
		}

		private void OnLeave(object sender, OmniSearchEventArgs e)
		{
			_data.Text = _textBox.Text;
			e.CountChanged = true;
		}
	}
}
