/*
 * Collects AdministratorPropertyItem entries and presents them as a dynamic object through
 * ICustomTypeDescriptor. The Add overloads append an item and return it, and Clear empties the
 * list. Most descriptor members defer to TypeDescriptor's default description of this instance,
 * but GetProperties with an attribute argument builds one PropertyItemDescriptor per item in list
 * order, so callers using that overload see the items instead of the class's own properties.
 * GetPropertyOwner returns this collection, so each descriptor is resolved against it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welnetix.Administrator.Utilities
{
    public class AdministratorPropertyItems : ICustomTypeDescriptor
    {
        private List<AdministratorPropertyItem> _list = new List<AdministratorPropertyItem>();

        public AdministratorPropertyItems()
        {
        }


        public void Add(AdministratorPropertyItem item)
        {
            _list.Add(item);
        }

        public AdministratorPropertyItem Add(string name, object item, string member, string category, string description)
        {
            _list.Add(new AdministratorPropertyItem(name, item, member, category, description));
            // Returns the entry just appended, which is the last one.
            return (_list[_list.Count - 1]);
        }

        public AdministratorPropertyItem Add(string name, object item, string member, string category, string description, string[] values)
        {
            // The cast passes the list typed as Array, so the constructor is matched on Array.
            _list.Add(new AdministratorPropertyItem(name, item, member, category, description, (Array)values));
            return (_list[_list.Count - 1]);
        }

        public AdministratorPropertyItem Add(string name, object item, string member, string category, string description, object[,] values)
        {
            _list.Add(new AdministratorPropertyItem(name, item, member, category, description, values));
            return (_list[_list.Count - 1]);
        }

        public void Clear()
        {
            _list.Clear();
        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            // Passing true skips the custom type descriptor, so the lookup does not call back into
            // this class and recurse.
            return (TypeDescriptor.GetAttributes(this, true));
        }

        public string GetClassName()
        {
            return (TypeDescriptor.GetClassName(this, true));
        }

        public string GetComponentName()
        {
            return (TypeDescriptor.GetComponentName(this, true));
        }

        public TypeConverter GetConverter()
        {
            return (TypeDescriptor.GetConverter(this, true));
        }

        public EventDescriptor GetDefaultEvent()
        {
            return (TypeDescriptor.GetDefaultEvent(this, true));
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return (TypeDescriptor.GetDefaultProperty(this, true));
        }

        public object GetEditor(Type editorBaseType)
        {
            return (TypeDescriptor.GetEditor(this, editorBaseType, true));
        }

        public EventDescriptorCollection GetEvents()
        {
            return (TypeDescriptor.GetEvents(this, true));
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return (TypeDescriptor.GetEvents(this, attributes, true));
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Without attributes, this returns the class's reflected properties rather than the
            // items.
            return (TypeDescriptor.GetProperties(this, true));
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Starts empty; the attributes argument is not used to filter the items.
            PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);

            foreach (AdministratorPropertyItem item in _list)
            {
                collection.Add(new AdministratorPropertyItem.PropertyItemDescriptor(item, item.Attributes));
            }

            return (collection);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor gets this collection as its owner.
            return (this);
        }

        #endregion
    }
}
