namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A table view document, read only.
    /// </summary>
    public interface IReadOnlyTableView : IReadOnlyProductView
    {
    }
}
