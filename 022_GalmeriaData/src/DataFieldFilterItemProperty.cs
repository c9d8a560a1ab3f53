using System;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;

namespace Galmeria.Data
{
  /// <summary>
  /// Shows one column filter as an editable property. Values are read and written through the
  /// filter, not through a target object.
  /// </summary>
  class DataFieldFilterItemProperty : ItemComposite, IItemProperty
  {
    #region Конструктор
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="filterProp"></param>
    public DataFieldFilterItemProperty(DataFieldFilter filterProp)
    {
      _fp = filterProp;
      Text = _fp.Text;
      Name = _fp.Name;
    }

    #endregion

    private DataFieldFilter _fp;
    /// <summary>
    /// Фильтр по колонке таблицы
    /// </summary>
    public DataFieldFilter FilterProp
    {
      get { return _fp; }
    }


    #region IItemProperty Members
    
    /// <summary>
    /// Провайдер картинки, свойства
    /// </summary>
    public IPropertyImageProvider PropertyImageProvider
    {
      get
      {
        // No image is supplied.
        return null;
      }
    }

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
    /// Создать экземпляр объекта
    /// </summary>
    /// <returns></returns>
    public object CreateInstance()
    {
      // Returns null because this item does not create objects.
      return null;
    }
       

    /// <summary>
    /// Компонент, предоставляющий значение свойства
    /// на время редактирования в ячейке редактора свойств 
    /// </summary>
    public object Editor
    {
      get
      {
        return _fp.GetEditor();
      }
    }

    /// <summary>
    /// Возвращает тип свойства
    /// </summary>
    /// <returns></returns>
    public Type GetPropertyType()
    {
      return _fp.GetPropertyType();
    }

    /// <summary>
    /// Возвращает значение свойства
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public object GetPropertyValue(object obj)
    {
      return null;
    }

    /// <summary>
    /// Возвращает значение свойства для привязки
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public object GetValue(IItemObject owner)
    {
      return _fp.Value;
    }
   


    /// <summary>
    /// Устанавливает значение свойства для привязки
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="value"></param>
    public void SetValue(IItemObject owner, object value)
    {
      _fp.Value = value;
    }

    public Type PropertyType
    {
      get { return _fp.GetPropertyType(); }
    }

    
    /// <summary>
    /// Does nothing; values are set through SetValue.
    /// </summary>
    public void SetPropertyValue(object obj, object value)
    {
      
    }

    public TypeConverter TypeConverter
    {
      get { return _fp.GetConverter();}
      // The setter does nothing; the converter always comes from the filter.
      set { }
    }

    #endregion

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
      return  new object[0];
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
      get { return false; }
      // Always editable; the setter is ignored.
      set {  }
    }

    /// <summary>
    /// Свойство видно
    /// </summary>
    public bool Visible
    {
      // Always visible; the setter is ignored.
      get { return true; }
      set {  }
    }

    /// <summary>
    /// Динамическое свойство - нужно чтобы динамически обновлялось имя у объекта-родителя
    /// </summary>
    public bool DynamicPropertyText
    {
      // The dynamic flags are always off, and their setters are ignored.
      get { return false; }
      set {  }
    }

    /// <summary>
    /// Динамическое свойство  - нужно для динамической смены категории у объекта
    ///  через грибок 
    /// </summary>
    public bool DynamicPropertyCategory
    {
      get { return false; }
      set {  }
    }

    /// <summary>
    /// Свойство изменяющее категорию
    /// </summary>
    public string DynamicCategoryProp
    {
      get { return string.Empty; }
      set {  }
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
      set {  }
    }

    public Type EditorType { get; set; }

    #endregion

    /// <summary>
    /// Наименование категории
    /// </summary>
    public override string Category
    {
      get
      {
        return "Фильтр";
      }
      // The category is fixed; the setter is ignored.
      set { }
    }
  }
}
