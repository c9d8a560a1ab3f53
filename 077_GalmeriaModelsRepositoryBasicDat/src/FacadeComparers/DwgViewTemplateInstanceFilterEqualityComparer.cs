/*
 * Decides whether two instance-filter facades match. Identity and null checks come first, then the
 * matcher id and the serial number inside that matcher are compared with the static object.Equals.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewTemplateInstanceFilter facades are equal when all their properties are.
/// </summary>
public static class DwgViewTemplateInstanceFilterEqualityComparer
{
    public static bool Equals(IDwgViewTemplateInstanceFilter? a, IDwgViewTemplateInstanceFilter? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Qualifying as object.Equals keeps each call off this class's own Equals overload.
        return object.Equals(a.GraphicalLayoutMatcherId, b.GraphicalLayoutMatcherId)
            && object.Equals(a.SerialNumberInGraphicalLayoutMatcher, b.SerialNumberInGraphicalLayoutMatcher);
    }
}
