/*
 * Formats a principal angle as text in radians or degrees, as listed in its description.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPrincipalAngle : ICustomFunction<PrincipalAngle, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("rad, deg");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, PrincipalAngle angle, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		// Unlike the other numeric formatters, this one passes the angle itself to TryEvaluate,
		// not one of its properties. The result keeps up to three rounded decimals.
		if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out double value))
		{
			return value.ToString("0.###;-0.###;0");
		}

		// A unit that the helper rejects throws an exception naming the type and the unit.
		throw new ArgumentException($"Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}");
	}
}
