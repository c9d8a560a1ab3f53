namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// A service the add-in's service container hands out (IRevitServices.GetService).
    /// </summary>
    public interface IRevitService
    {
    }
}
