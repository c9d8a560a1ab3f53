/*
 * Records, for one cloning session, which destination object stands for each source object,
 * whether it was cloned or translated. Append stores a pair under the source's data object id. The
 * lookups take either an object or an id and share that dictionary. The typed TryGetClone and
 * GetClone report a clone only when the stored object has the requested type.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Guard;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// The pairs of one cloning session, keyed by the data id of the source object (the context an
/// object is seen in does not matter). A later pair for the same source replaces the earlier one.
/// </summary>
internal sealed class CloneMap : ICloneMap
{
    private readonly Dictionary<RepositoryObjectId, ClonePair> _pairs = new();

    public void Append(ClonePair clonePair)
    {
        ThrowIf.Argument.IsNull(clonePair);

        // Keying by DataObjectId means the same object seen in two contexts shares one entry. A
        // second Append for it overwrites the first pair.
        _pairs[clonePair.SourceObject.Id.DataObjectId] = clonePair;
    }

    public TModelObject GetClone<TModelObject>(IRepositoryObject sourceObject)
        where TModelObject : class, IReadWriteRepositoryObject
    {
        // Throws both when no pair exists and when the stored clone is not a TModelObject.
        return TryGetClone(sourceObject, out TModelObject? clonedObject)
                   ? clonedObject
                   : throw new KeyNotFoundException($"No clone of {sourceObject.Id} of type {typeof(TModelObject)} is known");
    }

    public bool TryGetClonePair(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out ClonePair clonePair)
    {
        ThrowIf.Argument.IsNull(sourceObject);

        return _pairs.TryGetValue(sourceObject.Id.DataObjectId, out clonePair);
    }

    public bool TryGetClone<TModelObject>(IRepositoryObject sourceObject, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject
    {
        ThrowIf.Argument.IsNull(sourceObject);

        return TryGetClone(sourceObject.Id.DataObjectId, out clonedObject);
    }

    public bool TryGetClone<TModelObject>(RepositoryObjectId sourceObjectId, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject
    {
        ThrowIf.Argument.IsNull(sourceObjectId);

        // The `as` cast makes a pair whose object is of another type count as not found, while
        // ContainsCloneOf still reports it.
        clonedObject = _pairs.TryGetValue(sourceObjectId, out var pair) ? pair.ClonedObject as TModelObject : null;
        return clonedObject is not null;
    }

    public bool ContainsCloneOf(RepositoryObjectId sourceObjectId)
    {
        ThrowIf.Argument.IsNull(sourceObjectId);

        // True for any stored pair, cloned or translated, whatever the object's type.
        return _pairs.ContainsKey(sourceObjectId);
    }
}
