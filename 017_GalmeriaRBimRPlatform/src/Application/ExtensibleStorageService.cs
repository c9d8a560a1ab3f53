/*
 * Base class for extensible storage services. The constructor resolves the schema for the given
 * id, reusing one the application already has or building one through the subclass. Save attaches
 * a data item's entity to an element.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Сервис для работы с расширяемым хранилищем.
    /// </summary>
    public abstract class ExtensibleStorageService<TElement, TData>
        where TElement : IRevitElement
        where TData : IExtensibleData
    {
        protected readonly IRevitApplication Application;
        protected readonly IRevitSchema Schema;

        protected ExtensibleStorageService(IRevitApplication application, Guid schemaId)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));

            SchemaId = schemaId;
            Application = application;
            // CreateSchema runs here, inside the base constructor and before any subclass
            // constructor body, so an override may use only Application and SchemaId, which are
            // assigned just above.
            Schema = GetOrCreateSchema();
        }

        /// <summary>
        /// Получить или создать схему.
        /// </summary>
        private IRevitSchema GetOrCreateSchema()
        {
            var schema = Application.GetSchema(SchemaId);
            return schema ?? CreateSchema();
        }

        protected abstract IRevitSchema CreateSchema();

        /// <summary>
        /// Сохранить данные расширяемого хранилища.
        /// </summary>
        public void Save(TElement element, TData data)
        {
            element.SetEntity(data.Entity);
        }

        public Guid SchemaId { get; }
    }
}
