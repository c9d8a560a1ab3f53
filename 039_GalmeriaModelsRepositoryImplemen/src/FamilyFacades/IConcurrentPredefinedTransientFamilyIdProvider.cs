using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    /// <summary>
    /// Потокобезопасный провайдер идентификации транзитных семейств на основе предопределенных.
    /// </summary>
    internal interface IConcurrentPredefinedTransientFamilyIdProvider : IConcurrentTransientFamilyIdentificationService
    {
        /// <summary>
        /// Гипотетический идентификатор объекта на основе предопределенного описания семейства.
        /// </summary>
        /// <param name="familyDescription">Описание семейства.</param>
        /// <returns>Гипотетический идентификатор объекта.</returns>
        RepositoryObjectId GetObjectId(IPredefinedFamilyDescription familyDescription);

        /// <summary>
        /// Получить идентификатор модели.
        /// </summary>
        /// <returns>Идентификатор модели.</returns>
        ModelId GetModelId();
    }
}
