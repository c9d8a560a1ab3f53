using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    /// <summary>
    /// Типизированный класс для доступа к содержимому объекта репозитория, соответствующего экземпляру продукции.
    /// </summary>
    public sealed class ProductInstanceData : RepositoryObjectData
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProductInstanceData"/>.
        /// </summary>
        public ProductInstanceData()
        {
            // Declaring Product through the reference factory puts it in the ReferenceFields list
            // of this object.
            Product = NewReferenceField<IProduct, IReadOnlyProduct, IConcurrentDataPropertyReferenceCloner<IReadOnlyProduct>>(ProductInstanceDataFieldIds.Product);
            // TransientFamilies is not added to any field list of this object; only the returned
            // descriptor keeps its id.
            TransientFamilies = NewTransientReferenceCollectionField<IFamily, IReadOnlyFamily>(ProductInstanceDataFieldIds.TransientFamilies);
        }

        /// <summary>
        /// Производит получение дескриптора ссылки на продукцию для этого экземпляра.
        /// </summary>
        public DataReferenceField<IProduct, IReadOnlyProduct> Product { get; }

        /// <summary>
        /// Производит получение дескриптора кэширующего поля-коллекции ссылок на семейства продукции, классифицирующие данный экземпляр.
        /// </summary>
        public TransientReferenceCollectionField<IFamily, IReadOnlyFamily> TransientFamilies { get; }
    }
}
