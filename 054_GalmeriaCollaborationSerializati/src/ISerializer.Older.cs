/*
 * Generic contract that writes a TData value to an IDataStream and reads one back.
 */
using Galmeria.DataStream;

namespace Galmeria.Collaboration.Serialization
{
    public interface ISerializer<TData>
    {
        #region Methods

        void Serialize(IDataStream dataStream, TData data);

        TData Deserialize(IDataStream dataStream);

        #endregion
    }
}
