using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Данные в виде строки.
    /// </summary>
    public sealed class StringExtensibleData : IExtensibleData
    {
        public StringExtensibleData(IRevitEntity entity)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            Entity = entity;
        }

        /// <summary>
        /// Entity.
        /// </summary>
        public IRevitEntity Entity { get; }

        /// <summary>
        /// Данные для записи в расширяемое хранилище.
        /// </summary>
        public string StringValue
        {
            get
            {
                // The field is read and written by the property's name. It must match the field
                // added when the schema is built in StringExtensibleStorageService.
                return Entity.Get<string>(nameof(StringValue));
            }
            set
            {
                Entity.Set(nameof(StringValue), value);
            }
        }
    }
}
