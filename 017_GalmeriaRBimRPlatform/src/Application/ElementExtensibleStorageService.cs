/*
 * Stores an object of type T as a JSON string in an element's extensible storage, under a schema
 * id that each subclass supplies. Load and Save each build a StringExtensibleStorageService for
 * that id, which finds or creates the schema with one string field, and then read or write the
 * entity's string value. The serializer settings are fixed at construction.
 */
using System;
using Newtonsoft.Json;
using Galmeria.RBim.RPlatform.Exceptions;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Сервис для работы с Extensible Storage для указванного и поддерживаемого типа элемента.
    /// </summary>
    public abstract class ElementExtensibleStorageService<T> where T : class, new()
    {
        /// <summary>
        /// Настройки десериализации и сериализации.
        /// </summary>
        private readonly JsonSerializerSettings _settings;

        /// <summary>
        /// By default no type names are written or read, so the JSON maps only onto the declared
        /// types of T.
        /// </summary>
        protected ElementExtensibleStorageService()
        {
            _settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None
            };
        }

        /// <summary>
        /// this() runs first, so a null settings argument fails with NullReferenceException when
        /// Binder is read.
        /// </summary>
        protected ElementExtensibleStorageService(ExtensibleStorageServiceSettings settings) : this()
        {
            _settings.SerializationBinder = settings.Binder;
            // Auto writes and reads type names where a value's runtime type differs from its
            // declared type, and the binder resolves those names.
            _settings.TypeNameHandling = TypeNameHandling.Auto;
        }

        protected abstract Guid SchemaId { get; }

        /// <summary>
        /// Загрузить данные расширяемого хранилища.
        /// </summary>
        public T Load(IRevitDocument document, IRevitElement element)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            var stringSchemaService = new StringExtensibleStorageService(
                document.Application, SchemaId);
            var stringExtensibleData = stringSchemaService.GetExtensibleData(element);
            // An element with no valid entity for this schema yields a new default T rather than
            // null.
            if (stringExtensibleData != null)
            {
                return JsonConvert.DeserializeObject<T>(stringExtensibleData.StringValue, _settings);
            }
            return new T();
        }

        /// <summary>
        /// Сохранить данные расширяемого хранилища.
        /// </summary>
        public void Save(IRevitDocument document, IRevitElement element, T retainedData)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(retainedData, nameof(retainedData));

            var serializedObject = JsonConvert.SerializeObject(retainedData, _settings);
            var stringSchemaService = new StringExtensibleStorageService(
                document.Application, SchemaId);
            var extensibleData = stringSchemaService.CreateNewData();
            extensibleData.StringValue = serializedObject;
            stringSchemaService.Save(element, extensibleData);
        }
    }
}
