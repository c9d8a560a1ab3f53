/*
 * Adds streams that can seek by position markers, opened from a file path.
 */
namespace Galmeria.DataStream
{
    public interface IConcurrentSeekableByMarkersBinaryDataStreamFactory : IConcurrentBinaryDataStreamFactory
    {
        ISeekableByMarkersDataStream CreateSeekableByMarkersDataStream(string filePath, bool isReadOnly);
    }
}
