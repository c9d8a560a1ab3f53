using System.Collections.Generic;

namespace Galmeria.CAE
{
    /// <summary>
    /// Интерфейс, который описывает объект, котрый содержит сложную нагрузку
    /// </summary>
    public interface IComplexPartConsumer
    {
        /// <summary>
        /// Метод, предоставляет данные для помощника для сложной нагрузки
        /// </summary>
        /// <returns>Список структур данных о нагрузке комлекса, образующие таблицу</returns>
        List<ConsumerData> GetComplexConsumerData();

        /// <summary>
        /// Идентификатор комплекса нагрузок
        /// </summary>
        /// <returns>Идентификатор</returns>
        object GetComplexObject();
    }

}
