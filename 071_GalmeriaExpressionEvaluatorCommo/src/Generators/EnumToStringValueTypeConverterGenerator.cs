/*
 * Produces one EnumToStringValueTypeConverter for each type definition whose value type is an
 * enum, closing the generic converter over that enum and creating it with Activator. Other
 * definitions are ignored, so the list is empty when there are no enums. The attribute lets the
 * value-type-converter generator registrator find this class.
 */
using System;
using System.Collections.Generic;
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор конвертеров типов значений из перечислений в строки.
/// </summary>
[ValueTypeConverterGenerator]
internal sealed class EnumToStringValueTypeConverterGenerator
    : IValueTypeConverterGenerator
{
    /// <inheritdoc/>
    public IReadOnlyList<IValueTypeConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var converters = new List<IValueTypeConverter>();

        foreach (var typeDefinition in typeDefinitions)
        {
            if (typeDefinition.ValueType.IsEnum)
            {
                // There is no de-duplication, so a list that holds the same enum twice yields two
                // converters.
                var function = (IValueTypeConverter)Activator.CreateInstance(typeof(EnumToStringValueTypeConverter<>)
                    .MakeGenericType(typeDefinition.ValueType))!;
                Guard.ThrowIf.Variable.IsNull(function);
                converters.Add(function);
            }
        }
        return converters;
    }
}
