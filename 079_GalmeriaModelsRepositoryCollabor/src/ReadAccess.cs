/*
 * Answers read queries against the working copy's repository state and its version-control data,
 * fetching the working copy from the controller again on every call, so nothing is cached here.
 * Object queries go through GetObject, which picks the model by the id's model part and then the
 * object inside that model. Instance-value queries go instead to the top object of the field's
 * family. Undo and redo figures come from the working copy's applied and unapplied transaction
 * counts. Commit, branch, local-change and server queries are passed on to the matching providers
 * and to the working copy controller.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Utils.Commits;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Read access to the model state of the working copy and to its VCS data.
	/// </summary>
	internal sealed class ReadAccess: BaseDisposable, IDataProviderReadAccess
	{
		/// <summary>
		/// Used only by GetFieldDefaultValue to find the type definition of the requested value
		/// type.
		/// </summary>
		private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
		private readonly IWorkingCopyController _workingCopyController;
		private readonly ICommitsProvider _commitsProvider;
		private readonly ILocalChangesProvider _localChangesProvider;
		private readonly ITransactionsProvider _transactionsProvider;
		private readonly IBranchesProvider _branchesProvider;

		/// <summary>
		/// All six collaborators must be non-null; each is only read from afterwards.
		/// </summary>
		public ReadAccess( IConcurrentTypeDefinitionSchema typeDefinitionSchema, IWorkingCopyController workingCopyController, ICommitsProvider commitsProvider,
			ILocalChangesProvider localChangesProvider, ITransactionsProvider transactionsProvider, IBranchesProvider branchesProvider )
		{
			Guard.ThrowIf.Argument.IsNull( typeDefinitionSchema, nameof( typeDefinitionSchema ) );
			Guard.ThrowIf.Argument.IsNull( workingCopyController, nameof( workingCopyController ) );
			Guard.ThrowIf.Argument.IsNull( commitsProvider, nameof( commitsProvider ) );
			Guard.ThrowIf.Argument.IsNull( localChangesProvider, nameof( localChangesProvider ) );
			Guard.ThrowIf.Argument.IsNull( transactionsProvider, nameof( transactionsProvider ) );
			Guard.ThrowIf.Argument.IsNull( branchesProvider, nameof( branchesProvider ) );

			_typeDefinitionSchema = typeDefinitionSchema;
			_workingCopyController = workingCopyController;
			_commitsProvider = commitsProvider;
			_localChangesProvider = localChangesProvider;
			_transactionsProvider = transactionsProvider;
			_branchesProvider = branchesProvider;
		}

		/// <summary>
		/// Read through the controller on each access rather than kept in a field, so once the
		/// controller holds a different working copy, the next query uses it.
		/// </summary>
		private RepositoryWorkingCopy WorkingCopy => _workingCopyController.RepositoryWorkingCopy;

		private IRepositoryState State => WorkingCopy.RepositoryState;

		/// <summary>
		/// Two-step lookup: the model chosen by id.ModelId, then the object id.Id inside that
		/// model.
		/// </summary>
		private IObjectState GetObject( RepositoryObjectId id ) => State.GetModel( id.ModelId ).GetObject( id.Id );

		/// <summary>
		/// Instance values are held by the top object of the family they belong to.
		/// </summary>
		private IObjectState GetInstanceValuesOwner( InstanceFieldId instanceFieldId ) => GetObject( instanceFieldId.FamilyId.TopObjectId );

		/// <summary>
		/// Undo is possible while at least one transaction is applied, and redo while at least one
		/// is unapplied. For example, 3 applied and 1 unapplied give CanUndo and CanRedo true,
		/// UndoStackCount 3 and RedoStackCount 1.
		/// </summary>
		public bool CanUndo => WorkingCopy.AppliedTransactionsCount > 0;

		public bool CanRedo => WorkingCopy.UnappliedTransactionsCount > 0;

		public int UndoStackCount => WorkingCopy.AppliedTransactionsCount;

		public int RedoStackCount => WorkingCopy.UnappliedTransactionsCount;

		/// <summary>
		/// Uses TryGetModel, so an unknown model gives false instead of going through GetModel.
		/// </summary>
		public bool IsModel( ModelId modelId ) => State.TryGetModel( modelId, out _ );

		/// <summary>
		/// The &amp;&amp; short-circuits, so the object is looked up only when its model exists.
		/// Both steps use the DataObjectId part of the instance id.
		/// </summary>
		public bool IsObject( InstanceId objectId ) =>
			State.TryGetModel( objectId.DataObjectId.ModelId, out var model ) && model.TryGetObject( objectId.DataObjectId.Id, out _ );

		/// <summary>
		/// Pairs the given model id with the id of that model's root object.
		/// </summary>
		public RepositoryObjectId GetRootModelId( ModelId modelId ) => new RepositoryObjectId( modelId, State.GetModel( modelId ).GetRootObject() );

		public IEnumerable<RepositoryObjectId> GetModelsIds() => State.GetModelRootsIds();

		public DataTypeId GetDataTypeId( RepositoryObjectId id ) => GetObject( id ).DataTypeId;

		/// <summary>
		/// The model is picked when the method is called. The scan over all its objects and the
		/// data type filter run lazily, each time the result is enumerated.
		/// </summary>
		public IEnumerable<RepositoryObjectId> GetObjectsIdsOfDataTypes( ModelId modelId, ConstantSet<DataTypeId> dataNames ) =>
			State.GetModel( modelId ).GetObjects().Where( o => dataNames.Contains( o.DataTypeId ) ).Select( o => o.Id );

		/// <summary>
		/// Flattens the instance values of every object in the model and keeps only fields readable
		/// as T. Fields of any other type are skipped rather than failing the cast.
		/// </summary>
		public IEnumerable<FieldValue<T>> GetFieldsOfType<T>( ModelId modelId ) =>
			State.GetModel( modelId ).GetObjects()
				.SelectMany( o => o.GetInstanceValues().AsEnumerable() )
				.Where( pair => pair.Value is IReadableDataField<T> )
				.Select( pair => new FieldValue<T>( pair.Key, (IReadableDataField<T>)pair.Value ) );

		public T GetValue<T>( RepositoryObjectId id, DataValueFieldId field ) => GetObject( id ).GetValue<T>( field );

		public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues( RepositoryObjectId id ) => GetObject( id ).GetInstanceValues();

		public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields( RepositoryObjectId id ) => GetObject( id ).GetOpenedFields();

		/// <summary>
		/// The value is looked up on the owner of the field's family, not on an object named by the
		/// caller.
		/// </summary>
		public bool TryGetCurrentContextInstanceValue<T>( InstanceFieldId instanceFieldId, [MaybeNullWhen( false )] out T value ) =>
			GetInstanceValuesOwner( instanceFieldId ).TryGetOverrideValue( instanceFieldId, out value );

		/// <summary>
		/// Uses the same family top object as TryGetCurrentContextInstanceValue, so value and
		/// opened state come from one object.
		/// </summary>
		public bool IsInstanceValueOpened( InstanceFieldId instanceFieldId ) => GetInstanceValuesOwner( instanceFieldId ).IsOverrideFieldOpened( instanceFieldId );

		public RepositoryObjectId GetReferenceId( RepositoryObjectId ownerId, DataReferenceFieldId field ) => GetObject( ownerId ).GetReferenceId( field );

		public ReadOnlySet<RepositoryObjectId> GetReferenceIds( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField ) =>
			GetObject( ownerId ).GetReferenceIds( ownerField );

		/// <summary>
		/// The reference cache belongs to the owner object's state; this and PutReferenceIdToCache
		/// only pass the call on.
		/// </summary>
		public bool TryGetReferenceIdFromCache<TKey>( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, TKey key, out RepositoryObjectId result ) =>
			GetObject( ownerId ).TryGetReferenceIdFromCache( ownerField, key, out result );

		public void PutReferenceIdToCache<TKey>( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, TKey key, RepositoryObjectId value ) =>
			GetObject( ownerId ).PutReferenceIdToCache( ownerField, key, value );

		public bool ContainsInReferencesIds( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId ) =>
			GetObject( ownerId ).ContainsInReferencesIds( ownerField, itemObjectId );

		public int GetReferencesCount( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField ) => GetObject( ownerId ).GetReferencesCount( ownerField );

		public ReadOnlyDictionary<TKey, RepositoryObjectId> GetReferenceDictionaryIds<TKey>( RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field ) =>
			GetObject( ownerId ).GetDictionaryReferences<TKey>( field );

		public IEnumerable<RepositoryObjectId> GetReferenceIdsFromDictionary( RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field ) =>
			GetObject( ownerId ).GetDictionaryReferenceValues( field );

		public bool TryGetDictionaryReferenceId<TKey>( RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field, TKey key, out RepositoryObjectId value ) =>
			GetObject( ownerId ).TryGetDictionaryReference( field, key, out value );

		public int GetReferenceDictionaryIdsCount( RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field ) =>
			GetObject( ownerId ).GetReferenceDictionaryIdsCount( field );

		public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds( RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField ) =>
			GetObject( ownerId ).GetBackwardReferences( ownerField );

		public ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds( RepositoryObjectId ownerId, DataReferenceFieldId ownerField ) =>
			GetObject( ownerId ).GetBackwardReferences( ownerField );

		/// <summary>
		/// Asks the schema for the type definition of typeof(T) and casts its default value back to
		/// T.
		/// </summary>
		public T GetFieldDefaultValue<T>() => (T)_typeDefinitionSchema.GetTypeDefinition( typeof( T ) ).GetDefaultValue();

		public CommitId GetCurrentCommitId() => _workingCopyController.CurrentCommitId;

		public ConstantList<Commit> GetCommits() => _commitsProvider.GetCommitsInNaturalOrder();

		public Commit GetCommit( CommitId id ) => _commitsProvider.GetCommit( id );

		/// <summary>
		/// Maps each local change id, in list order, to its stored Transaction. With
		/// TransactionsProvider, an id that is not stored throws KeyNotFoundException.
		/// </summary>
		public ConstantList<Transaction> LocalUncommittedChanges() =>
			_localChangesProvider.LocalChanges.AsEnumerable().Select( _transactionsProvider.GetTransaction ).ToConstantList();

		public ConstantList<Branch> GetBranches() => _branchesProvider.GetAllBranches();

		public Branch GetBranch( BranchId id ) => _branchesProvider.GetBranch( id );

		public bool CanCommitToCurrentBranch() => _workingCopyController.CanCommitToCurrentBranch();

		/// <summary>
		/// Answered by the working copy controller, like the server configuration and server commit
		/// id queries below.
		/// </summary>
		public bool IsAttachedToServer() => _workingCopyController.AttachedToServer;

		public ICollaborationProjectConfiguration GetCurrentServerConfiguration() => _workingCopyController.GetCurrentServerConfiguration();

		public ReadOnlySet<CommitId> GetServerCommitIds() => _workingCopyController.GetServerCommitIds();
	}
}
