/*
 * Presents one reference dictionary field of a repository object as a dictionary keyed by TKey,
 * forwarding reads and writes to the object's reflection along with the stored field id. Keys and
 * Values are projections of the reflection's pair sequence and are re-read on each enumeration.
 * Every keyed member rejects a null key, and the setter also rejects a null value.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Objects.Implementation;

internal sealed class ReferenceDictionary<TKey, TValue> : IReferenceDictionary<TKey, TValue> where TValue : class, IRepositoryObject
{
    private readonly IRepositoryObjectReflection _repositoryObjectReflection;
    private readonly DataReferenceDictionaryFieldId _dictionaryFieldId;

    internal ReferenceDictionary(IRepositoryObjectReflection repositoryObjectReflection, DataReferenceDictionaryFieldId dictionaryFieldId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectReflection);
        ThrowIf.Argument.IsNull(dictionaryFieldId);

        _repositoryObjectReflection = repositoryObjectReflection;
        _dictionaryFieldId = dictionaryFieldId;
    }

    /// <summary>
    /// Count comes from its own reflection call, not from counting the pair sequence.
    /// </summary>
    public int Count => _repositoryObjectReflection.GetDictionaryReferencesCount(_dictionaryFieldId);

    public IEnumerable<TKey> Keys => _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).Select(x => x.Key);

    public IEnumerable<TValue> Values => _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).Select(x => x.Value);

    public TValue this[TKey key]
    {
        get
        {
            ThrowIf.Argument.IsNull(key);
            // The getter builds on TryGetValue and turns a missing key into KeyNotFoundException
            // carrying the key's ToString text.
            if (!TryGetValue(key, out var value))
            {
                throw new KeyNotFoundException(key.ToString());
            }

            return value;
        }
        set
        {
            // The value is checked before the key, so with both null the error names the value.
            ThrowIf.Argument.IsNull(value);
            ThrowIf.Argument.IsNull(key);
            _repositoryObjectReflection.SetToReferenceDictionary(_dictionaryFieldId, key, value);
        }
    }

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        return _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public bool ContainsKey(TKey key)
    {
        ThrowIf.Argument.IsNull(key);
        // Only the found flag is returned, and the value is discarded.
        return _repositoryObjectReflection.TryGetDictionaryReference(_dictionaryFieldId, key, out TValue _);
    }

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        ThrowIf.Argument.IsNull(key);
        return _repositoryObjectReflection.TryGetDictionaryReference(_dictionaryFieldId, key, out value);
    }

    public TRepositoryObjectInheritor New<TRepositoryObjectInheritor>(TKey key) where TRepositoryObjectInheritor : class, TValue
    {
        ThrowIf.Argument.IsNull(key);
        // New takes two steps: it creates the object through NewObject, then stores it under the
        // key by the same call the setter uses, and returns the new object.
        var result = _repositoryObjectReflection.NewObject<TRepositoryObjectInheritor>();
        _repositoryObjectReflection.SetToReferenceDictionary(_dictionaryFieldId, key, result);
        return result;
    }

    public void Remove(TKey key)
    {
        ThrowIf.Argument.IsNull(key);
        // Removal is by key only, and the result of the reflection call is not reported back.
        _repositoryObjectReflection.RemoveFromReferenceDictionary(_dictionaryFieldId, key);
    }
}
