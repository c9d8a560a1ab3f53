/*
 * Declares the read-only list of enum values that the function's other parts use.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

public sealed partial class EnumCollectionToStringFunction<TCollection, TEnum>
{
    private readonly IReadOnlyList<TEnum> _enumValues;
}
