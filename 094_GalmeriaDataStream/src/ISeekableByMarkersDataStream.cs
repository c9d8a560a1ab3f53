namespace Galmeria.DataStream
{
    /// <summary>
    /// A seekable stream that can hold position markers and step back to the position a marker holds.
    /// </summary>
    public interface ISeekableByMarkersDataStream : ISeekableDataStream
    {
        void SerializePositionMarker(long position);

        long DeserializePositionMarker();

        /// <summary>
        /// Reads the marker right before the current position and moves to the position it holds.
        /// </summary>
        void SeekByPreviousPositionMarker();
    }
}
