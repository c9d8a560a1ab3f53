/*
 * Creates a new object of a given data type inside an existing model, and records the undo step
 * together with a created event and its deleted counterpart. IsOverlaps always returns false, so
 * under the overlap comparer each instance is equal only to itself.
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
    public sealed class NewInstanceOperation : Operation
    {
        public RepositoryObjectId RepositoryObjectId { get; }

        public DataTypeId DataType { get; }

        public NewInstanceOperation(RepositoryObjectId repositoryObjectId, DataTypeId dataType)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
            Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));
            RepositoryObjectId = repositoryObjectId;
            DataType = dataType;
        }

        internal override OperationResult Apply(
            IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            // The model is looked up by the id's model part, and the object is created under the
            // id's local part. The returned revert is what undoes the creation.
            var revert = repositoryState.GetModifiableModel(RepositoryObjectId.ModelId).CreateObject(
                RepositoryObjectId.Id, DataType);
            resultBuilder.AppendRevert(revert);
            // The deleted event is the one raised if the creation is reverted.
            return resultBuilder.Build(new InstanceCreatedEventArgs(RepositoryObjectId),
                new InstanceDeletedEventArgs(RepositoryObjectId), DataType);
        }
        public override bool IsOverlaps(Operation other)
        {
            return false;
        }
        public override int GetOverlapHashCode()
        {
            return GetHashCode();
        }

        [Localizable(false)]
        public override String ToString()
        {
            return $"{nameof(NewInstanceOperation)}, Id: {RepositoryObjectId.ToString()}, Type: {DataType}";
        }
    }
}
