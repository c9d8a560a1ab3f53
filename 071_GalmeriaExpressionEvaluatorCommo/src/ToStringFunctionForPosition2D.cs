/*
 * Formats a 2D position as "X: a, Y: b", converting each coordinate with the same unit through
 * ToStringHelper.GetStringFromMeter.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPosition2D : ICustomFunction<Position2D, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Position2D value, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		var xStr = ToStringHelper.GetStringFromMeter(value.X, dimension);
		var yStr = ToStringHelper.GetStringFromMeter(value.Y, dimension);
		// The labels and separator are literal strings written here, unlike the resource template
		// used for bounding boxes.
		return "X: " + xStr + ", Y: " + yStr;
	}
}
