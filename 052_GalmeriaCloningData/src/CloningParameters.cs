/*
 * Stores cloning parameters of any type under string keys. SetParameter writes a value and
 * TryGetParameter reads it back cast to the requested type.
 */
using System.Diagnostics.CodeAnalysis;
using Guard;

namespace Galmeria.Cloning.Data;

public sealed class CloningParameters
{
    private readonly Dictionary<string, object> _cloningParameters = new Dictionary<string, object>();

    public bool TryGetParameter<T>(string key, [MaybeNullWhen(false)] out T value)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        if (_cloningParameters.TryGetValue(key, out var resultValue))
        {
            // The cast throws InvalidCastException unless the stored value is a T.
            value = (T)resultValue;
            return true;
        }

        value = default;
        return false;
    }

    public void SetParameter<T>(string key, T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(key);
        // Assigning through the indexer replaces any earlier value under the same key.
        _cloningParameters[key] = value;
    }
}
