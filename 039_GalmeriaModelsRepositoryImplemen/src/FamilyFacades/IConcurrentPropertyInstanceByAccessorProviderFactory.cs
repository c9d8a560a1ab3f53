using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Creates the accessor-based property instance provider of a predefined family.
/// </summary>
public interface IConcurrentPropertyInstanceByAccessorProviderFactory
{
    IPropertyInstanceByAccessorProvider<TFacade> Create<TFacade>(IPredefinedFamily family, ISet<DataFieldId>? editableFields)
        where TFacade : IPredefinedFamilyFacade;
}
