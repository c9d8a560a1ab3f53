/*
 * Describes a lookup from source repository objects, or their ids, to their writable clones. It
 * offers a direct getter, Try variants that report absence through false, and a pair lookup that
 * also shows whether the target was cloned or translated.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Cloning
{
    public interface ICloneMap
    {
        TModelObject GetClone<TModelObject>(IRepositoryObject sourceObject)
            where TModelObject : class, IReadWriteRepositoryObject;

        bool TryGetClonePair(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out ClonePair clonePair);

        bool TryGetClone<TModelObject>(IRepositoryObject sourceObject, [MaybeNullWhen(false)] out TModelObject clonedObject)
            where TModelObject : class, IReadWriteRepositoryObject;

        bool TryGetClone<TModelObject>(RepositoryObjectId sourceObjectId,
                                       [MaybeNullWhen(false)] out TModelObject clonedObject)
            where TModelObject : class, IReadWriteRepositoryObject;

        bool ContainsCloneOf(RepositoryObjectId sourceObjectId);
    }
}
