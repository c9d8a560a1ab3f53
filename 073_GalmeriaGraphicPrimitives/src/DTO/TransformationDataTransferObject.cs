/*
 * Stores a transformation as an origin and three axis vectors in serializable form.
 * FromTransformation reads a TransformationMatrix into this shape, and ToTransformation rebuilds
 * one, falling back to the identity matrix when any component is NaN. The origin is kept in
 * millimetres through the position conversions, while the three axes are copied raw through the
 * vector conversions.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.GraphicPrimitives.DTO
{
    /// <summary>
    /// Матрица трансформации
    /// </summary>
    [Serializable]
    public readonly struct TransformationDataTransferObject
    {
        /// <summary>
        /// No validation happens here: NaN components are accepted and only handled when
        /// ToTransformation is called.
        /// </summary>
        public TransformationDataTransferObject( Position3DDataTransferObject position, Position3DDataTransferObject xAxis, Position3DDataTransferObject yAxis,
                                              Position3DDataTransferObject zAxis )
        {
            Position = position;
            XAxis = xAxis;
            YAxis = yAxis;
            ZAxis = zAxis;
        }


        /// <summary>
        /// Позиция объекта
        /// </summary>
        public Position3DDataTransferObject Position { get; }

        /// <summary>
        /// Ось X
        /// </summary>
        public Position3DDataTransferObject XAxis { get; }

        /// <summary>
        /// Ось Y
        /// </summary>
        public Position3DDataTransferObject YAxis { get; }

        /// <summary>
        /// Ось Z
        /// </summary>
        public Position3DDataTransferObject ZAxis { get; }

        /// <summary>
        /// Получить матрицу трансформации
        /// </summary>
        public TransformationMatrix ToTransformation()
        {
            // Any NaN component in the origin or the axes makes the whole transformation fall back
            // to TransformationMatrix.Identity instead of throwing.
            if (Position.HasNaNComponent
                || XAxis.HasNaNComponent
                || YAxis.HasNaNComponent
                || ZAxis.HasNaNComponent)
                return TransformationMatrix.Identity;

            // Only the origin goes through the millimetre-to-metre conversion; the axes are
            // direction vectors and are passed as they are.
            Position3D position = Position.ToPosition();
            Vector3 x_axis = XAxis.ToVector();
            Vector3 y_axis = YAxis.ToVector();
            Vector3 z_axis = ZAxis.ToVector();

            return new TransformationMatrix( in position,
                                             in x_axis,
                                             in y_axis,
                                             in z_axis );
        }


        /// <summary>
        /// Единичная матрица трансформации
        /// </summary>
        public static TransformationDataTransferObject Identity
        {
            get
            {
                // The origin is at zero and the axes are the unit vectors (1,0,0), (0,1,0) and
                // (0,0,1); a new value is built on every read.
                return new TransformationDataTransferObject( new Position3DDataTransferObject( 0, 0, 0 ), new Position3DDataTransferObject( 1, 0, 0 ),
                                                          new Position3DDataTransferObject( 0, 1, 0 ), new Position3DDataTransferObject( 0, 0, 1 ) );
            }
        }


        /// <summary>
        /// Из матрицы трансформации
        /// </summary>
        /// <param name="matrix"> Матрица </param>
        public static TransformationDataTransferObject FromTransformation(TransformationMatrix matrix)
        {
            Guard.ThrowIf.Argument.IsNull( matrix, nameof(matrix) );

            // The translation is converted to millimetres to match ToTransformation, which
            // converts it back. A translation of 2 m is stored as 2000 and read back as 2 m.
            Position3D position = matrix.Translation;
            Vector3 x_axis = matrix.XAxis();
            Vector3 y_axis = matrix.YAxis();
            Vector3 z_axis = matrix.ZAxis();

            return new TransformationDataTransferObject(
                                                      Position3DDataTransferObject.FromPosition( position ),
                                                      Position3DDataTransferObject.FromVector( x_axis ),
                                                      Position3DDataTransferObject.FromVector( y_axis ),
                                                      Position3DDataTransferObject.FromVector( z_axis )
                                                      );
        }
    }
}
