/*
 * Holds a dictionary-valued field as an immutable snapshot that starts empty. SetValue copies the
 * given entries, so later changes to the caller's dictionary do not reach the field.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

public sealed class DataDictionaryField<TKey, TValue> :
    IDataField<IReadOnlyDictionary<TKey, TValue>>
{
    private ImmutableDictionary<TKey, TValue> _values = ImmutableDictionary<TKey, TValue>.Empty;

    public void SetValue(IReadOnlyDictionary<TKey, TValue> values)
    {
        Guard.ThrowIf.Argument.IsNull(values);
        _values = ImmutableDictionary.CreateRange(values);
    }

    public IReadOnlyDictionary<TKey, TValue> GetTypedValue() => _values;

    object IDataField.GetValue() => _values;
}
