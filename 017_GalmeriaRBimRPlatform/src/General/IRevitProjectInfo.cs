namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// The project information element of a project document.
    /// </summary>
    public interface IRevitProjectInfo : IRevitElement
    {
    }
}
