using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
    /// <summary>
    /// Provides a field setter for a transient family facade; values set through it go into the
    /// given pending-changes storage until ApplyChanges is called.
    /// </summary>
    internal interface ITransientFamilyFacadePropertiesSetterProvider
    {
        /// <summary>
        /// Предоставить сеттер полей для фасада транзитного семейства.
        /// </summary>
        /// <param name="storage">Хранилище установленных значений.</param>
        /// <returns>Сеттер полей для фасада транзитного семейства.</returns>
        ITransientFamilyFacadePropertiesSetter ProvideSetterForFamily(ITransientFamilyPendingChangesStorage storage);
    }
}
