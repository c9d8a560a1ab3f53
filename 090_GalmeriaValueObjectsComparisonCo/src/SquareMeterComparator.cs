/*
 * Evaluates Equatable and Comparable operators between two SquareMeter areas, with
 * SquareMeter.Epsilon as the tolerance, so areas within Epsilon compare as equal.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SquareMeterComparator: ValueObjectComparatorBase<SquareMeter>
{
    protected override bool EqualsTo(SquareMeter left, SquareMeter right)
    {
        return left.Equals(right, SquareMeter.Epsilon);
    }

    protected override int CompareTo(SquareMeter left, SquareMeter right)
    {
        // Equality is checked before GreaterThan so that an area within Epsilon of another ranks
        // as 0 and never as -1.
        if(left.Equals(right, SquareMeter.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, SquareMeter.Epsilon))
        {
            return 1;
        }

        // Reached only when left is smaller by more than Epsilon, making Less and LessOrEqual
        // true.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
