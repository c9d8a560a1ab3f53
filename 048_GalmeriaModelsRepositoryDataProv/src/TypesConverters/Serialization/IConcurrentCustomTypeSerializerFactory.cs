namespace Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Представляет фабрику для создания экземпляра конкурентного сериализатора/десериализатора
    /// </summary>
    public interface IConcurrentCustomTypeSerializerFactory
    {
        /// <summary>
        /// Создает сериализатор/десериализатор
        /// </summary>
        /// <param name="typeDefinitions">Определения типов для сериализации</param>
        IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions);
    }
}
