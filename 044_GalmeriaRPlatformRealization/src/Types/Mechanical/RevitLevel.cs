/*
 * Wraps a Revit level and keeps both the raw Level and its elevation converted from feet.
 */
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using static Galmeria.ValueObjects.Common.Coordinate;
using Autodesk.Revit.DB;
using Galmeria.ValueObjects.Common;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class RevitLevel : RevitElement, IRevitLevel
    {
        public RevitLevel(Level level) : base(level)
        {
            ThrowIf.Argument.IsNull(level, nameof(level));
            Level = level;
            // The elevation is converted once here, so later changes to the level's elevation are
            // not reflected.
            Elevation = FromFt(level.Elevation);
        }
        public Level Level { get; }
        public Coordinate Elevation { get; }
    }
}
