/*
 * Creates transient property setters for the facade type TFacade. Each call to
 * ProvideSetterForFamily returns a new setter bound to the given pending changes storage, and all
 * of these setters share the one field id provider passed in at construction.
 */
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Galmeria.ModelsRepository.Services;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
    internal sealed class TransientFamilyFacadePropertiesSetterProvider<TFacade> : ITransientFamilyFacadePropertiesSetterProvider where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        private readonly IConcurrentFamilyFacadeFieldIdProvider _familyFacadeFieldIdProvider;

        public TransientFamilyFacadePropertiesSetterProvider(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
            _familyFacadeFieldIdProvider = familyFacadeFieldIdProvider;
        }

        public ITransientFamilyFacadePropertiesSetter ProvideSetterForFamily(ITransientFamilyPendingChangesStorage storage)
        {
            Guard.ThrowIf.Argument.IsNull(storage, nameof(storage));
            // Nothing is cached: each storage gets its own setter, so changes queued through it go
            // only into that storage.
            return new TransientFamilyFacadeDelayedPropertiesSetter<TFacade>(_familyFacadeFieldIdProvider, storage);
        }
    }
}
