/*
 * Stores an affine 3D transform as twelve doubles forming three rows of four, with each row's
 * fourth value a translation component and an implied bottom row of 0,0,0,1. Transforms are built
 * from an element array, a Matrix3 linear part, three axes plus an offset, or a pure offset. They
 * are applied to points (with translation) or vectors (without). They can be chained with the
 * multiplication operators, where the right operand acts first. Inversion goes through
 * System.Numerics.Matrix4x4, and equality checks use EqualsWithEpsilon element by element.
 */
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using Galmeria.Extensions;
using Matrix3D = Galmeria.Geometry.Objects.Matrix3D;
using Point3D = Galmeria.Geometry.Objects.Point3D;
using Vector3D = Galmeria.Geometry.Objects.Vector3D;

namespace Galmeria.Geometry.Algebra;

/// <summary>
/// 4x4 column major affine matrix.
/// This type does not try to emulate full matrix functionality because all extended operations are available in external libraries.
/// </summary>
[PublicAPI]
public sealed class AffineTransform
{
	private const int Columns = 4;

	private const int Rows = 3;

	/// <summary>
	/// Twelve stored values: three rows of Columns entries each; the constant 0,0,0,1 row is never
	/// stored.
	/// </summary>
	private const int ElementCount = Columns * Rows;

	[PublicAPI]
	public static readonly AffineTransform Identity;

	/// <summary>
	/// Row-by-row layout: _e00.._e03 is row 0, _e04.._e07 row 1, _e08.._e11 row 2; _e03, _e07 and
	/// _e11 hold the offset.
	/// </summary>
	private readonly double _e00, _e01, _e02, _e03, _e04, _e05, _e06, _e07, _e08, _e09, _e10, _e11;

