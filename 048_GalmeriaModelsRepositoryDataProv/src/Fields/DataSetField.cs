/*
 * Set-valued field that starts as an empty immutable set. Each assigned set is stored as a new
 * HashSet copy that uses the default equality comparer.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

public sealed class DataSetField<TElement> : IDataField<IReadOnlySet<TElement>>
{
    private IReadOnlySet<TElement> _values = ImmutableHashSet<TElement>.Empty;

    public void SetValue(IReadOnlySet<TElement> values)
    {
        Guard.ThrowIf.Argument.IsNull(values);
        _values = values.ToHashSet();
    }

    public IReadOnlySet<TElement> GetTypedValue() => _values;

    object IDataField.GetValue() => _values;
}
