namespace Galmeria.DataStream
{
    public interface ISeekableDataStream : IDataStream
    {
        void SeekToBegin();

        /// <summary>
        /// Cuts off everything after the current position.
        /// </summary>
        void TrimLengthToCurrentPosition();
    }
}
