namespace Galmeria.DataStream
{
    /// <summary>
    /// Thrown when a value cannot be read from a data stream.
    /// </summary>
    public sealed class CannotDeserializeException : Exception
    {
        public CannotDeserializeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
