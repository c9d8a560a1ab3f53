using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// See description in the <see cref="ToStringDescription"/> property
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForGraphicSymbolPath : ICustomFunction<GraphicSymbolPath, string>
{
	/// <inheritdoc />
	public string Name => "ToString";

	/// <inheritdoc />
	public string Description => Resources.Strings.ToStringDescription;

	/// <inheritdoc />
	public string Evaluate(ExpressionEvaluationContext evaluationContext, GraphicSymbolPath value)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		// Only the file name is returned; nothing else in the path object is shown.
		return value.Filename;
	}
}
