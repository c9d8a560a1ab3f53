namespace Galmeria.Common.InternationalSystemOfUnits;

using System.Globalization;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using JetBrains.Annotations;

/// <summary>
/// Volt, unit of voltage.
/// </summary>
[PublicAPI]
public readonly struct Volt : IEquatable<Volt>
{
    /// <summary>
    /// Maximum value.
    /// </summary>
    public static readonly Volt MaxValue = new(InternationalSystemOfUnitsConstants.Volt.MaxValue);

    /// <summary>
    /// Minimum value.
    /// </summary>
    public static readonly Volt MinValue = new(InternationalSystemOfUnitsConstants.Volt.MinValue);

    /// <summary>
    /// Epsilon.
    /// </summary>
    public static readonly Volt Epsilon = new(InternationalSystemOfUnitsConstants.Volt.Epsilon);

    /// <summary>
    /// Zero.
    /// </summary>
    public static readonly Volt Zero = new(0);

    /// <summary>
    /// Internal, so other unit types in this assembly can read it directly, as the Ohm's law and
    /// power operators below do with Ohm and Ampere.
    /// </summary>
    internal readonly double Value;

    internal Volt(double value)
    {
        // Only infinity and NaN are rejected; MaxValue and MinValue are not checked here. Every
        // operator that builds a Volt passes through this, so a sum or product that overflows to
        // infinity throws.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    /// <summary>
    /// Adds two объекты Volt.
    /// </summary>
    /// <param name="left">Left volt.</param>
    /// <param name="right">Right volt.</param>
    /// <returns>Volt.</returns>
    public static Volt operator +(Volt left, Volt right)
    {
        // 1e308 V + 1e308 V overflows to infinity and throws in the constructor.
        return new Volt(left.Value + right.Value);
    }

    /// <summary>
    /// Subtract two объекты Volt.
    /// </summary>
    /// <param name="left">Left volt.</param>
    /// <param name="right">Right volt.</param>
    /// <returns>Volt.</returns>
    public static Volt operator -(Volt left, Volt right)
    {
        return new Volt(left.Value - right.Value);
    }

    /// <summary>
    /// Negative.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <returns>Volt.</returns>
    public static Volt operator -(Volt volt)
    {
        return new Volt(-volt.Value);
    }

    /// <summary>
    /// Scale.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <param name="scale">Scale.</param>
    /// <returns>Volt.</returns>
    public static Volt operator *(Volt volt, double scale)
    {
        return new Volt(volt.Value * scale);
    }

    /// <summary>
    /// Scale.
    /// </summary>
    /// <param name="scale">Scale.</param>
    /// <param name="volt">Volt.</param>
    /// <returns>Volt.</returns>
    public static Volt operator *(double scale, Volt volt)
    {
        return new Volt(scale * volt.Value);
    }

    /// <summary>
    /// Unscale.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <param name="scale">Scale.</param>
    /// <returns>Volt.</returns>
    public static Volt operator /(Volt volt, double scale)
    {
        // A zero divisor gives infinity, or NaN for 0 V, so the constructor throws.
        return new Volt(volt.Value / scale);
    }

    /// <summary>
    /// Unscale.
    /// </summary>
    /// <param name="left">Left volt.</param>
    /// <param name="right">Right volt.</param>
    /// <returns>Scale.</returns>
    public static double operator /(Volt left, Volt right)
    {
        // Returns a bare double that skips the guard: 12 V / 4 V = 3, and a zero divisor yields
        // infinity or NaN without throwing.
        return left.Value / right.Value;
    }

    /// <summary>
    /// Ampere operator, Ohm's law.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <param name="ohm">Ohm.</param>
    /// <returns>Ampere.</returns>
    public static Ampere operator /(Volt volt, Ohm ohm)
    {
        // 12 V / 4 Ω = 3 A; the result goes through the Ampere constructor.
        return new Ampere(volt.Value / ohm.Value);
    }

    /// <summary>
    /// Ohm operator.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <param name="ampere">Ampere.</param>
    /// <returns>Ohm.</returns>
    public static Ohm operator /(Volt volt, Ampere ampere)
    {
        // 12 V / 3 A = 4 Ω.
        return new Ohm(volt.Value / ampere.Value);
    }

    /// <summary>
    /// Power.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <param name="ampere">Ampere.</param>
    /// <returns>Watt.</returns>
    public static Watt operator *(Volt volt, Ampere ampere)
    {
        // 12 V * 3 A = 36 W. The Ampere-first overload below gives the same product.
        return new Watt(volt.Value * ampere.Value);
    }

    /// <summary>
    /// Power.
    /// </summary>
    /// <param name="ampere">Ampere.</param>
    /// <param name="volt">Volt.</param>
    /// <returns>Watt.</returns>
    public static Watt operator *(Ampere ampere, Volt volt)
    {
        return new Watt(volt.Value * ampere.Value);
    }

    /// <summary>
    /// Less.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    /// <returns>Flag.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Volt left, in Volt right)
    {
        // Exact comparison with no tolerance. The in parameters pass the struct by read-only
        // reference.
        return left.Value < right.Value;
    }

    /// <summary>
    /// Greater.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    /// <returns>Flag.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Volt left, in Volt right)
    {
        return left.Value > right.Value;
    }

    /// <summary>
    /// Greater.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool GreaterThan(Volt other, Volt epsilon)
    {
        // Tolerant counterpart of the operator. Volt.Epsilon is a ready value for the tolerance
        // argument.
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Greater or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool GreaterThanOrEqual(Volt other, Volt epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Less.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool LessThan(Volt other, Volt epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Less or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool LessThanOrEqual(Volt other, Volt epsilon)
    {
        return this.Value.LessOrEqual(other.Value, epsilon.Value);
    }

    /// <summary>
    /// To string.
    /// </summary>
    /// <returns>String.</returns>
    public override string ToString()
    {
        // The invariant culture always writes '.' as the decimal separator, e.g. "1.5", whatever
        // the thread culture.
        return this.Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <returns>Flag.</returns>
    public bool Equals(Volt other)
    {
        // Exact double equality, consistent with GetHashCode, which hashes the same double. Use
        // the epsilon overload for tolerant checks.
        return this.Value.Equals(other.Value);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <returns>Flag.</returns>
    public override bool Equals(object obj)
    {
        return obj is Volt value && this.Equals(value);
    }

    /// <summary>
    /// GetHashCode.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool Equals(Volt other, Volt epsilon)
    {
        // Tolerant equality is separate from Equals(Volt) and has no matching hash, so it cannot
        // serve for dictionary keys.
        return this.Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Abs.
    /// </summary>
    /// <param name="volt">Volt.</param>
    /// <returns>Volt.</returns>
    [Pure]
    public static Volt Abs(Volt volt)
    {
        // The absolute value of a finite value is finite, so the guard never throws here.
        return new Volt(Math.Abs(volt.Value));
    }

    /// <summary>
    /// Max.
    /// </summary>
    /// <param name="left">Left volt.</param>
    /// <param name="right">Right volt.</param>
    /// <returns>Volt.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Volt Max(Volt left, Volt right)
    {
        // On a tie the right operand is returned.
        return left.Value > right.Value ? left : right;
    }

    /// <summary>
    /// Min.
    /// </summary>
    /// <param name="left">Left volt.</param>
    /// <param name="right">Right volt.</param>
    /// <returns>Volt.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Volt Min(Volt left, Volt right)
    {
        // Same tie rule as Max: equal values return right.
        return left.Value < right.Value ? left : right;
    }
}
