/*
 * Clears an overridable instance value and reports the change as a value event. Apply resolves the
 * family's top object as the owner and asks it to clear the field. When nothing was cleared it
 * returns a no-effect result; otherwise it appends the one revert and builds forward and revert
 * events that swap the old value and null.
 */
using System.ComponentModel;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Guard;


namespace Galmeria.Collaboration.Core.Operations;

public sealed class ClearInstanceValueOperation : InstanceValueOperation
{
	public override InstanceFieldId FieldId { get; }

	public ClearInstanceValueOperation( InstanceFieldId fieldId )
	{
		FieldId = fieldId;
	}


	internal override OperationResult Apply( IRepositoryStateInternal   repositoryState,
	                                         OperationResultBuilder resultBuilder )
	{
		Guard.ThrowIf.Argument.IsNull( repositoryState, nameof(repositoryState) );

		FamilyId          familyId   = FieldId.FamilyId;
		// The value lives on the family's top object, so that object's model and id select the
		// owner.
		RepositoryObjectId ownerObjectId = familyId.TopObjectId;

		var owner = repositoryState.GetModifiableModel( ownerObjectId.ModelId ).GetModifiableObject( ownerObjectId.Id );

		StateChangeRevert? revert = owner.TryClearOverridableValue( FieldId, out var oldValue );

		if( revert is null )
			return resultBuilder.BuildNoEffectResult();
		
		resultBuilder.AppendRevert( revert );

		var forwardingEvent = new InstancePropertyValueChangedEventArgs( FieldId, 
		                                                                 oldValue, 
		                                                                 newValue: null );
		
		// The revert event mirrors the forward event: it goes from null back to the cleared old
		// value.
		var revertEvent = new InstancePropertyValueChangedEventArgs( FieldId, 
		                                                             oldValue: null,
		                                                             oldValue );
		
		return resultBuilder.Build( forwardingEvent, 
		                            revertEvent,
		                            owner.DataTypeId );
	}


	[Localizable( false )]
	public override string ToString()
	{
		return $"{nameof(ClearInstanceValueOperation)}, FieldId: {FieldId}";
	}
}
