/*
 * Wraps either a plain value or a named member of another object so that a component-model
 * property grid can show and edit it as one row. An AdministratorPropertyItem reads and writes its
 * target member through Interaction.CallByName. When an enum table or string list is supplied, it
 * translates between the member's integer value and the text shown in the grid.
 * PropertyItemDescriptor hands the item to the grid and forwards get, set and reset to it. After
 * each change it calls the item's ValueChanged handler and then the descriptor's own change
 * notification. The Attributes property builds the attribute set once; that set picks which nested
 * editor or converter the grid uses: a file dialog, a click callback, a drop-down list or an
 * expandable object view.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.VisualBasic;
using System.Collections.Generic;

namespace Welnetix.Administrator.Utilities
{
    #region Administrator PropertyGrid

    #region PropertyItem

    public class AdministratorPropertyItem
    {
        #region Internal use Class

        /// <summary>
        /// Adapts one AdministratorPropertyItem to PropertyDescriptor. The component argument the
        /// grid passes is ignored by GetValue and SetValue, so the value always comes from the
        /// wrapped item.
        /// </summary>
        public class PropertyItemDescriptor : PropertyDescriptor
        {
            private AdministratorPropertyItem _propertyItem;

            /// <summary>
            /// The base constructor reads propertyItem.Name before the field is stored, so a null
            /// item fails here rather than later.
            /// </summary>
            public PropertyItemDescriptor(AdministratorPropertyItem propertyItem, Attribute[] attrs)
                 : base(propertyItem.Name, attrs)
            {
                _propertyItem = propertyItem;
            }
            public override bool CanResetValue(object component)
            {
                // Reset is offered unless both DefaultValue and DefaultType are null.
                return !(_propertyItem.DefaultValue == null && _propertyItem.DefaultType == null);
            }
            public override Type ComponentType
            {
                // Reports the descriptor's own type, not the type of any component the grid holds.
                get { return this.GetType(); }
            }
            public override object GetValue(object component)
            {
                return _propertyItem.Value;
            }
            public override bool IsReadOnly
            {
                get { return _propertyItem.ReadOnly; }
            }
            public override Type PropertyType
            {
                // Follows the item's Type, which is worked out from the current value on every
                // read, so the reported type can change as the value changes.
                get { return _propertyItem.Type; }
            }
            public override void ResetValue(object component)
            {
                // Goes through the item's Value setter, so the same member write and enum
                // translation as SetValue apply. The item's handler runs before the descriptor's
                // OnValueChanged, in both reset and set.
                _propertyItem.Value = _propertyItem.DefaultValue;
                if (_propertyItem.ValueChanged != null)
                {
                    _propertyItem.ValueChanged(_propertyItem, EventArgs.Empty);
                }
                OnValueChanged(component, EventArgs.Empty);
            }
            public override void SetValue(object component, object value)
            {
                // The new value is written first, so both change notifications below see the
                // updated value.
                _propertyItem.Value = value;
                if (_propertyItem.ValueChanged != null)
                {
                    _propertyItem.ValueChanged(_propertyItem, EventArgs.Empty);
                }
                OnValueChanged(component, EventArgs.Empty);
            }
            public override bool ShouldSerializeValue(object component)
            {
                // True only when both values are non-null and differ. For example, a default of
                // "a" and a value of "b" gives true, while a null default always gives false.
                return (_propertyItem.DefaultValue != null && _propertyItem.Value != null && _propertyItem.Value.Equals(_propertyItem.DefaultValue) == false);
            }
            public override string Description
            {
                get { return _propertyItem.Description; }
            }
            public override string Category
            {
                get { return _propertyItem.Category; }
            }
            public override string DisplayName
            {
                get { return _propertyItem.Name; }
            }
            /// <summary>
            /// Gives callers, such as the click editor's callback, a way back from the descriptor
            /// to the wrapped item; the caller must cast it.
            /// </summary>
            public object PropertyItem
            {
                get { return _propertyItem; }
            }
        }

        #endregion // PropertyItemDescriptor

        #region GetValue SetValue

        private string _name;
        /// <summary>
        /// Either the value itself, when _member is null, or the object whose member named by
        /// _member is read and written.
        /// </summary>
        private object _item;
        /// <summary>
        /// Name of the member on _item that CallByName gets and sets; null means _item is the
        /// value.
        /// </summary>
        private string _member;
        /// <summary>
        /// Set by the Value getter the first time it sees an enum value while a string[] list is
        /// present. InitializeComponent reads Value, so this is already set by the end of
        /// construction when it applies.
        /// </summary>
        private bool _isEnum;
        private string _category;
        private string _description;
        private object _defaultValue;
        private Type _defaultType;
        private object _tag;
        private bool _readOnly;
        private bool _password;
        private bool _percentage;
        private bool _parenthesize;
        private bool _browsableObject;

        /// <summary>
        /// Public delegate field that the descriptor invokes with this item as sender after every
        /// set or reset.
        /// </summary>
        public EventHandler ValueChanged;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public object Value
        {
            get
            {
                // Reads the member by name, e.g. _member "Port" calls CallByName(_item, "Port",
                // Get). A null result becomes string.Empty, so the getter never returns null.
                object value = (_member == null ? _item : Interaction.CallByName(_item, _member, CallType.Get));
                if (value == null)
                {
                    value = string.Empty;
                }
                else if (_enumList != null)
                {
                    // An enum table takes priority. The integer is turned into its display text
                    // with AdministratorEnum.ToString, and the setter turns that text back with
                    // AdministratorEnum.Parse.
                    value = AdministratorEnum.ToString((int)value, _enumList);
                }
                else if (value.GetType().IsEnum && _listBoxEntries is string[])
                {
                    // Handles an enum member shown through a plain string list. It marks the item
                    // as enum-backed so that later writes parse the text back to a number.
                    value = AdministratorEnum.ToString((int)value, (string[])_listBoxEntries);
                    _isEnum = true;
                }
                return value;
            }
            set
            {
                // With no member there is nothing to translate; the incoming value replaces _item
                // directly.
                if (_member == null)
                {
                    _item = value;
                    return;
                }
                if (_enumList != null)
                {
                    // The incoming value must be the text form, since it is cast to string before
                    // being parsed against the table.
                    Interaction.CallByName(_item, _member, CallType.Set, AdministratorEnum.Parse((string)value, _enumList));
                    return;
                }
                if (_isEnum)
                {
                    Interaction.CallByName(_item, _member, CallType.Set, AdministratorEnum.Parse((string)value, (string[])_listBoxEntries));
                    return;
                }
                // Any other member gets the value exactly as the grid supplied it.
                Interaction.CallByName(_item, _member, CallType.Set, value);
             }
         }
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        public Type DefaultType
        {
            get { return _defaultType; }
            set { _defaultType = value; }
        }
        /// <summary>
        /// Builds a prompt from the name, e.g. a name of "Port" gives "Enter Port"; it gives null
        /// when no name is set.
        /// </summary>
        private string DefaultDescription
        {
            get
            {
                if (_name != null)
                {
                    return "Enter " + _name;
                }
                return null;
            }
        }
        public Type Type
        {
            // Re-reads Value, and therefore the target member, on every call. The result is the
            // runtime type of what Value returns.
            get { return (Value == null ? (_defaultValue == null ? _defaultType : _defaultValue.GetType()) : Value.GetType()); }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value;  }
        }
        public bool Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public bool Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }
        public bool Parenthesize
        {
            get { return _parenthesize; }
            set { _parenthesize = value; }
        }
        public bool BrowsableObject
        {
            get { return _browsableObject; }
            set { _browsableObject = value; }
        }
        /* Added to reduce resource requirements */
        private Attribute[] _attributes;
        /// <summary>
        /// Built on the first read and cached in _attributes, so Password, Percentage and similar
        /// flags changed after that first read do not affect the attributes returned.
        /// </summary>
        public Attribute[] Attributes
        {
            get
            {
                if (_attributes == null)
                {
                    List<Attribute> attributes = new List<Attribute>();
                    if (_password)
                    {
                        attributes.Add(new PasswordPropertyTextAttribute(true));
                    }
                    if (_percentage)
                    {
                        // OpacityConverter is the Windows Forms converter that shows a fractional
                        // double as a percentage.
                        attributes.Add(new TypeConverterAttribute(typeof(OpacityConverter)));
                    }
                    if (_parenthesize)
                    {
                        attributes.Add(new ParenthesizePropertyNameAttribute(true));
                    }
                    if (_useFilenameEditor)
                    {
                        attributes.Add(new EditorAttribute(typeof(UIFilenameEditor), typeof(UITypeEditor)));
                        // The filter attribute is always added alongside the file editor, so the
                        // editor can look it up even when the filter string is null.
                        attributes.Add(new UIFilenameEditor.FileDialogFilterAttribute(_filenameFilter));
                        if (_saveFileDialog)
                        {
                            attributes.Add(new UIFilenameEditor.SaveFileAttribute());
                        }
                    }
                    if (_customEditor != null)
                    {
                        // Only the editor's runtime type is recorded. The grid creates its own
                        // instance of that type, so any state on the instance passed to the
                        // constructor is not carried over.
                        attributes.Add(new EditorAttribute(_customEditor.GetType(), typeof(UITypeEditor)));
                    }
                    if (_onClick != null)
                    {
                        attributes.Add(new EditorAttribute(typeof(UIClickEventEditor), typeof(UITypeEditor)));
                        // The callback travels to UIClickEventEditor inside this attribute,
                        // because the grid creates the editor itself and no instance can be passed
                        // to it.
                        attributes.Add(new UIClickEventEditor.DelegateAttribute(_onClick));
                    }
                    if (_listBoxEntries != null)
                    {
                        attributes.Add(new TypeConverterAttribute(typeof(UIListBoxTypeConverter)));
                        // The converter finds this attribute on the descriptor to fill the
                        // drop-down list.
                        attributes.Add(new UIListBoxAttribute(_listBoxEntries));
                    }
                    if (_browsableObject)
                    {
                        attributes.Add(new TypeConverterAttribute(typeof(BrowsableTypeConverter)));
                        attributes.Add(new BrowsableTypeConverter.StyleAttribute(BrowsableTypeConverter.StyleType.Ellipsis));
                    }
                    if (_defaultValue != null)
                    {
                        // Passes the default as text together with the current Type, so
                        // DefaultValueAttribute converts the text back into that type.
                        attributes.Add(new DefaultValueAttribute(Type, _defaultValue.ToString()));
                    }
                    else if (_defaultType != null)
                    {
                        // A known type with no default value records a null default of that type.
                        attributes.Add(new DefaultValueAttribute(DefaultType, null));
                    }
                    _attributes = attributes.ToArray();
                }
                return _attributes;
            }
        }
        #endregion // GetValue SetValue

        #region Constructors

        public AdministratorPropertyItem()
        {
            // No item or member, so InitializeComponent reads Value as string.Empty, and that
            // becomes the default.
            this.InitializeComponent("DefaultProperty", null, null, null, null);
        }

        public AdministratorPropertyItem(string name, object item, string member, string category, string description)
        {
            this.InitializeComponent(name, item, member, category, description);
        }

        public AdministratorPropertyItem(string name, object item, string member, string category, string description, string filenameFilter, bool saveFileDialog)
        {
            // The feature fields are set before InitializeComponent, as in the other constructors
            // that enable a feature.
            _useFilenameEditor = true;
            _filenameFilter = filenameFilter;
            _saveFileDialog = saveFileDialog;
            this.InitializeComponent(name, item, member, category, description);
        }

        public AdministratorPropertyItem(string name, object item, string member, string category, string description, UITypeEditor customEditor)
        {
            _customEditor = customEditor;
            this.InitializeComponent(name, item, member, category, description);
        }

        public AdministratorPropertyItem(string name, object item, string member, string category, string description, OnClick onClick)
        {
            _onClick = onClick;
            this.InitializeComponent(name, item, member, category, description);
        }

        private bool _useFilenameEditor;
        private string _filenameFilter;
        private bool _saveFileDialog;
        private UITypeEditor _customEditor;
        private OnClick _onClick;

        public AdministratorPropertyItem(string name, object item, string member, string category, string description, Array values)
        {
            // Must be set before InitializeComponent, because that method reads Value, and the
            // enum branch of the getter depends on _listBoxEntries.
            _listBoxEntries = values;
            this.InitializeComponent(name, item, member, category, description);
        }

        public AdministratorPropertyItem(string name, object item, string member, string category, string description, object[,] values)
        {
            // _listBoxEntries supplies the drop-down text, while _enumList drives the translation
            // between text and number in Value. Both must be in place before the first read of
            // Value.
            _listBoxEntries = AdministratorEnum.List(values);
            _enumList = values;
            this.InitializeComponent(name, item, member, category, description);
        }

        private Array _listBoxEntries;
        private object[,] _enumList;

        /// <summary>
        /// Stores the target first and then reads Value, so the default is the starting value in
        /// its displayed, already translated form. _browsableObject is set only when the item's
        /// exact type is AdministratorPropertyItems; a subclass does not match this type check.
        /// </summary>
        private void InitializeComponent(string name, object item, string member, string category, string description)
        {
            _name = name;
            _item = item;
            _member = member;
            _defaultValue = this.Value;
            _category = category;
            _description = description;
            if (item != null && item.GetType() == typeof(AdministratorPropertyItems))
            {
                _browsableObject = true;
            }
        }

        #endregion // Constructors

        #region Filename Editor

        /// <summary>
        /// Modal editor that opens a file dialog and returns the chosen path as the new value.
        /// </summary>
        public class UIFilenameEditor : UITypeEditor
        {
            [AttributeUsage(System.AttributeTargets.Property)]
            public class FileDialogFilterAttribute : Attribute
            {
                private string _filter;
                public string Filter
                {
                    get { return _filter; }
                }
                public FileDialogFilterAttribute(string filter)
                {
                    _filter = filter;
                }
            }
            [AttributeUsage(System.AttributeTargets.Property)]
            public class SaveFileAttribute : Attribute
            {
            }
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // No edit button is shown without a context or instance, or when the property is
                // read-only. The code assumes context.PropertyDescriptor is present.
                if (context == null || context.Instance == null || context.PropertyDescriptor.IsReadOnly == true)
                {
                    return UITypeEditorEditStyle.None;
                }
                return UITypeEditorEditStyle.Modal;
            }
            [RefreshProperties(RefreshProperties.All)]
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Without a context, provider or instance, the base editor decides the result.
                if (context == null || provider == null || context.Instance == null)
                {
                    return base.EditValue(provider, value);
                }

                FileDialog fd;
                // The presence of SaveFileAttribute chooses a save dialog; otherwise an open
                // dialog is used.
                if (context.PropertyDescriptor.Attributes[typeof(UIFilenameEditor.SaveFileAttribute)] == null)
                {
                    fd = new OpenFileDialog();
                }
                else
                {
                    fd = new SaveFileDialog();
                }
                fd.Title = "Select " + context.PropertyDescriptor.DisplayName;
                // The current value must be a string or null for this cast; the Value getter
                // supplies string.Empty in place of null.
                fd.FileName = (string)value;
                UIFilenameEditor.FileDialogFilterAttribute fdf = (UIFilenameEditor.FileDialogFilterAttribute)context.PropertyDescriptor.Attributes[typeof(UIFilenameEditor.FileDialogFilterAttribute)];
                if (fdf != null)
                {
                    fd.Filter = fdf.Filter;
                }
                // If the dialog is cancelled, the original value is returned unchanged.
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    value = fd.FileName;
                }
                fd.Dispose();
                return value;
            }
        }

        #endregion // Filename Editor

        #region Click Event Editor

        /// <summary>
        /// Click callback. Its return value becomes the property's new value.
        /// </summary>
        public delegate object OnClick(object sender, EventArgs e);

        public class UIClickEventEditor : UITypeEditor
        {
            /// <summary>
            /// Both fields are filled on the first EditValue call and reused by every later call on
            /// the same editor instance.
            /// </summary>
            private OnClick _method;
            private PropertyItemDescriptor _sender;

            [AttributeUsage(System.AttributeTargets.Property)]
            public class DelegateAttribute : Attribute
            {
                private OnClick _method;
                public OnClick GetMethod
                {
                    get { return _method; }
                }
                public DelegateAttribute(OnClick method)
                {
                    _method = method;
                }
            }
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                if (context == null || context.Instance == null || context.PropertyDescriptor.IsReadOnly == true)
                {
                    return UITypeEditorEditStyle.None;
                }
                return UITypeEditorEditStyle.Modal;
            }
            [RefreshProperties(RefreshProperties.All)]
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                if (context == null || provider == null || context.Instance == null)
                {
                    return base.EditValue(provider, value);
                }

                if (_method == null)
                {
                    // Reads the callback from the DelegateAttribute that the Attributes getter
                    // adds next to this editor.
                    UIClickEventEditor.DelegateAttribute method = (UIClickEventEditor.DelegateAttribute)context.PropertyDescriptor.Attributes[typeof(DelegateAttribute)];
                    _method = method.GetMethod;
                }
                if (_sender == null)
                {
                    // The cast gives null when the descriptor is not a PropertyItemDescriptor, and
                    // the callback then gets a null sender.
                    _sender = context.PropertyDescriptor as PropertyItemDescriptor;
                }
                // The callback gets the descriptor as sender and null event arguments; whatever it
                // returns is stored as the edited value.
                return _method(_sender, null);
            }
        }

        #endregion // Click Event Editor

        #region ListBox Type Converter

        /// <summary>
        /// Carries the drop-down entries; each read of Values wraps the same array in a new
        /// StandardValuesCollection.
        /// </summary>
        public class UIListBoxAttribute : Attribute
        {
            private Array _values;

            public Array Item
            {
                get { return _values; }
            }

            public TypeConverter.StandardValuesCollection Values
            {
                get { return new TypeConverter.StandardValuesCollection(_values); }
            }

            public UIListBoxAttribute(Array values)
            {
                _values = values;
            }
        }

        public class UIListBoxTypeConverter : TypeConverter
        {
            private UIListBoxAttribute _attribute;

            /// <summary>
            /// Finds the list attribute on the first call and caches it. The grid shows a drop-down
            /// only when that attribute exists.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                if (_attribute == null)
                {
                    _attribute = (UIListBoxAttribute)context.PropertyDescriptor.Attributes[typeof(UIListBoxAttribute)];
                }
                return (_attribute != null);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive whenever supported, so the user can only pick from the list and cannot
                // type other text.
                return this.GetStandardValuesSupported(context);
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (_attribute == null)
                {
                    // The attribute is only looked up in GetStandardValuesSupported, so this falls
                    // back to the base result until that method has run and found it.
                    return base.GetStandardValues(context);
                }
                return _attribute.Values;
            }
        }

        #endregion // ListBox Type Converter

        #region External Property Converter

        /// <summary>
        /// Lets a nested object expand in the grid and replaces its one-line text with a short
        /// marker chosen by StyleAttribute.
        /// </summary>
        public class BrowsableTypeConverter : ExpandableObjectConverter
        {
            public enum StyleType
            {
                Normal,
                Name,
                Ellipsis
            }
            public class StyleAttribute : Attribute
            {
                private StyleType _style;
                public StyleType Style 
                {
                    get { return _style; }
                    set { _style = value; }
                }
                public StyleAttribute(StyleType style)
                {
                    _style = style;
                }
            }
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Claims conversion to any target type; the result is decided in ConvertTo.
                return true;
            }
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                StyleAttribute style = (StyleAttribute)context.PropertyDescriptor.Attributes[typeof(StyleAttribute)];
                if (style != null)
                {
                    switch (style.Style)
                    {
                        case StyleType.Name:
                            // Name style shows the runtime type name, e.g. a value of type Foo
                            // displays as "(Foo)".
                            return "(" + value.GetType().Name + ")";
                        case StyleType.Ellipsis:
                            // Ellipsis style, which the Attributes getter always uses, shows
                            // "(...)" regardless of the value.
                            return "(...)";
                    }
                }
                // Normal style, or no style attribute, falls through to the base converter.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion // External Property Converter
    }
    #endregion // PropertyItem
    #endregion // Administrator Property Grid
}
