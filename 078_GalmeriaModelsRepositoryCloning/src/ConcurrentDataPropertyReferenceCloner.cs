/*
 * Lets subclasses implement cloning for one source type while the base meets the untyped interface
 * method: the public CloneObject checks every argument for null, casts the source to TCloneSource
 * and hands off to the protected abstract overload.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Objects;
using Guard;

namespace Galmeria.ModelsRepository.Cloning;

public abstract class ConcurrentDataPropertyReferenceCloner<TCloneSource>
    : IConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    protected abstract IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                                     TCloneSource                   sourceReference,
                                                     ICloningSession                cloningSession,
                                                     CloningParameters              cloningParameters);

    public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                         IReadOnlyRepositoryObject      sourceReference,
                                         ICloningSession                cloningSession,
                                         CloningParameters              cloningParameters)
    {
        ThrowIf.Argument.IsNull(cloningSession);
        ThrowIf.Argument.IsNull(sourceReference);
        ThrowIf.Argument.IsNull(destinationOwner);
        ThrowIf.Argument.IsNull(cloningParameters);

        // The cast runs after the null checks; a source that is not a TCloneSource throws
        // InvalidCastException here rather than reaching the subclass.
        return CloneObject(destinationOwner, (TCloneSource)sourceReference, cloningSession, cloningParameters);
    }
}
