/*
 * Stores a signed, finite length in metres. Every unit factory converts to metres first, and every
 * GetValueIn reading converts back from metres, so adding a unit means one constant, one factory
 * and one reader. Arithmetic re-enters through FromM or the constructor, which keeps the NaN and
 * infinity guard on results. Products become Square, and an implicit conversion turns a length
 * into a Coordinate.
 */
using System;
using JetBrains.Annotations;
using Guard;
using Galmeria.ValueObjects.Units;

namespace Galmeria.ValueObjects.Common
{
    [Serializable, PublicAPI]
    public sealed class Distance : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// The foot appears both via millimetres and via metres: FromFt uses the former and
        /// GetValueInFt the latter.
        /// </summary>
        private const int MmInM = 1000;
        private const double MmInFt = 304.8;
        private const double MInFt = 0.3048;
        private const int MInkM = 1000;
        private const double MInInch = 0.0254;
        private const double PunktInM = 2834.645751953125;
        private const int DmInM = 10;
        private const int CmInM = 100;

        private readonly double _valueInM;

        private Distance(double valueInM)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInM);

            _valueInM = valueInM;
        }

        /// <summary>
        /// Factories funnel into FromM: FromMm(1500) gives 1.5 m, and FromFt(10) goes to 3048 mm
        /// and then 3.048 m.
        /// </summary>
        public static Distance FromMm(double valueInMm) => FromM(valueInMm / MmInM);
        public static Distance FromDm(double valueInDm) => FromM(valueInDm / DmInM);
        public static Distance FromCm(double valueInSm) => FromM(valueInSm / CmInM);
        public static Distance FromM(double valueInM) => new Distance(valueInM);
        public static Distance FromFt(double valueInFt) => FromMm(valueInFt * MmInFt);
        public static Distance FromInch(double valueInInch) => FromM(valueInInch * MInInch);
        public static Distance FromPunkt(double valueInPunkt) => FromM(valueInPunkt / PunktInM);
        /// <summary>
        /// A static readonly field here, unlike the Zero properties on Angle and Coordinate.
        /// </summary>
        public static readonly Distance Zero = FromM(0);

        protected internal override double ValueInSI => _valueInM;

        [Pure]
        public Distance Difference(Distance other) => this > other ? this - other : other - this;

        public static Distance operator +(Distance first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM(first._valueInM + second._valueInM);
        }

        public static Distance operator -(Distance first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return FromM(first._valueInM - second._valueInM);
        }

        /// <summary>
        /// Lengths of opposite sign produce a negative area, which Square's Negative guard turns
        /// away.
        /// </summary>
        public static Square operator *(Distance first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            return Square.FromM2(first._valueInM * second._valueInM);
        }

        public static Distance operator *(Distance first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            return new Distance(first._valueInM * second);
        }

        public static Distance operator *(double first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            return second * first;
        }

        /// <summary>
        /// A zero factor yields infinity or NaN, which the constructor guard rejects.
        /// </summary>
        public static Distance operator /(Distance distance, double factor)
        {
            Guard.ThrowIf.Argument.IsNull(distance);

            return FromM(distance._valueInM / factor);
        }

        public static double operator /(Distance first, Distance second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);

            // Plain ratio in metres; a zero divisor gives infinity or NaN by double rules, with no
            // guard.
            return first.ValueInSI / second.ValueInSI;
        }

        /// <summary>
        /// Because this is implicit, a Distance can be passed anywhere a Coordinate is expected;
        /// the value is carried over in metres.
        /// </summary>
        public static implicit operator Coordinate(Distance distance)
        {
            Guard.ThrowIf.Argument.IsNull(distance);

            return Coordinate.FromM(distance.ValueInSI);
        }

        public bool Equals(Distance distance, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(distance);
            Guard.ThrowIf.Argument.IsNull(epsilon);

            return Difference(distance) <= epsilon;
        }

        public Inch GetValueInInch() => new Inch(_valueInM / MInInch);

        public Meter GetValueInM() => new Meter(_valueInM);

        public MilliMeter GetValueInMm() => new MilliMeter(_valueInM * MmInM);

        public CentiMeter GetValueInCm() => new CentiMeter(_valueInM * CmInM);

        public DeciMeter GetValueInDm() => new DeciMeter(_valueInM * DmInM);

        public Foot GetValueInFt() => new Foot(_valueInM / MInFt);

        public KiloMeter GetValueInkM() => new KiloMeter(_valueInM / MInkM);

        public Punkt GetValueInPunkt() => new Punkt(_valueInM * PunktInM);

        public Distance Abs() => new Distance(Math.Abs(_valueInM));
    }
}
