using System;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;
using System.Numerics;

namespace Galmeria.Geometry.Algebra
{
    /// <summary>
    /// Square 3x3 matrix.
    /// </summary>
    [PublicAPI]
    public sealed class Matrix3
    {
        /// <summary>
        /// The size of matrix side.
        /// </summary>
        [PublicAPI]
        public const int Size = 3;

        /// <summary>
        /// The count of matrix elements.
        /// </summary>
        [PublicAPI]
        public const int ElementCount = Size * Size;

        /// <summary>
        /// The identity matrix.
        /// </summary>
        [PublicAPI]
        public static readonly Matrix3 Identity;

        /// <summary>
        /// The matrix elements.
        /// </summary>
        private readonly double[] _elements;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static Matrix3()
        {
            // Row-major layout: element index is row*3+column, so the diagonal sits at indices 0,
            // 4 and 8.
            Identity = new Matrix3(new[]
            {
                1d, 0d, 0d,
                0d, 1d, 0d,
                0d, 0d, 1d
            });
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Matrix3(double[] elements)
        {
            // The array is kept as given, not copied, so later writes to it by the caller change
            // this matrix.
            Guard.ThrowIf.Precondition.Failed(elements.Length == ElementCount, "illegal array size");
            _elements = elements;
        }

        /// <summary>
        /// Make support matrix.
        /// </summary>
        /// <returns>Support matrix.</returns>
        private static double[] MakeSupport()
        {
            // Fresh zeroed array; the multiply loop accumulates with +=, so it relies on every
            // element starting at 0.
            return new double[Size*Size];
        }

        /// <summary>
        /// Gets determinant.
        /// </summary>
        /// <returns>Determinant of matrix.</returns>
        [Pure]
        public double GetDeterminant()
        {
            // Rule of Sarrus on the row-major layout; for the identity only the first term is
            // non-zero, giving 1.
            return
                this._elements[0]*this._elements[4]*this._elements[8] +
                this._elements[1]*this._elements[5]*this._elements[6] +
                this._elements[3]*this._elements[7]*this._elements[2] -
                this._elements[6]*this._elements[4]*this._elements[2] -
                this._elements[1]*this._elements[3]*this._elements[8] -
                this._elements[7]*this._elements[5]*this._elements[0];
        }

        /// <summary>
        /// Gets the element by specified <paramref name="index"/>.
        /// </summary>
        [PublicAPI]
        public double this[int index]
        {
            [Pure] get => this._elements[index];
        }

        /// <summary>
        /// Multiplying matrices.
        /// </summary>
        [Pure]
        [PublicAPI]
        public static Matrix3 operator *(Matrix3 left, Matrix3 right)
        {
            // Both operands are checked before any element is read, so a null never reaches the
            // loop.
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));

            var c = MakeSupport();

            // Computes c = left*right, so Apply on the result runs right first, then left.
            for (var i = 0; i < Size; i++)
            {
                var iStride = i * Size;
                for (var k = 0; k < Size; k++)
                {
                    var kStride = k * Size;
                    for (var j = 0;j < Size;j++)
                    {
                        // Example: c[1] (row 0, column 1) sums left[0]*right[1] + left[1]*right[4]
                        // + left[2]*right[7].
                        c[iStride + j] += left._elements[iStride + k]*right._elements[kStride + j];
                    }
                }
            }

            return new Matrix3(c);
        }

        /// <summary>
        /// Takes the sine and cosine once and passes them to the generator, which only lays out the
        /// elements.
        /// </summary>
        [Pure]
        private static Matrix3 Rotation(Angle value, Func<double, double, double[]> generate)
        {
            var sin = value.Sin;
            var cos = value.Cos;

            return new Matrix3(generate(sin, cos));
        }

        /// <summary>
        /// Rotation around X-Axis to the <paramref name="angle"/>.
        /// </summary>
        [Pure]
        private static Matrix3 RotationAroundX(Angle angle)
        {
            // Resolves to the (double, double) overload by its delegate signature, so this is not
            // a recursive call.
            return Rotation(angle, Matrix3.RotationAroundX);
        }

