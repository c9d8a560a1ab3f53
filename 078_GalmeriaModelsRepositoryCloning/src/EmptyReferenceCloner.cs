/*
 * Resolves a reference without copying anything: it returns the source object itself when the
 * source shares a repository connection with the destination owner, and returns null otherwise.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Objects;
using Guard;

namespace Galmeria.ModelsRepository.Cloning;

public sealed class EmptyReferenceCloner<TCloneSource>
    : IConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    public IRepositoryObject? CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                          IReadOnlyRepositoryObject      sourceObject,
                                          ICloningSession                cloningSession,
                                          CloningParameters              cloningParameters)
    {
        ThrowIf.Argument.IsNull(sourceObject);
        ThrowIf.Argument.IsNull(destinationOwner);

        // A reference into another connection therefore comes back as null, while one in the same
        // connection is reused as is; only the source and the owner are null-checked.
        if (!sourceObject.GetObjectReflection()
                         .BelongToSameRepositoryConnection(destinationOwner.GetObjectReflection()))
        {
            return null;
        }

        return sourceObject;
    }
}
