/*
 * Builds facades for a family using creators keyed by facade id, which are taken once from the
 * injected provider. TryCreateFamilyFacade reports failure with a null facade in two cases: when
 * no creator exists for the family's id, and when the created object is not a T.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadesCreator : IConcurrentFamilyFacadesCreator
{
    private readonly ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> _predefinedFamiliesCreators;

    public ConcurrentFamilyFacadesCreator(
        IConcurrentFamilyFacadeCreatorsProvider familyFacadeCreatorsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeCreatorsProvider);
        _predefinedFamiliesCreators = familyFacadeCreatorsProvider.FamilyFacadeCreators;
    }

    public bool TryCreateFamilyFacade<T>(IReadOnlyFamily family, [MaybeNullWhen(false)] out T facade) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(family);

        // The creator is chosen by the family's own facade id; the facade it builds must also be a T.
        if (_predefinedFamiliesCreators.TryGetValue(family.FamilyDescription.FacadeId, out var creator) &&
            creator.CreateInstance(family) is T typedFacade)
        {
            facade = typedFacade;
            return true;
        }

        // Reached also when a creator ran but produced something other than a T; that instance is
        // dropped.
        facade = null;
        return false;
    }
}
