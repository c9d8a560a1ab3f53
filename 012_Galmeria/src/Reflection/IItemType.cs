using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    
    /// <summary>
    /// Собирательный интерфейс для описости типа
    /// </summary>
    public interface IItemType: IItemComposite {

        /// <summary>
        /// Создать экземпляр объекта
        /// </summary>
        /// <returns></returns>
        object CreateInstance();

        /// <summary>
        /// Редактор objectя
        /// </summary>
        object Editor {get; set; }
        /// <summary>
        /// Определяет, является ли указанное lo type типом, переменной экземпляра которого является текущий тип.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsTypeAssignableFrom(Type type);

        /// <summary>
        /// The reflected properties of the type, in reflection order.
        /// </summary>
        List<IItemProperty> ItemPropertes { get; }
        Type Type { get; }
        TypeConverter TypeConverter { set; get; }        
    }
}
