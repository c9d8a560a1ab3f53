using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Guard;

namespace Galmeria.Collaboration.Core.Operations;

/// <summary>
/// Operation that sets new value to the field.
/// </summary>
/// <typeparam name="T"><see cref="Type"/> of new value.</typeparam>
public sealed class SetValueOperation<T> : SetValueOperation
{
	private readonly T _newValue;

	/// <inheritdoc />
	public override RepositoryObjectId ObjectId { get; }

	/// <inheritdoc />
	public override DataValueFieldId FieldId { get; }

	/// <inheritdoc />
	public override Type ValueType => typeof(T);

	/// <inheritdoc />
	public override object NewValue => _newValue!;

	/// <summary>
	/// Initializes a new instance of the <see cref="SetValueOperation{T}"/> class.
	/// </summary>
	/// <param name="objectId">The identifier of the object to be modified.</param>
	/// <param name="fieldId">The identifier of the field that holds the value to be set.</param>
	/// <param name="newValue">The new value to be set.</param>
	public SetValueOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, T newValue)
	{
		// Null values are rejected here, so NewValue never holds null and both change events
		// always carry a new value.
		objectId.ThrowIf().IsNull(nameof(objectId));
		newValue.ThrowIf().IsNull(nameof(newValue));
		fieldId.ThrowIf().IsNull(nameof(fieldId));

		ObjectId = objectId;
		FieldId = fieldId;
		_newValue = newValue;
	}

	internal override OperationResult Apply(
		IRepositoryStateInternal repositoryState,
		OperationResultBuilder resultBuilder)
	{
		repositoryState.ThrowIf().IsNull(nameof(repositoryState));

		var objectState = repositoryState.GetModifiableModel(ObjectId.ModelId).GetModifiableObject(ObjectId.Id);
		// The state change returns a delegate that undoes it, and reports the previous value for
		// the events built below.
		var revert = objectState.SetValue(FieldId, _newValue, out var oldValue);

		// The revert is added before Build so that the built result includes the undo for this
		// change.
		resultBuilder.AppendRevert(revert);

		var instanceId = new InstanceId(ObjectId);

		// The direct event goes from the old value to the new one. The reverse event swaps them,
		// so raising it describes the undo.
		var directChangedEvent = new PropertyChangedEventArgs(instanceId, FieldId, oldValue!, _newValue!);
		var reverseChangedEvent = new PropertyChangedEventArgs(instanceId, FieldId, _newValue!, oldValue!);
		return resultBuilder.Build(directChangedEvent, reverseChangedEvent, objectState.DataTypeId);
	}

	/// <inheritdoc />
	[System.ComponentModel.Localizable(false)]
	public override string ToString() =>
		$"{nameof(SetValueOperation)}, Field: ({ObjectId}:{FieldId}), Value: \"{NewValue}\"";
}
