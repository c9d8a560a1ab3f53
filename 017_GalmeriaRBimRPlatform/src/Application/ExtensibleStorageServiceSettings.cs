using Newtonsoft.Json.Serialization;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Настройки сервиса для работы с расширяемым хранилищем.
    /// </summary>
    public sealed class ExtensibleStorageServiceSettings
    {
        /// <summary>
        /// Биндер, используемый для десериализации данных.
        /// </summary>
        public ISerializationBinder Binder { get; }

        /// <summary>
        /// Создать экземпляр класса.
        /// </summary>
        public ExtensibleStorageServiceSettings(ISerializationBinder binder)
        {
            // Required, because these settings turn on automatic type names and the binder
            // resolves them.
            Guard.ThrowIf.Argument.IsNull(binder, nameof(binder));

            Binder = binder;
        }
    }
}
