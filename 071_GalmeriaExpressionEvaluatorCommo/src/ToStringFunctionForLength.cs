/*
 * Formats a length as text in millimeters or meters, the units named in its description, after
 * rejecting a null length or unit.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForLength : ICustomFunction<Length, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Length length, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(length);
		Guard.ThrowIf.Argument.IsNull(dimension);

		// The meter amount goes through the same helper as the other numeric conversions.
		// Three-decimal rounding turns 1.23456 into "1.235", while 2.5 stays "2.5".
		if (ValueObjectsToDoubleHelper.TryEvaluate(length.Meter, dimension, out double value))
		{
			return value.ToString("0.###;-0.###;0");
		}

		// An unknown unit ends here, and the message repeats the unit.
		throw new ArgumentException($"Incorrect dimension for {typeof(Length)} - {dimension}");
	}
}
