/*
 * Tests whether a category name occurs at any level of a hierarchy, using CategoryName's text
 * equality rather than reference identity.
 */
using Guard;
namespace Galmeria.ModelsRepository.BasicData;

public static class CategoryHierarchyExtensions
{
    public static bool HasCategory(this CategoryHierarchy categoryHierarchy, CategoryName categoryName)
    {
        ThrowIf.Argument.IsNull(categoryHierarchy, nameof(categoryHierarchy));
        ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));

        return categoryHierarchy.Hierarchy.Any(h => h.Equals(categoryName));
    }
}
