/*
 * Compares VolumetricFlow values within VolumetricFlow.Epsilon and offers both the equatable and
 * the comparable operator groups. EqualsTo uses the tolerant equality, and CompareTo runs that
 * same equality first and then GreaterThan.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects;
using Galmeria.Common.ValueObjects.HVAC;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowComparator : ValueObjectComparatorBase<VolumetricFlow>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(VolumetricFlow left, VolumetricFlow right)
    {
        return left.Equals(right, VolumetricFlow.Epsilon);
    }

    protected override int CompareTo(VolumetricFlow left, VolumetricFlow right)
    {
        if (left.Equals(right, VolumetricFlow.Epsilon))
            return 0;
        // This line is reached only after Equals with the epsilon has returned false, so a value
        // that is not GreaterThan counts as smaller and gets -1.
        if (left.GreaterThan(right, VolumetricFlow.Epsilon))
            return 1;
        return -1;
    }
}
