using Galmeria.Geometry.Objects;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о стартовом развороте элемента графической информации.
    /// </summary>
    public sealed class RotationData
    {
        /// <summary>
        /// Указывает вектор оси X.
        /// </summary>
        public Vector3D BasisX { get; }

        /// <summary>
        /// Указывает вектор оси Y.
        /// </summary>
        public Vector3D BasisY { get; }

        /// <summary>
        /// Указывает вектор оси Z.
        /// </summary>
        public Vector3D BasisZ { get; }

        /// <summary>
        /// Создает объект <see cref="RotationData" />.
        /// </summary>
        public RotationData()
        {
            // The default is the identity basis, meaning no rotation.
            BasisX = Vector3D.XAxis;
            BasisY = Vector3D.YAxis;
            BasisZ = Vector3D.ZAxis;
        }

        /// <summary>
        /// Создает объект <see cref="RotationData" />.
        /// </summary>
        public RotationData(Vector3D basisX, Vector3D basisY, Vector3D basisZ)
        {
            // The vectors are stored as given; no check that they are unit length or orthogonal.
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
        }
    }
}
