/*
 * Clones an owned reference by first asking the cloning session for an object it has already
 * translated. If that object lies in a different repository connection from the source, is
 * writable and belongs to the destination owner's model, it is reused and recorded as a cloned
 * pair. Otherwise the session clones the source afresh under the owner.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Objects;
using Guard;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Cloning;

public abstract class ConcurrentOwnershipReferenceCloner<TCloneSource>
    : ConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                                     TCloneSource                   sourceReference,
                                                     ICloningSession                cloningSession,
                                                     CloningParameters              cloningParameters)
    {
        ThrowIf.Argument.IsNull(destinationOwner);
        ThrowIf.Argument.IsNull(sourceReference);
        ThrowIf.Argument.IsNull(cloningSession);

        if (TryFindAlreadyClonedObject(destinationOwner, sourceReference, cloningSession, out var clonedObject))
        {
            // Recording the reused object keeps the session's source-to-clone pairs complete even
            // though no new copy was made.
            cloningSession.AppendClonedPair(sourceReference, clonedObject);
            return clonedObject;
        }

        return cloningSession.CloneObject(destinationOwner, sourceReference);
    }

    private static bool TryFindAlreadyClonedObject(IReadWriteRepositoryRootObject           destinationOwner,
                                                   TCloneSource                             sourceReference,
                                                   ICloningSession                          cloningSession,
                                                   [MaybeNullWhen(false)] out IReadWriteRepositoryObject clonedObject)
    {
        // A translated object in the source's own connection is rejected, so only a counterpart
        // that already lives elsewhere counts as a clone.
        if (cloningSession.TryGetTranslatedObject(sourceReference,
                                                  out IReadOnlyRepositoryObject?
                                                      translatedObject)
         && !translatedObject.GetObjectReflection()
                             .BelongToSameRepositoryConnection(sourceReference.GetObjectReflection()))
        {
            clonedObject = translatedObject as IReadWriteRepositoryObject;

            return clonedObject != null && CloneBelongsToRootObject(destinationOwner, clonedObject);
        }

        clonedObject = null;
        return false;
    }

    private static bool CloneBelongsToRootObject(IReadWriteRepositoryRootObject owner,
                                                 IReadWriteRepositoryObject     clone)
    {
        // Ownership is judged by model alone: the clone counts when its data object's ModelId
        // equals the owner's, whatever the other parts of the ids are.
        return clone.Id.DataObjectId.ModelId == owner.Id.DataObjectId.ModelId;
    }
}
