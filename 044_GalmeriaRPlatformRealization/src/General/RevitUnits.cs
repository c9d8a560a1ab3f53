/*
 * Wraps Revit Units so format options for a unit type come back wrapped as RevitFormatOptions.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitUnits : IRevitUnits
    {
        public RevitUnits(Units units)
        {
            Guard.ThrowIf.Argument.IsNull(units, nameof(units));

            Units = units;
        }

        private Units Units { get; }

        public IRevitFormatOptions GetFormatOptions(RevitUnitType unitType)
        {
            // The platform unit type converts to UnitType by numeric value, so the two enums must
            // keep matching values.
            return new RevitFormatOptions(Units.GetFormatOptions((UnitType)unitType));
        }
    }
}
