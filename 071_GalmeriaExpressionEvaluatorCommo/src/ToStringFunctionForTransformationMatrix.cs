/*
 * Formats a transformation matrix as text with a length unit (m, mm) and an angle unit (rad, deg),
 * both passed on to ToStringHelper.GetStringFromTransformationMatrix.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForTransformationMatrix : ICustomFunction<TransformationMatrix, string, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithTwoParametersDescription("m, mm", "rad, deg");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value, string lengthDimension, string angleDimension)
	{
		// The angle unit, the length unit and the matrix are null-checked in that order. The
		// helper then decides the valid units and the layout of the text.
		Guard.ThrowIf.Argument.IsNull(angleDimension);
		Guard.ThrowIf.Argument.IsNull(lengthDimension);
		Guard.ThrowIf.Argument.IsNull(value);

		return ToStringHelper.GetStringFromTransformationMatrix(value, lengthDimension, angleDimension);
	}
}
