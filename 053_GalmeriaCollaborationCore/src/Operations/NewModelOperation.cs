/*
 * Adds an empty model to the repository state and records the undo step, with an added event and a
 * matching removed event for reverting. Like instance creation, it overlaps nothing except itself
 * under the overlap comparer.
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
    public sealed class NewModelOperation : Operation
    {
        public ModelId ModelId { get; }
        public NewModelOperation(ModelId modelId)
        {
            ModelId = modelId;
        }

        internal override OperationResult Apply(
            IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var revert = repositoryState.CreateModel(ModelId);
            resultBuilder.AppendRevert(revert);
            // No data type is passed, because the change concerns a whole model rather than an
            // object of some type.
            return resultBuilder.Build(new ModelAddedEventArgs(ModelId), new ModelRemovedEventArgs(ModelId), null);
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
            return $"{nameof(NewModelOperation)}, Id: {ModelId}";
        }
    }
}
