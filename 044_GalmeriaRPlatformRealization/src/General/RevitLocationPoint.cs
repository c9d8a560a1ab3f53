/*
 * Adds rotation and position reads for a Revit point location on top of RevitLocation, converting
 * Revit's values to platform value objects each time they are read.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitLocationPoint : RevitLocation, IRevitLocationPoint
    {
        private readonly LocationPoint _revitLocation;


        public RevitLocationPoint(LocationPoint revitLocation) : base(revitLocation)
        {
            Guard.ThrowIf.Argument.IsNull(revitLocation, nameof(revitLocation));

            _revitLocation = revitLocation;
        }


        public Angle Rotation
        {
            // Revit stores rotation in radians, so it is turned into an Angle with FromRadians.
            get { return Angle.FromRadians(_revitLocation.Rotation); }
        }


        public Position3D Position
        {
            get { return _revitLocation.Point.ToPosition3D(); }
        }
    }
}
