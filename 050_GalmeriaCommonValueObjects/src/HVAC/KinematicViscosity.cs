/*
 * Holds a SquareMeterPerSecond amount as a kinematic viscosity and keeps it at zero or above.
 * DynamicViscosity divided by Density produces values of this type through the internal
 * constructor, and outside callers use TryCreate or CreateOrThrow. The arithmetic splits by sign.
 * Sums and products with a NonNegativeScalar are rebuilt as KinematicViscosity and checked again.
 * Differences, negation and scaling by a plain double return a bare SquareMeterPerSecond, because
 * their results may be negative.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.HVAC
{
    [PublicAPI]
    public readonly partial struct KinematicViscosity : IEquatable<KinematicViscosity>
    {
        /// <summary>
        /// MinValue and Default below copy this field, and static initializers run top to bottom,
        /// so it must stay first.
        /// </summary>
        public static readonly KinematicViscosity Zero = new(SquareMeterPerSecond.Zero);

        public static readonly KinematicViscosity MaxValue = new(SquareMeterPerSecond.MaxValue);
        public static readonly KinematicViscosity MinValue = Zero;

        public static readonly KinematicViscosity Default = Zero;

        /// <summary>
        /// Serves as the second argument to Equals when the division operator decides whether a
        /// divisor counts as zero.
        /// </summary>
        public static readonly KinematicViscosity Epsilon = new(SquareMeterPerSecond.Epsilon);

        public readonly SquareMeterPerSecond SquareMeterPerSecond;

        /// <summary>
        /// The single gate for the non-negative rule; a value below zero by the LessThan test
        /// throws ArgumentOutOfRangeException naming the argument and value.
        /// </summary>
        internal KinematicViscosity(SquareMeterPerSecond squareMeterPerSecond)
        {
            if (squareMeterPerSecond.LessThan(SquareMeterPerSecond.Zero, SquareMeterPerSecond.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(squareMeterPerSecond), squareMeterPerSecond, null);
            }

            SquareMeterPerSecond = squareMeterPerSecond;
        }

        [MustUseReturnValue]
        public static bool TryCreate(SquareMeterPerSecond squareMeterPerSecond, out KinematicViscosity kinematicViscosity)
        {
            // Runs the same comparison as the constructor first, so this path never throws for
            // negative input.
            if (squareMeterPerSecond.LessThan(SquareMeterPerSecond.Zero, SquareMeterPerSecond.Zero))
            {
                // The out value is Zero on failure, so callers that ignore the result still hold a
                // valid instance.
                kinematicViscosity = MinValue;
                return false;
            }

            // Cannot throw here, since the negative case has already returned.
            kinematicViscosity = new KinematicViscosity(squareMeterPerSecond);
            return true;
        }

        [MustUseReturnValue]
        public static KinematicViscosity CreateOrThrow(SquareMeterPerSecond squareMeterPerSecond)
        {
            // Negative input surfaces as ArgumentOutOfRangeException from the constructor.
            return new KinematicViscosity(squareMeterPerSecond);
        }

        #region Operators

        public static KinematicViscosity operator +(KinematicViscosity left, KinematicViscosity right)
        {
            // The sum is revalidated by the constructor even though both parts are non-negative.
            return new KinematicViscosity(left.SquareMeterPerSecond + right.SquareMeterPerSecond);
        }

        public static SquareMeterPerSecond operator -(KinematicViscosity left, KinematicViscosity right)
        {
            // The difference stays a raw unit; 1.0e-6 minus 1.5e-6 m²/s is -0.5e-6, which this
            // type cannot hold.
            return left.SquareMeterPerSecond - right.SquareMeterPerSecond;
        }

        public static SquareMeterPerSecond operator -(KinematicViscosity kinematicViscosity)
        {
            // Negating any positive viscosity gives a negative number, so only the raw unit can
            // carry it.
            return -kinematicViscosity.SquareMeterPerSecond;
        }

        public static SquareMeterPerSecond operator +(KinematicViscosity kinematicViscosity, SquareMeterPerSecond squareMeterPerSecond)
        {
            return kinematicViscosity.SquareMeterPerSecond + squareMeterPerSecond;
        }

        public static SquareMeterPerSecond operator +(SquareMeterPerSecond squareMeterPerSecond, KinematicViscosity kinematicViscosity)
        {
            return squareMeterPerSecond + kinematicViscosity.SquareMeterPerSecond;
        }

        public static SquareMeterPerSecond operator -(KinematicViscosity kinematicViscosity, SquareMeterPerSecond squareMeterPerSecond)
        {
            return kinematicViscosity.SquareMeterPerSecond - squareMeterPerSecond;
        }

        public static SquareMeterPerSecond operator -(SquareMeterPerSecond squareMeterPerSecond, KinematicViscosity kinematicViscosity)
        {
            return squareMeterPerSecond - kinematicViscosity.SquareMeterPerSecond;
        }

        /// <summary>
        /// A double scale can be negative, so the product is not wrapped.
        /// </summary>
        public static SquareMeterPerSecond operator *(KinematicViscosity kinematicViscosity, double scale)
        {
            return kinematicViscosity.SquareMeterPerSecond * scale;
        }

        public static SquareMeterPerSecond operator *(double scale, KinematicViscosity kinematicViscosity)
        {
            return scale * kinematicViscosity.SquareMeterPerSecond;
        }

        public static KinematicViscosity operator *(KinematicViscosity kinematicViscosity, NonNegativeScalar ratio)
        {
            // The ratio is cast to double and the product rechecked; 2.0e-6 m²/s times 0.5 gives
            // 1.0e-6 m²/s.
            return new KinematicViscosity(kinematicViscosity.SquareMeterPerSecond * (double)ratio);
        }

        public static KinematicViscosity operator *(NonNegativeScalar ratio, KinematicViscosity kinematicViscosity)
        {
            return new KinematicViscosity((double)ratio * kinematicViscosity.SquareMeterPerSecond);
        }

        public static SquareMeterPerSecond operator /(KinematicViscosity kinematicViscosity, double scale)
        {
            // A zero scale throws DivideByZeroException instead of dividing through.
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return kinematicViscosity.SquareMeterPerSecond / scale;
        }

        public static NonNegativeScalar operator /(KinematicViscosity left, KinematicViscosity right)
        {
            // The divisor is checked against Zero with Epsilon through Equals; a match throws
            // DivideByZeroException.
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            // A quotient of two non-negative amounts is non-negative and unitless; 3.0e-6 over
            // 1.5e-6 gives 2.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.SquareMeterPerSecond /
                                                                      right.SquareMeterPerSecond);
        }

        #endregion

        /// <summary>
        /// Anything but a KinematicViscosity, including null, compares unequal; a match defers to
        /// the typed Equals.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is KinematicViscosity d)
                return Equals(d);

            return false;
        }
    }
}
