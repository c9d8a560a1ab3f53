/*
 * Adapts a Revit transform to the platform ITransform interface, converting platform positions and
 * vectors to Revit XYZ values on the way in and back on the way out. Property setters change the
 * wrapped Revit transform in place. Inverse, Multiply and Translate instead return new wrappers
 * around newly computed Revit transforms.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.Geometry.Objects;
using System;
using Autodesk.Revit.DB;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    /// Представляет <see cref="ITransform"/>, основанный на <see cref="Autodesk.Revit.DB.Transform"/>.
    /// </summary>
    internal sealed class Transform : ITransform
    {
        /// <summary>
        /// Возвращает модельное представление трансформации в Revit.
        /// </summary>
        public Autodesk.Revit.DB.Transform RevitTransform { get; }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="transform">Трансформация в Revit.</param>
        /// <exception cref="ArgumentException">Если <paramref name="transform"/> не задан.</exception>
        public Transform(Autodesk.Revit.DB.Transform transform)
        {
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));
            RevitTransform = transform;
        }
        
        #region ITransform
        
        public Position3D Origin
        {
            get => RevitTransform.Origin.ToPosition3D();
            // Writes straight into the wrapped Revit transform, so every holder of this instance
            // sees the new origin.
            set => RevitTransform.Origin = value.ToXyz();
        }
        
        /// <summary>
        /// Applies only the basis rotation and scaling; unlike OfPosition, the origin's translation
        /// is not added.
        /// </summary>
        public Vector3D OfVector(Vector3D vector)
            => RevitTransform.OfVector(vector.ToXyz()).ToVector3D();

        public Position3D OfPosition(Position3D position)
            => RevitTransform.OfPoint(position.ToXyz()).ToPosition3D();

        public ITransform Inverse()
            => new Transform(RevitTransform.Inverse);

        /// <summary>
        /// The argument is cast to this class, so passing another ITransform implementation throws
        /// InvalidCastException.
        /// </summary>
        public ITransform Multiply(ITransform transform)
            => new Transform(RevitTransform.Multiply(((Transform)transform).RevitTransform));

        public ITransform Translate(Vector3D vector)
        {
            var translation = Autodesk.Revit.DB.Transform.CreateTranslation(vector.ToXyz());
            // The translation is the right-hand operand, so it is applied before this transform;
            // the vector therefore moves points in this transform's local coordinates.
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
        
        #endregion
    }
}
