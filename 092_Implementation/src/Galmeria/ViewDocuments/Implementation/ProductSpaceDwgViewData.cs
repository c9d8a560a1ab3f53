/*
 * Empty, sealed data type backing the ProductSpaceDwgView view.
 */
namespace Galmeria.ViewDocuments.Implementation;

public sealed class ProductSpaceDwgViewData : ProductDwgViewData
{
}
