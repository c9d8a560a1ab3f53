/*
 * Pairs the members of a product description with a delegate that creates it from a
 * RepositoryObjectId and a list of objects. Null arguments are rejected, and the members become a
 * ConstantList through a builder. default(ProductDescriptionInfo) skips the constructor, so both
 * properties are null.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

using Constructor = Func<RepositoryObjectId, IReadOnlyList<object>, IProductDescription>;

public record struct ProductDescriptionInfo : IDescriptionInfo
{
  public ProductDescriptionInfo(
    IReadOnlyList<DescriptionMember> members,
    Constructor creationFunc)
  {
    Guard.ThrowIf.Argument.IsNull(members);
    Guard.ThrowIf.Argument.IsNull(creationFunc);

    Members = ConstantList
      .CreateBuilder(members)
      .MoveToConstant();

    CreationFunc = creationFunc;
  }

  public ConstantList<DescriptionMember> Members { get; }

  public Constructor CreationFunc { get; }
}
