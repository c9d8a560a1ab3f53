using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation
{
    /// <summary>
    /// Тип, обеспечивающий доступ к значению кэширующего поля-коллекции ссылок.
    /// </summary>
    /// <typeparam name="TBase">Базовый тип элементов коллекции.</typeparam>
    internal sealed class TransientReferenceCollection<TBase> : ITransientReferenceCollection<TBase>
    where TBase : class, IRepositoryObject
    {
        /// <summary>
        /// Хранит объект, обеспечивающий доступ к значениям полей.
        /// </summary>
        private readonly IRepositoryObjectReflection _repositoryObjectReflection;

        /// <summary>
        /// Хранит идентификатор кэширующего поля-коллекции ссылок.
        /// </summary>
        private readonly TransientReferenceCollectionFieldId _collectionFieldId;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TransientReferenceCollection{TType}"/>.
        /// </summary>
        /// <param name="repositoryObjectReflection">Объект, обеспечивающий доступ к значениям полей.</param>
        /// <param name="collectionFieldId">Идентификатор кэширующего поля-коллекции ссылок.</param>
        internal TransientReferenceCollection(IRepositoryObjectReflection repositoryObjectReflection, TransientReferenceCollectionFieldId collectionFieldId)
        {
            // Both dependencies are checked once here, so every member below can forward them
            // without further null checks.
            Guard.ThrowIf.Argument.IsNull(repositoryObjectReflection, nameof(repositoryObjectReflection));
            Guard.ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));

            // This type keeps no items of its own; every operation reads or changes the collection
            // through the reflection object, so two wrappers over the same field id see the same
            // contents.
            _repositoryObjectReflection = repositoryObjectReflection;
            _collectionFieldId = collectionFieldId;
        }

        /// <summary>
        /// Добавляет ссылку на объект.
        /// </summary>
        /// <typeparam name="TItem">Тип объекта.</typeparam>
        /// <param name="item">Объект.</param>
        /// <returns>Объект того же типа, что и тип параметра <paramref name="item"/>.</returns>
        /// <exception cref="ArgumentNullException">Если параметр <paramref name="item"/> имеет значение <see langword="null"/>.</exception>
        public TItem Add<TItem>(TItem item)
            where TItem : class, TBase
        {
            // The item's own static type is passed through to the reflection call, so the caller
            // gets back a reference typed as TItem rather than as TBase.
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            return _repositoryObjectReflection.AddToReferenceCollection<TItem>(_collectionFieldId, item);
        }

        /// <summary>
        /// Удаляет все ссылки из коллекции.
        /// </summary>
        public void Clear() => _repositoryObjectReflection.ClearReferenceCollection(_collectionFieldId);

        /// <summary>
        /// Удаляет ссылку на объект из коллекции.
        /// </summary>
        /// <param name="item">Удаляемый объект.</param>
        /// <returns><see langword="true"/> если объект удалён, <see langword="false"/> если объект не найден в коллекции.</returns>
        public bool Remove(TBase item)
        {
            // A null item is rejected here rather than reported as not found, so false from this
            // method only means the object was not in the collection.
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            return _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
        }

        /// <summary>
        /// Удаляет ссылку на объект из коллекции.
        /// </summary>
        /// <param name="referencedId">Уникальная ссылка на удаляемый объект.</param>
        /// <returns><see langword="true"/> если объект удалён, <see langword="false"/> если объект не найден в коллекции.</returns>
        public bool Remove(RepositoryObjectId referencedId)
        {
            // Removal by id lets a caller drop a reference without holding the object itself.
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));

            return _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, referencedId);
        }

        /// <summary>
        /// Проверяет наличие ссылки на объект в коллекции.
        /// </summary>
        /// <param name="repositoryObjectId">Уникальная ссылка на искомой объект.</param>
        /// <returns><see langword="true"/> если объект найден в коллекции, иначе <see langword="false"/>.</returns>
        public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
        {
            // The lookup is by repository object id only; any referenced object type is matched,
            // despite the method name.
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));

            return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, repositoryObjectId);
        }

        /// <summary>
        /// Получает количество ссылок в коллекции.
        /// </summary>
        public int Count => _repositoryObjectReflection.LengthOfReferenceCollection(_collectionFieldId);

        /// <summary>
        /// Производит реализацию метода <see cref="IEnumerable{TType}.GetEnumerator"/>.
        /// </summary>
        /// <returns>Объект <see cref="IEnumerator{TType}"/>, обеспечивающий перебор элементов коллекции.</returns>
        public IEnumerator<TBase> GetEnumerator() => _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();

        /// <summary>
        /// Производит реализацию метода <see cref="IEnumerable.GetEnumerator"/>.
        /// </summary>
        /// <returns>Объект <see cref="IEnumerator"/>, обеспечивающий перебор элементов коллекции.</returns>
        IEnumerator IEnumerable.GetEnumerator() => _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();
    }
}
