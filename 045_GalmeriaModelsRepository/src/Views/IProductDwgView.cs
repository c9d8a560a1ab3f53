namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A view document drawn from a DWG file.
    /// </summary>
    public interface IProductDwgView : IProductView, IReadOnlyProductDwgView
    {
    }
}
