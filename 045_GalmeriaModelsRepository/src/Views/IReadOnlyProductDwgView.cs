namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A view document drawn from a DWG file, read only.
    /// </summary>
    public interface IReadOnlyProductDwgView : IReadOnlyProductView
    {
    }
}
