/*
 * Represents a strictly positive mass per unit length in kilograms per meter, rejecting any value
 * below twice KilogramPerMeter.Epsilon. The internal constructor holds that check, and TryCreate
 * and CreateOrThrow are the public ways in: the first reports failure by its return value, the
 * second by an exception. Adding two weights keeps the result positive, so it returns a new
 * LinearWeight that passes the check again. Differences, negation, mixing with raw values and
 * scaling return a raw KilogramPerMeter. Multiplying by a Length or a Distance yields a mass, and
 * dividing two weights yields a NonNegativeScalar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Extensions;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public sealed partial class LinearWeight : IEquatable<LinearWeight>
    {
        /// <summary>
        /// Lowest accepted value; because LessThan is called with a zero tolerance, a value of
        /// exactly twice the epsilon passes the constructor.
        /// </summary>
        private static readonly KilogramPerMeter MinKilogramPerMeterValue = KilogramPerMeter.Epsilon * 2;
        
        /// <summary>
        /// The epsilon is wrapped in LinearWeightEpsilon, whose constructor rejects only negative
        /// values, because it lies below the minimum a LinearWeight accepts.
        /// </summary>
        public static readonly LinearWeightEpsilon Epsilon = new(KilogramPerMeter.Epsilon);
        public static readonly LinearWeight MaxValue = new(KilogramPerMeter.MaxValue);
        public static readonly LinearWeight MinValue = new(MinKilogramPerMeterValue);

        /// <summary>
        /// Default of 1 kilogram per meter, built through ValueObjectsAccess.
        /// </summary>
        public static readonly LinearWeight Default = new(ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(1));

        public readonly KilogramPerMeter KilogramPerMeter;

        internal LinearWeight(KilogramPerMeter kilogramPerMeter)
        {
            // Only values strictly under the minimum throw. TryCreate repeats the same test, so
            // both creation paths accept the same range.
            if (kilogramPerMeter.LessThan(MinKilogramPerMeterValue, KilogramPerMeter.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(kilogramPerMeter), kilogramPerMeter, null);
            }

            KilogramPerMeter = kilogramPerMeter;
        }

        [MustUseReturnValue]
        public static bool TryCreate(KilogramPerMeter kilogramPerMeter, [MaybeNullWhen(false)] out LinearWeight linearWeight)
        {
            if (kilogramPerMeter.LessThan(MinKilogramPerMeterValue, KilogramPerMeter.Zero))
            {
                // Failure yields null, which is what MaybeNullWhen(false) on the out parameter
                // declares.
                linearWeight = null;
                return false;
            }

            linearWeight = new LinearWeight(kilogramPerMeter);
            return true;
        }

        [MustUseReturnValue]
        public static LinearWeight CreateOrThrow(KilogramPerMeter kilogramPerMeter)
        {
            // Values below the minimum surface here as the constructor's
            // ArgumentOutOfRangeException.
            return new LinearWeight(kilogramPerMeter);
        }

        public static LinearWeight operator +(LinearWeight left, LinearWeight right)
        {
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));

            // The sum of two valid weights goes back through the constructor, so it is checked
            // against the minimum again.
            return new LinearWeight(left.KilogramPerMeter + right.KilogramPerMeter);
        }

        public static KilogramPerMeter operator -(LinearWeight left, LinearWeight right)
        {
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));

            // Returned unwrapped because the difference may be zero or negative; example: 1 kg/m
            // minus 3 kg/m gives -2 kg/m.
            return left.KilogramPerMeter - right.KilogramPerMeter;
        }

        public static KilogramPerMeter operator -(LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return -linearWeight.KilogramPerMeter;
        }

        public static KilogramPerMeter operator +(LinearWeight linearWeight, KilogramPerMeter kilogramPerMeter)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return linearWeight.KilogramPerMeter + kilogramPerMeter;
        }

        public static KilogramPerMeter operator +(KilogramPerMeter kilogramPerMeter, LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return kilogramPerMeter + linearWeight.KilogramPerMeter;
        }

        public static KilogramPerMeter operator -(LinearWeight linearWeight, KilogramPerMeter kilogramPerMeter)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return linearWeight.KilogramPerMeter - kilogramPerMeter;
        }

        public static KilogramPerMeter operator -(KilogramPerMeter kilogramPerMeter, LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return kilogramPerMeter - linearWeight.KilogramPerMeter;
        }

        public static KilogramPerMeter operator *(LinearWeight linearWeight, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return linearWeight.KilogramPerMeter * scale;
        }

        public static KilogramPerMeter operator *(double scale, LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return scale * linearWeight.KilogramPerMeter;
        }

        public static KilogramPerMeter operator /(LinearWeight linearWeight, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));
            // Checked before dividing, so a zero scale raises DivideByZeroException instead of
            // reaching the KilogramPerMeter division.
            if (scale.IsZero())
            {
                throw new DivideByZeroException(nameof(scale));
            }

            return linearWeight.KilogramPerMeter / scale;
        }

        public static NonNegativeScalar operator /(LinearWeight left, LinearWeight right)
        {
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));

            // Both operands are at least the positive minimum, so the divisor is never zero and
            // the quotient is non-negative, as NonNegativeScalar requires; example: 3 kg/m divided
            // by 1.5 kg/m gives 2.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.KilogramPerMeter / right.KilogramPerMeter);
        }

        public static Weight operator *(LinearWeight linearWeight, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            // The units cancel to kilograms: 2 kg/m times 3 m gives a Weight of 6 kg.
            return new Weight(linearWeight.KilogramPerMeter * length.Meter);
        }

        public static Weight operator *(Length length, LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return new Weight(length.Meter * linearWeight.KilogramPerMeter);
        }

        public static Kilogram operator *(LinearWeight linearWeight, Distance distance)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));
            Guard.ThrowIf.Argument.IsNull(distance, nameof(distance));

            // A Distance gives the same product, but it is returned as a plain Kilogram rather
            // than a Weight.
            return linearWeight.KilogramPerMeter * distance.Meter;
        }

        public static Kilogram operator *(Distance distance, LinearWeight linearWeight)
        {
            Guard.ThrowIf.Argument.IsNull(distance, nameof(distance));
            Guard.ThrowIf.Argument.IsNull(linearWeight, nameof(linearWeight));

            return distance.Meter * linearWeight.KilogramPerMeter;
        }

        public override bool Equals(object? obj)
        {
            // Reference equality short-circuits; otherwise any LinearWeight is compared through
            // the typed Equals.
            return ReferenceEquals(this, obj) || obj is LinearWeight other && Equals(other);
        }
    }
}
