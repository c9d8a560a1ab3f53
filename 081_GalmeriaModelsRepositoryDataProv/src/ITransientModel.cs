/*
 * Describes a transient store beside the repository model, addressed by transient reference
 * collection fields and instance fields. Like IRepositoryDataProvider, it splits into read and
 * write access, and IRepositoryDataProvider exposes it through TransientModel.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    public interface ITransientModel
    {
        ITransientModelReadAccess GetReadAccess();
        ITransientModelWriteAccess GetWriteAccess();
    }

    public interface ITransientModelReadAccess
    {
        /// <summary>
        /// The in modifier passes the InstanceId by read-only reference, while the write side takes
        /// it by value.
        /// </summary>
        ReadOnlySet<RepositoryObjectId> GetReferenceIds(in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField);
        bool ContainsInReferencesIds(in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId);
        int GetReferencesCount(in InstanceId ownerId, TransientReferenceCollectionFieldId ownerField);
        int GetFirstAppearanceDepth(RepositoryObjectId familyDataObjectId, InstanceContextId productInstanceId);

        bool TryGetCurrentContextInstanceValue<T>(InstanceFieldId instanceFieldId, [MaybeNullWhen(false)] out T value);

        /// <summary>
        /// Reads the flag for a field that MakeAutoUnlockable on the write side pairs with.
        /// </summary>
        bool IsAutoUnlockable(InstanceFieldId fieldId);
    }

    public interface ITransientModelWriteAccess
    {
        void AddReferenceIdToCollectionField(InstanceId id, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);
        /// <summary>
        /// Unlike the repository write side, removal here returns a bool.
        /// </summary>
        bool RemoveReferenceIdFromCollectionField(InstanceId id, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);
        void ClearReferenceCollectionField(InstanceId id, TransientReferenceCollectionFieldId fieldId);
        void SetInstanceValue<T>(InstanceFieldId fieldId, T newValue);
        void ClearInstanceValue<T>(InstanceFieldId fieldId);
        void MakeAutoUnlockable(InstanceFieldId fieldId);
    }
}
