/*
 * Creates platform transforms by calling Revit's static transform constructors and wrapping each
 * result in the Transform adapter.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Autodesk.Revit.DB;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    ///<inheritdoc cref="ITransformFactory"/>
    public sealed class TransformFactory : ITransformFactory
    {
        #region ITransformFactory
        
        public ITransform CreateRotationAtPoint(Vector3D axis, Angle angle, Position3D origin)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));
            
            var xyzAxis = axis.ToXyz();
            var xyzOrigin = origin.ToXyz();
            // Revit expects radians, so a 90-degree angle is passed as about 1.5708. The rotation
            // turns about the axis running through the given origin.
            var value = angle.GetValueInRadians().Value;
            return new Transform(Autodesk.Revit.DB.Transform.CreateRotationAtPoint(xyzAxis, value, xyzOrigin));
        }

        public ITransform CreateTranslation(Vector3D direction)
            => new Transform(Autodesk.Revit.DB.Transform.CreateTranslation(direction.ToXyz()));

        public ITransform CreateIdentity()
            => new Transform(Autodesk.Revit.DB.Transform.Identity);
        
        #endregion
    }
}
