/*
 * Exposes one ColorSettingsRecord as an editable CwColor property. GetValue and SetValue read and
 * write the record's Color directly, so a change is seen by every holder of that record. Most
 * other members return fixed values and ignore their setters: the property is always visible,
 * writable and editable in a group. It uses a ColorEditor and the TypeDescriptor converter for
 * CwColor.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Settings
{
  class ColorSettingsItemProperty : ItemComposite, IItemProperty
  {
    private ColorSettingsRecord _colorSettings;

    public ColorSettingsItemProperty(ColorSettingsRecord colorSettings )
    {
      _colorSettings = colorSettings;
      // Text and Name are copied once, so a later rename of the record is not shown here.
      Text = _colorSettings.Text;
      Name = _colorSettings.Name;
    }

    #region IItemProperty
    public string PropertyName
    {
      // Same value as the record's SettingName, since both come from Name.
      get { return Name; }
    }

    public bool HasResetMenuItem
    {
      get;
      set;
    }

    public object CreateInstance()
    {
      return null;
    }

    public object Editor
    {
      get
      {
        // A new editor instance is made on every read.
        return new ColorEditor();
      }
      set
      {
      }
    }

    public Type GetPropertyType()
    {
      return typeof(CwColor);
    }

    public object GetPropertyValue(object obj)
    {
      // The object-based accessors return null or do nothing; values flow only through GetValue
      // and SetValue with an owner.
      return null;
    }

    public object GetValue(IItemObject owner)
    {
      return _colorSettings.Color;
    }

    public void SetValue(IItemObject owner, object value)
    {
      // The value must be a CwColor; any other type makes the cast throw.
      _colorSettings.Color = (CwColor)value;
    }

    public Type PropertyType
    {
      get
      {
        return typeof(CwColor);
      }
    }

    public void SetPropertyValue(object obj, object value)
    {
    }

    public TypeConverter TypeConverter
    {
      get
      {
        // The converter is looked up again on every read.
        return TypeDescriptor.GetConverter(typeof(CwColor));
      }
      set
      {
      }
    }

    public object[] GetCustomAttributes(Type attributeType, bool inherit)
    {
      // No attributes are reported, whatever type is asked for.
      return new object[0];
    }

    public object[] GetCustomAttributes(bool inherit)
    {
      return new object[0];
    }

    public bool IsReadOnly
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public bool Visible
    {
      get
      {
        return true;
      }
      set
      {
      }
    }

    public bool DynamicPropertyText
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public bool DynamicPropertyCategory
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public string DynamicCategoryProp
    {
      get
      {
        return String.Empty;
      }
      set
      {
      }
    }

    public bool DynamicReadOnly { get; set; }

    public string DynamicReadOnlyProp { get; set; }

    public bool IsEditableInGroup
    {
      get
      {
        return true;
      }
      set
      {
      }
    }
    #endregion IItemProperty Members

    public Type EditorType { get; set; }

    public IPropertyImageProvider PropertyImageProvider
    {
      get { return null; }
    }
  }
}
