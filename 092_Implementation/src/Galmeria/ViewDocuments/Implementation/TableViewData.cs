/*
 * Empty, sealed data type backing TableView that adds nothing to ProductViewData.
 */
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Objects.Implementation.Views;
namespace Galmeria.ViewDocuments.Implementation;

public sealed class TableViewData : ProductViewData
{
}
