/*
 * Evaluates Equatable and Comparable operators between two Resistance values, using
 * Resistance.Epsilon as the tolerance for both equality and ordering.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ResistanceComparator: ValueObjectComparatorBase<Resistance>
{
    protected override bool EqualsTo(Resistance left, Resistance right)
    {
        return left.Equals(right, Resistance.Epsilon);
    }

    protected override int CompareTo(Resistance left, Resistance right)
    {
        // Tolerant equality comes first so resistances within Epsilon give 0; otherwise
        // GreaterOrEqual could be false for a pair that Equal reports as equal.
        if(left.Equals(right, Resistance.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Resistance.Epsilon))
        {
            return 1;
        }

        // Reached when left is neither equal within Epsilon nor greater beyond it.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
