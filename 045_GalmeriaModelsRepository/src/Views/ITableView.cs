using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A table view document.
    /// </summary>
    public interface ITableView : IProductView, IReadOnlyTableView
    {
        new ViewId Id { get; }

        new IReadOnlyTableView AsReadOnly();
    }
}
