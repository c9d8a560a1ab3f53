/*
 * Formats a square-meter quantity in m2 or mm2. It uses the same case-insensitive branches and
 * number pattern as the Area formatter, but works on the raw quantity instead of an Area value.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForSquareMeter : ICustomFunction<SquareMeter, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("m2, mm2");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, SquareMeter squareMeter, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		if (string.Equals(dimension, "m2", StringComparison.OrdinalIgnoreCase))
		{
			var valueInSquareMeter = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(squareMeter);
			return valueInSquareMeter.ToString("0.###;-0.###;0");
		}

		if (string.Equals(dimension, "mm2", StringComparison.OrdinalIgnoreCase))
		{
			// ValueInSquareMillimeter does the unit scaling, and the result is rounded to three
			// decimals; for example, 1.23456 prints as "1.235".
			var valueInSquareMillimeters = ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(squareMeter);
			return valueInSquareMillimeters.ToString("0.###;-0.###;0");
		}

		// Any unit other than the two above, including an empty string, throws.
		throw new ArgumentException($"Incorrect dimension for {typeof(SquareMeter)} - {dimension}");
	}
}
