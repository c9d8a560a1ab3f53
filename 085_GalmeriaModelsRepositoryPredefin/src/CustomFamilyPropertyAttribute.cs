/*
 * Attribute that holds a property id string, rejects null, and exposes the id unchanged as
 * PropertyId.
 */
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public sealed class CustomFamilyPropertyAttribute : Attribute
{
    public string PropertyId { get; }

    public CustomFamilyPropertyAttribute(string propertyId)
    {
        Guard.ThrowIf.Argument.IsNull(propertyId);

        PropertyId = propertyId;
    }
}
