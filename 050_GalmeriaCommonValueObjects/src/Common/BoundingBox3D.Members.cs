using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common;

public readonly partial struct BoundingBox3D
{
    public BoundingBox3D(in Position3D max, in Position3D min)
    {
        Max = max;
        Min = min;
        _isInitialized = true;
    }

    /// <summary>
    /// Inclusive on every axis: true when each coordinate of left is at or above that of right.
    /// </summary>
    private static bool AllComponentsGreaterOrEqual(in Position3D left, in Position3D right) =>
        left.X >= right.X && left.Y >= right.Y && left.Z >= right.Z;

    private partial struct BuilderInternal
    {
        /// <summary>
        /// False until a point has been added: the bounds still hold their inverted start values.
        /// </summary>
        [Pure]
        public bool IsValid() => _minX <= _maxX && _minY <= _maxY && _minZ <= _maxZ;

        /// <summary>
        /// Transforms the eight corners of the box gathered so far and gathers them again, so a
        /// rotated box is still enclosed.
        /// </summary>
        public void TransformBy(in TransformationMatrixStruct transformation)
        {
            if (!IsValid())
                return;

            Meter[] xs = [_minX, _maxX], ys = [_minY, _maxY], zs = [_minZ, _maxZ];
            this = new BuilderInternal();

            foreach (Meter x in xs)
            foreach (Meter y in ys)
            foreach (Meter z in zs)
                AddPoint(new Position3D(x, y, z) * transformation);
        }
    }
}
