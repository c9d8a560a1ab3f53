using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    /// <summary>
    /// Типизированный класс для доступа к содержимому объекта репозитория, соответствующего продукции.
    /// </summary>
    public sealed class ProductData : RepositoryObjectData
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProductData"/>.
        /// </summary>
        public ProductData()
        {
            // These three string fields and the bool below are registered only for the field lists
            // and are not exposed as properties.
            NewValueField<string>(ProductDataFieldIds.ProductName);
            NewValueField<string>(ProductDataFieldIds.ProductCode);
            NewValueField<string>(ProductDataFieldIds.Manufacturer);
            NewValueField<bool>(ProductDataFieldIds.ExclusiveProduct);
            // Each of these collection fields uses its own id, since a repeated id would make
            // RepositoryObjectData throw while this constructor runs.
            ProductInstances = NewReferenceCollectionField<IProductInstance, IReadOnlyProductInstance, IConcurrentDataPropertyReferenceCloner<IReadOnlyProductInstance>>(ProductDataFieldIds.ProductInstances);
            Families = NewReferenceCollectionField<IFamily, IReadOnlyFamily, IConcurrentDataPropertyReferenceCloner<IReadOnlyFamily>>(ProductDataFieldIds.Families);
            // The property is named ModelViews while its field id is Views; code looking up the
            // field by id must use the id, not the property name.
            ModelViews = NewReferenceCollectionField<IProductView, IReadOnlyProductView, IConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>>(ProductDataFieldIds.Views);
        }

        /// <summary>
        /// Получает дескриптор поля-коллекции ссылок на корневые экземпляры продукции.
        /// </summary>
        public DataReferenceCollectionField<IProductInstance, IReadOnlyProductInstance> ProductInstances { get; }

        /// <summary>
        /// Получает дескриптор поля-коллекции ссылок на семейства продукции.
        /// </summary>
        public DataReferenceCollectionField<IFamily, IReadOnlyFamily> Families { get; }

        /// <summary>
        /// Получает дескриптор поля-коллекции ссылок на представления для отображения экземпляров данной продукции.
        /// </summary>
        public DataReferenceCollectionField<IProductView, IReadOnlyProductView> ModelViews { get; }
    }
}
