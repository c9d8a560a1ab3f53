using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// Провайдер, получающий множество первичных ключей семейств для данного продукта или экземпляра продукта.
/// Необходим для загрузки соответствующих записей в свойства объектов, в том числе, для сопоставления.
/// </summary>
public interface IConcurrentFamiliesForMatchingProvider
{
    /// <summary>
    /// Возвращает множество уникальных идентификаторов фасадов семейств для данного продукта.
    /// </summary>
    /// <param name="product">Продукт.</param>
    /// <returns>Множество уникальных идентификаторов семейств.</returns>
    public IEnumerable<FamilyFacadeId> Provide(IReadOnlyProduct product);

    /// <summary>
    /// Возвращает множество уникальных идентификаторов фасадов семейств для данного экземпляра продукта.
    /// </summary>
    /// <param name="readAccess">Объект доступа для чтения к хранилищу.</param>
    /// <param name="productInstance">Экземпляр продукта.</param>
    /// <returns>Множество уникальных идентификаторов семейств.</returns>
    public IEnumerable<FamilyFacadeId> Provide(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance);
}
