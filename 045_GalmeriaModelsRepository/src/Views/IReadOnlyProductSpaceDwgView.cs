namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A DWG view document of the model space, read only.
    /// </summary>
    public interface IReadOnlyProductSpaceDwgView : IReadOnlyProductDwgView
    {
    }
}
