/*
 * Description that is also facade information, adding an indexed list of predefined property
 * descriptions.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System.Collections.Generic;
    using Families;
    using ObjectsProperties;

    public interface IPredefinedFamilyDescription : IFamilyDescription, IFamilyFacadeInformationProvider
    {
        IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties { get; }
    }
}
