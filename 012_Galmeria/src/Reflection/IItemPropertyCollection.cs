using System.Collections;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    
    /// <summary>
    /// Описывает свойство коллекции, как объект IList
    /// </summary>
    public interface IItemPropertyCollection {
        /// <summary>
        /// Вернуть тип объекта, который содержит коллекция.
        /// Если коллекция сделана с применением IItemCollection объекта,
        /// то такой тип вернуть нельзя, так как IItemCollection не средствами рефлексии
        /// </summary>
        IItemType ReferenceType { get; }
    }
}
