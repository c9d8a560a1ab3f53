/*
 * List-valued field that starts empty. Each set copies the given elements into an immutable array,
 * keeping their order and any duplicates.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

public sealed class DataListField<TElement> : IDataField<IReadOnlyList<TElement>>
{
    private ImmutableArray<TElement> _values = ImmutableArray<TElement>.Empty;

    public void SetValue(IReadOnlyList<TElement> values)
    {
        Guard.ThrowIf.Argument.IsNull(values);
        _values = ImmutableArray.CreateRange(values);
    }

    public IReadOnlyList<TElement> GetTypedValue() => _values;

    object IDataField.GetValue() => _values;
}
