/*
 * Wraps a Revit transform behind the platform's transform interface, converting between platform
 * positions or vectors and Revit XYZ values on each call. Properties read and write the wrapped
 * Revit object directly. Inverse, Multiply and Translate return new wrappers instead.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class Transform : ITransform
    {
        public Transform(Autodesk.Revit.DB.Transform transform)
        {
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));
            RevitTransform = transform;
        }

        public Autodesk.Revit.DB.Transform RevitTransform { get; }

        /// <summary>
        /// Setting Origin or any basis changes the wrapped Revit transform in place, so every
        /// holder of that Revit object sees the change.
        /// </summary>
        public Position3D Origin
        {
            get => RevitTransform.Origin.ToPosition3D();
            set => RevitTransform.Origin = value.ToXyz();
        }

        /// <summary>
        /// Unlike OfPosition, this applies only the basis, so the origin's translation is not added
        /// to vectors.
        /// </summary>
        public Vector3D OfVector(Vector3D vector)
        {
            return RevitTransform.OfVector(vector.ToXyz()).ToVector3D();
        }

        public Position3D OfPosition(Position3D position)
        {
            return RevitTransform.OfPoint(position.ToXyz()).ToPosition3D();
        }

        public ITransform Inverse()
        {
            return new Transform(RevitTransform.Inverse);
        }

        /// <summary>
        /// The argument is cast to this class, so another ITransform implementation fails with an
        /// InvalidCastException.
        /// </summary>
        public ITransform Multiply(ITransform transform)
        {
            return new Transform(RevitTransform.Multiply(((Transform)transform).RevitTransform));
        }

        /// <summary>
        /// The translation is multiplied on the right, so it acts before this transform. For a 90°
        /// rotation about Z with vector (1,0,0), the result's origin shifts by (0,1,0).
        /// </summary>
        public ITransform Translate(Vector3D vector)
        {
            var translation = Autodesk.Revit.DB.Transform.CreateTranslation(vector.ToXyz());
            return new Transform(RevitTransform.Multiply(translation));
        }

        public Vector3D BasisX
        {
            get => RevitTransform.BasisX.ToVector3D();
            set => RevitTransform.BasisX = value.ToXyz();
        }

        public Vector3D BasisY
        {
            get => RevitTransform.BasisY.ToVector3D();
            set => RevitTransform.BasisY = value.ToXyz();
        }

        public Vector3D BasisZ
        {
            get => RevitTransform.BasisZ.ToVector3D();
            set => RevitTransform.BasisZ = value.ToXyz();
        }
    }
}
