namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A specification view document, read only.
    /// </summary>
    public interface IReadOnlySpecificationView : IReadOnlyProductView
    {
    }
}
