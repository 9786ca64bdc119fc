/*
 * Makes a set of toggle buttons behave like radio buttons. Add gives each button its list position
 * as GroupIndex and hooks its CheckedChanged. Checking another button unchecks the previous one,
 * and unchecking the selected button checks it again, so after a first selection exactly one stays
 * checked. Click is raised, with the newly selected button as sender, only when the selection
 * changes. The group only holds the buttons in Buttons, and placing them on a form is up to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Welnetix.Administrator
{
  class WelnetixGroupToggleButton
  {
    bool _boldText = true;
    WelnetixToggleButton _selectedButton;
    /// <summary>
    /// Set while the handler changes Checked itself, so the CheckedChanged events this causes are
    /// ignored.
    /// </summary>
    bool _inProgress;
    List<WelnetixToggleButton> _buttons = new List<WelnetixToggleButton>();


    public event EventHandler Click;


    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public WelnetixToggleButton SelectedButton
    {
      get { return _selectedButton; }
      // Setting Checked runs button_CheckedChanged, which is what updates _selectedButton.
      set { value.Checked = true; }
    }

    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int SelectedIndex
    {
      get
      {
        return _selectedButton.GroupIndex;
      }
      set
      {
        // Relies on GroupIndex equalling the list position, which Add assigns.
        _buttons[value].Checked = true;
      }
    }

    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public List<WelnetixToggleButton> Buttons
    {
      get { return _buttons; }
    }

    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool BoldText
    {
      set { _boldText = value; }
    }


    public void Add(string text)
    {
      // BoldText must be set before this call to affect the new button.
      WelnetixToggleButton btn = new WelnetixToggleButton(_boldText);
      btn.Margin = new Padding(1, 0, 1, 0);

      // The first button is not anchored. When a second one is added, the first is anchored to the
      // top right.
      if (_buttons.Count == 0)
        btn.Anchor = AnchorStyles.None;
      else if (_buttons.Count == 1)
        _buttons[0].Anchor = AnchorStyles.Right | AnchorStyles.Top;
      btn.Size = new Size(90, 24);
      btn.Text = text;
      Add(btn);
    }

    public void Add(WelnetixToggleButton button)
    {
      button.GroupIndex = _buttons.Count;
      button.CheckedChanged += new EventHandler(button_CheckedChanged);
      _buttons.Add(button);
    }


    void button_CheckedChanged(object sender, EventArgs e)
    {
      if (_inProgress)
        return;

      bool signalDataChanged = false;
      try
      {
        _inProgress = true;
        // An attempt to uncheck the selected button is undone, so the selection cannot become
        // empty.
        if (object.ReferenceEquals(_selectedButton, sender))
        {
          if (_selectedButton.Checked == false)
            _selectedButton.Checked = true;
        }
        else
        {
          if (_selectedButton is object)
            _selectedButton.Checked = false;
          _selectedButton = sender as WelnetixToggleButton;
          signalDataChanged = true;
        }
      }
      finally
      {
        _inProgress = false;
      }

      // Raised after _inProgress is reset, so Click handlers may change the selection again.
      if (signalDataChanged && Click is object)
        Click(_selectedButton, EventArgs.Empty);
    }
  }
}
