namespace Galmeria.DataStream
{
    /// <summary>
    /// Thrown when the file behind a data stream cannot be opened.
    /// </summary>
    public sealed class CannotOpenFileException : Exception
    {
        public CannotOpenFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
