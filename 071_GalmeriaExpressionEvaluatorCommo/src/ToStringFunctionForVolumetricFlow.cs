/*
 * Formats a volumetric flow as text using a volume unit and a time unit; the description lists mm3
 * or m3 per s or h.
 */
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForVolumetricFlow : ICustomFunction<VolumetricFlow, string, string, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringWithTwoParametersDescription("mm3, m3", "s, h");

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, VolumetricFlow value, string volumeDimension, string timeDimension)
	{
		// Both units are null-checked, the time unit first. The helper decides which units are
		// accepted and how the number is formatted.
		Guard.ThrowIf.Argument.IsNull(timeDimension);
		Guard.ThrowIf.Argument.IsNull(volumeDimension);

		return ToStringHelper.GetStringFromVolumetricFlow(value, volumeDimension, timeDimension);
	}
}
