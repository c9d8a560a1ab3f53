/*
 * Pairs a connection point's geometry with the family it belongs to; the second constructor builds
 * the parameters from a matrix and a space connection and takes the family from that connection.
 */
using Galmeria.ModelsRepository.DataProvider;

using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData
{
    public sealed record ConnectionPointInstance(ConnectionPointParameters Parameters, FamilyId FamilyId)
    {
        public ConnectionPointInstance(TransformationMatrix matrix, ISpaceConnectionPoint connection):
            this(new ConnectionPointParameters(matrix, connection), connection.FamilyId)
        {
            Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        }

        public TransformationMatrix Matrix => Parameters.Matrix;

        /// <summary>
        /// The pipe direction is the local Z axis, and the position is the translation of the same
        /// matrix.
        /// </summary>
        public Vector3 Direction => Matrix.ZAxis();

        public Position3D Position => Matrix.Translation;
    }
}
