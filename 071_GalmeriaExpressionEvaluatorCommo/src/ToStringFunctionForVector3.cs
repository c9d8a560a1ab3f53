/*
 * Formats a vector as "X: a, Y: b, Z: c" and takes no unit argument.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForVector3 : ICustomFunction<Vector3, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 value)
	{
		// Each component uses the three-decimal pattern, so components 1, -0.25 and 0 print as "X:
		// 1, Y: -0.25, Z: 0" in a culture with a dot separator.
		return $"X: {value.X.ToString("0.###;-0.###;0")}, Y: {value.Y.ToString("0.###;-0.###;0")}, Z: {value.Z.ToString("0.###;-0.###;0")}";
	}
}
