using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation
{
    /// <summary>
    /// Дескриптор кэширующего поля-коллекции ссылок.
    /// </summary>
    /// <typeparam name="TReference">Тип ссылки.</typeparam>
    /// <typeparam name="TReadOnlyReference">Тип объекта, обеспечивающего доступ к ссылке по чтению.</typeparam>
    public sealed class TransientReferenceCollectionField<TReference, TReadOnlyReference>
    where TReference : class, IReadWriteRepositoryObject
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TransientReferenceCollectionField{TReference, TReadOnlyReference}"/>
        /// </summary>
        /// <param name="fieldId">Идентификатор поля.</param>
        public TransientReferenceCollectionField(TransientReferenceCollectionFieldId fieldId)
        {
            // The descriptor only carries its id; an instance is valid only with a non-null id,
            // and this is enforced once here.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            FieldId = fieldId;
        }

        /// <summary>
        /// Получает уникальный идентификатор поля.
        /// </summary>
        public TransientReferenceCollectionFieldId FieldId { get; }
    }
}
