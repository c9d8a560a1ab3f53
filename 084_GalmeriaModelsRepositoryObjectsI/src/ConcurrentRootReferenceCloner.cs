/*
 * Resolves a root object reference for the destination by trying, in order: keep the source when
 * it shares the destination's connection, reuse a clone already in the session map, reuse a
 * translated root and record the pair, and only then restore or clone the root through the
 * session.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public abstract class ConcurrentRootReferenceCloner<TSource> : ConcurrentDataPropertyReferenceCloner<TSource> where TSource : class, IReadOnlyRepositoryRootObject
{
    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, TSource sourceReference, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        ThrowIf.Argument.IsNull(destinationOwner);
        ThrowIf.Argument.IsNull(sourceReference);
        ThrowIf.Argument.IsNull(cloningSession);

        // A shared connection means the source reference is already usable at the destination, so
        // no copy is made.
        if (sourceReference.GetObjectReflection().BelongToSameRepositoryConnection(destinationOwner.GetObjectReflection()))
        {
            return sourceReference;
        }

        if (cloningSession.CloneMap.TryGetClone<IReadWriteRepositoryObject>(sourceReference, out var clone))
        {
            return clone;
        }
        if (cloningSession.TryGetTranslatedRootObject(sourceReference, out var translatedRoot))
        {
            // The cast throws InvalidCastException if the translated root is not read-write.
            cloningSession.AppendTranslatedPair(sourceReference, (IReadWriteRepositoryObject) translatedRoot);
            return translatedRoot;
        }
        return cloningSession.RestoreOrCloneRootObject(sourceReference);
    }
}
