namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Keeps the predefined family creators keyed by FacadeId, taken as supplied by the creators
/// provider.
/// </summary>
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
}
