/*
 * Creates platform transforms backed by Revit ones, each returned as a new Transform wrapper. It
 * covers rotation about an axis through a point, pure translation and identity.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class TransformFactory : ITransformFactory
    {
        public ITransform CreateRotationAtPoint(Vector3D axis, Angle angle, Position3D origin)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));

            var revitAxis = axis.ToXyz();
            var revitOrigin = origin.ToXyz();
            // Revit takes the rotation angle in radians, so the angle is converted first; for
            // example, 180° becomes about 3.1416.
            var revitAngle = angle.GetValueInRadians().Value;
            return new Transform(Autodesk.Revit.DB.Transform.CreateRotationAtPoint(revitAxis, revitAngle, revitOrigin));
        }

        public ITransform CreateTranslation(Vector3D direction)
        {
            return new Transform(Autodesk.Revit.DB.Transform.CreateTranslation(direction.ToXyz()));
        }

        public ITransform CreateIdentity()
        {
            return new Transform(Autodesk.Revit.DB.Transform.Identity);
        }
    }
}
