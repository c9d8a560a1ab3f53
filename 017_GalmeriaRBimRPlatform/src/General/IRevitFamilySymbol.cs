/*
 * Defines a family type with its owning family; IsActive and Activate let callers check its
 * activation and activate it.
 */
namespace Galmeria.RBim.RPlatform.General {
    public interface IRevitFamilySymbol : IRevitElement, System.IEquatable<IRevitElement> {
        IRevitFamily Family { get; }
        bool IsActive { get; }
        void Activate();
    }
}
