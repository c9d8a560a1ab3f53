using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    /// <summary>
    /// Типизированный класс для доступа к содержимому объекта репозитория, соответствующего конфигурации продукции.
    /// </summary>
    public sealed class ConfigurationData : RepositoryObjectData
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ConfigurationData"/>.
        /// </summary>
         public ConfigurationData()
        {
        }
    }
}
