/*
 * Evaluates Equatable and Comparable operators between two Time values, with Time.Epsilon as the
 * tolerance, so times closer than Epsilon compare as equal.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TimeComparator : ValueObjectComparatorBase<Time>
{
    protected override bool EqualsTo(Time left, Time right)
    {
        return left.Equals(right, Time.Epsilon);
    }

    protected override int CompareTo(Time left, Time right)
    {
        // For example, LessOrEqual on two times within Epsilon sees 0 here and is true, while Less
        // is false.
        if(left.Equals(right, Time.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Time.Epsilon))
        {
            return 1;
        }

        // Reached only when left is smaller by more than Epsilon.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
