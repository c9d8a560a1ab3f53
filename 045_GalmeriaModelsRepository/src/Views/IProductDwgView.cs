using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A view document drawn from a DWG file.
    /// </summary>
    public interface IProductDwgView : IProductView, IReadOnlyProductDwgView
    {
        new ViewId Id { get; }
    }
}
