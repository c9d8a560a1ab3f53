/*
 * Represents a 3D transform as a 3x3 MathNet linear matrix plus a Translation point; a point p
 * maps to linear·p + Translation, using column vectors. Matrices come from element lists, axes,
 * Euler angles, plane normals, rotations about an axis and uniform scaling. They combine through
 * operator *, where the right operand acts first, and Inverse undoes a transform by inverting the
 * linear part and solving for the translation with Cramer's rule. ExtractEulerAngleXyz reverses
 * the Euler-angle constructor. Equality compares Translation and then each matrix entry within the
 * IsZero tolerance.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Galmeria.Extensions;

namespace Galmeria.Geometry.Objects;

[PublicAPI]
public sealed class Matrix3D : IEquatable<Matrix3D>
{
	private const int Dimension = 3;

	/// <summary>
	/// Linear part, indexed [row, column]; column j is the image of the j-th unit axis.
	/// </summary>
	private readonly Matrix<double> _transform;

	public Point3D Translation { get; }

	public Matrix3D()
	{
		Translation = Point3D.Zero;
		_transform = DenseMatrix.CreateIdentity(Dimension);
	}

	/// <summary>
	/// Reads the same three-rows-of-four layout as AffineTransform: entry c*4+i goes to row c,
	/// column i (index 6 goes to row 1, column 2), and indices 3, 7 and 11 give the translation.
	/// The list needs at least twelve entries.
	/// </summary>
	public Matrix3D(IReadOnlyList<double> matrix)
	{
		Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

		_transform = DenseMatrix.CreateIdentity(Dimension);

		for (var c = 0; c < Dimension; c++)
		for (var i = 0; i < Dimension; i++)
			_transform[c, i] = matrix[c * (Dimension + 1) + i];

		// set translation
		Translation = new Point3D(matrix[3], matrix[7], matrix[11]);
	}

	public Matrix3D(
		Point3D  origin,
		Vector3D xAxis,
		Vector3D yAxis,
		Vector3D zAxis)
	{
		Translation = origin;
		_transform = DenseMatrix.CreateIdentity(Dimension);

		// Each axis becomes a column, which is what GetCoordinateSystem reads back.
		_transform[0, 0] = xAxis.X;
		_transform[1, 0] = xAxis.Y;
		_transform[2, 0] = xAxis.Z;

		_transform[0, 1] = yAxis.X;
		_transform[1, 1] = yAxis.Y;
		_transform[2, 1] = yAxis.Z;

		_transform[0, 2] = zAxis.X;
		_transform[1, 2] = zAxis.Y;
		_transform[2, 2] = zAxis.Z;
	}

	// Compose (x, y, z Euler rotation) matrix.
	public Matrix3D(Angle xAngle, Angle yAngle, Angle zAngle)
	{
		Guard.ThrowIf.Argument.IsNull(xAngle, nameof(xAngle));
		Guard.ThrowIf.Argument.IsNull(yAngle, nameof(yAngle));
		Guard.ThrowIf.Argument.IsNull(zAngle, nameof(zAngle));

		Translation  = Point3D.Zero;
		_transform = DenseMatrix.CreateIdentity(Dimension);

		var xRadians = xAngle.GetValueInRadians().Value;
		var yRadians = yAngle.GetValueInRadians().Value;
		var zRadians = zAngle.GetValueInRadians().Value;

		// Angles are negated. The entries below form Rz·Ry·Rx of those negated angles, so a point
		// is rotated about X first, then Y, then Z.
		var cosX = Math.Cos(-xRadians);
		var cosY = Math.Cos(-yRadians);
		var cosZ = Math.Cos(-zRadians);

		var sinX = Math.Sin(-xRadians);
		var sinY = Math.Sin(-yRadians);
		var sinZ = Math.Sin(-zRadians);

		_transform[0, 0] = cosY * cosZ;
		_transform[1, 0] = cosY * sinZ;
		_transform[2, 0] = -sinY;
		_transform[0, 1] = -cosX * sinZ + sinX * sinY * cosZ;
		_transform[1, 1] = cosX * cosZ + sinX * sinY * sinZ;
		_transform[2, 1] = sinX * cosY;
		_transform[0, 2] = sinX * sinZ + cosX * sinY * cosZ;
		_transform[1, 2] = -sinX * cosZ + cosX * sinY * sinZ;
		_transform[2, 2] = cosX * cosY;
	}

	private Matrix3D(Matrix<double> transform, Point3D translation)
	{
		_transform = transform;
		Translation = translation;
	}

	/// <summary>
	/// Pure translation with an identity linear part; Rotate uses it to move the center to the
	/// origin and back.
	/// </summary>
	private Matrix3D(Point3D translation)
	{
		_transform = DenseMatrix.CreateIdentity(Dimension);
		Translation = translation;
	}

	/// <summary>
	/// Extract Euler angles about X, Y, Z coordinates.
	/// </summary>
	/// <param name="xAngle">angle respecting X axis</param>
	/// <param name="yAngle">angle respecting Y axis</param>
	/// <param name="zAngle">angle respecting Z axis</param>
	[Pure]
	public void ExtractEulerAngleXyz(
		out Angle xAngle,
		out Angle yAngle,
		out Angle zAngle)
	{
		GetCoordinateSystem(out _, out var xAxis, out var yAxis, out var zAxis);

		// Only axes of non-zero length are normalized; a zero axis is used as is.
		if (!xAxis.Length().EqualsWithEpsilon(0.0, 0.0))
			xAxis = xAxis.GetNormalized();

		if (!yAxis.Length().EqualsWithEpsilon(0.0, 0.0))
			yAxis = yAxis.GetNormalized();

		if (!zAxis.Length().EqualsWithEpsilon(0.0, 0.0))
			zAxis = zAxis.GetNormalized();

		// xx..xz come from column 1, yx..yz from column 2, and zx..zz from column 0, so xz is
		// entry [2,1], yz is [2,2] and zz is [2,0].
		var xx = yAxis.X;
		var xy = yAxis.Y;
		var xz = yAxis.Z;
		var yx = zAxis.X;
		var yy = zAxis.Y;
		var yz = zAxis.Z;
		var zx = xAxis.X;
		var zy = xAxis.Y;
		var zz = xAxis.Z;

		// For the Euler constructor's matrix, [2,1] = sinX·cosY and [2,2] = cosX·cosY with the
		// negated angles, so atan2 recovers the X angle while cosY > 0. At cosY = 0 both are 0 and
		// atan2 gives 0.
		var angleX = Math.Atan2(xz, yz);
		var c2 = Math.Sqrt(zx * zx + zy * zy);
		// c2 = |cosY|, so atan2(sinY, c2) always falls in [-90°, 90°].
		var angleY = Math.Atan2(-zz, c2);
		var sx = Math.Sin(angleX);
		var cx = Math.Cos(angleX);
		// Expanding the constructor's entries, the first argument reduces to sinZ and the second
		// to cosZ.
		var angleZ = Math.Atan2(sx * yx - cx * xx, cx * xy - sx * yy);
		// Negating undoes the constructor's negation, so angles given to the Euler constructor
		// come back unchanged when Y lies within ±90°.
		xAngle = Angle.FromRadians(-angleX);
		yAngle = Angle.FromRadians(-angleY);
		zAngle = Angle.FromRadians(-angleZ);
	}

	/// <summary>
	/// Calculates the transformation matrix to the plane coordinate system
	/// </summary>
	/// <param name="normal">plane normal</param>
	/// <returns>transformation matrix</returns>
	[Pure]
	public Matrix3D PlaneToWorld(Vector3D normal)
	{
		var n   = normal.GetNormalized();
		// The helper axis must not be parallel to n: when n is close to Z (|x| and |y| both under
		// 1/64, e.g. n = (0.01, 0, 1)), Y is crossed with n instead of Z.
		var ax = Math.Abs(n.X) < 1.0 / 64.0 && Math.Abs(n.Y) < 1.0 / 64.0 ? Vector3D.YAxis.CrossProduct(n) : Vector3D.ZAxis.CrossProduct(n);

		ax = ax.GetNormalized();

		// The columns ax, ay and n map plane-local (u, v, w) to world u·ax + v·ay + w·n; the
		// translation is zero. The current instance is not used.
		var ay = n.CrossProduct(ax);
		var mx = DenseMatrix.CreateIdentity(Dimension);

		mx[0, 0] = ax.X;
		mx[1, 0] = ax.Y;
		mx[2, 0] = ax.Z;

		mx[0, 1] = ay.X;
		mx[1, 1] = ay.Y;
		mx[2, 1] = ay.Z;

		mx[0, 2] = n.X;
		mx[1, 2] = n.Y;
		mx[2, 2] = n.Z;

		return new Matrix3D(transform: mx, translation: Point3D.Zero);
	}

	/// <summary>
	/// Calculates the transformation matrix to the world coordinate system
	/// </summary>
	/// <param name="normal">plane normal</param>
	/// <returns>transformation matrix</returns>
	[Pure]
	public Matrix3D WorldToPlane(Vector3D normal)
	{
		// Maps world points into the frame built by PlaneToWorld, so the third coordinate is the
		// offset along the normal.
		return PlaneToWorld(normal).Inverse();
	}

	/// <summary>
	/// Calculates the inverse matrix of the current matrix object
	/// </summary>
	[Pure]
	public Matrix3D Inverse()
	{
		// A zero determinant makes d non-finite.
		var d = 1.0 / _transform.Determinant();
		var transform = _transform.Inverse();
		Guard.ThrowIf.Variable.IsNull(transform, nameof(transform));
		// CrossDiagonalsMult(f, s) is the determinant of columns f and s with Translation. By
		// Cramer's rule these three lines give −linear⁻¹·Translation, so the inverse maps linear·p
		// + t back to p.
		var translationX = -CrossDiagonalsMult(1, 2) * d;
		var translationY = +CrossDiagonalsMult(0, 2) * d;
		var translationZ = -CrossDiagonalsMult(0, 1) * d;
		return new Matrix3D(transform, new Point3D(translationX, translationY, translationZ));
	}

	/// <summary>
	/// Calculates the rotation transformation matrix relatively to the axis and center point
	/// </summary>
	/// <param name="angle">angle in radians</param>
	/// <param name="axis">direction vector of the axis</param>
	/// <param name="center">the center point</param>
	[Pure]
	public Matrix3D Rotate(double angle, Vector3D axis, Point3D center)
	{
		// A zero angle returns a copy of this matrix. Otherwise the result is built from the
		// arguments alone.
		if (angle.IsZero())
		{
			return new Matrix3D(_transform, Translation);
		}

		var rotation = DenseMatrix.CreateIdentity(Dimension);
		var offset   = Point3D.Zero;
		// Rotation by angle about Z in the upper-left 2x2 block: cos on the diagonal, sin at [1,0]
		// and −sin at [0,1].
		rotation[0, 0] = Math.Cos(angle);
		rotation[1, 1] = rotation[0, 0];
		rotation[1, 0] = Math.Sin(angle);
		rotation[0, 1] = -rotation[1, 0];
		// m moves the origin to center and r moves center to the origin. Since the right operand
		// acts first, m * R * r rotates about center. Example: π/2 about Z with center (1,0,0)
		// sends (2,0,0) to (1,1,0).
		var m  = new Matrix3D(center);
		var r  = new Matrix3D(-center);

		// the fastest case
		if (Equals(axis, (-Vector3D.ZAxis)))
		{
			// An axis of −Z flips both sine entries, which turns the rotation into −angle about Z.
			rotation[0, 1] = rotation[0, 1] * -1.0;
			rotation[1, 0] = rotation[1, 0] * -1.0;
			return m * new Matrix3D(rotation, offset) * r;
		}

		// the fastest case
		if (Equals(axis, Vector3D.ZAxis))
		{
			return m * new Matrix3D(rotation, offset) * r;
		}

		// For other axes, the point is moved to the origin, taken into the frame where axis is Z,
		// rotated, taken back and moved back.
		return m * PlaneToWorld(axis) * new Matrix3D(rotation, offset) * WorldToPlane(axis) * r;
	}

	/// <summary>
	/// Calculates the scale transformation matrix relatively to the specified scale value and origin point
	/// </summary>
	[Pure]
	public Matrix3D Scale(double scale, Point3D origin)
	{
		var pointMatrix = DenseMatrix.CreateIdentity(Dimension);
		pointMatrix[0, 0] = scale;
		pointMatrix[1, 1] = scale;
		pointMatrix[2, 2] = scale;
		// The translation origin − origin·scale keeps origin fixed: scale 2 about (1,1,1) gives
		// translation (−1,−1,−1), and 2·(1,1,1) − (1,1,1) = (1,1,1).
		var translation = -origin * scale + origin;
		return new Matrix3D(pointMatrix, translation);
	}

	[Pure]
	private Vector3D GetRotationRow(int row)
	{
		// Returns the entries [0..2, row], which is the column with that index, matching how the
		// axes constructor stores the axes.
		return new Vector3D(_transform[0, row], _transform[1, row], _transform[2, row]);
	}

	/// <summary>
	/// Get coordinate system from matrix, that is decomposed to the translation point and vectors
	/// </summary>
	/// <param name="origin">the point where axes meet the each other</param>
	/// <param name="xAxis">X axis of matrix</param>
	/// <param name="yAxis">Y axis of matrix</param>
	/// <param name="zAxis">Z axis of matrix</param>
	[Pure]
	public void GetCoordinateSystem(
		out Point3D origin,
		out Vector3D xAxis,
		out Vector3D yAxis,
		out Vector3D zAxis)
	{
		origin = Translation;
		xAxis = GetRotationRow(0);
		yAxis = GetRotationRow(1);
		zAxis = GetRotationRow(2);
	}

	/// <summary>
	/// Checkes whether the current matrix is identity to eliminate multiplication on the identity matrix
	/// for each object on the shape.
	/// </summary>
	public bool IsIdentity
	{
		get
		{
			GetCoordinateSystem(
				out var origin,
				out var xAxis,
				out var yAxis,
				out var zAxis);
			// Uses the Equals of Point3D and Vector3D on the translation and the three columns.
			return origin.Equals(Point3D.Zero) && xAxis.Equals(Vector3D.XAxis) && yAxis.Equals(Vector3D.YAxis) && zAxis.Equals(Vector3D.ZAxis);
		}
	}

	public double Determinant
	{
		get
		{
			// The determinant covers only the linear part; Translation does not affect it.
			return _transform.Determinant();
		}
	}

	public static Matrix3D operator *(Matrix3D left, Matrix3D right)
	{
		Guard.ThrowIf.Argument.IsNull(left, nameof(left));
		Guard.ThrowIf.Argument.IsNull(right, nameof(right));

		var transform = left._transform * right._transform;
		Guard.ThrowIf.Variable.IsNull(transform, nameof(transform));

		// Pushing the zero point through right and then left yields left·right's translation, so
		// (left * right) applied to p equals left applied to (right applied to p).
		var newTranslation = Point3D.Zero * right * left;
		return new Matrix3D(transform, newTranslation);
	}

	public static Point3D operator *(Point3D point, Matrix3D matrix)
	{
		// The point is written on the left, but the matrix acts on it as a column vector: linear·p
		// + Translation.
		return MultiplyMatrixOnXyz(matrix, point.X, point.Y, point.Z);
	}

	public static Position3D operator *(Position3D position, Matrix3D matrix)
	{
		// Coordinates are converted to metres, transformed, and converted back, so Translation is
		// read in metres.
		var result = MultiplyMatrixOnXyz(matrix, position.X.GetValueInM().Value, position.Y.GetValueInM().Value, position.Z.GetValueInM().Value);
		return new Position3D(Coordinate.FromM(result.X), Coordinate.FromM(result.Y), Coordinate.FromM(result.Z));
	}

	public static bool operator ==(Matrix3D left, Matrix3D right)
	{
		// Two null references compare equal; exactly one null compares unequal.
		if (left is null || right is null)
		{
			return ReferenceEquals(left, right);
		}

		return left.Equals(right);
	}

	public static bool operator !=(Matrix3D left, Matrix3D right)
	{
		return !(left == right);
	}

	public override bool Equals(object? obj)
	{
		var matrix = obj as Matrix3D;
		return matrix != null && Equals(matrix);
	}

	public override int GetHashCode()
	{
		// The matrix hash is multiplied by 397 before the xor, since * binds tighter than ^.
		return _transform.GetHashCode() * 397 ^ Translation.GetHashCode();
	}

	public bool Equals(Matrix3D? matrix)
	{
		// Translation is compared first; then each of the nine entries must differ by an amount
		// that IsZero accepts.
		if (matrix == null || !Equals(Translation, matrix.Translation))
			return false;

		for (var c = 0; c < Dimension; c++)
		for (var i = 0; i < Dimension; i++)
			if (!(_transform[c, i] - matrix._transform[c, i]).IsZero())
				return false;

		return true;
	}

	private double CrossDiagonalsMult(int firstColumn, int secondColumn)
	{
		var translationX = Translation.X;
		var translationY = Translation.Y;
		var translationZ = Translation.Z;

		// Determinant of columns firstColumn and secondColumn together with Translation, expanded
		// by the rule of Sarrus.
		return _transform[0, firstColumn] * _transform[1, secondColumn] * translationZ + _transform[0, secondColumn] * _transform[2, firstColumn] * translationY + _transform[1, firstColumn] * _transform[2, secondColumn] * translationX - _transform[1, secondColumn] * _transform[2, firstColumn] * translationX - _transform[0, secondColumn] * _transform[1, firstColumn] * translationZ - _transform[0, firstColumn] * _transform[2, secondColumn] * translationY;
	}
	private static Point3D MultiplyMatrixOnXyz(Matrix3D matrix, double x, double y, double z)
	{
		var transform = matrix._transform;

		// Row r of the linear part dotted with (x, y, z), plus component r of Translation.
		var newX = transform[0, 0] * x + transform[0, 1] * y + transform[0, 2] * z + matrix.Translation.X;
		var newY = transform[1, 0] * x + transform[1, 1] * y + transform[1, 2] * z + matrix.Translation.Y;
		var newZ = transform[2, 0] * x + transform[2, 1] * y + transform[2, 2] * z + matrix.Translation.Z;

		return new Point3D(newX, newY, newZ);
	}
}
