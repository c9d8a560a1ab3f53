/*
 * Declares an attribute for properties and fields that carries the settings a visual editor is
 * built from. These cover display order, item, editor and converter types, an image provider type,
 * group editing, a reset menu entry, and flags with member names for dynamic text, category and
 * read-only state. The attribute derives from ItemViewableAttribute, so the read-only flag and
 * editor type from that class also apply here.
 */
using System;

namespace Galmeria.Reflection
{
  /// <summary>
  /// Атрибут для свойства. Свойство потом будет использоваться при построении визуального редактора
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
  public class PropertyAttribute : ItemViewableAttribute
  {
    /// <summary>
    /// Порядок свойства
    /// </summary>
    public int Order
    {
      get { return _Order; }
      set { _Order = value; }
    }

    public bool DynamicPropertyText { get; set; }

    public bool DynamicPropertyCategory { get; set; }

    public string DynamicCategoryProp { get; set; }

    public bool DynamicReadOnly { get; set; }

    public string DynamicReadOnlyProp { get; set; }
    
    public Type ItemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    
    /// <summary>
    /// Тип редактора
    /// </summary>
    public Type EditorType
    {
      get { return _editorType; }
      set { _editorType = value; }
    }

    public Type TypeConverter
    {
      get { return _typeConverter; }
      set { _typeConverter = value; }
    }

    public bool IsEditableInGroup
    {
      get { return _isEditableInGroup; }
      set { _isEditableInGroup = value; }
    }

    public Type PropertyImageProviderType { get; set; }

    public bool HasResetMenuItem { get; set; }

    /// <summary>
    /// Starts at -1, so an attribute that never sets Order reports -1.
    /// </summary>
    private int _Order = -1;
    private Type _itemType;
    private Type _editorType;
    private Type _typeConverter;
    /// <summary>
    /// Group editing is on by default and is turned off only by setting it to false.
    /// </summary>
    private bool _isEditableInGroup = true;
  }
}
