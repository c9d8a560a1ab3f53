/*
 * Wraps a finite angle held in radians, built from radians or degrees and read back as Radian or
 * Degree unit values, with sine, cosine, sign, arithmetic and tolerance comparison on top. Every
 * instance, including those made by the operators and the static constants, goes through the
 * private constructor, so NaN and infinite results are rejected wherever they arise. Values are
 * not wrapped into any range, so FromDegrees(720) keeps twice the radians of TwoPi.
 */
using System;
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [Serializable, PublicAPI]
    public sealed class Angle : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInRadians;
        /// <summary>
        /// Degrees are multiplied by this to get radians, and radians are divided by it to get
        /// degrees, so FromDegrees and GetValueInDegrees round-trip through the same constant.
        /// </summary>
        private const double RadiansInDegree = 0.017453292519943295;

        private Angle(double radians)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(radians);
            _valueInRadians = radians;
        }

        public static Angle FromRadians(double radians) => new Angle(radians);
        public static Angle FromDegrees(double degrees) => new Angle(degrees * RadiansInDegree);

        protected internal override double ValueInSI => _valueInRadians;

        public double Sin => Math.Sin(_valueInRadians);

        public double Cos => Math.Cos(_valueInRadians);

        public int Sign => Math.Sign(_valueInRadians);

        public static Angle operator +(Angle first, Angle second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromRadians(first._valueInRadians + second._valueInRadians);
        }

        public static Angle operator -(Angle first, Angle second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromRadians(first._valueInRadians - second._valueInRadians);
        }

        public static Angle operator -(Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle);

            return FromRadians(-angle._valueInRadians);
        }

        public static Angle operator *(double scale, Angle second)
        {
            Guard.ThrowIf.Argument.IsNull(second);

            return FromRadians(scale * second._valueInRadians);
        }

        /// <summary>
        /// Delegates to the scale-first overload, so both argument orders give the same result.
        /// </summary>
        public static Angle operator *(Angle second, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(second);

            return scale * second;
        }

        /// <summary>
        /// Compares radians with a tolerance that is itself an Angle, so passing FromDegrees(1) as
        /// epsilon allows about one degree of difference.
        /// </summary>
        public bool Equals(Angle angle, Angle epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(angle);

            return _valueInRadians.EqualsWithEpsilon(angle._valueInRadians, epsilon._valueInRadians);
        }

        public Radian GetValueInRadians() => new Radian(_valueInRadians);

        public Degree GetValueInDegrees() => new Degree(_valueInRadians / RadiansInDegree);

        /// <summary>
        /// Halves the raw radians with no wrapping, so a TwoPi input gives Pi.
        /// </summary>
        public Angle GetHalfAngle() => new Angle(_valueInRadians / 2);

        public static Angle Zero { get; } = FromRadians(0);

        public static Angle HalfPi { get; } = FromRadians(Math.PI / 2);

        public static Angle QuarterPi { get; } = FromRadians(Math.PI / 4);

        public static Angle Pi { get; } = FromRadians(Math.PI);

        public static Angle PiAndHalf { get; } = FromRadians(Math.PI + Math.PI / 2);

        public static Angle TwoPi { get; } = FromRadians(2 * Math.PI);
    }
}
