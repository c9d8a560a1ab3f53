/*
 * Represents a strictly positive area in square meters as an immutable reference type. The
 * internal constructor rejects anything below twice SquareMeter.Epsilon, and TryCreate and
 * CreateOrThrow both go through that same check. Subtraction, negation and scaling by a double can
 * fall below that minimum or go negative, so they return a raw SquareMeter instead of an Area.
 * Addition, multiplication by Speed and area-by-area division keep typed results. Every operator
 * here checks its Area arguments for null first.
 */
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.HVAC;
using Galmeria.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public sealed partial class Area : IEquatable<Area>
{
    /// <summary>
    /// Lower bound for a valid Area. It must be declared before MaxValue, MinValue and Default,
    /// because their initializers call the constructor, which reads this field.
    /// </summary>
    private static readonly SquareMeter MinSquareMeterValue = SquareMeter.Epsilon * 2.0;
    /// <summary>
    /// Typed as AreaEpsilon rather than Area: new Area(SquareMeter.Epsilon) would throw, since
    /// Epsilon is below the minimum of twice Epsilon.
    /// </summary>
    public static readonly AreaEpsilon Epsilon = new(SquareMeter.Epsilon);
    public static readonly Area MaxValue = new(SquareMeter.MaxValue);
    public static readonly Area MinValue = new(MinSquareMeterValue);
    public static readonly Area Default = new(ValueObjectsAccess.SquareMeter.FromSquareMeter(value: 1.0));

    public readonly SquareMeter SquareMeter;

    internal Area(SquareMeter squareMeter)
    {
        if (squareMeter.LessThan(MinSquareMeterValue, SquareMeter.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(squareMeter), squareMeter, default);
        }

        SquareMeter = squareMeter;
    }

    [MustUseReturnValue]
    public static bool TryCreate(SquareMeter squareMeter,
        [MaybeNullWhen(returnValue: false)] out Area area)
    {
        if (squareMeter.LessThan(MinSquareMeterValue, SquareMeter.Zero))
        {
            area = default;
            return false;
        }

        area = new Area(squareMeter);
        return true;
    }

    [MustUseReturnValue]
    public static Area CreateOrThrow(SquareMeter squareMeter)
    {
        return new Area(squareMeter);
    }

    public static Area operator +(Area left, Area right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return new Area(left.SquareMeter + right.SquareMeter);
    }

    /// <summary>
    /// Returns SquareMeter because a difference can be negative or below MinValue, e.g. 3 m² − 5 m²
    /// = −2 m².
    /// </summary>
    public static SquareMeter operator -(Area left, Area right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return left.SquareMeter - right.SquareMeter;
    }
    public static SquareMeter operator -(Area area)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        return -area.SquareMeter;
    }

    public static SquareMeter operator *(Area area, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        return area.SquareMeter * scale;
    }

    public static SquareMeter operator *(double scale, Area area)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        return scale * area.SquareMeter;
    }

    public static VolumetricFlow operator *(Area area, Speed speed)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        return new VolumetricFlow(area.SquareMeter * speed.MeterPerSecond);
    }

    public static VolumetricFlow operator *(Speed speed, Area area)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        return new VolumetricFlow(speed.MeterPerSecond * area.SquareMeter);
    }

    public static SquareMeter operator /(Area area, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(area);

        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return area.SquareMeter / scale;
    }

    /// <summary>
    /// No zero check is needed, since both operands passed the constructor's minimum and the
    /// divisor is at least twice Epsilon. For example, 6 m² / 2 m² yields 3.
    /// </summary>
    public static NonNegativeScalar operator /(Area left, Area right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.SquareMeter / right.SquareMeter);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(objA: this, obj))
        {
            return true;
        }

        return obj is Area d && Equals(d);
    }
}
