/*
 * Compares LinearWeight values within LinearWeight.Epsilon for equality and ordering, so
 * near-equal values also order as 0. Both methods reject null on either side before comparing, and
 * the Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LinearWeightComparator : ValueObjectComparatorBase<LinearWeight>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(LinearWeight left, LinearWeight right)
    {
        // Right is guarded before left, so with both null the right-side check throws first.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        return left.Equals(right, LinearWeight.Epsilon);
    }

    /// <inheritdoc />
    protected override Int32 CompareTo(LinearWeight left, LinearWeight right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Uses the same tolerant test as EqualsTo, keeping ordering consistent with equality for
        // near-equal weights.
        if (left.Equals(right, LinearWeight.Epsilon))
        {
            return 0;
        }
        // Only reached after the tolerant Equals failed, so GreaterThan chooses strictly between 1
        // and -1.
        return left.GreaterThan(right, LinearWeight.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
