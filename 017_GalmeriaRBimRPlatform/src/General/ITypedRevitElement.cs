namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// An element wrapped as a typed domain object by an ITypedRevitElementFactory.
    /// </summary>
    public interface ITypedRevitElement : IRevitElement
    {
    }
}
