/*
 * Compares two graphical layout matcher facades by value; two nulls are equal, one null is not.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewTemplateGraphicalLayoutMatcher facades are equal when all their properties are.
/// </summary>
public static class DwgViewTemplateGraphicalLayoutMatcherEqualityComparer
{
    public static bool Equals(IDwgViewTemplateGraphicalLayoutMatcher? a, IDwgViewTemplateGraphicalLayoutMatcher? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Both the layout id and the serial number must match, so the same layout at another
        // serial number is unequal.
        return object.Equals(a.GraphicalLayoutId, b.GraphicalLayoutId)
            && object.Equals(a.SerialNumberInViewTemplate, b.SerialNumberInViewTemplate);
    }
}
