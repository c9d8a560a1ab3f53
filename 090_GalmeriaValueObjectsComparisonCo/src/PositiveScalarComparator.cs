/*
 * Evaluates Equatable and Comparable operators between two PositiveScalar values, allowing a
 * tolerance of PositiveScalar.Epsilon; the base IsConditionTrue casts the operands and routes
 * Equal and NotEqual to EqualsTo and the ordering operators to CompareTo.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PositiveScalarComparator: ValueObjectComparatorBase<PositiveScalar>
{
    protected override bool EqualsTo(PositiveScalar left, PositiveScalar right)
    {
        return left.Equals(right, PositiveScalar.Epsilon);
    }

    protected override int CompareTo(PositiveScalar left, PositiveScalar right)
    {
        // Equality is tested first so values within Epsilon of each other rank as 0; without it,
        // GreaterOrEqual could be false for two values that EqualsTo treats as equal.
        if(left.Equals(right, PositiveScalar.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, PositiveScalar.Epsilon))
        {
            return 1;
        }

        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
