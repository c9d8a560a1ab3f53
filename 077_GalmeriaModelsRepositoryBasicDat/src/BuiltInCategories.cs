/*
 * Declares the fixed set of category names that the other types compare against. Each name is
 * built once from a resource string when the class is first initialized. CategoryName equality
 * compares the Name text, so any CategoryName built from the same text equals one of these fields.
 */
using Galmeria.ModelsRepository.BasicData.Resources;


namespace Galmeria.ModelsRepository.BasicData;

public static class BuiltInCategories
{
    public static readonly CategoryName TrashCan = new(Strings.TrashCan);
    public static readonly CategoryName Components = new(Strings.Components);

    /// <summary>
    /// CategoryNameExtensions.IsTemplate treats this name, LeaderTemplates, TableViewsProfiles and
    /// DwgViewTemplates as templates.
    /// </summary>
    public static readonly CategoryName Template = new(Strings.Template);
    public static readonly CategoryName Designed = new(Strings.DesignedComponents);
    public static readonly CategoryName Cataloged = new(Strings.CatalogedComponents);
    public static readonly CategoryName ImportedFromIFC = new(Strings.ImportedComponents);
    public static readonly CategoryName IfcModelAggregatingProducts = new(Strings.IFCModelAggregatingProducts);
    public static readonly CategoryName Graphics = new(Strings.Graphics);
    public static readonly CategoryName StaticGraphic = new(Strings.StaticGraphic);
    public static readonly CategoryName ParametricGraphic = new(Strings.ParametricGraphic);
    public static readonly CategoryName Systems = new(Strings.Systems);
    public static readonly CategoryName Repeater = new(Strings.Repeater);
    public static readonly CategoryName BuildingLevelRoom = new(Strings.BuildingLevelRoom);
    public static readonly CategoryName ConnectionPoints = new(Strings.ConnectionPoints);

    public static readonly CategoryName Products = new(Strings.Products);
    public static readonly CategoryName TableViewsProfiles = new(Strings.TableViewsProfiles);
    public static readonly CategoryName LeaderTemplates = new(Strings.LeaderTemplates);
    public static readonly CategoryName DwgViewTemplates = new(Strings.DwgViewTemplates);
    public static readonly CategoryName DwgViewTemplateGraphicalLayout = new(Strings.DwgViewTemplateGraphicalLayout);

    /// <summary>
    /// CategoryHierarchy flags a hierarchy as hidden when this name appears at any of its levels.
    /// </summary>
    public static readonly CategoryName Hidden = new(Strings.Hidden);
}
