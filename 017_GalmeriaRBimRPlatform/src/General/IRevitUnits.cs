/*
 * Returns the format options for a unit type from IRevitDocument.GetUnits.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitUnits
    {
        IRevitFormatOptions GetFormatOptions(RevitUnitType unitType);
    }
}
