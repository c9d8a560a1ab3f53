using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForUrlString : ICustomFunction<UrlString, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, UrlString value)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		// The stored URL text is returned as is.
		return value.Url;
	}
}
