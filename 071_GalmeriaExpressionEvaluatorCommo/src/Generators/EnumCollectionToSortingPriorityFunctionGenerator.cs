using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций, преобразующих коллекцию перечислений в соответствующий приоритет сортировки (с учётом приоритета побитовой маски).
/// </summary>
[CustomFunctionGenerator]

internal sealed class EnumCollectionToSortingPriorityFunctionGenerator
    : EnumCollectionConvertingFunctionGenerator
{
    /// <inheritdoc/>
    protected override Type EnumCollectionConverterFunctionType => typeof(EnumCollectionToSortingPriorityFunction<,>);
}
