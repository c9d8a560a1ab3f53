/*
 * An extensible storage service whose schema has a single string field, with helpers that read an
 * element's existing entity and create an empty one for saving.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Расширяемое хранилище с данными в виде строки.
    /// </summary>
    public sealed class StringExtensibleStorageService : ExtensibleStorageService<IRevitElement, StringExtensibleData>
    {
        public StringExtensibleStorageService(IRevitApplication application, Guid schemaId) : base(application, schemaId)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
        }

        protected override IRevitSchema CreateSchema()
        {
            var schemaBuilder = Application.CreateSchemaBuilder(SchemaId);
            schemaBuilder.SetSchemaName(nameof(StringExtensibleData));
            // The field name comes from nameof of the property that StringExtensibleData reads and
            // writes, which keeps the two names in step.
            schemaBuilder.AddSimpleField<string>(nameof(StringExtensibleData.StringValue));
            return schemaBuilder.Finish();
        }

        public StringExtensibleData GetExtensibleData(IRevitElement element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            var entity = element.GetEntity(Schema);
            // Returns null when the element has no valid entity for this schema.
            return entity.IsValid ? new StringExtensibleData(entity) : null;
        }

        public StringExtensibleData CreateNewData()
        {
            return new StringExtensibleData(Schema.CreateEntity());
        }
    }
}
