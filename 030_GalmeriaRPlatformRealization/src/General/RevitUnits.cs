/*
 * Wraps a Revit Units object and returns the format options for a unit type, converting the
 * interface enum to a Revit spec id first and wrapping the result in RevitFormatOptions.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

public sealed class RevitUnits : IRevitUnits
{
    private Autodesk.Revit.DB.Units Units { get; }

    public RevitUnits(Autodesk.Revit.DB.Units units)
    {
        Guard.ThrowIf.Argument.IsNull(units);

        Units = units;
    }

    #region Implementation of IRevitUnits

    public IRevitFormatOptions GetFormatOptions(RevitUnitType unitType)
    {
        return new RevitFormatOptions(Units.GetFormatOptions(RevitUnitTypeConverter.Instance.ToSpecTypeId(unitType)));
    }

    #endregion
}
