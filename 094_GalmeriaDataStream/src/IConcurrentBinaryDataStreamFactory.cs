/*
 * Creates data streams from a file path or an existing stream.
 */
namespace Galmeria.DataStream
{
    public interface IConcurrentBinaryDataStreamFactory
    {
        IDataStream CreateDataStream(string filePath, bool isReadOnly);

        IDataStream CreateDataStream(Stream stream);
    }
}
