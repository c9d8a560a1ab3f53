namespace Galmeria.Data
{
    /// <summary>
    /// Интерфейс для получения идентификатора объекта базы данных
    /// </summary>
    public interface IDbIdProvider
    {
        /// <summary>
        /// Database id of the object, settable so loading can assign it.
        /// </summary>
        int DbId { get; set; }
    }
}
