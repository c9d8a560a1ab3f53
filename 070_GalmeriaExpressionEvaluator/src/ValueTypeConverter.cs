/*
 * Base class that takes From and To from its type arguments, so subclasses only need to implement
 * Convert.
 */
namespace Galmeria.ExpressionEvaluator;

public abstract class ValueTypeConverter<TFrom, TTo>
        : IValueTypeConverter<TFrom, TTo>
{
	#region IValueTypeConverter

	public Type From => typeof(TFrom);
	public Type To => typeof(TTo);

	public abstract TTo Convert(ExpressionEvaluationContext context, TFrom from);

	#endregion
}
