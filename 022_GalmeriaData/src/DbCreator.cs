namespace Galmeria.Data
{
    /// <summary>
    /// Создатель базы данных типа <see cref="T"/>.
    /// </summary>
    /// <typeparam name="T">Тип или интерфейс типа базы данных.</typeparam>
    public class DbCreator<T> : DataBaseCreator
    {
        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        public DbCreator()
            : base(typeof(T))
        { }
    }
}
