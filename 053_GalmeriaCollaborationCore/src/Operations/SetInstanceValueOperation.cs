/*
 * Writes a typed value into an overridable instance field, resolving the owning object through the
 * field's family and its top object. The non-generic base exposes the value boxed, together with
 * its type, so code can inspect it without knowing T. Overlap comes from the instance-value base
 * and depends only on the field id, never on the value.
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
    public abstract class SetInstanceValueOperation: InstanceValueOperation
    {
        public abstract override InstanceFieldId FieldId { get; }

        public abstract Type ValueType { get; }

        public abstract Object NewValue { get; }
    }
    public sealed class SetInstanceValueOperation<T>: SetInstanceValueOperation
    {
        private readonly T _newValue;
        public override InstanceFieldId FieldId { get; }
        public override Type ValueType => typeof(T);
        public override Object NewValue => _newValue;
        public SetInstanceValueOperation(InstanceFieldId fieldId, T newValue)
        {
            // Null values are rejected, so NewValue is never null.
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            FieldId = fieldId;
            _newValue = newValue;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState,
            OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var family = FieldId.FamilyId;
            var objectId = family.TopObjectId;
            var objectState = repositoryState.GetModifiableModel(objectId.ModelId).GetModifiableObject(objectId.Id);
            // Unlike in the open-state operation, the revert is used without a null check. An
            // application that gets this far therefore yields a full result with events rather
            // than a no-effect result.
            var revert = objectState.SetOverridableValue(FieldId, _newValue, out var oldValue);
            resultBuilder.AppendRevert(revert);
            return resultBuilder.Build(
                new InstancePropertyValueChangedEventArgs(FieldId, oldValue, _newValue),
                new InstancePropertyValueChangedEventArgs(FieldId, _newValue, oldValue),
                objectState.DataTypeId);
        }

        [Localizable(false)]
        public override String ToString()
        {
            return $"{nameof(SetInstanceValueOperation)}, Field: {FieldId}, Value: \"{NewValue}\"";
        }
    }
}
