/*
 * Immutable spherical coordinate whose inclination is measured from the Z axis and whose azimuth
 * lies in the XY plane, measured from the X axis, as ToCartesianCoordinate shows. For example,
 * radius 2 with inclination 90° and azimuth 0° gives (2, 0, 0). The radius goes through Guard's
 * Negative check, while the angles are stored as given.
 */
using Galmeria.ValueObjects.Common;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class SphericalCoordinate
    {
        public double Radius
        {
            [Pure]
            get { return _radius; }
        }


        public Angle Inclination
        {
            [Pure]
            get { return _inclination; }
        }


        public Angle Azimuth
        {
            [Pure]
            get { return _azimuth; }
        }


        [Pure]
        public Vector3D ToCartesianCoordinate()
        {
            var x = Radius*Inclination.Sin*Azimuth.Cos;
            var y = Radius*Inclination.Sin*Azimuth.Sin;
            var z = Radius*Inclination.Cos;
            return new Vector3D(x, y, z);
        }


        public SphericalCoordinate(double radius, Angle inclination, Angle azimuth)
        {
            Guard.ThrowIf.Argument.Negative(radius, nameof(radius));
            _radius = radius;
            _inclination = inclination;
            _azimuth = azimuth;
        }


        private readonly double _radius;
        private readonly Angle _inclination;
        private readonly Angle _azimuth;
    }
}
