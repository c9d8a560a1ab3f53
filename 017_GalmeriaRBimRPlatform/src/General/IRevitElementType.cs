namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// An element type (a type that instances are placed from).
    /// </summary>
    public interface IRevitElementType : IRevitElement
    {
    }
}