	static AffineTransform()
	{
		// Ones at positions 0, 5 and 10 form the diagonal; the offsets at 3, 7 and 11 are zero.
		Identity = new AffineTransform(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });
	}

	private AffineTransform(double[] elements)
	{
		Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
		// The array must use the same row layout as the fields and hold exactly twelve values.
		Guard.ThrowIf.Precondition.Failed(ElementCount == elements.Length, "illegal elements count");

		_e00 = elements[0];
		_e01 = elements[1];
		_e02 = elements[2];
		_e03 = elements[3];
		_e04 = elements[4];
		_e05 = elements[5];
		_e06 = elements[6];
		_e07 = elements[7];
		_e08 = elements[8];
		_e09 = elements[9];
		_e10 = elements[10];
		_e11 = elements[11];
	}

	private AffineTransform(
		double e00, double e01, double e02, double e03,
		double e04, double e05, double e06, double e07,
		double e08, double e09, double e10, double e11)
	{
		_e00 = e00;
		_e01 = e01;
		_e02 = e02;
		_e03 = e03;
		_e04 = e04;
		_e05 = e05;
		_e06 = e06;
		_e07 = e07;
		_e08 = e08;
		_e09 = e09;
		_e10 = e10;
		_e11 = e11;
	}

	/// <summary>
	/// Constructs a transformation from the given 3x3 linear component. There is no translation.
	/// </summary>
	/// <param name="linear">Linear part.</param>
	public AffineTransform(Matrix3 linear)
	{
		Guard.ThrowIf.Argument.IsNull(linear, nameof(linear));

		// The nine values of linear fill the linear slots row by row, skipping _e03, _e07 and
		// _e11; those keep their default 0, so there is no translation.
		var k = 0;
		_e00 = linear[k++];
		_e01 = linear[k++];
		_e02 = linear[k++];
		_e04 = linear[k++];
		_e05 = linear[k++];
		_e06 = linear[k++];
		_e08 = linear[k++];
		_e09 = linear[k++];
		_e10 = linear[k++];
	}

	/// <summary>
	/// Constructs an affine transformation from the given three axes and column vector.
	/// </summary>
	/// <param name="x">X Axis.</param>
	/// <param name="y">Y Axis.</param>
	/// <param name="z">Z Axis.</param>
	/// <param name="offset">Offset (fourth column).</param>
	public AffineTransform(Vector3D x, Vector3D y, Vector3D z, Vector3D offset)
	{
		// Each axis fills one row, not one column: x = (1,2,3) gives _e00 = 1, _e01 = 2, _e02 = 3.
		// The offset fills the fourth slot of each row.
		_e00  = x.X;
		_e01  = x.Y;
		_e02  = x.Z;
		_e03  = offset.X;
		_e04  = y.X;
		_e05  = y.Y;
		_e06  = y.Z;
		_e07  = offset.Y;
		_e08  = z.X;
		_e09  = z.Y;
		_e10  = z.Z;
		_e11 = offset.Z;
	}

	[Pure]
	public bool IsIdentity()
	{
		// Every element is compared with Identity through EqualsWithEpsilon, so values within that
		// tolerance still count as identity.
		if (Identity._e00.EqualsWithEpsilon(_e00)
			&& Identity._e01.EqualsWithEpsilon(_e01)
			&& Identity._e02.EqualsWithEpsilon(_e02)
			&& Identity._e03.EqualsWithEpsilon(_e03)
			&& Identity._e04.EqualsWithEpsilon(_e04)
			&& Identity._e05.EqualsWithEpsilon(_e05)
			&& Identity._e06.EqualsWithEpsilon(_e06)
			&& Identity._e07.EqualsWithEpsilon(_e07)
			&& Identity._e08.EqualsWithEpsilon(_e08)
			&& Identity._e09.EqualsWithEpsilon(_e09)
			&& Identity._e10.EqualsWithEpsilon(_e10)
			&& Identity._e11.EqualsWithEpsilon(_e11))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Constructs a translation transformation from the given offset vector.
	/// </summary>
	/// <param name="offset">Offset (fourth column).</param>
	/// <returns>Constructed transformation.</returns>
	[Pure]
	public static AffineTransform Translation(Vector3D offset)
	{
		// Identity rows with the offset placed in the fourth slot of each row.
		return new AffineTransform(new double[] { 1, 0, 0, offset.X, 0, 1, 0, offset.Y, 0, 0, 1, offset.Z });
	}

	/// <summary>
	/// Constructs a transformation from the given linear part. There is no translation (Zero vector).
	/// </summary>
	/// <param name="linear">Linear part.</param>
	/// <returns>Constructed transformation.</returns>
	[Pure]
	[PublicAPI]
	public static AffineTransform Compose(Matrix3 linear)
	{
		Guard.ThrowIf.Argument.IsNull(linear, nameof(linear));

		// Delegates to the two-argument overload, using new Vector3D() as the offset.
		return Compose(linear, new Vector3D());
	}

	/// <summary>
	/// Constructs a transformation from the given linear part and offset vector.
	/// </summary>
	/// <param name="linear">Linear part.</param>
	/// <param name="affine">Affine part.</param>
	/// <returns>Constructed transformation.</returns>
	[Pure]
	[PublicAPI]
	public static AffineTransform Compose(Matrix3 linear, Vector3D affine)
	{
		Guard.ThrowIf.Argument.IsNull(linear, nameof(linear));

		var r = linear;
		var k = 0;

		// C# evaluates array initializers left to right, so k runs 0 to 8 and fills the linear
		// slots row by row; affine lands at positions 3, 7 and 11.
		return new AffineTransform(new double[] { r[k++], r[k++], r[k++], affine.X, r[k++], r[k++], r[k++], affine.Y, r[k++], r[k++], r[k++], affine.Z });
	}

	/// <summary>
	/// Applies affine transformation to a point.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <returns>Result.</returns>
	[Pure]
	public Point3D ApplyAffine(Point3D target)
	{
		// Each result coordinate is a row dotted with the point, plus that row's offset; for
		// example, Translation((1,2,3)) maps (0,0,0) to (1,2,3).
		return new Point3D(target.X * _e00 + target.Y * _e01 + target.Z * _e02 + _e03, target.X * _e04 + target.Y * _e05 + target.Z * _e06 + _e07, target.X * _e08 + target.Y * _e09 + target.Z * _e10 + _e11);
	}

	/// <summary>
	/// Applies linear transformation to a vector.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <returns>Result.</returns>
	[Pure]
	public Vector3D ApplyLineary(Vector3D target)
	{
		// Uses only the linear slots and ignores the offsets, so a pure translation returns the
		// vector unchanged.
		return new Vector3D(target.X * _e00 + target.Y * _e01 + target.Z * _e02, target.X * _e04 + target.Y * _e05 + target.Z * _e06, target.X * _e08 + target.Y * _e09 + target.Z * _e10);
	}

	[Pure]
	[PublicAPI]
	public bool TryInvert([MaybeNullWhen(false)] out AffineTransform result)
	{
		// The stored rows become M11..M34 with the bottom row 0,0,0,1, giving a full affine 4x4
		// matrix. The cast to float reduces precision to single. Invert returns false when the
		// matrix cannot be inverted.
		if (Matrix4x4.Invert(new Matrix4x4(
#pragma warning disable IDE0055
			(float)_e00, (float)_e01, (float)_e02, (float)_e03,
			(float)_e04, (float)_e05, (float)_e06, (float)_e07,
			(float)_e08, (float)_e09, (float)_e10, (float)_e11,
			0, 0, 0, 1), out var nr))
#pragma warning restore IDE0055
		{
			// Inverting a matrix whose bottom row is 0,0,0,1 keeps that row, so only the first
			// three rows are copied back, widened to double.
			result = new AffineTransform(new double[] {
				nr.M11, nr.M12, nr.M13, nr.M14,
				nr.M21, nr.M22, nr.M23, nr.M24,
				nr.M31, nr.M32, nr.M33, nr.M34
			});
			return true;
		}

		// On failure the out value is null, as MaybeNullWhen(false) declares.
		result = null;
		return false;
	}

	[Pure]
	public static AffineTransform operator *(AffineTransform left, Matrix3 right)
	{
		Guard.ThrowIf.Argument.IsNull(left, nameof(left));
		Guard.ThrowIf.Argument.IsNull(right, nameof(right));

		// right is read as right[3*row + col]. Left's linear block is multiplied by it, and left's
		// offsets are kept unchanged, so the result applies right's linear part first and then all
		// of left.
		return new AffineTransform(
			left._e00 * right[0] + left._e01 * right[3] + left._e02 * right[6],
			left._e00 * right[1] + left._e01 * right[4] + left._e02 * right[7],
			left._e00 * right[2] + left._e01 * right[5] + left._e02 * right[8],
			left._e03,
			left._e04 * right[0] + left._e05 * right[3] + left._e06 * right[6],
			left._e04 * right[1] + left._e05 * right[4] + left._e06 * right[7],
			left._e04 * right[2] + left._e05 * right[5] + left._e06 * right[8],
			left._e07,
			left._e08 * right[0] + left._e09 * right[3] + left._e10 * right[6],
			left._e08 * right[1] + left._e09 * right[4] + left._e10 * right[7],
			left._e08 * right[2] + left._e09 * right[5] + left._e10 * right[8],
			left._e11);
	}

	[Pure]
	public static AffineTransform operator *(AffineTransform left, AffineTransform right)
	{
		Guard.ThrowIf.Argument.IsNull(left, nameof(left));
		Guard.ThrowIf.Argument.IsNull(right, nameof(right));

		// Standard composition: linear = left linear × right linear, offset = left linear × right
		// offset + left offset. Example: left = Translation((1,0,0)) and right =
		// Translation((0,2,0)) give _e03 = 1 and _e07 = 2.
		return new AffineTransform(
			left._e00 * right._e00 + left._e01 * right._e04 + left._e02 * right._e08,
			left._e00 * right._e01 + left._e01 * right._e05 + left._e02 * right._e09,
			left._e00 * right._e02 + left._e01 * right._e06 + left._e02 * right._e10,
			left._e00 * right._e03 + left._e01 * right._e07 + left._e02 * right._e11 + left._e03,
			left._e04 * right._e00 + left._e05 * right._e04 + left._e06 * right._e08,
			left._e04 * right._e01 + left._e05 * right._e05 + left._e06 * right._e09,
			left._e04 * right._e02 + left._e05 * right._e06 + left._e06 * right._e10,
			left._e04 * right._e03 + left._e05 * right._e07 + left._e06 * right._e11 + left._e07,
			left._e08 * right._e00 + left._e09 * right._e04 + left._e10 * right._e08,
			left._e08 * right._e01 + left._e09 * right._e05 + left._e10 * right._e09,
			left._e08 * right._e02 + left._e09 * right._e06 + left._e10 * right._e10,
			left._e08 * right._e03 + left._e09 * right._e07 + left._e10 * right._e11 + left._e11
		);
	}

	internal bool MatrixEquals(double[] values)
	{
		Guard.ThrowIf.Argument.IsNull(values, nameof(values));
		// values must hold twelve entries in the same row layout as the fields; each is compared
		// with EqualsWithEpsilon.
		Guard.ThrowIf.Precondition.Failed(ElementCount == values.Length, "illegal elements count");

		if (values[0].EqualsWithEpsilon(_e00)
			&& values[1].EqualsWithEpsilon(_e01)
			&& values[2].EqualsWithEpsilon(_e02)
			&& values[3].EqualsWithEpsilon(_e03)
			&& values[4].EqualsWithEpsilon(_e04)
			&& values[5].EqualsWithEpsilon(_e05)
			&& values[6].EqualsWithEpsilon(_e06)
			&& values[7].EqualsWithEpsilon(_e07)
			&& values[8].EqualsWithEpsilon(_e08)
			&& values[9].EqualsWithEpsilon(_e09)
			&& values[10].EqualsWithEpsilon(_e10)
			&& values[11].EqualsWithEpsilon(_e11))
		{
			return true;
		}

		return false;
	}
}
