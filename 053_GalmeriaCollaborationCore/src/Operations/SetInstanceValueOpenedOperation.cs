/*
 * Switches an overridable instance field between opened and closed, applying the change to the top
 * object of the field's family. It overlaps only another open-state operation on the same field.
 * It does not overlap a value-setting operation on that field, since those derive from a different
 * base.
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
    public sealed class SetInstanceValueOpenedOperation : Operation
    {
        public InstanceFieldId FieldId { get; }

        public bool IsOpen { get; }

        public SetInstanceValueOpenedOperation(InstanceFieldId fieldId, bool isOpen)
        {
            FieldId = fieldId;
            IsOpen = isOpen;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState,
            OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var family = FieldId.FamilyId;
            var instanceId = family.TopObjectId;
            var objectState = repositoryState.GetModifiableModel(instanceId.ModelId).
                GetModifiableObject(instanceId.Id);
            // A null revert means the call changed nothing, so no undo step is recorded and a
            // no-effect result is returned.
            var revert = objectState.TrySetOverridableFieldOpened(FieldId, IsOpen);
            if (revert == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }
            resultBuilder.AppendRevert(revert);
            // The old state is derived as !IsOpen rather than read back. For IsOpen true, the
            // external event goes from false to true and the revert event from true to false.
            return resultBuilder.Build(
                new InstancePropertyOpenStateChangedEventArgs(FieldId, !IsOpen, IsOpen),
                new InstancePropertyOpenStateChangedEventArgs(FieldId, IsOpen, !IsOpen),
                objectState.DataTypeId);
        }
        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is SetInstanceValueOpenedOperation o && FieldId.Equals(o.FieldId);
        }

        public override int GetOverlapHashCode()
        {
            return FieldId.GetHashCode();
        }

        [Localizable(false)]
        public override String ToString()
        {
            return $"{nameof(SetInstanceValueOpenedOperation)}, Field: {FieldId}, IsOpen: {IsOpen.ToString()}";
        }
    }
}
