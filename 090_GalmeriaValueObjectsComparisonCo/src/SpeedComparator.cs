/*
 * Evaluates Equatable and Comparable operators between two Speed values, with Speed.Epsilon as the
 * tolerance for equality and for the greater-than test.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedComparator: ValueObjectComparatorBase<Speed>
{
    protected override bool EqualsTo(Speed left, Speed right)
    {
        return left.Equals(right, Speed.Epsilon);
    }

    protected override int CompareTo(Speed left, Speed right)
    {
        // For example, GreaterOrEqual on two speeds within Epsilon sees 0 here and is true, while
        // Greater is false.
        if(left.Equals(right, Speed.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Speed.Epsilon))
        {
            // Only a margin beyond Epsilon counts as greater; every other unequal pair falls
            // through to -1.
            return 1;
        }

        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
