/*
 * Indexes the predefined and custom family facade descriptions it receives at construction into
 * lookups by facade id, by interface type, and by every interface a facade type implements. It
 * also fills an id-to-type map. All of these are built in the constructor and only read
 * afterwards. Lookups by interface type throw KeyNotFoundException with a message when nothing
 * matches. An unknown id gets a fallback instead: GetPredefinedFamilyDescription returns an
 * UnknownFamilyDescription placeholder, and GetTypeByFamilyId returns the type registered for the
 * user-defined custom facade id. Transient object ids for predefined descriptions come from the
 * injected provider.
 */
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadeSchema : IConcurrentFamilyFacadeSchema
{
    #region Data

    private readonly IConcurrentPredefinedTransientFamilyIdProvider _predefinedTransientFamilyIdProvider;
    /// <summary>
    /// Maps each facade interface type, and each interface it implements, to the ids of every
    /// facade registered under it. It is built once by CreateFamilyIdsByBaseType.
    /// </summary>
    private readonly ConstantDictionary<Type, ConstantList<FamilyFacadeId>> _familyIdsByBaseType;
    /// <summary>
    /// Written only by FillTypeByFamilyId during construction. Later calls only read it.
    /// </summary>
    private readonly Dictionary<FamilyFacadeId, Type> _typeByFamilyId = new();

    #endregion

    #region Data Access

    public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

    internal ConstantList<IFamilyFacadeInformationProvider> CustomFamilyDescriptions { get; }

    private ConstantDictionary<FamilyFacadeId, IPredefinedFamilyDescription> FamilyFacadeDescriptionsById { get; }

    private ConstantDictionary<Type, IPredefinedFamilyDescription> FamilyFacadeDescriptionsByIfaceType { get; }

    private ConstantDictionary<Type, IFamilyFacadeInformationProvider> CustomFamilyInformationByIfaceType { get; }

    #endregion

    #region Construction

    public ConcurrentFamilyFacadeSchema(
        IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider,
        IConcurrentPredefinedTransientFamilyIdProvider predefinedTransientFamilyIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedTransientFamilyIdProvider);
        Guard.ThrowIf.Argument.IsNull(familyFacadeDescriptionProvider);
        PredefinedFamilyDescriptions = familyFacadeDescriptionProvider.PredefinedFamilyDescriptions;
        // Serves GetPredefinedFamilyDescription(FamilyFacadeId), keyed by each description's
        // FacadeId.
        FamilyFacadeDescriptionsById = PredefinedFamilyDescriptions.ToConstantDictionary(x => x.FacadeId);
        FamilyFacadeDescriptionsByIfaceType = PredefinedFamilyDescriptions.ToConstantDictionary(x => x.IfaceType);
        CustomFamilyDescriptions = familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions;
        CustomFamilyInformationByIfaceType = familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions.ToConstantDictionary(x => x.IfaceType);
        _predefinedTransientFamilyIdProvider = predefinedTransientFamilyIdProvider;
        _familyIdsByBaseType = CreateFamilyIdsByBaseType(familyFacadeDescriptionProvider);
        // Dictionary.Add throws ArgumentException on a repeated key, so construction fails if a
        // facade id appears twice anywhere in the predefined and custom lists combined.
        FillTypeByFamilyId(familyFacadeDescriptionProvider);
    }

    #endregion

    #region Operations

    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType);
        return FamilyFacadeDescriptionsByIfaceType.TryGetValue(ifaceType, out var result)
            ? result
            : throw new KeyNotFoundException(
                $"There is no entry of family description with {nameof(ifaceType)} = {ifaceType} in {nameof(PredefinedFamilyDescriptions)}");
    }

    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        // An unregistered id does not throw; the caller gets a placeholder that carries the
        // requested id.
        return FamilyFacadeDescriptionsById.TryGetValue(facadeId, out var result) ? result : new UnknownFamilyDescription(facadeId);
    }

    public IFamilyFacadeInformationProvider GetCustomFamilyDescription(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType);
        return CustomFamilyInformationByIfaceType.TryGetValue(ifaceType, out var result)
            ? result
            : throw new KeyNotFoundException(
                $"There is no entry of family description with {nameof(ifaceType)} = {ifaceType} in {nameof(CustomFamilyDescriptions)}");
    }

    public FamilyFacadeId GetCustomFamilyDescriptionId(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType);
        // Unlike GetCustomFamilyDescription, this goes through the indexer directly, so a missing
        // type gets no descriptive message.
        return CustomFamilyInformationByIfaceType[ifaceType].FacadeId;
    }

    public Type GetTypeByFamilyId(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        // The fallback reads the entry for IUserDefinedCustomFamilyFacade.FacadeId with the
        // Dictionary indexer, which throws KeyNotFoundException if that id was not among the
        // registered descriptions.
        return _typeByFamilyId.TryGetValue(facadeId, out var result) ? result : _typeByFamilyId[IUserDefinedCustomFamilyFacade.FacadeId];
    }

    public ConstantList<FamilyFacadeId> GetFacadeIdsByBaseType(Type baseType)
    {
        Guard.ThrowIf.Argument.IsNull(baseType);
        // A type that no facade implements yields an empty list rather than null.
        return _familyIdsByBaseType.TryGetValue(baseType, out var result) ? result : ConstantList<FamilyFacadeId>.Empty;
    }

    public RepositoryObjectId GetPredefinedTransientFamilyId(IPredefinedFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        return _predefinedTransientFamilyIdProvider.GetObjectId(familyDescription);
    }

    #endregion

    #region Utility methods

    private static ConstantDictionary<Type, ConstantList<FamilyFacadeId>> CreateFamilyIdsByBaseType(
        IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider)
    {
        var dictionary = new Dictionary<Type, ConstantList<FamilyFacadeId>.Builder>();
        // Predefined descriptions are viewed as IFamilyFacadeInformationProvider so both kinds
        // share one fill routine. They are filled first, so in each list predefined ids come
        // before custom ones.
        FillFamilyIdsByBaseType(dictionary, familyFacadeDescriptionProvider.PredefinedFamilyDescriptions.AsReadOnly().ToReadOnly<IFamilyFacadeInformationProvider>());
        FillFamilyIdsByBaseType(dictionary, familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions);
        // Each builder is turned into a ConstantList once all ids have been added.
        return dictionary.ToConstantDictionary(item => item.Key, item => item.Value.MoveToConstant());
    }

    private static void FillFamilyIdsByBaseType(
        Dictionary<Type, ConstantList<FamilyFacadeId>.Builder> dictionary,
        ReadOnlyList<IFamilyFacadeInformationProvider> facadeInformationProviders)
    {
        foreach(var informationProvider in facadeInformationProviders)
        {
            // The id is recorded under the facade's own interface type. If several providers share
            // that type, their ids accumulate in the same list.
            dictionary.GetOrAdd(informationProvider.IfaceType, () => ConstantList.CreateBuilder<FamilyFacadeId>()).Add(informationProvider.FacadeId);
            // GetInterfaces returns inherited interfaces too. For example, if facade interface IA
            // extends IB, and IB extends IC, the id lands under IA, IB and IC.
            foreach(var baseType in informationProvider.IfaceType.GetInterfaces())
            {
                dictionary.GetOrAdd(baseType, () => ConstantList.CreateBuilder<FamilyFacadeId>()).Add(informationProvider.FacadeId);
            }
        }
    }

    private void FillTypeByFamilyId(IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider)
    {
        foreach (var predefinedTypedFacadeInformation in familyFacadeDescriptionProvider.PredefinedFamilyDescriptions)
        {
            // Predefined ids map to the description's FamilyType, while custom ids below map to
            // their IfaceType.
            _typeByFamilyId.Add(predefinedTypedFacadeInformation.FacadeId, predefinedTypedFacadeInformation.FamilyType);
        }

        foreach (var facadeInformationProvider in familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions)
        {
            _typeByFamilyId.Add(facadeInformationProvider.FacadeId, facadeInformationProvider.IfaceType);
        }
    }

    #endregion
}
