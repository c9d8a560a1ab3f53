/*
 * Marked out T, so it is covariant: a factory for a derived element type can be used where a
 * factory for a base type is expected.
 */
namespace Galmeria.RBim.RPlatform.General {
    
    public interface ITypedRevitElementFactory<out T> where T : IRevitElement {
        bool IsSuitable(IRevitElement revitElement);
        T Create(IRevitElement revitElement);
    }
}
