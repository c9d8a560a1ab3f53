/*
 * Models a strictly positive length in meters as an immutable reference type whose floor is two
 * Meter epsilons. Construction, TryCreate and every Length-returning operator go through the
 * constructor, which throws below that floor, so no Length is zero. Differences, negation and
 * scaling can drop below the floor, so they return raw Meter. Products of two lengths become Area,
 * and ratios become NonNegativeScalar. A Length converts implicitly to the zero-admitting
 * Distance, and mixed Length/Distance sums stay a Length.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

using Guard;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    /// Represents a length measured in <see cref="Meter"/>.
    /// </summary>
    /// <remarks>As the value is measured in <see cref="Meter"/> the value is allowed to have tiny <see cref="Epsilon"/> values that result only in unreal tiny physical objects.</remarks>
    [PublicAPI]
    public sealed partial class Length : IEquatable<Length>
    {
        #region Static Properties

        /// <summary>
        /// Twice the unit epsilon, so every Length exceeds the tolerance held by Epsilon and
        /// divisions by a Length never see zero.
        /// </summary>
        private static readonly Meter MinMeterValue = Meter.Epsilon * 2;

        public static readonly LengthEpsilon Epsilon = new LengthEpsilon(Meter.Epsilon);

        public static readonly Length MaxValue = new Length(Meter.MaxValue);

        public static readonly Length MinValue = new Length(MinMeterValue);

        /// <summary>
        /// Default is one meter rather than MinValue.
        /// </summary>
        public static readonly Length Default = new Length(ValueObjectsAccess.Meter.FromMeter(1));

        #endregion


        public readonly Meter Meter;


        internal Length(Meter meter)
        {
            // Zero tolerance makes this an exact test: exactly twice the epsilon passes, and
            // anything smaller throws.
            if (meter.LessThan(in MinMeterValue, in Meter.Zero))
                throw new ArgumentOutOfRangeException(nameof(meter), meter, null);

            Meter = meter;
        }


        /// <summary>
        /// Tries to create a new <see cref="Length"/> with the given <paramref name="meter"/> value.
        /// </summary>
        /// <param name="meter">The meter value.</param>
        /// <param name="length">Contains the created <see cref="Length"/> value if successful; otherwise <see langword="null"/>.</param>
        /// <returns>True if successful; otherwise false.</returns>
        /// <remarks><paramref name="length"/> is <see langword="null"/> if result is <see langword="false"/>.</remarks>
        [MustUseReturnValue]
        public static bool TryCreate(Meter meter, [MaybeNullWhen(false)] out Length length)
        {
            if (meter.LessThan(in MinMeterValue, in Meter.Zero))
            {
                // Failure yields null, as the MaybeNullWhen(false) annotation tells callers.
                length = null;
                return false;
            }

            length = new Length(meter);
            return true;
        }

        [MustUseReturnValue]
        public static Length CreateOrThrow(Meter meter) => new Length(meter);

        #region Operators

        public static Length operator +(Length left, Length right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return new Length(left.Meter + right.Meter);
        }

        public static Meter operator -(Length left, Length right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return left.Meter - right.Meter;
        }

        /// <summary>
        /// A Distance is never negative, so adding it to a Length keeps the sum at or above the
        /// floor and the result can stay a Length.
        /// </summary>
        public static Length operator +(Length left, Distance right) => new Length(left.Meter + right.Meter);

        public static Length operator +(Distance left, Length right) => new Length(left.Meter + right.Meter);

        public static Meter operator -(Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return -length.Meter;
        }

        public static Meter operator +(Length length, Meter meter)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return length.Meter + meter;
        }

        public static Meter operator +(Meter meter, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return meter + length.Meter;
        }

        public static Meter operator -(Length length, Meter meter)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return length.Meter - meter;
        }

        public static Meter operator -(Meter meter, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return meter - length.Meter;
        }

        /// <summary>
        /// Returns Meter because subtracting a Distance can reach zero or below, e.g. 1 m - 3 m =
        /// -2 m.
        /// </summary>
        public static Meter operator -(Length length, Distance distance)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return length.Meter - distance.Meter;
        }

        public static Meter operator -(Distance distance, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return distance.Meter - length.Meter;
        }

        public static Meter operator *(Length length, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return length.Meter * scale;
        }

        public static Meter operator *(double scale, Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return scale * length.Meter;
        }

        public static Area operator *(Length left, Length right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return new Area(left.Meter * right.Meter);
        }

        /// <summary>
        /// The quotient goes back through the Length constructor, so e.g. 6 m² / 2 m = 3 m passes,
        /// while a result under twice the epsilon throws ArgumentOutOfRangeException.
        /// </summary>
        public static Length operator /(Area left, Length right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return new Length(left.SquareMeter / right.Meter);
        }

        /// <summary>
        /// A zero scale throws DivideByZeroException; other scales may yield negative or tiny
        /// values, hence the raw Meter result.
        /// </summary>
        public static Meter operator /(Length length, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return length.Meter / scale;
        }

        /// <summary>
        /// The divisor needs no zero test, since every Length is at least twice the epsilon; e.g. 3
        /// m / 1.5 m = 2.
        /// </summary>
        public static NonNegativeScalar operator /(Length left, Length right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Meter / right.Meter);
        }

        #endregion

        /// <summary>
        /// Compares meters using the caller-chosen tolerance carried by the LengthEpsilon.
        /// </summary>
        [Pure]
        public bool LessThan(Length other, LengthEpsilon epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            return Meter.LessThan(in other.Meter, epsilon.Value);
        }

        /// <summary>
        /// Succeeds for any non-null Length, since its positive meter value satisfies the Distance
        /// non-negative rule.
        /// </summary>
        public static implicit operator Distance(Length length)
        {
            Guard.ThrowIf.Argument.IsNull(length);

            return new Distance(length.Meter);
        }

        #region Equals/GetHashCode/ToString

        /// <summary>
        /// Reference equality short-circuits; otherwise only another Length can be equal, through
        /// the typed Equals overload.
        /// </summary>
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || obj is Length length && Equals(length);

        #endregion
    }
}
