namespace Galmeria.Reflection {
    /// <summary>
    /// Интерфейс для свойства-объекта типа IItemProperty
    /// </summary>
    public interface IItemPropertyReference: IItemProperty {
        /// <summary>
        /// Вернуть тип объекта, который содержит свойство
        /// </summary>
        IItemType ReferenceType { get; }
    }
}
