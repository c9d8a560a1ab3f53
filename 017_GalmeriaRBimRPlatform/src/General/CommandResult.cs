namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// Результат выполнения команды.
    /// </summary>
    public enum CommandResult
    {
        /// <summary>
        /// Неудачный результат.
        /// </summary>
        Failed = -1,

        /// <summary>
        /// Успешный результат.
        /// </summary>
        Succeeded = 0,

        /// <summary>
        /// Результат, говорящий об отмене выполнения.
        /// </summary>
        Canceled = 1
    }
}
