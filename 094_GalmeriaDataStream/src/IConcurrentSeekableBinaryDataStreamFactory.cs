/*
 * Adds seekable streams opened from a file path to the marker-stream factory.
 */
namespace Galmeria.DataStream
{
    public interface IConcurrentSeekableBinaryDataStreamFactory : IConcurrentSeekableByMarkersBinaryDataStreamFactory
    {
        ISeekableDataStream CreateSeekableDataStream(string filePath, bool isReadOnly);
    }
}
