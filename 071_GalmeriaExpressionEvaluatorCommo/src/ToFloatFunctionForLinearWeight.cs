/*
 * Exposes the two-argument ToFloat function for linear weights. Evaluate checks its arguments and
 * passes the stored kilogram-per-meter amount with both unit strings to
 * ValueObjectsToDoubleHelper.TryEvaluate. It returns the converted double, and turns a rejected
 * unit pair into an ArgumentException.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToFloatDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForLinearWeight : ICustomFunction<LinearWeight, string, string, double>
{
	/// <summary>
	/// Description for function ToFloat with two parameters
	/// </summary>
	public string Description => Resources.Strings.ToFloatWithTwoParametersDescription("kg, g", "m, mm");

	/// <inheritdoc />
	public string Name => "ToFloat";

	/// <inheritdoc />
	public double Evaluate(ExpressionEvaluationContext evaluationContext, LinearWeight linearWeight, string weightDimension, string lengthDimension)
	{
		Guard.ThrowIf.Argument.IsNull(lengthDimension);
		Guard.ThrowIf.Argument.IsNull(weightDimension);
		Guard.ThrowIf.Argument.IsNull(linearWeight);

		// The helper decides which unit strings are accepted; the description advertises kg or g
		// per m or mm.
		if (ValueObjectsToDoubleHelper.TryEvaluate(linearWeight.KilogramPerMeter, weightDimension, lengthDimension, out double result))
		{
			return result;
		}

		// Both unit strings appear in the message, so a caller can see which pair was refused.
		throw new ArgumentException($"Incorrect dimension for {typeof(LinearWeight)} - {weightDimension}, {lengthDimension}");
	}
}
