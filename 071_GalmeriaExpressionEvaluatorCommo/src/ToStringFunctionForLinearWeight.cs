/*
 * Formats a linear weight as a chosen weight unit per a chosen length unit. It follows the ToFloat
 * function for the same type, but returns the rounded number as a string.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForLinearWeight : ICustomFunction<LinearWeight, string, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithTwoParametersDescription("kg, g", "m, mm");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, LinearWeight value, string weightDimension, string lengthDimension)
	{
		// The units are checked before the value, so a call with all three arguments null reports
		// the length unit first.
		Guard.ThrowIf.Argument.IsNull(lengthDimension);
		Guard.ThrowIf.Argument.IsNull(weightDimension);
		Guard.ThrowIf.Argument.IsNull(value);

		if (ValueObjectsToDoubleHelper.TryEvaluate(value.KilogramPerMeter, weightDimension, lengthDimension, out double result))
		{
			// The result is rounded to three decimals; for example, 0.12345 becomes "0.123".
			return result.ToString("0.###;-0.###;0");
		}

		throw new ArgumentException($"Incorrect dimension for {typeof(LinearWeight)} - {weightDimension}, {lengthDimension}");
	}
}
