namespace Galmeria.CAE
{
    /// <summary>
    /// Implementers may be called repeatedly; each call returns one new feeder.
    /// </summary>
    public interface IElFiderCreator
    {
        /// <summary>
        /// Метод, который отвечает за создание выходных выключателей. 
        /// Имплементировать для своих устройств. Выключателей может быть несколько.
        /// </summary>
        /// <returns>Созданный выключатель</returns>
        CaeFider CreateNewFider();
    }
}
