/*
 * Interface-only attribute that stores the FamilyAccessibility value it is given, without further
 * checks.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class FamilyWithLimitedAccessAttribute : Attribute
{
    public FamilyAccessibility Accessibility { get; }

    public FamilyWithLimitedAccessAttribute(FamilyAccessibility accessibility) => Accessibility = accessibility;
}
