using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций, преобразующих перечисление в строку с учётом приоритета побитовой маски.
/// </summary>
[CustomFunctionGenerator]
internal sealed class EnumToStringCustomFunctionGenerator
    : EnumConvertingFunctionGenerator
{
    /// <inheritdoc/>
    protected override Type EnumConverterFunctionType => typeof(EnumToStringFunction<>);
}
