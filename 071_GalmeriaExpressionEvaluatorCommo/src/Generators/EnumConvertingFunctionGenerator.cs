/*
 * Base for generators that create one custom function for each type definition whose value type is
 * an enum, closing the subclass's open generic function type over that enum and creating it with
 * Activator; other definitions are skipped, so input without enums yields an empty list.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций конвертации перечислений.
/// </summary>
internal abstract class EnumConvertingFunctionGenerator
    : ICustomFunctionGenerator
{
    /// <summary>
    /// Тип функции конвертации, генерация которой поддерживается этим генератором.
    /// </summary>
    protected abstract Type EnumConverterFunctionType
    {
        // Must be an open generic with exactly one type parameter, which receives the enum type.
        get;
    }

    /// <inheritdoc/>
    public IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var generatedFunctions = new List<ICustomFunction>();

        foreach (var typeDefinition in typeDefinitions)
        {
            if (typeDefinition.ValueType.IsEnum)
            {
                var function = (ICustomFunction)Activator.CreateInstance(EnumConverterFunctionType.MakeGenericType(typeDefinition.ValueType))!;
                Guard.ThrowIf.Variable.IsNull(function);
                generatedFunctions.Add(function);
            }
        }
        return generatedFunctions;
    }
}
