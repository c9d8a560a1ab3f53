using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToFloatDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForWeight : ICustomFunction<Weight, string, double>
{
	/// <summary>
	/// Description for function ToFloat with one parameter
	/// </summary>
	public string Description => Resources.Strings.ToFloatWithParameterDescription("g, kg");

	/// <inheritdoc />
	public string Name => "ToFloat";

	/// <inheritdoc />
	public double Evaluate(ExpressionEvaluationContext evaluationContext, Weight weight, string dimension)
	{
		Guard.ThrowIf.Argument.IsNull(weight);
		Guard.ThrowIf.Argument.IsNull(dimension);

		// Only the kilogram value is handed to the helper, so the chosen unit is applied to
		// kilograms; a false result means the unit text is not one the helper accepts.
		if (ValueObjectsToDoubleHelper.TryEvaluate(weight.Kilogram, dimension, out double result))
		{
			return result;
		}

		// Unknown units fail loudly instead of returning a default, so a formula with a misspelt
		// unit never yields a silent zero.
		throw new ArgumentException($"Incorrect dimension for {typeof(Weight)} - {dimension}");
	}
}
