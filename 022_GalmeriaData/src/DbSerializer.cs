namespace Galmeria.Data
{
    /// <summary>
    /// Сериализатор базы данных.
    /// </summary>
    /// <typeparam name="T">Тип или интерфейс сериализуемого объекта.</typeparam>
    public class DbSerializer<T> : DataBaseSerializer
    {
        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        public DbSerializer()
            : base(typeof(T))
        { }
    }
}
