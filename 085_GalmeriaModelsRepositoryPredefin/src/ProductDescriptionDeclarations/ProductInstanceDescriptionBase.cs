/*
 * Abstract base for product instance descriptions. The constructor stores the ProductInstanceId it
 * receives as the read-only Id.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public abstract class ProductInstanceDescriptionBase : IProductInstanceDescription
{
  protected ProductInstanceDescriptionBase(ProductInstanceId id)
  {
    Id = id;
  }

  public ProductInstanceId Id { get; }
}
