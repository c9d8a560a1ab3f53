/*
 * Evaluates Equatable and Comparable operators between two Temperature values, with
 * Temperature.Epsilon as the tolerance for both equality and ordering.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TemperatureComparator : ValueObjectComparatorBase<Temperature>
{
    protected override bool EqualsTo(Temperature left, Temperature right)
    {
        // NotEqual is the negation of this, so temperatures within Epsilon of each other are
        // neither unequal nor ordered.
        return left.Equals(right, Temperature.Epsilon);
    }

    protected override int CompareTo(Temperature left, Temperature right)
    {
        // Tolerant equality comes first so that readings within Epsilon always rank as 0,
        // consistent with EqualsTo.
        if(left.Equals(right, Temperature.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Temperature.Epsilon))
        {
            return 1;
        }

        // Any pair that is neither equal within Epsilon nor greater beyond it counts as less.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
