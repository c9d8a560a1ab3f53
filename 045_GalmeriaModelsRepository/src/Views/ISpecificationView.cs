namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A specification view document.
    /// </summary>
    public interface ISpecificationView : IProductView, IReadOnlySpecificationView
    {
        new IReadOnlySpecificationView AsReadOnly();
    }
}
