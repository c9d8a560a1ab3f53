using System.Collections.Generic;
using System.Linq;
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, которая возвращает соответствующий приоритет сортировки для коллекции пользовательских перечислений, находящихся в списке значений.
/// Обращает внимание на свойство ClassKey — свойства с одинаковым ClassKey должны быть отсортированы в порядке их перечисления (сначала те, что в перечислении объявлены раньше).
/// </summary>
[CustomFunction]
public sealed class CustomEnumCollectionToSortingPriorityFunction
    : ICustomFunction<IReadOnlyList<CustomEnumValue>, string>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "ToSortingPriority";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.CollectionToSortingPriorityDescription;
    }

    /// <inheritdoc/>
    public string Evaluate(
        ExpressionEvaluationContext evaluationContext,
        IReadOnlyList<CustomEnumValue> collection)
    {
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        // When the context has no valid-value range for these values, the range falls back to
        // empty, and the next check then rejects any non-empty collection.
        var validValues = evaluationContext.GetCustomEnumRangeValidValuesByValue(collection).ValueOrDefault(RangeValues.Empty);
        CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), validValues);
        // The priority is built against the declared order of the valid values, so entries sharing
        // a ClassKey keep the order of their declaration.
        return EnumCollectionToMaskedPriorityConverter.ToSoringPriority(collection.ToReadOnly(), validValues.Values.Cast<CustomEnumValue>().ToList());
    }
}
