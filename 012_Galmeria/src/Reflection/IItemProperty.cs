/*
 * Describes one reflected property of an item: how its value is read and written, its type,
 * converter, editor and custom attributes, and flags that control how the property grid shows it,
 * including read-only, visible, group editing and a reset menu item. Some flags come with the name
 * of another property that supplies their value.
 */
using System;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    
    /// <summary>
    /// Описывает свойство объекта
    /// </summary>
    public interface IItemProperty: IItem {
        
        /// <summary>
        /// Создать экземпляр объекта
        /// </summary>
        /// <returns></returns>
        object CreateInstance();
        
        object Editor { get; }
        
        Type GetPropertyType();
        /// <summary>
        /// GetPropertyValue and SetPropertyValue take a plain object, while GetValue and SetValue
        /// take the IItemObject wrapper.
        /// </summary>
        object GetPropertyValue(object obj);
        object GetValue(IItemObject owner);
        void SetValue(IItemObject owner, object value);
        Type PropertyType { get; }
        void SetPropertyValue(object obj, object value);
        TypeConverter TypeConverter { get; set; }
        object[] GetCustomAttributes(Type attributeType, bool inherit);
        object[] GetCustomAttributes(bool inherit);

        bool IsReadOnly { get; set; }
        bool Visible { get; set; }

        /// <summary>
        /// Динамическое обновление текста из свойства текстовой проперти
        /// </summary>
        bool DynamicPropertyText { get; set; }
        /// <summary>
        /// Динамическое обновление категории из свойства текстовой проперти
        /// </summary>
        bool DynamicPropertyCategory { get; set; }
        /// <summary>
        /// Pairs with DynamicPropertyCategory as the name of the property that supplies the
        /// category.
        /// </summary>
        string DynamicCategoryProp { get; set; }
        bool DynamicReadOnly { get; set; }
        /// <summary>
        /// Pairs with DynamicReadOnly as the name of the property that supplies the read-only
        /// state.
        /// </summary>
        string DynamicReadOnlyProp { get; set; }
        bool IsEditableInGroup { get; set; }
        Type EditorType { set; get; }
        IPropertyImageProvider PropertyImageProvider { get; }
        string PropertyName { get; }
        bool HasResetMenuItem { get; set; }        
    }
}
