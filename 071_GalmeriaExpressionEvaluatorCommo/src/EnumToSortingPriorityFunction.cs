/*
 * Maps one TEnum value to an int sorting priority under the name "ToSortingPriority", the same
 * name the collection variant uses. On construction it loads the order table for TEnum from
 * EnumValuesOrderProvider into _priorities.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Enum_ToSortingPiority </summary>
/// <seealso cref="Galmeria.ExpressionEvaluator.CommonFunctions.EnumToStringFunction&lt;TEnum&gt;" />
public sealed partial class EnumToSortingPriorityFunction<TEnum> :
    ICustomFunction<TEnum, int>
    where TEnum : struct, Enum
{
    public EnumToSortingPriorityFunction()
    {
        // The table is built once per instance, not on each evaluation.
        this._priorities = EnumValuesOrderProvider.GetOrder<TEnum>();
    }

    public string Name => "ToSortingPriority";

    public string Description => Strings.ToSortingPriorityDescription;
}
