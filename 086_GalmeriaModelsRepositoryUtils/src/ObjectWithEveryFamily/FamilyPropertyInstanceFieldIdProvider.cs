/*
 * Adapts a read-only family composition into a per-family lookup of property values. Each request
 * for a family builds a fresh PropertyInstanceFieldIdsProvider over that family and the shared
 * connection access, and nothing is cached between calls. TryGetValue resolves a family field in
 * two steps: it finds the family by facade id, then looks up the field inside that family's
 * provider. The composition and connection are fixed at construction.
 */
namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.Families;
    using Galmeria.ModelsRepository.Products;

    internal sealed class FamilyPropertyInstanceFieldIdProvider : IFamilyPropertyValuesProvider
    {
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;
        private readonly IReadOnlyFamilyComposition _familyComposition;

        public FamilyPropertyInstanceFieldIdProvider(IReadOnlyFamilyComposition familyComposition, IRepositoryConnectionDataAccess connectionDataAccess)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(familyComposition, nameof(familyComposition));

            _familyComposition = familyComposition;
            _connectionDataAccess = connectionDataAccess;
        }

        /// <summary>
        /// Evaluated lazily through Select, so each enumeration reads the composition's current
        /// families and creates new providers. Facade ids are not deduplicated here.
        /// </summary>
        public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues => _familyComposition.Families.Select(family => new KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>(family.FamilyDescription.FacadeId, new PropertyInstanceFieldIdsProvider(family, _connectionDataAccess)));

        public bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            // Takes the first family with this facade id. A null result is treated as "family
            // absent".
            var family = _familyComposition.FirstOrDefaultFamily(facadeId);

            if (family is null)
            {
                valuesProvider = null;
                return false;
            }

            // A new provider is built on every successful call. Callers that hold one keep their
            // own instance.
            valuesProvider = new PropertyInstanceFieldIdsProvider(family, _connectionDataAccess);
            return true;
        }

        public bool TryGetValue(FamilyFieldIdentifier familyFieldId, [MaybeNullWhen(false)] out object value)
        {
            Guard.ThrowIf.Argument.IsNull(familyFieldId, nameof(familyFieldId));

            // Reuses TryGetValues, so a missing family gives false with a null value before any
            // field lookup. Otherwise the result is the field provider's answer.
            if (!this.TryGetValues(familyFieldId.FacadeId, out var valuesProvider))
            {
                value = null;
                return false;
            }

            return valuesProvider.TryGetValue(familyFieldId.FieldId, out value);
        }

        public bool Contains(FamilyFacadeId facadeId)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            // Checks membership directly on the composition without building any provider.
            return _familyComposition.ContainsFamilies(facadeId);
        }
    }
}
