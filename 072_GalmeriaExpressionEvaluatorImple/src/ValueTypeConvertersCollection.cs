using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents the <see cref="IValueTypeConverter"/> implementations collection.
/// </summary>
public sealed class ValueTypeConvertersCollection
{
    internal ValueTypeConvertersCollection(ReadOnlyList<IValueTypeConverter> converters)
    {
        // Guards against a default struct value whose inner list was never set.
        Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid);

        // Keyed by the (From, To) pair, so two converters for the same pair collide; how the
        // constant dictionary treats the duplicate decides the outcome.
        _converters = converters.ToConstantDictionary(c => (c.From, c.To));
    }

    /// <summary>
    /// Converts through the converter registered for the pair (TFrom, TTo); the generated state
    /// types call it from their conversion method. A pair without a converter throws.
    /// </summary>
    public TTo Convert<TFrom, TTo>(ExpressionEvaluationContext evaluationContext, TFrom from)
    {
        var converter = (IValueTypeConverter<TFrom, TTo>)_converters[(typeof(TFrom), typeof(TTo))];
        return converter.Convert(evaluationContext, from);
    }

    private readonly ConstantDictionary<(Type From, Type To), IValueTypeConverter> _converters;
}
