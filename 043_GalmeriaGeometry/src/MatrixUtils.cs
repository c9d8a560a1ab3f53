/*
 * Computes the determinant of a 3×3 matrix whose columns are three axis vectors, building the
 * matrix on the stack so no heap allocation is needed. A result of zero means the three axes are
 * linearly dependent.
 */
using CommunityToolkit.HighPerformance;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    internal static class MatrixUtils
    {
        public static unsafe double Determinant(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
        {
            const int Dimension = 3;
            const int TotalAvailableMemory = Dimension * Dimension;
            // Nine doubles hold the 3×3 matrix; the stack buffer lives only until the method
            // returns, so the span must not escape it.
            var matrixData = stackalloc double[TotalAvailableMemory];
            // A pitch of 0 means the rows lie back to back in the nine-element buffer.
            Span2D<double> matrix = new(matrixData, Dimension, Dimension, 0);

            matrix[0, 0] = xAxis.X;
            matrix[1, 0] = xAxis.Y;
            matrix[2, 0] = xAxis.Z;
            matrix[0, 1] = yAxis.X;
            matrix[1, 1] = yAxis.Y;
            matrix[2, 1] = yAxis.Z;
            matrix[0, 2] = zAxis.X;
            matrix[1, 2] = zAxis.Y;
            matrix[2, 2] = zAxis.Z;

            double result = 0;
            for (int i = 0; i < Dimension; i++)
            {
                // Cofactor expansion along row 0: the cyclic column indices give each minor its
                // correct sign, so no alternating sign is needed. For unit axes, only i=0
                // contributes 1·(1·1−0·0)=1.
                result += matrix[0, i] * (matrix[1, (i + 1) % Dimension] * matrix[2, (i + 2) % Dimension] - matrix[1, (i + 2) % Dimension] * matrix[2, (i + 1) % Dimension]);
            }

            return result;
        }
    }
}
