using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    /// <summary>
    /// Потокобезопасный провайдер фабрик производящих создание фасадов семейств.
    /// </summary>
    internal interface IConcurrentFamilyFacadeCreatorsProvider
    {
        /// <summary>
        /// Фабрики фасадов семейств сервиса.
        /// </summary>
        ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> FamilyFacadeCreators { get; }
    }
}
