/*
 * Lookup schema over family facades: resolves predefined descriptions by interface type or facade
 * id, custom ones by interface type, and maps a facade id back to a Type.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System;
    using DataProvider;
    using Galmeria.Collections.WriteProtected.Constant.List;
    using ObjectsProperties;

    public interface IConcurrentFamilyFacadeSchema
    {
        ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

        IPredefinedFamilyDescription GetPredefinedFamilyDescription(Type ifaceType);

        IPredefinedFamilyDescription GetPredefinedFamilyDescription(FamilyFacadeId facadeId);

        IFamilyFacadeInformationProvider GetCustomFamilyDescription(Type ifaceType);

        FamilyFacadeId GetCustomFamilyDescriptionId(Type ifaceType);

        Type GetTypeByFamilyId(FamilyFacadeId facadeId);

        /// <summary>
        /// Returns a RepositoryObjectId for a predefined description.
        /// </summary>
        RepositoryObjectId GetPredefinedTransientFamilyId(IPredefinedFamilyDescription familyDescription);

        /// <summary>
        /// Returns a constant list of facade ids for a base type.
        /// </summary>
        ConstantList<FamilyFacadeId> GetFacadeIdsByBaseType(Type baseType);
    }
}
