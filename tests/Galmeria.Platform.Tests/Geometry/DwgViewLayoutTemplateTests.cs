/*
 * Checks that view design templates compare and hash by content. A template is built from a
 * product id through a chain of matcher, instance filter and family filter. The family filter's
 * property list is compared as an unordered collection: reordering it keeps a match, while
 * dropping a property does not.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.DwgViewLayoutTemplate;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Platform.Tests.Geometry;

public class DwgViewLayoutTemplateTests
{
    private static readonly FamilyFacadeId Facade = new(Guid.Parse("6F1C3D1B-7C55-4B8E-9E2A-1B2C3D4E5F60"));

    /// <summary>
    /// Property filters differ only by field id; each has an empty condition list and the plain
    /// "{0}" format.
    /// </summary>
    private static DwgViewTemplatePropertyFilter Property(string id) =>
        new(null, new DataValueFieldId(id), "{0}", ConstantList<DwgViewTemplatePropertyFilterCondition>.Empty);

    private static ViewDesignTemplate Template(params DwgViewTemplatePropertyFilter[] properties)
    {
        var familyFilter = new DwgViewTemplateFamilyFilter(null, Facade, FilterByFamilyCondition.Contains, ConstantList.CreateBuilder<DwgViewTemplatePropertyFilter>(properties).MoveToConstant());
        var instanceFilter = new DwgViewTemplateInstanceFilter(null, "Pipes", ConstantList.Create(familyFilter));
        var matcher = new DwgViewTemplateGraphicalLayoutMatcher(null, null, "Plan", GraphicalLayoutKind.Linear, ConstantList.Create(instanceFilter));
        var productId = new ProductId(new RepositoryObjectId(new ModelId(Guid.Empty), new ModelObjectId(Guid.Parse("0B5A0C6E-2D8F-4B1A-8C3E-7F9A1B2C3D4E"))));
        return new ViewDesignTemplate(productId, "Template", ConstantList.Create(matcher));
    }

    [Fact]
    public void TemplateIsMatchedByItsContent()
    {
        var templates = new HashSet<ViewDesignTemplate> { Template(Property("Diameter"), Property("Length")) };

        // The family filter's properties count in any order, and hash alike.
        Assert.Contains(Template(Property("Length"), Property("Diameter")), templates);
        // Dropping Length changes the content, so no stored template matches.
        Assert.DoesNotContain(Template(Property("Diameter")), templates);
    }
}
