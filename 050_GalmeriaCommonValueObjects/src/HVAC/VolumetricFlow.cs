/*
 * Holds a CubicMeterPerSecond that must not be negative, and relates volumetric flow to area and
 * speed. The internal constructor enforces the sign rule for TryCreate, CreateOrThrow, the static
 * fields and every operator that returns VolumetricFlow. Differences, negation and double scaling
 * can go negative, so they return a raw CubicMeterPerSecond. Dividing by an Area gives a Speed,
 * and dividing by a Speed gives an Area; the two divisions guard their divisors differently.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Guard;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.HVAC
{
    [PublicAPI]
    public readonly partial struct VolumetricFlow : IEquatable<VolumetricFlow>
    {
        // ========================================================================================================= //
        #region Definition

        public readonly CubicMeterPerSecond CubicMeterPerSecond;

        #endregion
        // ========================================================================================================= //
        #region Constructors

        internal VolumetricFlow(CubicMeterPerSecond cubicMeterPerSecond)
        {
            // Inputs that LessThan reports as below zero throw ArgumentOutOfRangeException. Sums
            // and NonNegativeScalar products are checked here too.
            if (cubicMeterPerSecond.LessThan(CubicMeterPerSecond.Zero, CubicMeterPerSecond.Zero))
                throw new ArgumentOutOfRangeException(nameof(cubicMeterPerSecond), cubicMeterPerSecond, message: null);
            CubicMeterPerSecond = cubicMeterPerSecond;

        }

        [MustUseReturnValue]
        public static bool TryCreate(CubicMeterPerSecond cubicMeterPerSecond, out VolumetricFlow volumetricFlow)
        {
            // On a negative input, returns false and sets the out value to MinValue, which is
            // Zero, instead of throwing.
            if (cubicMeterPerSecond.LessThan(CubicMeterPerSecond.Zero, CubicMeterPerSecond.Zero)) {
                volumetricFlow = MinValue;
                return false;
            }

            volumetricFlow = new VolumetricFlow(cubicMeterPerSecond);
            return true;

        }

        /// <summary>
        /// Delegates to the constructor, so a negative input surfaces as
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MustUseReturnValue]
        public static VolumetricFlow CreateOrThrow(CubicMeterPerSecond cubicMeterPerSecond) =>
            new(cubicMeterPerSecond);

        #endregion
        // ========================================================================================================= //
        #region Operators

        public static VolumetricFlow operator +(VolumetricFlow left, VolumetricFlow right) =>
            new(left.CubicMeterPerSecond + right.CubicMeterPerSecond);

        /// <summary>
        /// The result is a raw CubicMeterPerSecond because subtraction can go negative: 2 m³/s - 5
        /// m³/s gives -3 m³/s.
        /// </summary>
        public static CubicMeterPerSecond operator -(VolumetricFlow left, VolumetricFlow right) =>
            left.CubicMeterPerSecond - right.CubicMeterPerSecond;

        public static CubicMeterPerSecond operator -(VolumetricFlow volumetricFlow) =>
            -volumetricFlow.CubicMeterPerSecond;

        public static CubicMeterPerSecond operator +(VolumetricFlow volumetricFlow, CubicMeterPerSecond cubicMeterPerSecond) =>
            volumetricFlow.CubicMeterPerSecond + cubicMeterPerSecond;

        public static CubicMeterPerSecond operator +(CubicMeterPerSecond cubicMeterPerSecond, VolumetricFlow volumetricFlow) =>
            cubicMeterPerSecond + volumetricFlow.CubicMeterPerSecond;

        public static CubicMeterPerSecond operator -(VolumetricFlow volumetricFlow, CubicMeterPerSecond cubicMeterPerSecond) =>
            volumetricFlow.CubicMeterPerSecond - cubicMeterPerSecond;

        public static CubicMeterPerSecond operator -(CubicMeterPerSecond cubicMeterPerSecond, VolumetricFlow volumetricFlow) =>
            cubicMeterPerSecond - volumetricFlow.CubicMeterPerSecond;

        public static CubicMeterPerSecond operator *(VolumetricFlow volumetricFlow, double scale) =>
            volumetricFlow.CubicMeterPerSecond * scale;

        public static CubicMeterPerSecond operator *(double scale, VolumetricFlow volumetricFlow) =>
            scale * volumetricFlow.CubicMeterPerSecond;

        /// <summary>
        /// Scaling by a NonNegativeScalar keeps the sign, so the result stays a VolumetricFlow.
        /// Halving 4 m³/s gives 2 m³/s.
        /// </summary>
        public static VolumetricFlow operator *(VolumetricFlow volumetricFlow, NonNegativeScalar ratio) =>
            new(volumetricFlow.CubicMeterPerSecond * (double) ratio);

        public static VolumetricFlow operator *(NonNegativeScalar ratio, VolumetricFlow volumetricFlow) =>
            new((double) ratio * volumetricFlow.CubicMeterPerSecond);

        public static CubicMeterPerSecond operator /(VolumetricFlow volumetricFlow, double scale) =>
            scale.IsZero()
                ? throw new DivideByZeroException(nameof(scale))
                : volumetricFlow.CubicMeterPerSecond / scale;

        /// <summary>
        /// Ratio of two flows, for example 6 m³/s / 2 m³/s = 3. A divisor matched by Equals(Zero,
        /// Epsilon) throws DivideByZeroException instead of dividing.
        /// </summary>
        public static NonNegativeScalar operator /(VolumetricFlow left, VolumetricFlow right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.CubicMeterPerSecond / right.CubicMeterPerSecond);

        /// <summary>
        /// Mean speed through a cross-section: 6 m³/s through 2 m² gives 3 m/s. The result is built
        /// with the Speed constructor.
        /// </summary>
        public static Speed operator /(VolumetricFlow volumetricFlow, Area area)
        {
            // The Guard call's return value is discarded; the call is kept only for its null check
            // on area. No zero-area check is made here, unlike the division by Speed below.
            _ = Guard.ThrowIf.Argument.IsNull(area);
            return new Speed(volumetricFlow.CubicMeterPerSecond / area.SquareMeter);
        }

        /// <summary>
        /// Cross-section needed to carry the flow: 6 m³/s at 3 m/s gives 2 m². A speed that
        /// Equals(Speed.Zero, Speed.Epsilon) accepts throws DivideByZeroException.
        /// </summary>
        public static Area operator /(VolumetricFlow volumetricFlow, Speed speed) =>
            speed.Equals(ValueObjects.Common.Speed.Zero, ValueObjects.Common.Speed.Epsilon)
                ? throw new DivideByZeroException(nameof(speed))
                : new Area(volumetricFlow.CubicMeterPerSecond / speed.MeterPerSecond);

        #endregion
        // ========================================================================================================= //
        #region Boilerplate code

        public static readonly VolumetricFlow Zero = new(CubicMeterPerSecond.Zero);
        public static readonly VolumetricFlow MaxValue = new(CubicMeterPerSecond.MaxValue);
        /// <summary>
        /// MinValue and Default copy Zero, so Zero must stay declared above them to be initialized
        /// when they read it.
        /// </summary>
        public static readonly VolumetricFlow MinValue = Zero;
        public static readonly VolumetricFlow Default = Zero;

        /// <summary>
        /// Epsilon is the tolerance passed to Equals in the ratio operator. None of the static
        /// initializers reads it, so its position after the others does not matter.
        /// </summary>
        public static readonly VolumetricFlow Epsilon = new(CubicMeterPerSecond.Epsilon);
        public override bool Equals(object? obj) => obj is VolumetricFlow volumetricFlow && Equals(volumetricFlow);

        #endregion Boilerplate code
    }
}
