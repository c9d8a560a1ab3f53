/*
 * Compares Length values within Length.Epsilon for equality and ordering, so values equal within
 * tolerance also order as 0. Each method rejects null on either side before comparing, and the
 * Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LengthComparator : ValueObjectComparatorBase<Length>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Length left, Length right)
    {
        // Right is guarded before left, so with both null the right-side check throws first.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        return left.Equals(right, Length.Epsilon);
    }

    /// <inheritdoc />
    protected override Int32 CompareTo(Length left, Length right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Same tolerant test as EqualsTo, so equality and ordering never disagree about near-equal
        // lengths.
        if (left.Equals(right, Length.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals said false; GreaterThan then decides strictly
        // between 1 and -1.
        return left.GreaterThan(right, Length.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
