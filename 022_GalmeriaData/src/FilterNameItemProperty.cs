using System;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
  /// <summary>
  /// A fixed "Name" string property that holds the filter name in the item itself.
  /// </summary>
  class FilterNameItemProperty : Item, IItemProperty
  {
    /// <summary>
    /// Starts as null until a value is set.
    /// </summary>
    private string _value;

    public FilterNameItemProperty()
    {
    }

    #region IItemProperty Members

    /// <summary>
    /// Свойство необходимости пункта меню Сбросить значение
    /// </summary>
    public bool HasResetMenuItem { get; set; }

    /// <summary>
    /// Имя свойства
    /// </summary>
    public string PropertyName
    {
      get { return Name; }
    }

    /// <summary>
    /// Имя элемента
    /// </summary>
    public override string Name
    {
      // Name and Text are fixed, and their setters are ignored.
      get { return "Name"; }
      set {  }
    }

    /// <summary>
    /// Текст
    /// </summary>
    public override string Text
    {
      get { return "Имя"; }
      set {  }
    }

    /// <summary>
    /// Создать экземпляр объекта
    /// </summary>
    /// <returns></returns>
    public object CreateInstance()
    {
      return null;
    }

    /// <summary>
    /// Компонент, предоставляющий значение свойства
    /// на время редактирования в ячейке редактора свойств 
    /// </summary>
    public object Editor
    {
      get { return null; }
    }

    /// <summary>
    /// Тип компонента
    /// </summary>
    public Type EditorType { get; set; }

    /// <summary>
    /// Возвращает тип свойства
    /// </summary>
    /// <returns></returns>
    public Type GetPropertyType()
    {
      return typeof(string);
    }

    /// <summary>
    /// Возвращает значение свойства
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public object GetPropertyValue(object obj)
    {
      return _value;
    }

    /// <summary>
    /// Возвращает значение свойства для привязки
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public object GetValue(IItemObject owner)
    {
      return _value;
    }

    /// <summary>
    /// Устанавливает значение свойства для привязки
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="value"></param>
    public void SetValue(IItemObject owner, object value)
    {
      // A null value throws a NullReferenceException when ToString is called.
      _value = value.ToString();
    }

    public Type PropertyType
    {
      get { return typeof(string); }
    }
        
    public void SetPropertyValue(object obj, object value)
    {
      // Stores the value as a string; null throws the same way as in SetValue.
      _value = value.ToString();
    }


    /// <summary>
    /// Провайдер картинки, свойства
    /// </summary>
    public IPropertyImageProvider PropertyImageProvider
    {
      get
      {
        return null;
      }
    }
    #endregion

    /// <summary>
    /// Конвертер для свойства
    /// </summary>
    public TypeConverter TypeConverter
    {
      // A new StringConverter is created on each read, and the setter is ignored.
      get { return new StringConverter(); }
      set {  }
    }

    #region ICustomAttributeProvider Members

    /// <summary>
    /// Возвращает массив атрибутов указанного типа, определенных для этого свойства
    /// </summary>
    /// <param name="attributeType">Тип атрибута</param>
    /// <param name="inherit">
    /// Истинно, если искать по дереву наследования свойства, иначе — ложно</param>
    /// <returns>Массив атрибутов</returns>
    public object[] GetCustomAttributes(Type attributeType, bool inherit)
    {
      // This property reports no attributes.
      return new object[0];
    }

    /// <summary>
    /// Возвращает массив всех атрибутов, определенных для этого свойства
    /// </summary>
    /// <param name="inherit">
    /// Истинно, если искать по дереву наследования свойства, иначе — ложно
    /// </param>
    /// <returns>Массив атрибутов</returns>
    public object[] GetCustomAttributes(bool inherit)
    {
      return new object[0];
    }

    /// <summary>
    /// Доступно только для чтения
    /// </summary>
    public bool IsReadOnly
    {
      // Always editable and visible; the setters are ignored.
      get { return false; }
      set { }
    }

    /// <summary>
    /// Свойство видно
    /// </summary>
    public bool Visible
    {
      get { return true; }
      set { }
    }

    /// <summary>
    /// Динамическое свойство - нужно чтобы динамически обновлялось имя у объекта-родителя
    /// </summary>
    public bool DynamicPropertyText
    {
      // The dynamic flags are always off, and their setters are ignored.
      get { return false; }
      set { }
    }

    /// <summary>
    /// Динамическое свойство  - нужно для динамической смены категории у объекта
    ///  через грибок 
    /// </summary>
    public bool DynamicPropertyCategory
    {
      get { return false; }
      set { }
    }

    /// <summary>
    /// Свойство изменяющее категорию
    /// </summary>
    public string DynamicCategoryProp
    {
      get { return string.Empty; }
      set { }
    }

    /// <summary>
    /// Динамическое свойство доступное только для чтения
    /// </summary>
    public bool DynamicReadOnly { get; set; }


    /// <summary>
    /// Свойство, в зависимости от которого устанавливается
    /// доступность свойства на чтение
    /// </summary>
    public string DynamicReadOnlyProp { get; set; }

    #endregion

    #region"Свойства редактирования свойства "

    /// <summary>
    /// Свойство является доступным для редактирования в группе объектов
    /// </summary>
    public bool IsEditableInGroup
    {
      // Always editable in a group of objects; the setter is ignored.
      get { return true; }
      set { }
    }

    #endregion

    /// <summary>
    /// Наименование категории
    /// </summary>
    public override string Category
    {
      get
      {
        // The category is fixed; the setter is ignored.
        return "Имя фильтра";
      }
      set { }
    }
  }

}
