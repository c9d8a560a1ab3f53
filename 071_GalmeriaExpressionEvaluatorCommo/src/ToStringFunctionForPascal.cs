/*
 * Formats a pascal quantity as text; the only unit accepted is pa, compared without regard to
 * case.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForPascal : ICustomFunction<Pascal, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("pa");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Pascal value, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		if (string.Equals(dimension, "pa", StringComparison.OrdinalIgnoreCase))
		{
			// ValueInPascal extracts the raw number, which is then rounded to three decimals, so
			// 101325.4567 prints as "101325.457".
			var valueInPascal = ValueObjectsAccess.Pascal.ValueInPascal(value);
			return valueInPascal.ToString("0.###;-0.###;0");
		}

		// Any unit other than pa, such as kPa, throws ArgumentException.
		throw new ArgumentException($"Incorrect dimension for {typeof(Pascal)} - {dimension}");
	}
}
