namespace Galmeria.DataStream
{
    /// <summary>
    /// A stream of primitive values and values of the types the data schema knows.
    /// </summary>
    public interface IDataStream : IPrimitiveSerializer, IDisposable
    {
        long Position { get; }

        long Length { get; }

        /// <summary>
        /// Writes a value of a type of the data schema.
        /// </summary>
        void SerializeCustomType(Type type, object value);

        /// <summary>
        /// Reads a value of a type of the data schema.
        /// </summary>
        object DeserializeCustomType(Type type);

        void Flush();

        void Seek(long offset, SeekOrigin origin);
    }
}
