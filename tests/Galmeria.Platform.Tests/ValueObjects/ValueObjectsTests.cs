/*
 * Tests for the unit-carrying value objects: lengths, voltages, angles, positions, vectors,
 * transformation matrices and bounding boxes. Each test builds values through the metre, volt and
 * radian factories of ValueObjectsAccess, then checks arithmetic, exact `==` equality against
 * tolerance-based comparison, angle normalisation, composition order of transforms and fallbacks
 * for normalising a zero vector. Lengths are compared exactly with operators and within a
 * tolerance with methods that take an epsilon of the same type.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.Platform.Tests.ValueObjects;

public class ValueObjectsTests
{
    /// <summary>
    /// Shorthand that turns a plain number of metres into a Meter, so that the tests below read as
    /// numbers.
    /// </summary>
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// Builds a position from three metre values by way of M, used for every point in the geometry
    /// tests.
    /// </summary>
    private static Position3D P(double x, double y, double z) => new(M(x), M(y), M(z));

    [Fact]
    public void ValueObjectsCombineAndCompareExactlyOrWithinEpsilon()
    {
        // 1 m + 0.5 m gives exactly 1.5 m, so the `==` below holds without any tolerance.
        Length sum = Length.CreateOrThrow(M(1)) + Length.CreateOrThrow(M(0.5));
        // 1.50005 m lies 0.00005 m from the sum: unequal by `!=`, yet equal when Length.Epsilon is
        // allowed, as the next asserts show.
        Length nearly = Length.CreateOrThrow(M(1.5 + 0.00005));

        Assert.True(sum == Length.CreateOrThrow(M(1.5)));
        // Equal values must hash alike, or a sum could not be found in a hash set holding a
        // separately built 1.5 m.
        Assert.Equal(Length.CreateOrThrow(M(1.5)).GetHashCode(), sum.GetHashCode());
        Assert.True(sum != nearly);
        Assert.True(sum.Equals(nearly, Length.Epsilon));
        // Within epsilon, nearly counts as neither greater than the sum nor more than equal to it,
        // so LessThanOrEqual holds.
        Assert.False(nearly.GreaterThan(sum, Length.Epsilon));
        Assert.True(nearly.LessThanOrEqual(sum, Length.Epsilon));
        // 2 m exceeds 1.5 m by 0.5 m, well beyond the epsilon, so this comparison is strict.
        Assert.True(Length.CreateOrThrow(M(2)).GreaterThan(sum, Length.Epsilon));
    }

    [Fact]
    public void ClassValueObjectsHandleNullInEquality()
    {
        // Length is a reference type, so a variable of it can be null and the equality operators
        // must accept that.
        Length? none = null;

        Assert.True(none == null);
        Assert.False(Length.Default == none);
        Assert.False(Length.Default.Equals(none));
    }

    [Fact]
    public void StructValueObjectsUseTheirOwnEpsilon()
    {
        Voltage a = Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(220));
        Voltage b = Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(220.5));

        Assert.True(b.GreaterThan(a, Voltage.Epsilon));
        // The tolerance is itself a Voltage: with 1 V allowed, the 0.5 V gap vanishes and b is no
        // longer greater.
        Assert.False(b.GreaterThan(a, Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(1))));
        Assert.True(a.LessThan(b, Voltage.Epsilon));
        Assert.False(a == b);
    }

    /// <summary>
    /// Cases traced: Overflow wraps by 2π, so -π/2 becomes 3π/2 and 5π becomes π. Trim clamps, so
    /// -π/2 becomes 0 and 7 (above 2π ≈ 6.283) becomes 2π. SymmetricToZero gives π/2 for -π/2.
    /// </summary>
    [Theory]
    [InlineData(AngleConversionStrategy.Overflow, -Math.PI / 2, 3 * Math.PI / 2)]
    [InlineData(AngleConversionStrategy.Overflow, 5 * Math.PI, Math.PI)]
    [InlineData(AngleConversionStrategy.Trim, -Math.PI / 2, 0)]
    [InlineData(AngleConversionStrategy.Trim, 7, 2 * Math.PI)]
    [InlineData(AngleConversionStrategy.SymmetricToZero, -Math.PI / 2, Math.PI / 2)]
    public void AnglesAreBroughtIntoThePrincipalRange(AngleConversionStrategy strategy, double radian, double expected)
    {
        PrincipalAngle result = new Angle(ValueObjectsAccess.Radian.FromRadian(radian)).ToPrincipalAngle(strategy);

        // Compared to nine decimal places, since wrapping by multiples of π leaves rounding error.
        Assert.Equal(expected, ValueObjectsAccess.Radian.ValueInRadian(result.Radian), 9);
    }

    [Fact]
    public void DistanceBetweenPositionsIsEuclidean()
    {
        // Differences are (1, 2, 2), so the distance is √(1 + 4 + 4) = 3 m.
        Assert.True(P(1, 1, 1).DistanceTo(P(2, 3, 3)).Equals(Distance.CreateOrThrow(M(3)), Distance.Epsilon));
    }

    // 1.09 mm and 1.11 mm lie 0.02 mm apart, within the 0.1 mm epsilon.
    [Fact]
    public void PositionsWithinEpsilonAreOneEntryOfASetWithTheEpsilonComparer()
    {
        // The set keeps one entry only if the comparer gives both positions the same hash as well
        // as calling them equal.
        Assert.Single(new HashSet<Position3D>(new PositionWithEpsilonComparer()) { P(0.00109, 0, 0), P(0.00111, 0, 0) });
    }

    [Fact]
    public void TransformationsComposeRightFirst()
    {
        // A 90° turn about Z sends (x, y, z) to (-y, x, z).
        var rotate = TransformationMatrixStruct.Identity.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);
        var move = TransformationMatrixStruct.Identity.WithTranslation(P(1, 0, 0));

        // Move first, then rotate: (1,0,0) → (2,0,0) → (0,2,0).
        Assert.True((P(1, 0, 0) * (rotate * move)).Equals(P(0, 2, 0), Meter.Epsilon));
        // Here the rotation acts first: (1,0,0) turns to (0,1,0), then the move gives (1,1,0).
        Assert.True((P(1, 0, 0) * (move * rotate)).Equals(P(1, 1, 0), Meter.Epsilon));
    }

    [Fact]
    public void RotationAboutACenterMovesTheTranslation()
    {
        // The translation (2,0,0) is taken relative to the centre (1,0,0) as (1,0,0), turned to
        // (0,1,0) and shifted back to (1,1,0).
        var matrix = TransformationMatrixStruct.Identity.WithTranslation(P(2, 0, 0))
                                                        .RotateCoordinateSystem(P(1, 0, 0), Vector3.ZAxis, Angle.HalfPi);

        Assert.True(matrix.Translation.Equals(P(1, 1, 0), Meter.Epsilon));
        // After the quarter turn the matrix's X axis must point along world Y.
        Assert.True((matrix.XAxis() - Vector3.YAxis).IsZero());
    }

    [Fact]
    public void SignedAngleAboutAnAxisIsTheTurnFromOtherToThis()
    {
        // The angle is measured as the turn from the argument (X) to the receiver (Y) about Z,
        // which is +90°.
        Angle angle = Vector3.YAxis.AngleTo(Vector3.XAxis, Vector3.ZAxis);

        Assert.True(angle.Equals(Angle.HalfPi, Angle.Epsilon));
        // Swapping the two vectors reverses the turn, so the sign flips.
        Assert.True(Vector3.XAxis.AngleTo(Vector3.YAxis, Vector3.ZAxis).Equals(-Angle.HalfPi, Angle.Epsilon));
    }

    [Fact]
    public void SignedAngleOfARightAngleWhoseCrossProductIsAcrossTheDiagonalIsNotZero()
    {
        // The cross product (1, 1, -2) sums to zero, so the sign is taken from its first component.
        var diagonal = new Vector3(1, 1, 1);
        // The dot product 1 − 1 + 0 is zero, so the two vectors are at a right angle.
        var across = new Vector3(1, -1, 0);

        Assert.True(diagonal.SignedAngleTo(across).Equals(Angle.HalfPi, Angle.Epsilon));
        // Reversing the order negates the cross product to (-1, -1, 2), whose first component is
        // negative.
        Assert.True(across.SignedAngleTo(diagonal).Equals(-Angle.HalfPi, Angle.Epsilon));
    }

    [Fact]
    public void TransformedBoundingBoxEnclosesTheRotatedBox()
    {
        // The turn maps x ∈ [0,2], y ∈ [0,1] to x ∈ [-1,0], y ∈ [0,2]; z stays in [0,1], giving
        // the expected box.
        var box = BoundingBox3D.Create(P(0, 0, 0), P(2, 1, 1));
        var rotate = TransformationMatrixStruct.Identity.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);

        Assert.True(box.TransformBy(rotate).Equals(BoundingBox3D.Create(P(-1, 0, 0), P(0, 2, 1)), Meter.Epsilon));
        // The empty box stays empty under a transform rather than gaining corners.
        Assert.True(BoundingBox3D.None.TransformBy(rotate).IsNone());
    }

    [Fact]
    public void ZeroVectorStrategiesGiveTheirFallbacks()
    {
        Assert.Equal(Vector3.Zero, Vector3.Zero.Normalize(ZeroVectorStrategy.SameZeroVectorForPositiveAndNegativeNormLength));
        Assert.True(double.IsNaN(Vector3.Zero.Normalize(ZeroVectorStrategy.ReturnInvalid).X));
        // Without a strategy, normalising the zero vector throws instead of returning a fallback.
        Assert.Throws<DivideByZeroException>(() => Vector3.Zero.Normalize());
    }
}
