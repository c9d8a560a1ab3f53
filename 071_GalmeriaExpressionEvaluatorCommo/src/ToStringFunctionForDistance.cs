/*
 * Formats a distance as text in a unit chosen by the caller; the description lists mm and m.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDistance : ICustomFunction<Distance, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Distance distance, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		// TryEvaluate converts the stored meter amount into the requested unit. The result keeps
		// at most three rounded decimals, so 1.23456 becomes "1.235" and -0.0001 becomes "0".
		if (ValueObjectsToDoubleHelper.TryEvaluate(distance.Meter, dimension, out double value))
		{
			return value.ToString("0.###;-0.###;0");
		}

		// A unit that the helper rejects raises ArgumentException instead of returning text.
		throw new ArgumentException($"Incorrect dimension for {typeof(Distance)} - {dimension}");
	}
}
