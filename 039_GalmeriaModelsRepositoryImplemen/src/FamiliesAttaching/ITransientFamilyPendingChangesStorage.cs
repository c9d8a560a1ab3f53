using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.Products;
using System;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
    /// <summary>
    /// Хранилище ожидающих внесения в модель изменений в транзитном семействе.
    /// </summary>
    public interface ITransientFamilyPendingChangesStorage
    {
        /// <summary>
        /// Применить изменения к модели.
        /// </summary>
        /// <param name="productInstance">Продукт, к которому необходимо применить изменения.</param>
        void ApplyChanges(IProductInstance productInstance);

        /// <summary>
        /// Установить действие над свойством для поля.
        /// </summary>
        /// <typeparam name="T">Тип значения свойства.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <param name="action">Действие над свойством.</param>
        void SetActionForField<T>(DataValueFieldId fieldId, Action<IPropertyInstance<T>> action);

        /// <summary>
        /// Установить метку прикрепленности продукта.
        /// </summary>
        void MarkAttached();
    }
}
