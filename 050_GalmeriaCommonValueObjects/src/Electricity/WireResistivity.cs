/*
 * Represents a non-negative resistance per meter of wire as an immutable struct over OhmPerMeter.
 * The internal constructor rejects negative values; zero is allowed and serves as both MinValue
 * and Default. Operators keep the WireResistivity type only for adding two values and scaling by a
 * NonNegativeScalar, and those results pass the constructor check again. Subtraction, negation and
 * scaling by a signed double can go negative, so they return raw OhmPerMeter. Multiplying by a
 * Distance yields a Resistance.
 */
using Galmeria.Common.ValueObjects.Common;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Electricity;

[PublicAPI]
public readonly partial struct WireResistivity : IEquatable<WireResistivity>
{
    public static readonly WireResistivity Zero = new(OhmPerMeter.Zero);
    public static readonly WireResistivity Epsilon = new(OhmPerMeter.Epsilon);
    public static readonly WireResistivity MaxValue = new(OhmPerMeter.MaxValue);
    /// <summary>
    /// Must stay below Zero because static initializers run in textual order.
    /// </summary>
    public static readonly WireResistivity MinValue = Zero;
    public static readonly WireResistivity Default = Zero;

    public readonly OhmPerMeter OhmPerMeter;

    internal WireResistivity(OhmPerMeter ohmPerMeter)
    {
        if (ohmPerMeter.LessThan(OhmPerMeter.Zero, OhmPerMeter.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(ohmPerMeter), ohmPerMeter, default);
        }

        OhmPerMeter = ohmPerMeter;
    }

    /// <summary>
    /// On failure the out value is MinValue, which equals Zero, rather than an uninitialized
    /// struct.
    /// </summary>
    [MustUseReturnValue]
    public static bool TryCreate(OhmPerMeter ohmPerMeter, out WireResistivity wireResistivity)
    {
        if (ohmPerMeter.LessThan(OhmPerMeter.Zero, OhmPerMeter.Zero))
        {
            wireResistivity = MinValue;
            return false;
        }

        wireResistivity = new WireResistivity(ohmPerMeter);
        return true;
    }

    [MustUseReturnValue]
    public static WireResistivity CreateOrThrow(OhmPerMeter ohmPerMeter)
    {
        return new WireResistivity(ohmPerMeter);
    }

    public static WireResistivity operator +(WireResistivity left, WireResistivity right)
    {
        return new WireResistivity(left.OhmPerMeter + right.OhmPerMeter);
    }

    /// <summary>
    /// Returns OhmPerMeter because 0.01 − 0.03 Ω/m = −0.02 Ω/m could not be a WireResistivity.
    /// </summary>
    public static OhmPerMeter operator -(WireResistivity left, WireResistivity right)
    {
        return left.OhmPerMeter - right.OhmPerMeter;
    }

    public static OhmPerMeter operator -(WireResistivity wireResistivity)
    {
        return -wireResistivity.OhmPerMeter;
    }

    public static OhmPerMeter operator +(WireResistivity wireResistivity, OhmPerMeter ohmPerMeter)
    {
        return wireResistivity.OhmPerMeter + ohmPerMeter;
    }

    public static OhmPerMeter operator +(OhmPerMeter ohmPerMeter, WireResistivity wireResistivity)
    {
        return ohmPerMeter + wireResistivity.OhmPerMeter;
    }

    public static OhmPerMeter operator -(WireResistivity wireResistivity, OhmPerMeter ohmPerMeter)
    {
        return wireResistivity.OhmPerMeter - ohmPerMeter;
    }

    public static OhmPerMeter operator -(OhmPerMeter ohmPerMeter, WireResistivity wireResistivity)
    {
        return ohmPerMeter - wireResistivity.OhmPerMeter;
    }

    public static OhmPerMeter operator *(WireResistivity wireResistivity, double scale)
    {
        return wireResistivity.OhmPerMeter * scale;
    }

    public static OhmPerMeter operator *(double scale, WireResistivity wireResistivity)
    {
        return scale * wireResistivity.OhmPerMeter;
    }

    public static WireResistivity operator *(WireResistivity wireResistivity, NonNegativeScalar ratio)
    {
        // The result goes back through the constructor, so a negative product would throw; 0.02
        // Ω/m × 1.5 gives 0.03 Ω/m.
        return new WireResistivity(wireResistivity.OhmPerMeter * (double)ratio);
    }

    public static WireResistivity operator *(NonNegativeScalar ratio, WireResistivity wireResistivity)
    {
        return new WireResistivity((double)ratio * wireResistivity.OhmPerMeter);
    }

    public static Resistance operator *(WireResistivity wireResistivity, Distance distance)
    {
        // Ohm per meter times meters gives ohms: 0.02 Ω/m over 50 m is 1 Ω.
        return new Resistance(wireResistivity.OhmPerMeter * distance.Meter);
    }

    public static Resistance operator *(Distance distance, WireResistivity wireResistivity)
    {
        return new Resistance(distance.Meter * wireResistivity.OhmPerMeter);
    }

    public static OhmPerMeter operator /(WireResistivity wireResistivity, double scale)
    {
        // A scale that IsZero reports as zero at tolerance 1e-05 throws rather than being divided
        // by.
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return wireResistivity.OhmPerMeter / scale;
    }

    public static NonNegativeScalar operator /(WireResistivity left, WireResistivity right)
    {
        // A divisor equal to Zero within Epsilon throws. Otherwise the ratio is unitless, e.g.
        // 0.02 Ω/m / 0.01 Ω/m gives 2.
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.OhmPerMeter / right.OhmPerMeter);
    }

    public override bool Equals(object? obj)
    {
        // Objects of any other type, including null, return false without being compared.
        if (obj is WireResistivity d)
        {
            return Equals(d);
        }

        return false;
    }
}
