/*
 * Empty data type that groups DWG view data under ProductViewData.
 */
using Galmeria.ModelsRepository.Objects.Implementation.Views;
namespace Galmeria.ViewDocuments.Implementation;

public class ProductDwgViewData : ProductViewData
{
}
