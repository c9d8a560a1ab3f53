/*
 * Represents a pressure change per metre, held as a PascalPerMeter that may not fall below zero.
 * Values enter through the internal constructor, which both TryCreate and CreateOrThrow reach.
 * Arithmetic that keeps the sign returns PressurePerUnit again, while differences, negation and
 * double scaling return bare PascalPerMeter. Multiplying by a Length in either order turns the
 * gradient into a total Pressure.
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
    public readonly partial struct PressurePerUnit : IEquatable<PressurePerUnit>
    {
        /// <summary>
        /// Must stay above MinValue and Default, which copy it during ordered static
        /// initialization.
        /// </summary>
        public static readonly PressurePerUnit Zero = new(PascalPerMeter.Zero);

        public static readonly PressurePerUnit MaxValue = new(PascalPerMeter.MaxValue);
        public static readonly PressurePerUnit MinValue = Zero;

        public static readonly PressurePerUnit Default = Zero;

        /// <summary>
        /// Used as the second argument to Equals in the ratio operator's zero test.
        /// </summary>
        public static readonly PressurePerUnit Epsilon = new(PascalPerMeter.Epsilon);

        public readonly PascalPerMeter PascalPerMeter;

        /// <summary>
        /// Rejects any amount the LessThan check finds below zero with ArgumentOutOfRangeException;
        /// every operator that returns PressurePerUnit passes through this check.
        /// </summary>
        internal PressurePerUnit(PascalPerMeter pascalPerMeter)
        {
            if (pascalPerMeter.LessThan(PascalPerMeter.Zero, PascalPerMeter.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(pascalPerMeter), pascalPerMeter, null);
            }

            PascalPerMeter = pascalPerMeter;
        }

        [MustUseReturnValue]
        public static bool TryCreate(PascalPerMeter pascalPerMeter, out PressurePerUnit pressurePerUnit)
        {
            // Mirrors the constructor's check so that failure is signalled by false rather than an
            // exception.
            if (pascalPerMeter.LessThan(PascalPerMeter.Zero, PascalPerMeter.Zero))
            {
                // A failed attempt still outputs a usable Zero value.
                pressurePerUnit = MinValue;
                return false;
            }

            pressurePerUnit = new PressurePerUnit(pascalPerMeter);
            return true;
        }

        [MustUseReturnValue]
        public static PressurePerUnit CreateOrThrow(PascalPerMeter pascalPerMeter)
        {
            // The public path that throws; negative input fails inside the constructor.
            return new PressurePerUnit(pascalPerMeter);
        }

        #region Operators

        public static PressurePerUnit operator +(PressurePerUnit left, PressurePerUnit right)
        {
            // Constructing the result reapplies the non-negative check to the sum.
            return new PressurePerUnit(left.PascalPerMeter + right.PascalPerMeter);
        }

        public static PascalPerMeter operator -(PressurePerUnit left, PressurePerUnit right)
        {
            // Returned unwrapped since it may be negative: 5 Pa/m minus 8 Pa/m is -3 Pa/m.
            return left.PascalPerMeter - right.PascalPerMeter;
        }

        public static PascalPerMeter operator -(PressurePerUnit pressurePerUnit)
        {
            // Always returns the raw unit, because negating a positive gradient leaves the valid
            // range.
            return -pressurePerUnit.PascalPerMeter;
        }

        public static PascalPerMeter operator +(PressurePerUnit pressurePerUnit, PascalPerMeter pascalPerMeter)
        {
            return pressurePerUnit.PascalPerMeter + pascalPerMeter;
        }

        public static PascalPerMeter operator +(PascalPerMeter pascalPerMeter, PressurePerUnit pressurePerUnit)
        {
            return pascalPerMeter + pressurePerUnit.PascalPerMeter;
        }

        public static PascalPerMeter operator -(PressurePerUnit pressurePerUnit, PascalPerMeter pascalPerMeter)
        {
            return pressurePerUnit.PascalPerMeter - pascalPerMeter;
        }

        public static PascalPerMeter operator -(PascalPerMeter pascalPerMeter, PressurePerUnit pressurePerUnit)
        {
            return pascalPerMeter - pressurePerUnit.PascalPerMeter;
        }

        /// <summary>
        /// Any double is accepted, including negative ones, so the product stays a bare
        /// PascalPerMeter.
        /// </summary>
        public static PascalPerMeter operator *(PressurePerUnit pressurePerUnit, double scale)
        {
            return pressurePerUnit.PascalPerMeter * scale;
        }

        public static PascalPerMeter operator *(double scale, PressurePerUnit pressurePerUnit)
        {
            return scale * pressurePerUnit.PascalPerMeter;
        }

        public static PressurePerUnit operator *(PressurePerUnit pressurePerUnit, NonNegativeScalar ratio)
        {
            // Scaling by a NonNegativeScalar keeps the result in range, so it is wrapped again; 4
            // Pa/m times 0.25 gives 1 Pa/m.
            return new PressurePerUnit(pressurePerUnit.PascalPerMeter * (double)ratio);
        }

        public static PressurePerUnit operator *(NonNegativeScalar ratio, PressurePerUnit pressurePerUnit)
        {
            return new PressurePerUnit((double)ratio * pressurePerUnit.PascalPerMeter);
        }

        public static Pressure operator *(PressurePerUnit pressurePerUnit, Length length)
        {
            // Gradient times length gives the pressure over that length: 2 Pa/m over 15 m gives 30
            // Pa.
            return new Pressure(pressurePerUnit.PascalPerMeter * length.Meter);
        }
        
        /// <summary>
        /// The same product with the operands swapped, so both orders compile.
        /// </summary>
        public static Pressure operator *(Length length,PressurePerUnit pressurePerUnit)
        {
            return new Pressure(length.Meter * pressurePerUnit.PascalPerMeter);
        }

        public static PascalPerMeter operator /(PressurePerUnit pressurePerUnit, double scale)
        {
            // A zero scale throws DivideByZeroException before the unit division runs.
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return pressurePerUnit.PascalPerMeter / scale;
        }

        public static NonNegativeScalar operator /(PressurePerUnit left, PressurePerUnit right)
        {
            // A divisor that Equals finds equal to Zero, with Epsilon passed in, throws
            // DivideByZeroException.
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            // The ratio of two in-range gradients is a plain non-negative number; 9 Pa/m over 3
            // Pa/m gives 3.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.PascalPerMeter / right.PascalPerMeter);
        }

        #endregion

        /// <summary>
        /// Returns false for null or a foreign type, and otherwise compares through the typed
        /// Equals.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is PressurePerUnit d)
                return Equals(d);

            return false;
        }
    }
}
