/*
 * Formats a speed as text using a length unit and a time unit; the description lists mm, m or km
 * per s or h.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForSpeed : ICustomFunction<Speed, string, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithTwoParametersDescription("mm, m, km", "s, h");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Speed value, string lengthDimension, string timeDimension)
	{
		// Both units are null-checked, the time unit first. The helper alone decides which
		// combinations are valid and how the result is written.
		Guard.ThrowIf.Argument.IsNull(timeDimension);
		Guard.ThrowIf.Argument.IsNull(lengthDimension);

		return ToStringHelper.GetStringFromSpeed(value, lengthDimension, timeDimension);
	}
}
