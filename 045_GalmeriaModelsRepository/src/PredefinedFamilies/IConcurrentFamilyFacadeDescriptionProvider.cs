/*
 * Supplies two constant lists: predefined family descriptions and custom family facade information
 * providers.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using Galmeria.Collections.WriteProtected.Constant.List;

    public interface IConcurrentFamilyFacadeDescriptionProvider
    {
        ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

        ConstantList<IFamilyFacadeInformationProvider> CustomFamilyFacadeDescriptions { get; }
    }
}
