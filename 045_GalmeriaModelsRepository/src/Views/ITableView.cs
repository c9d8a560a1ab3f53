namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A table view document.
    /// </summary>
    public interface ITableView : IProductView, IReadOnlyTableView
    {
        new IReadOnlyTableView AsReadOnly();
    }
}
