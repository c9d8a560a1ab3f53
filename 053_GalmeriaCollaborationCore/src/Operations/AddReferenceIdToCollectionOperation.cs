/*
 * Adds one reference id to a reference-collection field of an owner object, and records the
 * matching backward reference on the referenced object. Apply looks up both objects as modifiable
 * and asks the owner to add the id. If that has no effect, it returns a no-effect result and
 * leaves the referenced object alone. Otherwise it appends two reverts to the shared builder and
 * builds a result whose forward event reports the item added and whose revert event reports it
 * removed.
 */
using System.ComponentModel;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Guard;


namespace Galmeria.Collaboration.Core.Operations;

public sealed class AddReferenceIdToCollectionOperation : CollectionElementOperation
{
	public override RepositoryObjectId CollectionOwnerId { get; }

	public override DataReferenceCollectionFieldId CollectionFieldId { get; }

	public override RepositoryObjectId ReferencedId { get; }

	public AddReferenceIdToCollectionOperation( RepositoryObjectId        collectionOwnerId,
	                                            DataReferenceCollectionFieldId collectionFieldId,
	                                            RepositoryObjectId        referencedId )
	{
		Guard.ThrowIf.Argument.IsNull( referencedId,     nameof(referencedId) );
		Guard.ThrowIf.Argument.IsNull( collectionFieldId, nameof(collectionFieldId) );

		Guard.ThrowIf.Argument.IsNull( collectionOwnerId, nameof(collectionOwnerId) );
		Guard.ThrowIf.Argument.IsNull( collectionFieldId, nameof(collectionFieldId) );

		CollectionOwnerId = collectionOwnerId;
		CollectionFieldId = collectionFieldId;
		ReferencedId      = referencedId;
	}

	
	internal override OperationResult Apply( IRepositoryStateInternal   repositoryState,
	                                         OperationResultBuilder resultBuilder )
	{
		Guard.ThrowIf.Argument.IsNull( repositoryState, nameof(repositoryState) );

		var owner        = repositoryState.GetModifiableModel( CollectionOwnerId.ModelId ).GetModifiableObject( CollectionOwnerId.Id );
		// Both objects are looked up before any change is made, so if the lookup of the referenced
		// object throws, the owner is still unmodified.
		var referenced = repositoryState.GetModifiableModel( ReferencedId.ModelId ).GetModifiableObject( ReferencedId.Id   );   
		
		// A null revert means the owner's collection was left unchanged, so no backward reference
		// is added either.
		StateChangeRevert? revert = owner.TryAddReferenceIdToCollection( CollectionFieldId, ReferencedId );

		if( revert is null )
			return resultBuilder.BuildNoEffectResult();

		// The owner's revert is appended first and the backward-reference revert second;
		// OperationRevert runs them last-first, so an undo removes the backward reference before
		// the collection item.
		resultBuilder.AppendRevert( revert )
		             .AppendRevert( referenced.AddBackwardReferenceId( CollectionFieldId, 
		                                                               CollectionOwnerId ) );
		
		var forwardEvent = new ReferenceCollectionFieldItemAddedEventArgs( new InstanceId( CollectionOwnerId ), 
		                                                                   CollectionFieldId,
		                                                                   new InstanceId( ReferencedId ) );
		
		var revertEvent = new ReferenceCollectionFieldItemRemovedEventArgs( new InstanceId( CollectionOwnerId ), 
		                                                                    CollectionFieldId,
		                                                                    new InstanceId( ReferencedId ) );

		return resultBuilder.Build( forwardEvent, revertEvent, owner.DataTypeId );
	}


	[Localizable( false )]
	public override string ToString()
	{
		return $"{nameof(AddReferenceIdToCollectionOperation)}, " +
		       $"Collection: ({CollectionOwnerId}:{CollectionFieldId}), Id: {ReferencedId}";
	}
}
