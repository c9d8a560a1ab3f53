using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Either a product instance or a family of one; exactly one of the two ids is set.
/// </summary>
public readonly record struct ProductInstanceOrFamilyId
{
    public ProductInstanceOrFamilyId(ProductInstanceId productInstanceId) => ProductInstanceId = productInstanceId;

    public ProductInstanceOrFamilyId(FamilyId familyId) => FamilyId = familyId;

    public ProductInstanceId? ProductInstanceId { get; }

    public FamilyId? FamilyId { get; }
}
