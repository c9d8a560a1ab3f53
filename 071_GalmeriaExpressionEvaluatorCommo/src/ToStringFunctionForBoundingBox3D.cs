/*
 * Formats a 3D bounding box by turning its maximum and minimum corners into text with the same
 * length unit. Both strings are then inserted into a localized resource template.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForBoundingBox3D : ICustomFunction<BoundingBox3D, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("mm, m");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, BoundingBox3D value, string dimension)
	{
		// GetStringFromPosition3D decides which unit strings are valid, so only null is rejected
		// here.
		Guard.ThrowIf.Argument.IsNull(dimension);

		var maxPositionString = ToStringHelper.GetStringFromPosition3D(value.Max, dimension);
		var minPositionString = ToStringHelper.GetStringFromPosition3D(value.Min, dimension);

		// Max is formatted first and passed first, so swapping the arguments would swap the
		// corners in the output.
		return Resources.Strings.BoundingBoxDescription(maxPositionString, minPositionString);
	}
}
