namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// The element that defines a shared parameter.
    /// </summary>
    public interface IRevitSharedParameterElement : IRevitParameterElement
    {
    }
}
