/*
 * Points a single reference field of an object at another object, or at nothing when the
 * referenced id is null. It also keeps backward references on both the previous and the new target
 * consistent. Two such operations overlap when they share object and field, whatever target they
 * set.
 */
using System;
using System.ComponentModel;

using Guard;

using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;

namespace Galmeria.Collaboration.Core.Operations
{
    public sealed class SetReferenceIdOperation : Operation
    {
        public RepositoryObjectId ObjectId { get; }
        public DataReferenceFieldId FieldId { get; }
        public RepositoryObjectId ReferencedId { get; }
        public SetReferenceIdOperation(RepositoryObjectId objectId, DataReferenceFieldId fieldId,
            RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ObjectId = objectId;
            FieldId = fieldId;
            ReferencedId = referencedId;
        }
        
        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var objectState = repositoryState.GetModifiableModel(ObjectId.ModelId).GetModifiableObject(ObjectId.Id);
            // Both the owner and the new target are resolved before any change is made.
            var referencedObject = ReferencedId == null ? null : 
                repositoryState.GetModifiableModel(ReferencedId.ModelId).GetModifiableObject(ReferencedId.Id);
            // The current target is read first, because it is needed both to detach its backward
            // reference and to build the revert event.
            var oldState = objectState.GetReferenceId(FieldId);
            if(oldState != null)
            {
                // The old target drops its backward link before the forward reference is
                // overwritten. Setting the same target again therefore removes that link and then
                // adds it back.
                var revert1 = repositoryState.GetModifiableModel(oldState.ModelId).GetModifiableObject(oldState.Id).
                    RemoveBackwardReferenceId(FieldId, ObjectId);
                resultBuilder.AppendRevert(revert1);
            }
            var revert2 = objectState.SetForwardReference(FieldId, ReferencedId);
            resultBuilder.AppendRevert(revert2);
            if(referencedObject != null)
            {
                var revert3 = referencedObject.AddBackwardReferenceId(FieldId, ObjectId);
                // Only a non-null revert is recorded here; a null one adds nothing to undo.
                if(revert3 != null)
                    resultBuilder.AppendRevert(revert3);
            }
            var externalEvent = new SingleReferenceFieldSetEventArgs(ObjectId, FieldId, ReferencedId, oldState);
            // Event arguments give the new value and then the old one, and the revert event swaps
            // them. With old B and new C, the revert event reports B restored over C.
            var revertEvent = new SingleReferenceFieldSetEventArgs(ObjectId, FieldId, oldState, ReferencedId);
            return resultBuilder.Build(externalEvent, revertEvent, objectState.DataTypeId);
        }

        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is SetReferenceIdOperation o && ObjectId.Equals(o.ObjectId) && FieldId.Equals(o.FieldId);
        }

        public override int GetOverlapHashCode()
        {
            return unchecked((((17 * 23) + ObjectId.GetHashCode()) * 23) + FieldId.GetHashCode());
        }

        [Localizable(false)]
        public override String ToString()
        {
            return $"{nameof(SetReferenceIdOperation)}, Field: ({ObjectId.ToString()}:{FieldId.ToString()}), Id: {ReferencedId}";
        }
    }
}
