using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;

namespace Galmeria.Collaboration.Serialization
{
    /// <summary>
    /// Объекты, предоставляющие сервис сериализации операций, реализуют этот интерфейс.
    /// </summary>
    public interface IOperationsSerializer

    {
        #region Methods

        /// <summary>
        /// Десериализует операцию из конретного формата.
        /// </summary>
        Operation DeserializeOperation(IDataStream dataStream);

        /// <summary>
        /// Сериализует операцию в конкретный формат.
        /// </summary>
        void SerializeOperation(Operation operation, IDataStream dataStream);

        #endregion
    }
}
