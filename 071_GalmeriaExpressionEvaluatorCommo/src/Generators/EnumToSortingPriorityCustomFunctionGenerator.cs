using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций, преобразующих перечисление в соответствующий приоритет сортировки (с учётом приоритета побитовой маски).
/// </summary>
[CustomFunctionGenerator]
internal sealed class EnumToSortingPriorityCustomFunctionGenerator
    : EnumConvertingFunctionGenerator
{
    /// <inheritdoc/>
    protected override Type EnumConverterFunctionType => typeof(EnumToSortingPriorityFunction<>);
}
