using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций, преобразующих коллекцию перечислений в отсортированный набор строк (с учётом приоритета побитовой маски).
/// </summary>
[CustomFunctionGenerator]
internal sealed class EnumCollectionToStringCustomFunctionGenerator
    : EnumCollectionConvertingFunctionGenerator
{
    /// <inheritdoc/>
    protected override Type EnumCollectionConverterFunctionType => typeof(EnumCollectionToStringFunction<,>);
}
