/*
 * A base class whose public properties, looked up by name through reflection, are bound to
 * WinForms controls. Bind copies a property's value into a control. With init true it also
 * subscribes, so later edits in the control are written back and DataChanged is raised. Calling
 * Bind again with init false refreshes the control without adding more handlers. Subclasses
 * override UpdateContent to update dependent content, which runs just before DataChanged and only
 * when someone subscribes.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace Welnetix.Administrator
{
  class WelnetixUserData
  {
    public event EventHandler DataChanged;

    public void Bind(TextBox tb, string dataMember, bool init)
    {
      // A missing or null string property shows as an empty text.
      tb.Text = GetPropertyValue(dataMember).ToString();
      if (init)
      {
        tb.TextChanged += delegate(object s, EventArgs a)
        {
          SetPropertyValue(dataMember, tb.Text);
          OnDataChanged(EventArgs.Empty);
        };
      }
    }

    public void Bind(WelnetixDynamicRichTextBox rtb, string dataMember, bool init)
    {
      rtb.Text = GetPropertyValue(dataMember).ToString();
      if (init)
      {
        rtb.TextChanged += delegate(object s, EventArgs a)
        {
          SetPropertyValue(dataMember, rtb.Text);
          OnDataChanged(EventArgs.Empty);
        };
      }
    }

    public void Bind(ComboBox cb, string dataMember, bool init)
    {
      cb.SelectedItem = GetPropertyValue(dataMember);
      if (init)
      {
        cb.SelectedIndexChanged += delegate(object s, EventArgs a)
        {
          SetPropertyValue(dataMember, cb.SelectedItem);
          OnDataChanged(EventArgs.Empty);
        };
      }
    }

    public void Bind(CheckBox cb, string dataMember, bool init)
    {
      cb.Checked = (bool)GetPropertyValue(dataMember);
      if (init)
      {
        cb.CheckedChanged += delegate(object s, EventArgs a)
        {
          SetPropertyValue(dataMember, cb.Checked);
          OnDataChanged(EventArgs.Empty);
        };
      }
    }

    protected virtual void UpdateContent()
    {}

    protected void OnDataChanged(EventArgs e)
    {
      if (DataChanged is object)
      {
        // UpdateContent is skipped when DataChanged has no subscriber.
        UpdateContent();
        DataChanged(this, e);
      }
    }

    object GetPropertyValue(string dataMember)
    {
      // GetType returns the runtime subclass, so properties declared on subclasses are found.
      // GetProperty with only a name finds public instance properties.
      Type type = GetType();
      PropertyInfo info = type.GetProperty(dataMember);
      object value = null;
      if (info != null)
        value = info.GetValue(this, null);
      if (value == null)
      {
        // A null or missing value becomes an empty string for string properties and a plain object
        // otherwise, so the callers' ToString calls never get null.
        if (info != null && info.PropertyType == typeof(string))
          value = string.Empty;
        else
          value = new object();
      }
      return value;
      
    }

    /// <summary>
    /// Unknown names are ignored, and any exception from the conversion or the setter is swallowed,
    /// which leaves the property unchanged without notice.
    /// </summary>
    void SetPropertyValue(string dataMember, object value)
    {
      try
      {
        Type type = GetType();
        PropertyInfo info = type.GetProperty(dataMember);
        if (info != null)
          info.SetValue(this, ConvertTo(info.PropertyType, value), null);
        return;
      }
      catch (Exception)
      {}
    }

    object ConvertTo(Type type, object value)
    {
      // Null becomes 0, and text such as "42" becomes 42. Values for every other property type
      // pass through unconverted.
      if (type == typeof(int))
        return value == null ? 0 : Convert.ToInt32(value);

      if (type == typeof(uint))
        return value == null ? 0 : Convert.ToUInt32(value);

      return value;
    }
  }
}
