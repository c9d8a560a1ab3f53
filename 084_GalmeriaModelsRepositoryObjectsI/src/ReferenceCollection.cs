/*
 * Presents one reference collection field of a repository object as a collection, forwarding every
 * operation to the object's reflection along with the stored field id. It holds no items itself,
 * so Count, Contains and enumeration read the current state through the reflection on each call.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;
using System.Collections;

namespace Galmeria.ModelsRepository.Objects.Implementation;

internal sealed class ReferenceCollection<TBase> : IReferenceCollection<TBase> where TBase : class, IRepositoryObject
{
    private readonly IRepositoryObjectReflection _repositoryObjectReflection;
    private readonly DataReferenceCollectionFieldId _collectionFieldId;

    internal ReferenceCollection(IRepositoryObjectReflection repositoryObjectReflection, DataReferenceCollectionFieldId collectionFieldId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectReflection);
        ThrowIf.Argument.IsNull(collectionFieldId);

        _repositoryObjectReflection = repositoryObjectReflection;
        _collectionFieldId = collectionFieldId;
    }

    public TBaseInheritor New<TBaseInheritor>() where TBaseInheritor : class, TBase
    {
        // New creates the object at this collection through the reflection in one call, with no
        // separate Add.
        return _repositoryObjectReflection.NewObjectAtCollection<TBaseInheritor>(_collectionFieldId);
    }

    public void Add(TBase item)
    {
        ThrowIf.Argument.IsNull(item);
        _repositoryObjectReflection.AddToReferenceCollection(_collectionFieldId, item);
    }

    public void Clear()
    {
        // Clear calls RemoveFromReferenceCollection once for each item the reflection yields, so
        // an empty collection makes no calls.
        foreach (var item in _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId))
        {
            _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
        }
    }

    public bool Contains(TBase item)
    {
        ThrowIf.Argument.IsNull(item);
        return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, item);
    }

    /// <summary>
    /// Contains and Remove have id overloads for callers that hold only a RepositoryObjectId and
    /// not the object.
    /// </summary>
    public bool Contains(RepositoryObjectId repositoryObjectId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectId);
        return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, repositoryObjectId);
    }

    public void Remove(TBase item)
    {
        ThrowIf.Argument.IsNull(item);
        _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
    }

    public void Remove(RepositoryObjectId repositoryObjectId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectId);
        _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, repositoryObjectId);
    }

    /// <summary>
    /// Count is asked of the reflection on each read and is not cached.
    /// </summary>
    public int Count => _repositoryObjectReflection.LengthOfReferenceCollection(_collectionFieldId);

    public IEnumerator<TBase> GetEnumerator()
    {
        return _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator also asks the reflection for a fresh sequence.
        return _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();
    }
}
