/*
 * Formats a 3D position in mm or m by handing the whole position and the unit to
 * ToStringHelper.GetStringFromPosition3D.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPosition3D : ICustomFunction<Position3D, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Position3D value, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		// The bounding box formatter uses this same helper for both corners, so a change to its
		// output affects that function too.
		return ToStringHelper.GetStringFromPosition3D(value, dimension);
	}
}
