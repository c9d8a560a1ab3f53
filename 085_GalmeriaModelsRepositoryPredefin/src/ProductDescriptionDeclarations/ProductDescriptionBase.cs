/*
 * Abstract base for product descriptions. It rejects a null RepositoryObjectId and exposes it
 * unchanged as Id.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public abstract class ProductDescriptionBase : IProductDescription
{
  protected ProductDescriptionBase(RepositoryObjectId id)
  {
    Guard.ThrowIf.Argument.IsNull(id);

    Id = id;
  }

  public RepositoryObjectId Id { get; }
}
