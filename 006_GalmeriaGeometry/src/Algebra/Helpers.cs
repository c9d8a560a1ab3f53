/*
 * Multiplies a vector by a 3x3 matrix stored row by row in a flat array, where stride is the
 * distance between row starts; Matrix3.Apply passes its nine elements with stride 3.
 */
using System.Runtime.CompilerServices;
using Galmeria.Geometry.Objects;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Algebra
{
    internal static class Helpers
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        internal static Vector3D Transform(Vector3D target, double[] matrix, int stride)
        {
            Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

            // Each component is the vector's dot product with one row, so stride 4 would read rows
            // starting at indexes 0, 4 and 8.
            return new Vector3D
                   (
                       x: target.X*matrix[0] + target.Y*matrix[1]          + target.Z*matrix[2],
                       y: target.X*matrix[stride] + target.Y*matrix[1+stride]     + target.Z*matrix[2+stride],
                       z: target.X*matrix[2*stride] + target.Y*matrix[1+2*stride] + target.Z*matrix[2+2*stride]
                   );
        }
    }
}
