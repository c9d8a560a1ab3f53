/*
 * Evaluates Equatable and Comparable operators between two Voltage values, using Voltage.Epsilon
 * as the tolerance for equality and for the greater-than test.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VoltageComparator: ValueObjectComparatorBase<Voltage>
{
    protected override bool EqualsTo(Voltage left, Voltage right)
    {
        return left.Equals(right, Voltage.Epsilon);
    }

    protected override int CompareTo(Voltage left, Voltage right)
    {
        // Checked first so that voltages within Epsilon rank as 0, keeping ordering consistent
        // with EqualsTo.
        if(left.Equals(right, Voltage.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, Voltage.Epsilon))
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
