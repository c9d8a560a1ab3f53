/*
 * Formats a temperature as text in Celsius or Kelvin, chosen by the unit letter c or k without
 * regard to case. Both branches read from the stored Kelvin quantity.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForTemperature : ICustomFunction<Temperature, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithParameterDescription("c, k");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, Temperature value, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(dimension);

		if (string.Equals(dimension, "c", StringComparison.OrdinalIgnoreCase))
		{
			// ValueInCelsius performs the conversion. Because of three-decimal rounding, a tiny
			// negative Celsius result that rounds to zero prints as "0" rather than "-0".
			var valueInCelsius = ValueObjectsAccess.Kelvin.ValueInCelsius(value.Kelvin);
			return valueInCelsius.ToString("0.###;-0.###;0");
		}

		if (string.Equals(dimension, "k", StringComparison.OrdinalIgnoreCase))
		{
			var valueInKelvin = ValueObjectsAccess.Kelvin.ValueInKelvin(value.Kelvin);
			return valueInKelvin.ToString("0.###;-0.###;0");
		}

		// Any other letter, such as f, throws ArgumentException naming the type and the unit.
		throw new ArgumentException($"Incorrect dimension for {typeof(Temperature)} - {dimension}");
	}
}
