/*
 * Wraps a Revit level and converts its elevation from feet to a Coordinate once, in the
 * constructor. A later change to the level is therefore not reflected in Elevation.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Guard;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class RevitLevel :
        RevitElement,
        IRevitLevel
    {
        public RevitLevel(Level level)
            : base(level)
        {
            Guard.ThrowIf.Argument.IsNull(level, nameof(level));

            Level = level;
            Elevation = Coordinate.FromFt(level.Elevation);
        }

        public Level Level { get; }

        public Coordinate Elevation { get; }
    }
}
