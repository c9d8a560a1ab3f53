/*
 * Models a strictly positive density in kilograms per cubic metre as an immutable reference type.
 * The floor is two KilogramPerCubicMeter epsilons; the constructor and TryCreate test against it
 * with zero tolerance, so every instance is at least that large. Density + Density yields a new
 * Density. Subtraction, negation, scaling and mixing with raw values return plain
 * KilogramPerCubicMeter, because those results may fall below the floor. Operators that
 * dereference a Density guard it against null first.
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
    /// Represents a density measured in <see cref="KilogramPerCubicMeter"/>.
    /// </summary>
    [PublicAPI]
    public sealed partial class Density : IEquatable<Density>
    {
        /// <summary>
        /// Lower bound for every instance, set to twice the unit epsilon rather than zero, so a
        /// Density can never be zero.
        /// </summary>
        private static readonly KilogramPerCubicMeter MinKilogramPerCubicMeterValue = KilogramPerCubicMeter.Epsilon * 2;

        /// <summary>
        /// Tolerance wrapper for comparisons, holding one unit epsilon, which is half of MinValue.
        /// </summary>
        public static readonly DensityEpsilon Epsilon = new DensityEpsilon(KilogramPerCubicMeter.Epsilon);

        public static readonly Density MaxValue = new Density(KilogramPerCubicMeter.MaxValue);

        public static readonly Density MinValue = new Density(MinKilogramPerCubicMeterValue);

        /// <summary>
        /// Default is 1 kg/m³, not MinValue.
        /// </summary>
        public static readonly Density Default = new Density(ValueObjectsAccess.KilogramPerCubicMeter.FromKilogramPerCubicMeter(1));


        public readonly KilogramPerCubicMeter KilogramPerCubicMeter;


        internal Density(KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            // Zero tolerance makes this an exact comparison: a value of exactly twice the epsilon
            // is accepted, and anything below throws.
            if (kilogramPerCubicMeter.LessThan(MinKilogramPerCubicMeterValue, KilogramPerCubicMeter.Zero))
                throw new ArgumentOutOfRangeException(nameof(kilogramPerCubicMeter), kilogramPerCubicMeter, null);

            KilogramPerCubicMeter = kilogramPerCubicMeter;
        }


        /// <summary>
        /// Tries to create a new <see cref="Density"/> with the given <paramref name="kilogramPerCubicMeter"/> value.
        /// </summary>
        /// <param name="kilogramPerCubicMeter">The kilogram per cubic meter value.</param>
        /// <param name="density">Contains the created <see cref="Density"/> value if successful; otherwise <see langword="null"/>.</param>
        /// <returns>True if successful; otherwise false.</returns>
        /// <remarks><paramref name="density"/> is <see langword="null"/> if result is <see langword="false"/>.</remarks>
        [MustUseReturnValue]
        public static bool TryCreate(KilogramPerCubicMeter kilogramPerCubicMeter, [MaybeNullWhen(false)] out Density density)
        {
            if (kilogramPerCubicMeter.LessThan(MinKilogramPerCubicMeterValue, KilogramPerCubicMeter.Zero))
            {
                // Failure yields null here rather than a fallback value, matching the
                // MaybeNullWhen(false) annotation.
                density = null;
                return false;
            }

            density = new Density(kilogramPerCubicMeter);
            return true;
        }

        [MustUseReturnValue]
        public static Density CreateOrThrow(KilogramPerCubicMeter kilogramPerCubicMeter) => new Density(kilogramPerCubicMeter);

        #region Operators

        /// <summary>
        /// Each operand is at least the floor, so their sum is above it; the constructor check
        /// passes and the result can be a new Density.
        /// </summary>
        public static Density operator +(Density left, Density right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return new Density(left.KilogramPerCubicMeter + right.KilogramPerCubicMeter);
        }

        /// <summary>
        /// Returns raw KilogramPerCubicMeter because the difference may be zero or negative, which
        /// no Density may hold.
        /// </summary>
        public static KilogramPerCubicMeter operator -(Density left, Density right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return left.KilogramPerCubicMeter - right.KilogramPerCubicMeter;
        }

        public static KilogramPerCubicMeter operator -(Density density)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return -density.KilogramPerCubicMeter;
        }

        public static KilogramPerCubicMeter operator +(Density density, KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return density.KilogramPerCubicMeter + kilogramPerCubicMeter;
        }

        public static KilogramPerCubicMeter operator +(KilogramPerCubicMeter kilogramPerCubicMeter, Density density)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return kilogramPerCubicMeter + density.KilogramPerCubicMeter;
        }

        public static KilogramPerCubicMeter operator -(Density density, KilogramPerCubicMeter kilogramPerCubicMeter)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return density.KilogramPerCubicMeter - kilogramPerCubicMeter;
        }

        public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter kilogramPerCubicMeter, Density density)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return kilogramPerCubicMeter - density.KilogramPerCubicMeter;
        }

        /// <summary>
        /// Scaling returns raw units because a small or negative factor can take the result below
        /// the floor.
        /// </summary>
        public static KilogramPerCubicMeter operator *(Density density, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return density.KilogramPerCubicMeter * scale;
        }

        public static KilogramPerCubicMeter operator *(double scale, Density density)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            return scale * density.KilogramPerCubicMeter;
        }

        /// <summary>
        /// A scale for which IsZero is true throws DivideByZeroException before dividing, with the
        /// parameter name passed as the exception message.
        /// </summary>
        public static KilogramPerCubicMeter operator /(Density density, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(density);

            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return density.KilogramPerCubicMeter / scale;
        }

        /// <summary>
        /// The divisor needs no zero check because every Density is at least twice the epsilon; the
        /// ratio, e.g. 3 / 1.5 = 2, is wrapped by NonNegativeScalar.CreateOrThrow.
        /// </summary>
        public static NonNegativeScalar operator /(Density left, Density right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.KilogramPerCubicMeter / right.KilogramPerCubicMeter);
        }

        #endregion

        /// <summary>
        /// Reference equality short-circuits; otherwise only a Density can be equal, compared
        /// through the typed Equals overload.
        /// </summary>
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || obj is Density density && Equals(density);
    }
}
