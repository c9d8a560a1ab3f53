using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Расширение для работы с экземпляром <see cref="IRepositoryReadConnection"/>.
/// </summary>
public static class ReadAccessExtensions
{
 #region Methods (1)

    /// <summary>
    /// Пытается получить запись состава продукции для зависимого компонента.
    /// </summary>
    /// <param name="connection">Соединение с репозиторием.</param>
    /// <param name="changedFamilyId">Идентификатор семейства.</param>
    /// <param name="productInstanceComposition">Данные связи продукта с его продукцией в составе.</param>
    /// <param name="objectAccessStrategy">Стратегия доступа к элементу репозитория в случае блокировок.</param>
    public static bool TryGetProductInstanceCompositionOwningFamily(this Connection.IRepositoryReadConnection connection,
        FamilyId changedFamilyId,
        [NotNullWhen(true)] out IReadOnlyProductInstanceComposition? productInstanceComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        // An empty context means the family sits on the product itself. The product, looked up by
        // the model id of the family's data object, then serves as the composition.
        if (changedFamilyId.IsContextEmpty)
        {
            if (connection.TryGetProduct(changedFamilyId.DataObjectId.ModelId, out var product, objectAccessStrategy))
            {
                productInstanceComposition = product;
                return true;
            }

            // The out parameter must be assigned on every path. Default here matches
            // NotNullWhen(true) when the product is not available under the given access strategy.
            productInstanceComposition = default;
            return false;
        }

        // Otherwise the composition is the one owned by the bottom instance of the family's
        // context. The untyped id is used for this lookup.
        return connection.TryGetProductInstanceComposition(changedFamilyId.GetBottomInstanceId().AsUntyped(),
            out productInstanceComposition, objectAccessStrategy);
    }

 #endregion Methods
}
