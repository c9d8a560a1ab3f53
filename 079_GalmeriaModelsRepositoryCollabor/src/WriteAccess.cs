/*
 * Each write operation is applied at once to the working copy's repository and recorded with its
 * revert info and change description. CommitTransaction turns the recorded operations into a
 * Transaction, hands it to the working copy, runs the serialize callback and publishes the
 * changes. Undo, redo and cleanup go through RepositoryWorkingCopy and publish what it reports.
 * VCS calls are forwarded to the working copy controller, with the serialize callback run after
 * checkout, strip and merge.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Write access: every change is applied to the model at once and gathered into a pending transaction,
	/// which <see cref="CommitTransaction"/> adds to the working copy and <see cref="Rollback"/> reverts.
	/// </summary>
	internal sealed class WriteAccess: BaseDisposable, IDataProviderWriteAccess
	{
		private readonly IWorkingCopyController _workingCopyController;
		private readonly Action _serializeCallback;
		private readonly IRepositoryEventPublisher _eventPublisher;
		private readonly RepositoryCorruptionStateController _corruptionStateController;
		private readonly IConcurrentGuidCreator _guidCreator;

		/// <summary>
		/// Holds every applied operation, including ones with no effect. _reverts and _changes get
		/// an entry only for effective operations, so the three lists can differ in length.
		/// </summary>
		private readonly List<Operation> _operations = new List<Operation>();
		private readonly List<OperationRevertInfo> _reverts = new List<OperationRevertInfo>();
		private readonly List<ChangeDescription> _changes = new List<ChangeDescription>();

		public WriteAccess( IWorkingCopyController workingCopyController, Action serializeCallback, IRepositoryEventPublisher eventPublisher,
			RepositoryCorruptionStateController corruptionStateController, IConcurrentGuidCreator guidCreator )
		{
			Guard.ThrowIf.Argument.IsNull( workingCopyController, nameof( workingCopyController ) );
			Guard.ThrowIf.Argument.IsNull( serializeCallback, nameof( serializeCallback ) );
			Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
			Guard.ThrowIf.Argument.IsNull( corruptionStateController, nameof( corruptionStateController ) );
			Guard.ThrowIf.Argument.IsNull( guidCreator, nameof( guidCreator ) );

			_workingCopyController = workingCopyController;
			_serializeCallback = serializeCallback;
			_eventPublisher = eventPublisher;
			_corruptionStateController = corruptionStateController;
			_guidCreator = guidCreator;
		}

		private RepositoryWorkingCopy WorkingCopy => _workingCopyController.RepositoryWorkingCopy;

		#region Методы обеспечения транзакций

		public void CommitTransaction( TransactionInfo transactionInfo )
		{
			ThrowIfDisposed();
			// With no operation recorded, nothing is added, serialized or published, and the
			// transaction info is ignored.
			if( _operations.Count == 0 )
			{
				return;
			}

			var transaction = new Transaction( _operations, _reverts, transactionInfo.Description );
			// The changes are copied here because ClearPending empties _changes before they are
			// published.
			var changes = _changes.ToList();
			// Pending state is cleared before the working copy takes the transaction, so a later
			// Rollback does not revert operations that are already committed.
			ClearPending();
			// The working copy also empties its redo stack here, so transactions undone earlier
			// can no longer be redone.
			WorkingCopy.AddAppliedTransaction( transaction );
			_serializeCallback();
			_eventPublisher.PublishChanges( changes );
		}

		public void Rollback()
		{
			ThrowIfDisposed();
			try
			{
				// Reverts run last-first: setting A and then B is reverted as B, then A.
				for( var i = _reverts.Count - 1; i >= 0; --i )
				{
					_reverts[i].OperationRevert.Revert();
				}
			}
			catch
			{
				// The model keeps part of the changes and matches no transaction any more.
				_corruptionStateController.SetCorrupted();
				throw;
			}
			finally
			{
				// The pending lists are emptied whether or not every revert succeeded, so the next
				// transaction starts empty.
				ClearPending();
			}
		}

		/// <summary>
		/// Drops the pending transaction, then undoes every applied transaction of the working
		/// copy, pushing each onto its redo stack. The gathered changes are serialized and
		/// published once, and are empty when nothing was applied.
		/// </summary>
		public void Cleanup()
		{
			ThrowIfDisposed();
			Rollback();
			var changes = new List<ChangeDescription>();
			while( WorkingCopy.AppliedTransactionsCount > 0 )
			{
				changes.AddRange( WorkingCopy.Undo() );
			}
			_serializeCallback();
			_eventPublisher.PublishChanges( changes );
		}

		#endregion

		#region Методы управления моделью данных

		public ModelId CreateModel()
		{
			var modelId = new ModelId( _guidCreator.NewGuid() );
			CreateModel( modelId );
			return modelId;
		}

		public void CreateModel( ModelId modelId ) => Apply( new NewModelOperation( modelId ) );

		public void SetRootModelObjectId( ModelId modelId, RepositoryObjectId rootId )
		{
			// The root object's id must carry the same model id; otherwise an exception is thrown
			// before any operation is applied.
			Guard.ThrowIf.Precondition.Failed( rootId.ModelId == modelId, "The root object belongs to another model" );
			Apply( new SetRootObjectInModelOperation( rootId ) );
		}

		public RepositoryObjectId NewInstance( ModelId modelId, DataTypeId dataType, RepositoryObjectId cloneFrom = null )
		{
			// An instance made from another object (039's object factory passes the target or the
			// cloned object) takes that object's id in this model; its values are set by the caller.
			var id = new RepositoryObjectId( modelId, cloneFrom?.Id ?? new ModelObjectId( _guidCreator.NewGuid() ) );
			Apply( new NewInstanceOperation( id, dataType ) );
			return id;
		}

		public void SetReferenceId( RepositoryObjectId id, DataReferenceFieldId fieldId, RepositoryObjectId referencedId ) =>
			Apply( new SetReferenceIdOperation( id, fieldId, referencedId ) );

		public void AddReferenceIdToCollectionField( RepositoryObjectId id, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId ) =>
			Apply( new AddReferenceIdToCollectionOperation( id, fieldId, referencedId ) );

		public void RemoveReferenceIdFromCollectionField( RepositoryObjectId id, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId ) =>
			Apply( new RemoveReferenceIdFromCollectionOperation( id, fieldId, referencedId ) );

		public void SetReferenceIdToDictionaryField<TKey>( RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId ) =>
			Apply( new SetReferenceIdToDictionaryOperation<TKey>( id, fieldId, key, referencedId ) );

		public void RemoveReferenceIdFromDictionaryField<TKey>( RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, TKey key ) =>
			Apply( new RemoveReferenceIdFromDictionaryOperation<TKey>( id, fieldId, key ) );

		public void SetValue<T>( RepositoryObjectId id, DataValueFieldId fieldId, T newValue ) =>
			Apply( new SetValueOperation<T>( id, fieldId, newValue ) );

		public void SetInstanceValue<T>( InstanceFieldId fieldId, T newValue ) => Apply( new SetInstanceValueOperation<T>( fieldId, newValue ) );

		public void SetInstanceValue( InstanceFieldId fieldId, object newValue, Type propertyType )
		{
			Guard.ThrowIf.Argument.IsNull( propertyType, nameof( propertyType ) );
			// The closed generic type is built at run time from propertyType (typeof(int) gives
			// SetInstanceValueOperation<int>) and created with fieldId and newValue as constructor
			// arguments.
			var operationType = typeof( SetInstanceValueOperation<> ).MakeGenericType( propertyType );
			Apply( (Operation)Activator.CreateInstance( operationType, fieldId, newValue )! );
		}

		public void SetInstanceValueOpened( InstanceFieldId fieldId, bool isOpened ) => Apply( new SetInstanceValueOpenedOperation( fieldId, isOpened ) );

		public void ClearInstanceValue( InstanceFieldId fieldId ) => Apply( new ClearInstanceValueOperation( fieldId ) );

		/// <summary>
		/// Works on committed transactions only: pending operations are neither reverted nor
		/// cleared. With nothing applied, RepositoryWorkingCopy throws InvalidOperationException.
		/// </summary>
		public void Undo()
		{
			ThrowIfDisposed();
			var changes = WorkingCopy.Undo();
			_eventPublisher.PublishChanges( changes );
		}

		public void Redo()
		{
			ThrowIfDisposed();
			var changes = WorkingCopy.Redo();
			_eventPublisher.PublishChanges( changes );
		}

		#endregion

		#region Методы для управления VCS

		/// <summary>
		/// Forwarded as is; unlike checkout, strip and merge, no serialize callback follows.
		/// </summary>
		public CommitId CreateCommit( string message ) => _workingCopyController.Commit( message );

		public CommitId CreateCommitInNewBranch( string message, string branchName ) => _workingCopyController.CommitInNewBranch( message, branchName );

		// A checkout (also inside a strip or a merge) drops the uncommitted transactions of the working copy,
		// so the stored local changes are brought in line afterwards.
		public void Checkout( CommitId commitId )
		{
			_workingCopyController.Checkout( commitId );
			_serializeCallback();
		}

		public StripResult TryStrip( CommitId commitId )
		{
			var result = _workingCopyController.TryStrip( commitId );
			_serializeCallback();
			return result;
		}

		public bool TryMerge( CommitId commitId, [MaybeNullWhen( false )] out CommitId mergeCommitId )
		{
			// The callback runs whether or not the merge succeeded.
			var merged = _workingCopyController.TryMerge( commitId, out mergeCommitId );
			_serializeCallback();
			return merged;
		}

		public Task PushAllAsync( CancellationToken cancellationToken ) => _workingCopyController.PushAllAsync( cancellationToken );

		public Task PushToCommitAsync( CommitId commitToPush, CancellationToken cancellationToken ) =>
			_workingCopyController.PushToCommitAsync( commitToPush, cancellationToken );

		public Task PullAsync( CancellationToken cancellationToken ) => _workingCopyController.PullAsync( cancellationToken );

		public void SetNewServerConfiguration( ICollaborationProjectConfiguration collaborationProjectConfiguration ) =>
			_workingCopyController.SetNewServerConfiguration( collaborationProjectConfiguration );

		public void RenameBranch( BranchId id, string newName ) => _workingCopyController.RenameBranch( id, newName );

		public Guid NewGuid() => _guidCreator.NewGuid();

		#endregion

		/// <summary>
		/// Applies the operation to the model and keeps it, with its revert, for the pending transaction.
		/// </summary>
		private void Apply( Operation operation )
		{
			ThrowIfDisposed();
			var result = WorkingCopy.ApplyOperation( operation );
			_operations.Add( operation );
			// Operations with no effect get no revert and no change description, so Rollback and
			// the published event skip them.
			if( result.HasEffect )
			{
				_reverts.Add( result.GetRevertInfo() );
				_changes.Add( result.GetChangeDescription() );
			}
		}

		private void ClearPending()
		{
			_operations.Clear();
			_reverts.Clear();
			_changes.Clear();
		}
	}
}
