/*
 * Formats an area as text in square meters or square millimeters. The unit string is compared
 * without regard to case, so "M2" and "m2" both select square meters.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForArea : ICustomFunction<Area, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("m2, mm2");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Area area, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(area);
		Guard.ThrowIf.Argument.IsNull(dimension);

		// The pattern "0.###;-0.###;0" keeps at most three rounded decimals and prints a negative
		// value that rounds to zero as "0". For example, 12.34567 gives "12.346" in a culture
		// using a dot.
		if (string.Equals(dimension, "m2", StringComparison.OrdinalIgnoreCase))
		{
			var valueInSquareMeter = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(area.SquareMeter);
			return valueInSquareMeter.ToString("0.###;-0.###;0");
		}

		if (string.Equals(dimension, "mm2", StringComparison.OrdinalIgnoreCase))
		{
			var valueInSquareMillimeters = ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(area.SquareMeter);
			return valueInSquareMillimeters.ToString("0.###;-0.###;0");
		}

		// Any other unit, including an empty string, ends here.
		throw new ArgumentException($"Incorrect dimension for {typeof(Area)} - {dimension}");
	}
}
