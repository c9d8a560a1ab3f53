/*
 * Base for generators that create one custom function for each type definition whose value type is
 * a collection of an enum. Generate filters the definitions with IsEnumCollection, closes the
 * subclass's open generic function type over the collection type and its enum element, and
 * instantiates it with Activator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Extensions;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор функций конвертации коллекций перечислений.
/// </summary>
internal abstract class EnumCollectionConvertingFunctionGenerator
    : ICustomFunctionGenerator
{
    /// <summary>
    /// Тип функции конвертации, генерация которой поддерживается этим генератором.
    /// </summary>
    protected abstract Type EnumCollectionConverterFunctionType
    {
        // Must be an open generic with two type parameters, the collection type first and the enum
        // element type second, to match the MakeGenericType call below.
        get;
    }

    /// <inheritdoc/>
    public IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var generatedFunctions = new List<ICustomFunction>();
        foreach (var typeDefinition in typeDefinitions.ToReadOnly())
        {
            if (IsEnumCollection(typeDefinition, out var enumType))
            {
                var function = (ICustomFunction)Activator.CreateInstance(EnumCollectionConverterFunctionType.MakeGenericType(typeDefinition.ValueType, enumType))!;
                Guard.ThrowIf.Variable.IsNull(function);
                generatedFunctions.Add(function);
            }
        }
        return generatedFunctions;
    }

    /// <summary>
    /// Takes the first generic argument of a non-string enumerable value type: List&lt;MyEnum&gt;
    /// yields MyEnum and true, while arrays and non-generic enumerables have no generic arguments
    /// and yield false.
    /// </summary>
    private static bool IsEnumCollection(
        ITypeDefinition typeDefinition,
        [MaybeNullWhen(false)] out Type underlyingType)
    {
        underlyingType = null;
        if (typeDefinition.ValueType.IsEnumerableExceptingString())
        {
            var args = typeDefinition.ValueType.GenericTypeArguments;
            underlyingType = args.FirstOrDefault();
        }
        return underlyingType != null && underlyingType.IsEnum;
    }
}
