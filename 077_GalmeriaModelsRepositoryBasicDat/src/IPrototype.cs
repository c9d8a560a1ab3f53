using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using System;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Prototype object for element loading
    /// </summary>
    [PredefinedFamily("{114FADBE-0ECA-4CE3-A3E8-5F4C1D4F4265}", "Prototype")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Internal)]
    [FacadeComparer(typeof(PrototypeEqualityComparer))]
    public interface IPrototype : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Element Loading Count
        /// </summary>
        [FamilyProperty("Count", "InstancesCount", "Prototype")]
        UInt32 InstancesCount { get; }
    }
}
