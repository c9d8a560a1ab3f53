/*
 * Wraps a Radian in a value type for angles, with named constants, arithmetic and trigonometry
 * that forward to Radian's own operators and functions and rewrap the result. The constructor
 * stores any Radian without normalizing, so negative angles and angles past TwoPi stay as given.
 * Both division operators throw on a zero divisor before forwarding, and the inverse trig
 * functions turn a plain double back into an Angle.
 */
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public readonly partial struct Angle : IEquatable<Angle>
{
    public static readonly Angle Zero = new(Radian.Zero);
    public static readonly Angle MaxValue = new(Radian.MaxValue);
    public static readonly Angle MinValue = new(Radian.MinValue);
    /// <summary>
    /// Static field initializers run in textual order, so Default must stay below Zero to copy its
    /// assigned value.
    /// </summary>
    public static readonly Angle Default = Zero;
    public static readonly Angle Epsilon = new(Radian.Epsilon);
    public static readonly Angle HalfPi = new(Radian.HalfPi);
    public static readonly Angle QuarterPi = new(Radian.QuarterPi);
    public static readonly Angle Pi = new(Radian.Pi);
    public static readonly Angle PiAndHalf = new(Radian.PiAndHalf);
    public static readonly Angle TwoPi = new(Radian.TwoPi);

    public readonly Radian Radian;

    public Angle(Radian radian)
    {
        Radian = radian;
    }

    public static Angle operator +(Angle left, Angle right)
    {
        return new Angle(left.Radian + right.Radian);
    }

    public static Angle operator -(Angle left, Angle right)
    {
        return new Angle(left.Radian - right.Radian);
    }

    public static Angle operator -(Angle angle)
    {
        return new Angle(-angle.Radian);
    }

    public static Angle operator *(Angle angle, double scale)
    {
        return new Angle(angle.Radian * scale);
    }

    public static Angle operator *(double scale, Angle angle)
    {
        return new Angle(scale * angle.Radian);
    }

    /// <summary>
    /// A scale that IsZero reports as zero at tolerance 1e-05 throws here instead of reaching
    /// Radian division.
    /// </summary>
    public static Angle operator /(Angle angle, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return new Angle(angle.Radian / scale);
    }

    /// <summary>
    /// Returns a unitless ratio, not an Angle: Pi / HalfPi gives 2. A divisor equal to Zero within
    /// Epsilon throws first.
    /// </summary>
    public static double operator /(Angle left, Angle right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return left.Radian / right.Radian;
    }

    public override bool Equals(object? obj)
    {
        if (obj is Angle d)
        {
            return Equals(d);
        }

        return false;
    }

    [Pure]
    public static double Sin(Angle angle)
    {
        return Radian.Sin(angle.Radian);
    }

    [Pure]
    public static Angle Asin(double d)
    {
        return new Angle(Radian.Asin(d));
    }

    [Pure]
    public static double Cos(Angle angle)
    {
        return Radian.Cos(angle.Radian);
    }

    [Pure]
    public static Angle Acos(double d)
    {
        return new Angle(Radian.Acos(d));
    }

    [Pure]
    public static double Tan(Angle angle)
    {
        return Radian.Tan(angle.Radian);
    }

    [Pure]
    public static Angle Atan(double d)
    {
        return new Angle(Radian.Atan(d));
    }

    /// <summary>
    /// Takes y before x, in the same order it passes them to Radian.Atan2.
    /// </summary>
    [Pure]
    public static Angle Atan2(double y, double x)
    {
        return new Angle(Radian.Atan2(y, x));
    }
}
