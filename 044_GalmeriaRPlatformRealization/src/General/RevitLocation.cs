/*
 * Base wrapper over a Revit Location that moves and rotates it, translating platform vectors,
 * lines and angles into Revit's types; subclasses add point- or curve-specific reads.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.ValueObjects.Common;
using Line = Galmeria.RPlatform.Realization.Geometry.Line;

namespace Galmeria.RPlatform.Realization.General
{
    internal class RevitLocation : IRevitLocation
    {
        private readonly Location _revitLocation;


        protected RevitLocation(Location revitLocation)
        {
            _revitLocation = revitLocation;
        }


        public void Move(Vector3D vector)
        {
            _revitLocation.Move(vector.ToPosition().ToXyz());
        }


        public void Rotate(ILine line, Angle angle)
        {
            // The line must be the realization Line type or the cast throws, and the angle is
            // passed in radians.
            _revitLocation.Rotate(((Line)line).RevitLine, angle.GetValueInRadians().Value);
        }
    }
}
