/*
 * Declares the read side of the repository data model. It covers lookups of models and objects,
 * typed field values, and references of three shapes: single, collection and keyed dictionary,
 * with backward lookups. It also covers version-control state such as commits, branches and server
 * attachment. Callers get an instance from IRepositoryDataProvider.GetReadAccess. Changes go
 * through IDataProviderWriteAccess, which declares the Undo and Redo calls matching CanUndo,
 * CanRedo and the stack counts here.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    /// <summary>
    /// Интерфейс доступа к модели данных на чтение.
    /// </summary>
    /// <remarks>
    /// Для редактирования используйте IDataProviderWriteAccess.
    /// </remarks>
    public interface IDataProviderReadAccess
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        int UndoStackCount { get; }
        int RedoStackCount { get; }

        #region Методы чтения данных
        /// <summary>
        /// Определяет, есть ли идентификатор модели среди тех, которые известны IDataProvider-у.
        /// </summary>
        /// <param name="modelId">Идентификатор модели.</param>
        /// <returns>true - идентификатор есть в IDataProvider; false - не известен</returns>
        bool IsModel(ModelId modelId);

        /// <summary>
        /// Определяет, есть ли идентификатор объекта среди тех, которые известны IDataProvider-у.
        /// </summary>
        /// <param name="objectId">Идентификатор объекта.</param>
        /// <returns>true - идентификатор есть в IDataProvider; false - не известен</returns>
        bool IsObject(InstanceId objectId);

        /// <summary>
        /// Read counterpart of IDataProviderWriteAccess.SetRootModelObjectId, which takes the same
        /// ModelId and a RepositoryObjectId.
        /// </summary>
        RepositoryObjectId GetRootModelId(ModelId modelId);

        IEnumerable<RepositoryObjectId> GetModelsIds();

        DataTypeId GetDataTypeId(RepositoryObjectId id);

        /// <summary>
        /// Takes a ConstantSet of data type ids, so one call can select objects of several types
        /// within one model.
        /// </summary>
        IEnumerable<RepositoryObjectId> GetObjectsIdsOfDataTypes(ModelId modelId, ConstantSet<DataTypeId> dataNames);
        IEnumerable<FieldValue<T>> GetFieldsOfType<T>(ModelId modelId);

        T GetValue<T>(RepositoryObjectId id, DataValueFieldId field);

        ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues(RepositoryObjectId id);
        ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields(RepositoryObjectId id);
        /// <summary>
        /// Follows the Try pattern; MaybeNullWhen(false) tells nullable analysis that value may be
        /// null when the call returns false.
        /// </summary>
        bool TryGetCurrentContextInstanceValue<T>(InstanceFieldId instanceFieldId, [MaybeNullWhen(false)] out T value);

        bool IsInstanceValueOpened(InstanceFieldId instanceFieldId);
        RepositoryObjectId GetReferenceId(RepositoryObjectId ownerId, DataReferenceFieldId field);
        ReadOnlySet<RepositoryObjectId> GetReferenceIds(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField);
        /// <summary>
        /// TryGetReferenceIdFromCache and PutReferenceIdToCache take the same owner, collection
        /// field and key, so a caller can look up first and store an id after a miss.
        /// </summary>
        bool TryGetReferenceIdFromCache<TKey>(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, TKey key, out RepositoryObjectId result);
        void PutReferenceIdToCache<TKey>(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, TKey key, RepositoryObjectId value);
        /// <summary>
        /// Membership test and count on a collection field, without the caller taking the whole set
        /// from GetReferenceIds.
        /// </summary>
        bool ContainsInReferencesIds(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId);
        int GetReferencesCount(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField);

        /// <summary>
        /// Dictionary fields are read with a caller-chosen TKey; the same TKey parameter appears on
        /// the write side's SetReferenceIdToDictionaryField and
        /// RemoveReferenceIdFromDictionaryField.
        /// </summary>
        ReadOnlyDictionary<TKey, RepositoryObjectId> GetReferenceDictionaryIds<TKey>(RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field);

        /// <summary>
        /// Позволяет определить сами объекты, на которые ссылается заданный объект по заданному полю, сконструированное как словарь
        /// </summary>
        /// <param name="ownerId">Объект-владелец ссылок</param>
        /// <param name="field">Идентификатор поля-словаря</param>
        IEnumerable<RepositoryObjectId> GetReferenceIdsFromDictionary(RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field);

        /// <summary>
        /// Try-pattern lookup of one key in a dictionary field; the count member below needs no
        /// TKey.
        /// </summary>
        bool TryGetDictionaryReferenceId<TKey>(RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field, TKey key, out RepositoryObjectId value);
        int GetReferenceDictionaryIdsCount(RepositoryObjectId ownerId, DataReferenceDictionaryFieldId field);

        /// <summary>
        /// Two overloads: the field type chooses a collection-field or a single-reference-field
        /// lookup, and both return a set of ids.
        /// </summary>
        ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId ownerId, DataReferenceCollectionFieldId ownerField);
        ReadOnlySet<RepositoryObjectId> GetBackwardReferenceIds(RepositoryObjectId ownerId, DataReferenceFieldId ownerField);

        T GetFieldDefaultValue<T>();
        /// <summary>
        /// Version-control reads: current commit, commit history, local uncommitted transactions,
        /// branches and server attachment.
        /// </summary>
        CommitId GetCurrentCommitId();
        ConstantList<Commit> GetCommits();
        Commit GetCommit(CommitId id);
        ConstantList<Transaction> LocalUncommittedChanges();
        ConstantList<Branch> GetBranches();
        Branch GetBranch(BranchId id);
        bool CanCommitToCurrentBranch();
        bool IsAttachedToServer();
        /// <summary>
        /// The write side's SetNewServerConfiguration takes the same
        /// ICollaborationProjectConfiguration type that is returned here.
        /// </summary>
        ICollaborationProjectConfiguration GetCurrentServerConfiguration();
        ReadOnlySet<CommitId> GetServerCommitIds();
        #endregion
    }
}
