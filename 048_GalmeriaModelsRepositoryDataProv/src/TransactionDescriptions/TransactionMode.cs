namespace Galmeria.ModelsRepository.DataProvider.TransactionDescriptions
{
    /// <summary> Режим обработки транзакций </summary>
    public enum TransactionMode
    {
        /// <summary> Режим поумолчанию - когда к тем объектам, которые уже есть новыми данными добавлются новые</summary>
        Default = 0,

        /// <summary> Перезапись - удаление всех старых данных с заменой на новые данные</summary>
        Overwrite = 1
    }
}
