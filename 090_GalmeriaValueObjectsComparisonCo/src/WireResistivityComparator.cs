/*
 * Compares WireResistivity values within WireResistivity.Epsilon and supports the equatable and
 * comparable operators. EqualsTo uses the tolerant Equals, and CompareTo returns 0 when the values
 * are equal within the tolerance, 1 when left is GreaterThan right, and -1 otherwise.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class WireResistivityComparator : ValueObjectComparatorBase<WireResistivity>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(WireResistivity left, WireResistivity right)
    {
        return left.Equals(right, WireResistivity.Epsilon);
    }

    protected override int CompareTo(WireResistivity left, WireResistivity right)
    {
        if (left.Equals(right, WireResistivity.Epsilon))
            return 0;
        // GreaterThan is asked only after the tolerant equality has failed, so 0 and 1 cannot both
        // apply.
        if (left.GreaterThan(right, WireResistivity.Epsilon))
            return 1;
        return -1;
    }
}
