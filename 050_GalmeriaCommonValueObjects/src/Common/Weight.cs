/*
 * Represents a positive mass held as a Kilogram, which the constructor refuses below a floor of
 * twice Kilogram.Epsilon. TryCreate and CreateOrThrow both run that check: the first reports
 * failure through its return value, the second through the constructor's exception. Adding two
 * weights gives a Weight again. Differences, negation, mixed sums and scaling return a bare
 * Kilogram, because their result may fall below the floor. Division links Weight with Distance and
 * LinearWeight to convert between mass, length and mass per length.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using JetBrains.Annotations;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public sealed partial class Weight : IEquatable<Weight>
{
    /// <summary>
    /// Set once in the constructor after the floor check, so every Weight instance holds a value at
    /// or above the floor.
    /// </summary>
    public readonly Kilogram Kilogram;
    
    /// <summary>
    /// Must stay declared above MinValue and Default. Static initializers run in textual order, so
    /// if it moved below them it would still be default when their constructors compare against it.
    /// </summary>
    private static readonly Kilogram MinKilogramValue = Kilogram.Epsilon * 2;
    
    
    
    public static readonly WeightEpsilon Epsilon = new WeightEpsilon(Kilogram.Epsilon);
    public static readonly Weight MaxValue = new Weight(Kilogram.MaxValue);
    /// <summary>
    /// Equal to the floor itself, so it passes the constructor's check.
    /// </summary>
    public static readonly Weight MinValue = new Weight(MinKilogramValue);
    /// <summary>
    /// One kilogram, built through ValueObjectsAccess.
    /// </summary>
    public static readonly Weight Default = new Weight(ValueObjectsAccess.Kilogram.FromKilogram(1.0));
    
    internal Weight(Kilogram kilogram)
    {
        // Rejects anything LessThan reports below the floor, for example zero or any negative
        // mass.
        if (kilogram.LessThan(MinKilogramValue, Kilogram.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(kilogram), kilogram, null);
        }

        Kilogram = kilogram;
    }

    /// <summary>
    /// Runs the same check as the constructor first, so invalid input yields false and a null
    /// weight instead of an exception.
    /// </summary>
    [MustUseReturnValue]
    public static bool TryCreate(Kilogram kilogram, [MaybeNullWhen(false)] out Weight weight)
    {
        if (kilogram.LessThan(MinKilogramValue, Kilogram.Zero))
        {
            weight = null;
            return false;
        }

        weight = new Weight(kilogram);
        return true;
    }

    /// <summary>
    /// Lets the constructor's ArgumentOutOfRangeException escape for input below the floor.
    /// </summary>
    [MustUseReturnValue]
    public static Weight CreateOrThrow(Kilogram kilogram) => new Weight(kilogram);

    /// <summary>
    /// The sum goes back through the constructor, so it is validated like any new Weight.
    /// </summary>
    public static Weight operator + (Weight left, Weight right)
    {
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));

        return new Weight(left.Kilogram + right.Kilogram);
    }
    
    /// <summary>
    /// Returns a Kilogram rather than a Weight because a difference can be zero or negative, for
    /// example 2 kg minus 3 kg gives -1 kg.
    /// </summary>
    public static Kilogram operator - (Weight left, Weight right)
    {
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));

        return left.Kilogram - right.Kilogram;
    }
    
    public static Kilogram operator - (Weight weight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return -weight.Kilogram;
    }
    
    public static Kilogram operator + (Weight weight, Kilogram kilogram)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return weight.Kilogram + kilogram;
    }
    
    public static Kilogram operator + (Kilogram kilogram, Weight weight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return kilogram + weight.Kilogram;
    }
    
    public static Kilogram operator - (Weight weight, Kilogram kilogram)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return weight.Kilogram - kilogram;
    }
    
    public static Kilogram operator - (Kilogram kilogram, Weight weight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return kilogram - weight.Kilogram;
    }
    
    /// <summary>
    /// Returns a Kilogram since a zero or negative scale would break the floor, for example 2 kg
    /// times -1 gives -2 kg.
    /// </summary>
    public static Kilogram operator * (Weight weight, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return weight.Kilogram * scale;
    }
    
    public static Kilogram operator * (double scale, Weight weight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        return scale * weight.Kilogram;
    }

    public static Kilogram operator / (Weight weight, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        // Rejects any scale that IsZero judges zero with tolerance 1e-5, not only an exact 0.
        if (scale.IsZero(1e-5))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return weight.Kilogram / scale;
    }
    
    /// <summary>
    /// Ratio of two weights, for example 6 kg divided by 2 kg gives 3, wrapped by CreateOrThrow.
    /// </summary>
    public static NonNegativeScalar operator / (Weight left, Weight right)
    {
        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Kilogram / right.Kilogram);
    }

    /// <summary>
    /// Mass per length, for example 10 kg over 2 m gives 5 kg per metre.
    /// </summary>
    public static LinearWeight operator / (Weight weight, Distance distance)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        // A distance counts as zero when it equals zero metres within Distance.Epsilon.
        if (distance.Equals(new Distance(Meter.Zero), Distance.Epsilon))
        {
            throw new DivideByZeroException(nameof(distance));
        }

        return new LinearWeight(weight.Kilogram / distance.Meter);
    }

    /// <summary>
    /// Inverse of dividing by a Distance, for example 10 kg over 5 kg per metre gives 2 m.
    /// </summary>
    public static Distance operator / (Weight weight, LinearWeight linearWeight)
    {
        Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));

        var distance = weight.Kilogram / linearWeight.KilogramPerMeter;
        return new Distance(distance);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        // Any non-Weight object, including null, gives false.
        return obj is Weight other && Equals(other);
    }
}
