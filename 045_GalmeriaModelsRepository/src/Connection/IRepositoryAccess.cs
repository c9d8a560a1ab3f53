using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Write-side access that creates products.
/// </summary>
public interface IRepositoryAccess
{
  IProduct NewProduct();
}
