/*
 * Float comparisons with tolerance: values within epsilon (default 0.00001) count as equal, and
 * the ordering predicates all come from CompareWithEpsilon's three-way result.
 */
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class FloatExtensions
{
	public const float DefaultEpsilon = 0.00001f;

	[Pure]
	public static bool EqualsWithEpsilon(this float first, float other, float epsilon = DefaultEpsilon)
	{
		// Epsilon is an absolute difference and is not scaled by the size of the operands.
		return Math.Abs(first - other) <= epsilon;
	}
	
	[Pure]
	public static bool IsZero(this float value, float epsilon = DefaultEpsilon)
	{
		return value.EqualsWithEpsilon(0.0f, epsilon);
	}
	
	[Pure]
	public static bool NotZero(this float value, float epsilon = DefaultEpsilon)
	{
		return !value.IsZero(epsilon);
	}
	
	/// <summary>
	/// Returns 0 inside the tolerance band, otherwise the sign of the difference. For example, 1.0
	/// against 1.000005 gives 0, so Greater is false while GreaterOrEqual and LessOrEqual are true.
	/// </summary>
	[Pure]
	public static int CompareWithEpsilon(this float first, float other, float epsilon = DefaultEpsilon)
	{
		if (Math.Abs(first - other) <= epsilon) return 0;
		return first > other ? 1 : -1;
	}
	
	[Pure]
	public static bool Greater(this float value, float other, float epsilon = DefaultEpsilon)
	{
		return value.CompareWithEpsilon(other, epsilon) == 1;
	}
	
	[Pure]
	public static bool GreaterOrEqual(this float value, float other, float epsilon = DefaultEpsilon)
	{
		return value.CompareWithEpsilon(other, epsilon) != -1;
	}
	
	[Pure]
	public static bool Less(this float value, float other, float epsilon = DefaultEpsilon)
	{
		return value.CompareWithEpsilon(other, epsilon) == -1;
	}
	
	[Pure]
	public static bool LessOrEqual(this float value, float other, float epsilon = DefaultEpsilon)
	{
		return value.CompareWithEpsilon(other, epsilon) != 1;
	}
}
