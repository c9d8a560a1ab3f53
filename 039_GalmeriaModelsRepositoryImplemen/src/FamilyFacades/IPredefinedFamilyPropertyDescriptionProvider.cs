using System.Reflection;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Describes one facade property of a predefined family.
/// </summary>
internal interface IPredefinedFamilyPropertyDescriptionProvider
{
    IPredefinedFamilyPropertyDescription GetDescription(IFamilyDescription familyDescription, PropertyInfo property);
}
