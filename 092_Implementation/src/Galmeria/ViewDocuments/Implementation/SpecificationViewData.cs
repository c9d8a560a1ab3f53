/*
 * Empty, sealed data type backing SpecificationView that adds nothing to ProductViewData.
 */
using Galmeria.ModelsRepository.Objects.Implementation.Views;
namespace Galmeria.ViewDocuments.Implementation;

public sealed class SpecificationViewData : ProductViewData
{
}
