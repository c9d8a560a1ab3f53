/*
 * Holds a signed position along one axis, stored in millimetres, with metre and foot readings
 * derived once in the constructor. It combines with the other value types: differences and
 * absolute values become non-negative Distance, products become Square, and dividing a Square by a
 * Coordinate comes back to this type. Arithmetic runs in metres and re-enters through FromM, so
 * each result passes the constructor's NaN and infinity guard.
 */
using System;
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [Serializable, PublicAPI]
    public sealed class Coordinate : ValueInInternationalSystemOfUnits
    {
        private const int MmInM = 1000;
        private const double MmInFt = 304.8;

        /// <summary>
        /// The three readings are fixed at construction; for example, FromFt(1) stores 304.8 mm,
        /// 0.3048 m and 1 ft.
        /// </summary>
        private readonly double _valueInMm;
        private readonly double _valueInM;
        private readonly double _valueInFt;

        private Coordinate(double valueInMm)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInMm);
            _valueInMm = valueInMm;
            _valueInM = valueInMm / MmInM;
            _valueInFt = valueInMm / MmInFt;
        }

        public static Coordinate FromMm(double valueInMm) => new Coordinate(valueInMm);
        public static Coordinate FromM(double valueInM) => new Coordinate(valueInM * MmInM);
        public static Coordinate FromFt(double valueInFt) => new Coordinate(valueInFt * MmInFt);
        public static Coordinate Zero { get; } = new Coordinate(0);

        protected internal override double ValueInSI => _valueInM;

        [Pure]
        public Distance Abs() => Distance.FromMm(Math.Abs(_valueInMm));

        [Pure]
        public Distance DistanceTo(Coordinate other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            // Subtracting and taking Abs turns a signed gap into a Distance, so 3 m to 5 m and 5 m
            // to 3 m both give 2 m.
            return (this - other).Abs();
        }

        [Pure]
        public Square SquareArea() => this * this;

        [Pure]
        public int Sign() => Math.Sign(_valueInM);

        /// <summary>
        /// Endpoints may come in either order. The value counts as inside when it lies between them
        /// inclusively or within 0.00001 metres of either end by EqualsWithEpsilon, so 2.000005 m
        /// with endpoints 2 m and 1 m is inside.
        /// </summary>
        public bool InInterval(Coordinate first, Coordinate second)
        {
            double maxValue, minValue;
            if (first > second)
            {
                maxValue = first.ValueInSI;
                minValue = second.ValueInSI;
            }
            else
            {
                maxValue = second.ValueInSI;
                minValue = first.ValueInSI;
            }

            return (ValueInSI >= minValue && ValueInSI <= maxValue) || ValueInSI.EqualsWithEpsilon(minValue, 0.00001) ||
                   ValueInSI.EqualsWithEpsilon(maxValue, 0.00001);
        }

        public static Coordinate operator +(Coordinate first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM(first._valueInM + second._valueInM);
        }

        public static Coordinate operator -(Coordinate first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // Subtraction reuses negation and addition, so the null checks and the rebuild through
            // FromM happen in those operators too.
            return first + -second;
        }

        public static Coordinate operator -(Coordinate first)
        {
            Guard.ThrowIf.Argument.IsNull(first);

            return FromM(-first._valueInM);
        }

        public static Square operator *(Coordinate first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // Coordinates of opposite sign give a negative product, which reaches Square's
            // Negative guard.
            return Square.FromM2(first.ValueInSI * second.ValueInSI);
        }

        public static double operator /(Coordinate first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // Returns a plain ratio of metres; a zero divisor yields infinity or NaN by double
            // rules, since no value object is built.
            return first.ValueInSI / second.ValueInSI;
        }

        public static Coordinate operator *(Coordinate first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);

            return FromM(first.ValueInSI * second);
        }

        public static Coordinate operator /(Coordinate first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);

            return FromM(first.ValueInSI / second);
        }

        public static Coordinate operator *(double first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(second);

            return second * first;
        }

        public bool IsNotZero => !IsZero();

        public bool Equals(Coordinate coordinate, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(coordinate);
            Guard.ThrowIf.Argument.IsNull(epsilon);

            // The tolerance is a Distance compared with the absolute gap, so either argument order
            // gives the same answer.
            return (this - coordinate).Abs() <= epsilon;
        }

        public Meter GetValueInM() => new Meter(_valueInM);

        public MilliMeter GetValueInMm() => new MilliMeter(_valueInMm);

        public Foot GetValueInFt() => new Foot(_valueInFt);
    }
}
