/*
 * Classifies a category name as a template when it equals one of four built-in names: Template,
 * LeaderTemplates, TableViewsProfiles or DwgViewTemplates.
 */
using Guard;
namespace Galmeria.ModelsRepository.BasicData;

public static class CategoryNameExtensions
{
    public static bool IsTemplate(this CategoryName categoryName)
    {
        ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));

        return categoryName.Equals(BuiltInCategories.Template) ||
            categoryName.Equals(BuiltInCategories.LeaderTemplates) ||
            categoryName.Equals(BuiltInCategories.TableViewsProfiles) ||
            categoryName.Equals(BuiltInCategories.DwgViewTemplates);
    }
}
