using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает соответствующий приоритет сортировки для пользовательского перечисления, находящихся в списке значений.
/// Обращает внимание на свойство ClassKey — свойства с одинаковым ClassKey должны быть отсортированы в порядке их перечисления (сначала те, что в перечислении объявлены раньше).
/// </summary>
[CustomFunction]
public sealed class CustomEnumToSortingPriorityFunction
    : ICustomFunction<CustomEnumValue, int>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "ToSortingPriority";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.ToSortingPriorityDescription;
    }

    /// <inheritdoc/>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue initialValue)
    {
        Guard.ThrowIf.Argument.IsNull(initialValue);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var validValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(initialValue).ValueOrDefault(RangeValues.Empty);
        // An empty value sorts after every declared one: with three valid values it gets priority
        // 3.
        if (initialValue.Equals(CustomEnumValue.Empty))
        {
            return validValues.Values.Count;
        }
        var priority = 0;
        // The priority is the value's zero-based position in the declared range, so the second
        // declared value gets 1. A value missing from the range falls through to the exception
        // below.
        foreach (object validValue in validValues.Values)
        {
            if (validValue.Equals(initialValue))
            {
                return priority;
            }
            priority++;
        }
        throw CustomEnumHelper.NewValueOutOfRangeException(initialValue);
    }
}
