/*
 * Evaluates Equatable and Comparable operators between two Power values, with Power.Epsilon as the
 * tolerance for both equality and ordering, so near-equal readings compare as equal rather than as
 * greater or less.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PowerComparator: ValueObjectComparatorBase<Power>
{
    protected override bool EqualsTo(Power left, Power right)
    {
        // The base negates this for NotEqual, so two powers closer than Epsilon give false for
        // NotEqual.
        return left.Equals(right, Power.Epsilon);
    }

    protected override int CompareTo(Power left, Power right)
    {
        if(left.Equals(right, Power.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Power.Epsilon))
        {
            return 1;
        }

        // Reached only when the values differ by more than Epsilon and left is not greater, so
        // Less and LessOrEqual hold.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
