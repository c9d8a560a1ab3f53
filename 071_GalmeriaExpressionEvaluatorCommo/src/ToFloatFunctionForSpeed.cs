using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToFloatDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForSpeed : ICustomFunction<Speed, string, string, double>
{
	/// <summary>
	/// Description for function ToFloat with two parameters
	/// </summary>
	public string Description => Resources.Strings.ToFloatWithTwoParametersDescription("mm, m, km", "s, h");

	/// <inheritdoc />
	public string Name => "ToFloat";

	/// <inheritdoc />
	public double Evaluate(ExpressionEvaluationContext evaluationContext, Speed speed, string lengthDimension, string timeDimension)
	{
		// Both unit names are required; the time unit is checked first, so when both are null the
		// error names the time argument.
		Guard.ThrowIf.Argument.IsNull(timeDimension);
		Guard.ThrowIf.Argument.IsNull(lengthDimension);

		// The value is passed in metres per second, and the helper scales both the length and time
		// parts from that base.
		if (ValueObjectsToDoubleHelper.TryEvaluate(speed.MeterPerSecond, lengthDimension, timeDimension, out double result))
		{
			return result;
		}

		// The message lists both units, because either one alone can make the pair invalid.
		throw new ArgumentException($"Incorrect dimension for {typeof(Speed)} - {lengthDimension}, {timeDimension}");
	}
}
