using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation
{
    /// <summary>
    /// Базовый класс для содержимого объекта репозитория, являющегося неявной реализацией <see cref="IDataFields"/>.
    /// </summary>
    [Localizable(false)]
    public abstract class RepositoryObjectData : IDataFields
    {
        /// <summary>
        /// Хранит дескрипторы полей-значений.
        /// </summary>
        private readonly Dictionary<DataValueFieldId, IDataValueFieldDescriptor> _valueFields = new Dictionary<DataValueFieldId, IDataValueFieldDescriptor>();

        /// <summary>
        /// Хранит дескрипторы полей-ссылок владения.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor> _ownershipFields = new Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor>();

        /// <summary>
        /// Хранит дескрипторы полей-ссылок.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor> _referenceFields = new Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor>();

        /// <summary>
        /// Хранит дескрипторы полей-коллекций ссылок.
        /// </summary>
        private readonly Dictionary<DataReferenceCollectionFieldId, IDataReferenceCollectionFieldDescriptor> _referenceCollectionFields = new Dictionary<DataReferenceCollectionFieldId, IDataReferenceCollectionFieldDescriptor>();

        /// <summary>
        /// Хранит дескрипторы полей-словарей ссылок.
        /// </summary>
        private readonly Dictionary<DataReferenceDictionaryFieldId, IDataReferenceDictionaryFieldDescriptor> _referenceDictionaryFields = new Dictionary<DataReferenceDictionaryFieldId, IDataReferenceDictionaryFieldDescriptor>();

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RepositoryObjectData"/>.
        /// </summary>
        protected RepositoryObjectData()
        {
        }

        /// <summary>
        /// Производит неявную реализацию интерфейса <see cref="IDataFields.ValueFields"/>.
        /// </summary>
        IReadOnlyList<IDataValueFieldDescriptor> IDataFields.ValueFields => _valueFields.Values.ToList();

        /// <summary>
        /// Производит неявную реализацию интерфейса <see cref="IDataFields.OwnershipFields"/>.
        /// </summary>
        IReadOnlyList<IDataReferenceFieldDescriptor> IDataFields.OwnershipFields => _ownershipFields.Values.ToList();

        /// <summary>
        /// Производит неявную реализацию интерфейса <see cref="IDataFields.ReferenceFields"/>.
        /// </summary>
        IReadOnlyList<IDataReferenceFieldDescriptor> IDataFields.ReferenceFields => _referenceFields.Values.ToList();

        /// <summary>
        /// Производит неявную реализацию интерфейса <see cref="IDataFields.ReferenceCollectionFields"/>.
        /// </summary>
        IReadOnlyList<IDataReferenceCollectionFieldDescriptor> IDataFields.ReferenceCollectionFields => _referenceCollectionFields.Values.ToList();

        /// <summary>
        /// Производит неявную реализацию интерфейса <see cref="IDataFields.ReferenceDictionaryFields"/>.
        /// </summary>
        IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> IDataFields.ReferenceDictionaryFields => _referenceDictionaryFields.Values.ToList();

        /// <summary>
        /// Создаёт новый дескриптор поля-значения.
        /// </summary>
        /// <typeparam name="TValue">Тип значения поля.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор поля-значения.</returns>
        protected DataValueField<TValue> NewValueField<TValue>(DataValueFieldId fieldId)
        {
            // Every field is registered in a dictionary keyed by its id, so a derived constructor
            // that declares two value fields with the same id fails here with the exception of
            // Dictionary.Add rather than silently replacing the first descriptor.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // The descriptor is created before registration so that the key used is the
            // descriptor's own FieldId, keeping the dictionary key and the descriptor's FieldId
            // the same.
            var f = new DataValueField<TValue>(fieldId);
            _valueFields.Add(f.FieldId, f);
            return f;
        }

        /// <summary>
        /// Создаёт новый дескриптор поля-ссылки.
        /// </summary>
        /// <typeparam name="TReference">Тип ссылки.</typeparam>
        /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающий доступ по чтению к ссылке.</typeparam>
        /// <typeparam name="TCloner">Тип объекта, предназначенный для клонирования ссылки.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор поля-ссылки.</returns>
        protected DataReferenceField<TReference, TReadOnlyReference> NewReferenceField<TReference, TReadOnlyReference, TCloner>(DataReferenceFieldId fieldId)
            where TReference : class, IReadWriteRepositoryObject
            where TReadOnlyReference : class, IReadOnlyRepositoryObject
            where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
        {
            // Reference fields share the id type with ownership fields but live in a separate
            // dictionary, so the same id can be declared once as a reference and once as ownership
            // without a collision here.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // The cloner type is fixed into the descriptor's generic type, while the returned
            // value is typed without it, so callers of the derived data class never see which
            // cloner is used.
            var f = new DataReferenceField<TReference, TReadOnlyReference, TCloner>(fieldId);
            _referenceFields.Add(f.FieldId, f);
            return f;
        }

        /// <summary>
        /// Создаёт новый дескриптор поля-коллекции ссылок.
        /// </summary>
        /// <typeparam name="TReference">Тип ссылки.</typeparam>
        /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающий доступ по чтению к ссылке.</typeparam>
        /// <typeparam name="TCloner">Тип объекта, предназначенный для клонирования ссылки.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор поля-коллекции ссылок.</returns>
        protected DataReferenceCollectionField<TReference, TReadOnlyReference> NewReferenceCollectionField<TReference, TReadOnlyReference, TCloner>(DataReferenceCollectionFieldId fieldId)
            where TReference : class, IReadWriteRepositoryObject
            where TReadOnlyReference : class, IReadOnlyRepositoryObject
            where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
        {
            // Registration order of collection fields does not matter to callers, because the
            // interface lists are built from dictionary values and carry no ordering promise.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            var f = new DataReferenceCollectionField<TReference, TReadOnlyReference, TCloner>(fieldId);
            _referenceCollectionFields.Add(f.FieldId, f);
            return f;
        }

        /// <summary>
        /// Создаёт новый дескриптор поля-словаря ссылок.
        /// </summary>
        /// <typeparam name="TKey">Тип ключа словаря.</typeparam>
        /// <typeparam name="TReference">Тип ссылки.</typeparam>
        /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающий доступ по чтению к ссылке.</typeparam>
        /// <typeparam name="TCloner">Тип объекта, предназначенный для клонирования ссылки.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор поля-словаря ссылок.</returns>
        protected DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference> NewReferenceDictionaryField<TKey, TReference, TReadOnlyReference, TCloner>(string fieldId)
            where TReference : class, IReadWriteRepositoryObject
            where TReadOnlyReference : class, IReadOnlyRepositoryObject
            where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
        {
            // The id is passed as a string here, and this guard only rejects null; an empty string
            // is passed on to the descriptor as it is.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            var f = new DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference, TCloner>(fieldId);

            // A second dictionary field declared with the same FieldId throws from Dictionary.Add,
            // which makes a duplicate declaration fail while the data object is being constructed.
            _referenceDictionaryFields.Add(f.FieldId, f);

            return f;
        }

        /// <summary>
        /// Создаёт новый дескриптор поля-ссылки владения.
        /// </summary>
        /// <typeparam name="TReference">Тип ссылки.</typeparam>
        /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающий доступ по чтению к ссылке.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор поля-ссылки владения.</returns>
        protected DataOwnershipField<TReference, TReadOnlyReference> NewOwnershipField<TReference, TReadOnlyReference>(string fieldId)
            where TReference : class, IReadWriteRepositoryObject
            where TReadOnlyReference : class, IReadOnlyRepositoryObject
        {
            // Ownership fields are kept apart from plain reference fields so that
            // IDataFields.OwnershipFields reports them separately from ReferenceFields.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // No cloner type parameter is taken here, unlike the reference factories.
            var f = new DataOwnershipField<TReference, TReadOnlyReference>(fieldId);
            _ownershipFields.Add(f.FieldId, f);
            return f;
        }

        /// <summary>
        /// Создаёт новый дескриптор кэширующего поля-коллекции ссылок.
        /// </summary>
        /// <typeparam name="TReference">Тип ссылки.</typeparam>
        /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающего доступ к ссылке по чтению.</typeparam>
        /// <param name="fieldId">Идентификатор поля.</param>
        /// <returns>Созданный дескриптор кэширующего поля-коллекции ссылок.</returns>
        protected TransientReferenceCollectionField<TReference, TReadOnlyReference> NewTransientReferenceCollectionField<TReference, TReadOnlyReference>(TransientReferenceCollectionFieldId fieldId)
            where TReference : class, IReadWriteRepositoryObject
            where TReadOnlyReference : class, IReadOnlyRepositoryObject
        {
            // The transient descriptor is returned without being added to any dictionary, so it
            // never appears in any of the IDataFields lists.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return new TransientReferenceCollectionField<TReference, TReadOnlyReference>(fieldId);
        }
    }
}
