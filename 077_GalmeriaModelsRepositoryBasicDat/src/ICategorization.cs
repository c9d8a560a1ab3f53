/*
 * Declares the Categorization predefined family, which holds a product kind and a catalog string
 * and is compared by CategorizationEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{187ADD8D-22B5-4FAD-96AF-4DEB4B5DDB8A}", "Categorization")]
[FacadeComparer(typeof(CategorizationEqualityComparer))]
public interface ICategorization : IPredefinedFamilyFacade, ISingleFamilyFacade
{
    [FamilyProperty(nameof(ProductKind), ParameterName = "ProductKind", GroupName = "Categorization",
        LockState = LockState.None)]
    ProductKind ProductKind { get; }

    /// <summary>
    /// Both properties use LockState.None. The catalog's clarification is taken from the
    /// CategoryHierarchyCatalogClarification property.
    /// </summary>
    [FamilyProperty(nameof(Catalog), ParameterName = "Catalog", GroupName = "Categorization",
        LockState = LockState.None, ClarificationProperty = "CategoryHierarchyCatalogClarification")]
    string Catalog { get; }
}
