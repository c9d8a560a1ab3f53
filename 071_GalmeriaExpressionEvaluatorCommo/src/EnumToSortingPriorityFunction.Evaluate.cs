namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Collections.WriteProtected.Constant.Dictionary;

public sealed partial class EnumToSortingPriorityFunction<TEnum>
{
    /// <summary>
    /// The value's position among the enum's values, as EnumValuesOrderProvider orders them.
    /// </summary>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, TEnum initialValue)
    {
        return _priorities[initialValue];
    }

    private readonly ConstantDictionary<TEnum, int> _priorities;
}
