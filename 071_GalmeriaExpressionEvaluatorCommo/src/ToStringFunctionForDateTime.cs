/*
 * Formats an optional date with a two-digit day and month and a four-digit year, separated by
 * dots. It returns an empty string when no date is stored.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDateTime : ICustomFunction<NullableWrapperOfStruct<DateTime>, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, NullableWrapperOfStruct<DateTime> value)
	{
		// The custom pattern fixes the field order and drops the time of day.
		return (value.Value?.ToString("dd.MM.yyyy") ?? string.Empty)!;
	}
}
