/*
 * Defines a material element: Color is read-only, so colour changes go through SetColor, while
 * Transparency is a settable int.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitMaterial : IRevitElement, System.IEquatable<IRevitElement> {
        IRevitColor Color { get; }
        int Transparency { get; set; }

        void SetColor(byte red, byte green, byte blue);
    }
}
