using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct TransformationMatrixStruct
    {
        public static bool operator !=(in TransformationMatrixStruct left, in TransformationMatrixStruct right) =>
            !left.Equals(right);

        /// <summary>
        ///     Композиция трансформаций: сначала <paramref name="right"/>, затем <paramref name="left"/>
        ///     (ResultMatrix = ParentMatrix * NodeMatrix).
        /// </summary>
        public static TransformationMatrixStruct operator *(in TransformationMatrixStruct left, in TransformationMatrixStruct right) =>
            new(right.Translation * left, right.XAxis() * left, right.YAxis() * left, right.ZAxis() * left);

        /// <summary>
        ///     Повернуть <see cref="TransformationMatrixStruct" /> вокруг оси, проходящей через <paramref name="center"/>.
        /// </summary>
        /// <remarks>The axes turn as in <see cref="RotateCoordinateSystem(in Vector3, Angle)"/>; the translation turns about the center.</remarks>
        [Pure]
        public TransformationMatrixStruct RotateCoordinateSystem(in Position3D center, in Vector3 axis, Angle angle)
        {
            TransformationMatrixStruct rotated = RotateCoordinateSystem(in axis, angle);

            return rotated.WithTranslation(center + (Translation - center).Rotate(axis, angle));
        }
    }
}
