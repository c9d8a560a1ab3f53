/*
 * Keeps in-memory lookups for one cache instance: repository objects by instance id, data
 * descriptors by repository object id, and arbitrary values in one dictionary per key and value
 * type pair. The object and descriptor adders throw on a duplicate id, while the untyped adder
 * overwrites. Nothing in this class removes entries.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Guard;
using JetBrains.Annotations;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.Implementation.Connection;

internal sealed class RepositoryConnectionDataAccessCache
{
    private readonly Dictionary<InstanceId, IRepositoryObject> _objects = new ();
    private readonly Dictionary<RepositoryObjectId, IDataDescriptor> _descriptors = new ();
    /// <summary>
    /// Keyed by the exact generic type pair, so values stored as &lt;string, object&gt; are not
    /// found when looking up &lt;string, string&gt;.
    /// </summary>
    private readonly Dictionary<(Type, Type), IDictionary> _collectionCaches = new();

    public bool TryGetObject(InstanceId id, [MaybeNullWhen(false)] out IRepositoryObject result) => _objects.TryGetValue(id, out result);
    public bool TryGetDescriptor(RepositoryObjectId id, [MaybeNullWhen(false)] out IDataDescriptor result)
    {
        ThrowIf.Argument.IsNull(id, nameof(id));

        return _descriptors.TryGetValue(id, out result);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if this id is already cached.
    /// </summary>
    public void AddObject(InstanceId id, IRepositoryObject @object) => _objects.Add(id, @object);
    public void AddDescriptor(RepositoryObjectId id, IDataDescriptor descriptor)
    {
        ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));
        ThrowIf.Argument.IsNull(id, nameof(id));

        _descriptors.Add(id, descriptor);
    }

    public void AddUntypedObject<TKey, TValue>(TKey key, TValue value)
    {
        ThrowIf.Argument.IsNull(key, nameof(key));

        // The dictionary for this type pair is created on first use. Only this line adds to
        // _collectionCaches, and it builds the dictionary for exactly these types, so the pattern
        // check always matches.
        if(_collectionCaches.GetOrAdd((typeof(TKey), typeof(TValue)), () => new Dictionary<TKey, TValue>()) is Dictionary<TKey, TValue> dictionary)
        {
            // The indexer replaces an existing value instead of throwing, unlike AddObject and
            // AddDescriptor.
            dictionary[key] = value;
        }
    }

    public bool TryGetUntypedObject<TKey, TValue>(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        ThrowIf.Argument.IsNull(key, nameof(key));

        // If nothing was ever stored for this type pair, the method returns false with the default
        // value.
        value = default;
        if (_collectionCaches.TryGetValue((typeof(TKey), typeof(TValue)), out var dictionaryInterface))
        {
            if (dictionaryInterface is Dictionary<TKey, TValue> dictionary)
            {
                return dictionary.TryGetValue(key, out value);
            }
        }

        return false;
    }
}
