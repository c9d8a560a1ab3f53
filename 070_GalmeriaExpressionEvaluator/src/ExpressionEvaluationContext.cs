/*
 * Immutable evaluation context that takes the three parallel lists out of an ExpressionParameters
 * and exposes them read-only, along with an optional generated id.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator;

[PublicAPI]
public sealed class ExpressionEvaluationContext
{
    /// <summary>
    /// Throws on null parameters. The lists are taken as they are, so index i still matches across
    /// values, types and ranges.
    /// </summary>
    public ExpressionEvaluationContext(ExpressionParameters parameters, uint? generatedId)
    {
        Guard.ThrowIf.Argument.IsNull(parameters);

        GeneratedId = generatedId;
        ParameterValues = parameters.Values;
        ParameterTypes = parameters.Types;
        RangesValidValues = parameters.RangesValidValues;
    }

    public uint? GeneratedId { get; }

    /// <summary>
    /// Shared instance with no parameters and no generated id.
    /// </summary>
    public static readonly ExpressionEvaluationContext Empty = new(ExpressionParameters.Empty, null);

    public ConstantList<object> ParameterValues { get; }
    public ConstantList<Type> ParameterTypes { get; }
    public ConstantList<Optional<RangeValues>> RangesValidValues { get; }
}
