/*
 * Evaluates Equatable and Comparable operators between two Pressure values, with Pressure.Epsilon
 * as the tolerance; CompareTo reuses the same tolerant equality so equality and ordering never
 * disagree.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PressureComparator: ValueObjectComparatorBase<Pressure>
{
    protected override bool EqualsTo(Pressure left, Pressure right)
    {
        return left.Equals(right, Pressure.Epsilon);
    }

    protected override int CompareTo(Pressure left, Pressure right)
    {
        // For example, when Less is asked of two pressures within Epsilon, this branch yields 0
        // and Less is false while LessOrEqual is true.
        if(left.Equals(right, Pressure.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Pressure.Epsilon))
        {
            // GreaterThan is given the same Epsilon, so only a margin beyond the tolerance counts
            // as greater.
            return 1;
        }

        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
