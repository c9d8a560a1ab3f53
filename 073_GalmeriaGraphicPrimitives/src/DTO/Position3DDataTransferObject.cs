/*
 * Holds a 3D point as three raw doubles so it can be serialized. When it stands for a position,
 * the components are millimetres: FromPosition converts metres to millimetres and ToPosition
 * converts back. When it stands for an axis direction, FromVector and ToVector copy the components
 * with no unit conversion. The same struct therefore carries two meanings, and callers must use
 * the matching pair of methods.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.GraphicPrimitives.DTO
{
    /// <summary>
    /// Точечный объект в трехмерном пространстве
    /// </summary>
    [Serializable]
    public readonly struct Position3DDataTransferObject : IEquatable<Position3DDataTransferObject>
    {
        public Position3DDataTransferObject( double x, double y, double z )
        {
            X = x;
            Y = y;
            Z = z;
        }


        /// <summary>
        /// Координата X
        /// </summary>
        public double X { get; }
        /// <summary>
        /// Координата Y
        /// </summary>
        public double Y { get; }
        /// <summary>
        /// Координата Z
        /// </summary>
        public double Z { get; }


        /// <summary>
        /// The mesh and transformation DTOs check this before converting, so NaN coordinates become
        /// a null mesh or an identity matrix instead of reaching the geometry types.
        /// </summary>
        internal bool HasNaNComponent => double.IsNaN( X ) || double.IsNaN( Y ) || double.IsNaN( Z );


        /// <summary>
        /// Преобразовать в точку
        /// </summary>
        internal Position3D ToPosition() => new(  ValueObjectsAccess.Meter.FromMillimeter(  X ),
                                                  ValueObjectsAccess.Meter.FromMillimeter(  Y ),
                                                  ValueObjectsAccess.Meter.FromMillimeter(  Z ));

        internal Vector3 ToVector() => new( X, Y, Z );


        /// <summary>
        /// Из точки
        /// </summary>
        /// <param name="position"> Точка </param>
        internal static Position3DDataTransferObject FromPosition( Position3D position ) => new( ValueObjectsAccess.Meter.ValueInMillimeter(position.X),
                                                                                                  ValueObjectsAccess.Meter.ValueInMillimeter(position.Y),
                                                                                                  ValueObjectsAccess.Meter.ValueInMillimeter(position.Z) );
        internal static Position3DDataTransferObject FromVector( Vector3 vector ) => new( vector.X, vector.Y, vector.Z );


        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so two points with NaN in the same component
        /// compare equal and hash alike.
        /// </summary>
        public bool Equals( Position3DDataTransferObject other ) => X.Equals( other.X ) && Y.Equals( other.Y ) && Z.Equals( other.Z );

        public override bool Equals( object? obj ) => obj is Position3DDataTransferObject other && Equals( other );

        public override int GetHashCode() => HashCode.Combine( X, Y, Z );
    }
}
