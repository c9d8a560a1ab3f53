/*
 * Creates attach and detach processing contexts for a product instance. Both factory methods carry
 * the same constraints: the facade must be a class that is single and predefined.
 */
namespace Galmeria.ModelsRepository.FamiliesAttaching
{
    using System.Diagnostics.CodeAnalysis;
    using DataProvider;
    using PredefinedFamilies;

    public interface IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
    {
        IAttachFamilyProcessingContext<TFamily> CreateAttachFamilyProcessing<TFamily>(ProductInstanceId productInstanceId)
            where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade;

        /// <summary>
        /// Mirrors the attach method but returns an IDetachFamilyProcessingContext.
        /// </summary>
        IDetachFamilyProcessingContext<TFamily> CreateDetachFamilyProcessing<TFamily>(ProductInstanceId productInstanceId)
            where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade;
    }
}
