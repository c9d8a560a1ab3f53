/*
 * Exposes ToString for angles with a unit argument; its description lists rad and deg.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForAngle : ICustomFunction<Angle, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("rad, deg");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle, string dimension)
	{
		// Only the unit is null-checked here, because ToStringHelper.GetStringFromAngle does both
		// the unit parsing and the number formatting, so its rules decide which strings are
		// accepted.
		Guard.ThrowIf.Argument.IsNull(dimension);

		return ToStringHelper.GetStringFromAngle(angle, dimension);
	}
}
