/*
 * Compares ZeroToOneScalar values within ZeroToOneScalar.Epsilon and offers both the equatable and
 * comparable operator groups. CompareTo first tests the tolerant equality and returns 0, then
 * returns 1 for GreaterThan and -1 otherwise.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ZeroToOneScalarComparator : ValueObjectComparatorBase<ZeroToOneScalar>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(ZeroToOneScalar left, ZeroToOneScalar right)
    {
        return left.Equals(right, ZeroToOneScalar.Epsilon);
    }

    protected override int CompareTo(ZeroToOneScalar left, ZeroToOneScalar right)
    {
        if (left.Equals(right, ZeroToOneScalar.Epsilon))
            return 0;
        if (left.GreaterThan(right, ZeroToOneScalar.Epsilon))
            return 1;
        // Values that are not equal within the epsilon and not greater fall through to here and
        // are ordered as smaller.
        return -1;
    }
}
