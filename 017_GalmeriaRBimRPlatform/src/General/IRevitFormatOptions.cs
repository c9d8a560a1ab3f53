/*
 * Defines mutable number-format settings, read through IRevitUnits or from a schedule field.
 * UseDefault sits beside explicit rounding, accuracy, display unit and symbol settings.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitFormatOptions {
        bool UseDefault { get; set; } 
        RevitRoundingMethod RoundingMethod { get; set; }
        double Accuracy { get; set; }
        RevitDisplayUnitType DisplayUnits { get; set; }
        RevitUnitSymbolType UnitSymbolType { get; set; } 
    }
}
