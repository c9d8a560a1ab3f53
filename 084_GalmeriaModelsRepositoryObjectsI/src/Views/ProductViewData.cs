using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Objects.Implementation.Views
{
    /// <summary>
    /// Типизированный класс для доступа к содержимому объекта репозитория, соответствующего представления продукции.
    /// </summary>
    public class ProductViewData : RepositoryObjectData
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProductViewData"/>.
        /// </summary>
        protected ProductViewData()
        {
            // The cloner type given is the cloner interface itself, so which implementation clones
            // family references depends on how that interface is resolved for the read-only family
            // type.
            Families = NewReferenceCollectionField<IFamily, IReadOnlyFamily, IConcurrentDataPropertyReferenceCloner<IReadOnlyFamily>>(ProductViewDataFieldIds.Families);
        }

        /// <summary>
        /// Получает дескриптор поля-коллекции ссылок на семейства продукции, которыми может описываться данное представление.
        /// </summary>
        public DataReferenceCollectionField<IFamily, IReadOnlyFamily> Families { get; }
    }

}
