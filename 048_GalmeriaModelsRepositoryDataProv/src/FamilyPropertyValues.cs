/*
 * Holds property values grouped by family facade and then by data value field, and flattens them
 * through a caller-supplied selector that both filters and converts each value. Both construction
 * paths reject an uninitialized dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ModelsRepository.DataProvider;

public readonly struct FamilyPropertyValues
{
    private readonly ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, object>> _values;

    public FamilyPropertyValues(ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, object>> values)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(values.IsValid, nameof(values));
        _values = values;
    }

    public static readonly FamilyPropertyValues Empty = new FamilyPropertyValues(ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, object>>.Empty);

    public static implicit operator FamilyPropertyValues(ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, object>> dictionary)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(dictionary.IsValid, nameof(dictionary));
        return new FamilyPropertyValues(dictionary);
    }

    /// <summary>
    /// Runs lazily, so the selector is called only as results are enumerated; both key levels are
    /// dropped, and only values the selector accepts are yielded.
    /// </summary>
    public IEnumerable<T> SelectValuesWhere<T>(ConditionalSelector<T> conditionalSelector)
    {
        foreach (var values in _values.Values)
        {
            foreach (var value in values.Values)
            {
                if (conditionalSelector(value, out var convertedValue))
                    yield return convertedValue;
            }
        }
    }

    /// <summary>
    /// Returning true keeps the value with resultValue as its converted form; on false resultValue
    /// may be null and is ignored.
    /// </summary>
    public delegate bool ConditionalSelector<T>(object originalValue, [MaybeNullWhen(false)] out T resultValue);
}
