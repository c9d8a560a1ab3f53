namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A DWG view document of the model space.
    /// </summary>
    public interface IProductSpaceDwgView : IProductDwgView, IReadOnlyProductSpaceDwgView
    {
    }
}
