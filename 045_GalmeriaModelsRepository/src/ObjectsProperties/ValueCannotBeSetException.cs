using System;

namespace Galmeria.ModelsRepository.ObjectsProperties;

/// <summary>
/// Исключение для случаев, когда свойство не может быть определено.
/// </summary>
public sealed class ValueCannotBeSetException : Exception
{
 #region Constructors (1)

    /// <summary>
    /// Инициализирует и создаёт экземпляр класса <see cref="ValueCannotBeSetException"/>.
    /// </summary>
    /// <param name="message">Сообщение об ошибке.</param>
    public ValueCannotBeSetException(string message)
        : base(message)
    {
        // The base constructor has already run, so a null message throws from this guard and no
        // exception object is produced.
        Guard.ThrowIf.Argument.IsNull(message);
    }

 #endregion Constructors
}
