/*
 * Holds a finite, non-negative area, stored in square millimetres with square metres derived in
 * the constructor. All factories and operators funnel into FromMm2, so each result passes the NaN,
 * infinity and Negative guards. It links the length types: Coordinate and Distance products arrive
 * here, Sqrt returns a side Distance, and dividing by a Coordinate or Distance gives a length
 * back.
 */
using System;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Square : ValueInInternationalSystemOfUnits
    {
        private const double Mm2InOneM2 = 1 * 1000 * 1000;
        private const double Mm2InOneFt2 = 92903.04000000001;
        private readonly double _valueInM2;
        private readonly double _valueInMm2;

        private Square(double valueInMm2)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInMm2);
            Guard.ThrowIf.Argument.Negative(valueInMm2);

            _valueInMm2 = valueInMm2;
            _valueInM2 = valueInMm2 / Mm2InOneM2;
        }

        [PublicAPI]
        public static Square FromMm2(double valueInMm2) => new Square(valueInMm2);
        /// <summary>
        /// FromM2(2) stores 2,000,000 mm² and 2 m².
        /// </summary>
        public static Square FromM2(double valueInM2) => FromMm2(valueInM2 * Mm2InOneM2);
        public static Square FromFt2(double valueInFt2) => FromMm2(valueInFt2 * Mm2InOneFt2);

        protected internal override double ValueInSI => _valueInM2;

        /// <summary>
        /// Gives the side of a square of this area in metres: 4 m² gives 2 m.
        /// </summary>
        [Pure]
        public Distance Sqrt() => Distance.FromM(Math.Sqrt(_valueInM2));

        public static Square operator +(Square first, Square second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM2(first._valueInM2 + second._valueInM2);
        }

        public static Square operator -(Square first, Square second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // A larger second area makes the result negative, and the Negative guard throws.
            return FromM2(first._valueInM2 - second._valueInM2);
        }

        public static Square operator *(double first, Square second)
        {
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM2(first * second._valueInM2);
        }

        public static Square operator *(Square first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);

            return second * first;
        }

        /// <summary>
        /// Scales by the factor's parts value, so 10 m² with a factor of 1.5 gives 15 m².
        /// </summary>
        public static Square operator *(Square first, SafetyFactor second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM2(first._valueInM2 * second.GetValueInParts().Value);
        }

        public static Square operator *(SafetyFactor first, Square second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return second * first;
        }

        public static double operator /(Square first, Square second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return first.ValueInSI / second.ValueInSI;
        }

        public static Square operator /(Square first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);

            // Division goes through the reciprocal; a zero divisor makes the result infinite, or
            // NaN for a zero area, and the constructor's guard throws.
            return first * (1.0 / second);
        }

        public static Coordinate operator /(Square first, Coordinate second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // Area over length gives a length: 6 m² over 2 m gives 2 m. A zero length gives
            // infinity or NaN, and the receiving factory's guard throws.
            return Coordinate.FromM(first._valueInM2 / second.GetValueInM().Value);
        }

        public static Distance operator /(Square first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return Distance.FromM(first._valueInM2 / second.GetValueInM().Value);
        }

        public bool Equals(Square square, Square epsilon)
        {
            // Compares in square millimetres, with epsilon also in square millimetres; a null
            // square gives false rather than throwing.
            return square != null && Math.Abs(_valueInMm2 - square._valueInMm2) <= epsilon._valueInMm2;
        }

        public SquareMeter GetValueInM2() => new SquareMeter(_valueInM2);

        public SquareMilliMeter GetValueInMm2() => new SquareMilliMeter(_valueInMm2);

        public SquareFeet GetValueInFt2() => new SquareFeet(_valueInMm2 / Mm2InOneFt2);
    }
}
