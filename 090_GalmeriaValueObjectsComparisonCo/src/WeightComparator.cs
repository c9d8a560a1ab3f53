/*
 * Compares Weight values within Weight.Epsilon and supports both the equatable and the comparable
 * operators. Both overrides run Guard null checks on the operands, right before left, and only
 * then compare them. CompareTo returns 0 when the values are equal within the tolerance, 1 when
 * left is GreaterThan right, and -1 otherwise.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.ValueObjects;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WeightComparator : ValueObjectComparatorBase<Weight>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(Weight left, Weight right)
    {
        // Right is checked before left, so when both operands are null the check on right is the
        // one that reports it.
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        return left.Equals(right, Weight.Epsilon);
    }

    protected override int CompareTo(Weight left, Weight right)
    {
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        if (left.Equals(right, Weight.Epsilon))
            return 0;
        if (left.GreaterThan(right, Weight.Epsilon))
            return 1;
        // This is the fallback once the values are neither equal within the epsilon nor greater,
        // so left is treated as the smaller value.
        return -1;
    }
}
