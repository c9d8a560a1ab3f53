/*
 * Replaces the root object of a model and records how to restore the previous one. Overlap is
 * judged per model. Two operations setting different roots in the same model conflict, while roots
 * of different models never do.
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
    public sealed class SetRootObjectInModelOperation : Operation
    {
        public RepositoryObjectId RootObject { get; }

        public SetRootObjectInModelOperation(RepositoryObjectId rootObject)
        {
            Guard.ThrowIf.Argument.IsNull(rootObject, nameof(rootObject));
            RootObject = rootObject;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var modelState = repositoryState.GetModifiableModel(RootObject.ModelId);
            // The previous root must be read before SetRootObjectId runs, or it would already be
            // the new root and the revert event would restore nothing. It reuses the new root's
            // model id, since both roots live in the same model.
            var oldObject = new RepositoryObjectId(RootObject.ModelId, modelState.GetRootObject());
            var revert = modelState.SetRootObjectId(RootObject.Id);
            resultBuilder.AppendRevert(revert);
            var externalEvent = new RootModelObjectIdSetEventArgs(RootObject.ModelId, RootObject, oldObject);
            var revertObject = new RootModelObjectIdSetEventArgs(RootObject.ModelId, oldObject, RootObject);
            // No data type is passed, because the change belongs to the model rather than to a
            // typed object.
            return resultBuilder.Build(externalEvent, revertObject, null);
        }
        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is SetRootObjectInModelOperation o && RootObject.ModelId.Equals(o.RootObject.ModelId);
        }
        public override int GetOverlapHashCode()
        {
            // Hashing by model id alone matches IsOverlaps, which compares only the model.
            return RootObject.ModelId.GetHashCode();
        }

        [Localizable(false)]
        public override String ToString()
        {
            return $"{nameof(SetRootObjectInModelOperation)}, Object: {RootObject.ToString()}";
        }
    }
}
