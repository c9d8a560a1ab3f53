/*
 * Interface-only attribute that turns a non-null string into a FamilyFacadeId when constructed.
 * GetCustomFamilyFacadeType finds a facade's interface by looking for this attribute.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class CustomFamilyFacadeAttribute : Attribute
{
    public CustomFamilyFacadeAttribute(string facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);

        FacadeId = new(new(facadeId));
    }

    public FamilyFacadeId FacadeId { get; }
}
