namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// The element that defines a project or shared parameter.
    /// </summary>
    public interface IRevitParameterElement : IRevitElement
    {
    }
}