        /// <summary>
        /// Rotation around Y-Axis to the <paramref name="angle"/>.
        /// </summary>
        [Pure]
        private static Matrix3 RotationAroundY(Angle angle)
        {
            return Rotation(angle, Matrix3.RotationAroundY);
        }

        /// <summary>
        /// Rotation around Z-Axis to the <paramref name="angle"/>.
        /// </summary>
        [Pure]
        private static Matrix3 RotationAroundZ(Angle angle)
        {
            return Rotation(angle, Matrix3.RotationAroundZ);
        }

        /// <summary>
        /// Rotation around X-Axis
        /// </summary>
        /// <param name="sin">The sine of angle to rotate.</param>
        /// <param name="cos">The cosine of angle to rotate.</param>
        [Pure]
        private static double[] RotationAroundX(double sin, double cos)
        {
            // Acts on a column vector through Apply: a positive angle turns Y toward Z.
            return new double[]
            {
                1, 0, 0,
                0, cos, -sin,
                0, sin, cos
            };
        }

        /// <summary>
        /// Rotation around Y-Axis
        /// </summary>
        /// <param name="sin">The sine of angle to rotate.</param>
        /// <param name="cos">The cosine of angle to rotate.</param>
        [Pure]
        private static double[] RotationAroundY(double sin, double cos)
        {
            // The sine signs are the reverse of the X and Z cases, so that a positive angle turns
            // Z toward X.
            return new[]
            {
                cos, 0, sin,
                0, 1, 0,
                -sin, 0, cos
            };
        }

        /// <summary>
        /// Rotation around Z-Axis
        /// </summary>
        /// <param name="sin">The sine of angle to rotate.</param>
        /// <param name="cos">The cosine of angle to rotate.</param>
        [Pure]
        private static double[] RotationAroundZ(double sin, double cos)
        {
            // With sin=1 and cos=0 (a quarter turn), Apply maps the X unit vector (1,0,0) to
            // (0,1,0).
            return new[]
            {
                cos, -sin, 0,
                sin, cos, 0,
                0, 0, 1
            };
        }

        /// <summary>
        /// Gets an unit vector corresponding to given axis
        /// </summary>
        [Pure]
        [PublicAPI]
        public static Vector3D AxisVector(Axis axis)
        {
            // Values outside X, Y and Z, such as a cast integer, throw instead of returning a
            // default vector.
            return axis switch
            {
                Axis.X => Vector3D.XAxis,
                Axis.Y => Vector3D.YAxis,
                Axis.Z => Vector3D.ZAxis,
                _ => throw new InvalidOperationException("unexpected axis " + axis),
            };
        }

        /// <summary>
        /// Rotation to the given angle.
        /// </summary>
        [Pure]
        [PublicAPI]
        public static Matrix3 Rotation(Axis axis, Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));

            return axis switch
            {
                Axis.X => RotationAroundX(angle),
                Axis.Y => RotationAroundY(angle),
                Axis.Z => RotationAroundZ(angle),
                _ => throw new InvalidOperationException("unexpected axis " + axis),
            };
        }

        /// <summary>
        /// Multiplies the matrix by a column vector; each row of the matrix yields one component of
        /// the result.
        /// </summary>
        public Vector3D Apply(Vector3D target) => Helpers.Transform(target, this._elements, Size);

        [Pure]
        public bool BinaryEquals(Matrix3 other)
        {
            if (other == null)
            {
                return false;
            }

            for (var i = 0; i < ElementCount; i++)
            {
                // NaN never compares equal to itself, so two NaNs at the same position are treated
                // as matching here.
                if (double.IsNaN(this._elements[i]) && double.IsNaN(other._elements[i]))
                {
                    continue;
                }

                // Each element must be within 1e-05 of the matching one; a single element out of
                // range makes the whole result false.
                if (!this._elements[i].EqualsWithEpsilon(other._elements[i], 1e-05))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tolerant test, so a product of rotations that nearly cancel still counts as the
        /// identity.
        /// </summary>
        public bool IsIdentity() => BinaryEquals(Identity);
    }
}
