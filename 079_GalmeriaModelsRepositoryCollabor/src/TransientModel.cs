/*
 * Keeps transient data in three in-memory collections: reference sets keyed by owner instance and
 * field, instance field values by field id, and the set of fields marked auto-unlockable. A single
 * object acts as both read and write access, so a write is visible to the next read at once.
 * Nothing here takes a lock or writes to storage. Only the field factory is kept from the
 * constructor arguments, all of which must be non-null.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Data that lives only while the repository is open: it takes no part in transactions and is never stored.
	/// </summary>
	[InstancePerMatchingLifetimeScope( typeof( IDataProviderLifetimeTag ) )]
	internal sealed class TransientModel: ITransientModel, ITransientModelReadAccess, ITransientModelWriteAccess
	{
		private readonly IFieldFactory _fieldFactory;
		/// <summary>
		/// A set is created on the first add for its key, and a missing key is read as an empty
		/// collection.
		/// </summary>
		private readonly Dictionary<(InstanceId, TransientReferenceCollectionFieldId), HashSet<RepositoryObjectId>> _references = new();
		private readonly Dictionary<InstanceFieldId, IDataField> _instanceValues = new();
		private readonly HashSet<InstanceFieldId> _autoUnlockableFields = new();

		public TransientModel( IFieldFactory fieldFactory, IModelsRepository modelsRepository, IWorkingCopyController workingCopyController )
		{
			Guard.ThrowIf.Argument.IsNull( fieldFactory, nameof( fieldFactory ) );
			Guard.ThrowIf.Argument.IsNull( modelsRepository, nameof( modelsRepository ) );
			Guard.ThrowIf.Argument.IsNull( workingCopyController, nameof( workingCopyController ) );

			_fieldFactory = fieldFactory;
		}

		public ITransientModelReadAccess GetReadAccess() => this;

		public ITransientModelWriteAccess GetWriteAccess() => this;

		#region ITransientModelReadAccess

		/// <summary>
		/// A missing key yields a new empty set, never null. An existing set is handed over through
		/// ToReadOnly.
		/// </summary>
		public ReadOnlySet<RepositoryObjectId> GetReferenceIds( in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField ) =>
			_references.TryGetValue( (ownerId, ownerField), out var ids ) ? ids.ToReadOnly() : new HashSet<RepositoryObjectId>().ToReadOnly();

		public bool ContainsInReferencesIds( in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId ) =>
			_references.TryGetValue( (ownerId, ownerField), out var ids ) && ids.Contains( itemObjectId );

		/// <summary>
		/// Returns 0 for a key that has no set.
		/// </summary>
		public int GetReferencesCount( in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField ) =>
			_references.TryGetValue( (ownerId, ownerField), out var ids ) ? ids.Count : 0;

		/// <summary>
		/// The depth at which the object first appears in the context path, or -1 when it does not appear.
		/// </summary>
		public int GetFirstAppearanceDepth( RepositoryObjectId familyDataObjectId, InstanceContextId productInstanceId )
		{
			Guard.ThrowIf.Argument.IsNull( familyDataObjectId, nameof( familyDataObjectId ) );
			Guard.ThrowIf.Argument.IsNull( productInstanceId, nameof( productInstanceId ) );

			// Walks RootPathId from depth 0 and returns the first match. For example, a path [P,
			// F, F] searched for F gives 1.
			var path = productInstanceId.RootPathId;
			for( var depth = 0; depth < path.Length; ++depth )
			{
				if( path.At( depth ) == familyDataObjectId )
				{
					return depth;
				}
			}

			return -1;
		}

		public bool TryGetCurrentContextInstanceValue<T>( InstanceFieldId instanceFieldId, [MaybeNullWhen( false )] out T value )
		{
			// A value stored with another type counts as absent: the method returns false and sets
			// value to default.
			if( _instanceValues.TryGetValue( instanceFieldId, out var field ) && field is IReadableDataField<T> typedField )
			{
				value = typedField.GetTypedValue();
				return true;
			}

			value = default;
			return false;
		}

		public bool IsAutoUnlockable( InstanceFieldId fieldId ) => _autoUnlockableFields.Contains( fieldId );

		#endregion

		#region ITransientModelWriteAccess

		public void AddReferenceIdToCollectionField( InstanceId id, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId )
		{
			Guard.ThrowIf.Argument.IsNull( fieldId, nameof( fieldId ) );
			Guard.ThrowIf.Argument.IsNull( referencedId, nameof( referencedId ) );

			// HashSet makes a repeated add of the same referenced id do nothing.
			if( !_references.TryGetValue( (id, fieldId), out var ids ) )
			{
				ids = new HashSet<RepositoryObjectId>();
				_references.Add( (id, fieldId), ids );
			}
			ids.Add( referencedId );
		}

		/// <summary>
		/// Returns false when the key has no set or the id is not in it. A set emptied this way
		/// stays in the dictionary and counts as 0.
		/// </summary>
		public bool RemoveReferenceIdFromCollectionField( InstanceId id, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId ) =>
			_references.TryGetValue( (id, fieldId), out var ids ) && ids.Remove( referencedId );

		/// <summary>
		/// Removes the whole entry for the key, which readers then treat as an empty set.
		/// </summary>
		public void ClearReferenceCollectionField( InstanceId id, TransientReferenceCollectionFieldId fieldId ) => _references.Remove( (id, fieldId) );

		/// <summary>
		/// Replaces any earlier value. The factory-made field is what
		/// TryGetCurrentContextInstanceValue later tests for IReadableDataField&lt;T&gt;.
		/// </summary>
		public void SetInstanceValue<T>( InstanceFieldId fieldId, T newValue ) => _instanceValues[fieldId] = _fieldFactory.CreateField( newValue );

		/// <summary>
		/// T plays no part in the removal, so a value of any type under this id is removed.
		/// </summary>
		public void ClearInstanceValue<T>( InstanceFieldId fieldId ) => _instanceValues.Remove( fieldId );

		/// <summary>
		/// Set semantics: marking a field twice is the same as marking it once.
		/// </summary>
		public void MakeAutoUnlockable( InstanceFieldId fieldId ) => _autoUnlockableFields.Add( fieldId );

		#endregion
	}
}
