using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    /// <summary>
    /// Реализует определенный интерфейс фасада семейства сервиса работы с моделью.
    /// </summary>
    internal interface IConcurrentFamilyFacadeImplementationGenerator
    {
        /// <summary>
        /// Генерировать фабрику создания фасадов семейства моделей.
        /// </summary>
        /// <param name="familyDescription">Информация о семействе моделей.</param>
        /// <returns>Фабрика создания фасадов семейства моделей.</returns>
        IFamilyFacadeCreator<IFamilyFacadeBase> GenerateFamilyFacadeCreator(IFamilyFacadeInformationProvider familyDescription);
    }
}
