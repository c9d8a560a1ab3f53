/*
 * The non-generic From/To view lets converters for different type pairs share one list; the
 * generic interface adds Convert.
 */
namespace Galmeria.ExpressionEvaluator;

public interface IValueTypeConverter
{
    Type From { get; }
    Type To { get; }
}

public interface IValueTypeConverter<in TFrom, out TTo>
        : IValueTypeConverter
{
    TTo Convert(ExpressionEvaluationContext evaluationContext, TFrom from);
}
