/*
 * Declares the mutating operations on the repository data model: transaction commit and rollback,
 * model and instance creation, and setting values and references of each field shape. It also
 * declares undo and redo and version-control actions such as commit, checkout, strip, merge, push
 * and pull. Instances come from IRepositoryDataProvider.GetWriteAccess, and reads go through
 * IDataProviderReadAccess.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    public interface IDataProviderWriteAccess
    {
        #region Методы обеспечения транзакций
        void CommitTransaction(TransactionInfo transactionInfo);
        void Rollback();

        /// <summary>
        /// удаляет все локальные изменения
        /// </summary>
        void Cleanup();
        #endregion

        #region Методы управления моделью данных
        /// <summary>
        /// Two overloads: one returns a ModelId it chooses itself, the other takes a ModelId from
        /// the caller.
        /// </summary>
        ModelId CreateModel();
        void CreateModel(ModelId modelId);

        void SetRootModelObjectId(ModelId modelId, RepositoryObjectId rootId);

        /// <summary>
        /// cloneFrom defaults to null, so callers that omit it pass null; the returned id names the
        /// new object.
        /// </summary>
        RepositoryObjectId NewInstance(ModelId modelId, DataTypeId dataType, RepositoryObjectId cloneFrom = null);
        void SetReferenceId(RepositoryObjectId id, DataReferenceFieldId fieldId, RepositoryObjectId referencedId);
        void AddReferenceIdToCollectionField(RepositoryObjectId id, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);
        void RemoveReferenceIdFromCollectionField(RepositoryObjectId id, DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

        void SetReferenceIdToDictionaryField<TKey>(RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId);
        void RemoveReferenceIdFromDictionaryField<TKey>(RepositoryObjectId id, DataReferenceDictionaryFieldId fieldId, TKey key);

        void SetValue<T>(RepositoryObjectId id, DataValueFieldId fieldId, T newValue);
        void SetInstanceValue<T>(InstanceFieldId fieldId, T newValue);
        /// <summary>
        /// Non-generic overload for values whose type is known only at run time, passed as object
        /// together with an explicit Type.
        /// </summary>
        void SetInstanceValue(InstanceFieldId fieldId, object newValue, Type propertyType);
        void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpened);

        void ClearInstanceValue(InstanceFieldId fieldId);

        void Undo();

        void Redo();
        #endregion

        #region Методы для управления VCS
        CommitId CreateCommit(string message);
        CommitId CreateCommitInNewBranch(string message, string branchName);
        void Checkout(CommitId commitId);
        /// <summary>
        /// Reports its outcome as a StripResult value instead of a bool.
        /// </summary>
        StripResult TryStrip(CommitId commitId);
        /// <summary>
        /// MaybeNullWhen(false) marks mergeCommitId as possibly null when the call returns false.
        /// </summary>
        bool TryMerge(CommitId commitId, [MaybeNullWhen(false)] out CommitId mergeCommitId);
        /// <summary>
        /// Server transfers are asynchronous and take a CancellationToken that lets the caller stop
        /// them.
        /// </summary>
        Task PushAllAsync(CancellationToken cancellationToken);
        Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);
        Task PullAsync(CancellationToken cancellationToken);
        void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration);
        void RenameBranch(BranchId id, string newName);
        Guid NewGuid();
        #endregion
    }
}
