/*
 * Defines a read-only colour as three byte channels, each from 0 to 255, as returned by
 * IRevitMaterial.Color.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitColor {
        byte Red { get; }
        byte Green { get; }
        byte Blue { get; }
    }
}
