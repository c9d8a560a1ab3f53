/*
 * Evaluates Equatable and Comparable operators between two PrincipalAngle values with
 * PrincipalAngle.Epsilon as the tolerance, returning -1, 0 or 1 from CompareTo so the base can
 * read the ordering operators off its sign.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PrincipalAngleComparator: ValueObjectComparatorBase<PrincipalAngle>
{
    protected override bool EqualsTo(PrincipalAngle left, PrincipalAngle right)
    {
        return left.Equals(right, PrincipalAngle.Epsilon);
    }

    protected override int CompareTo(PrincipalAngle left, PrincipalAngle right)
    {
        // Checked before GreaterThan so that angles within Epsilon always give 0, keeping Equal
        // and GreaterOrEqual consistent for the same pair.
        if(left.Equals(right, PrincipalAngle.Epsilon))
        {
            return 0;
        }

        if(left.GreaterThan(right, PrincipalAngle.Epsilon))
        {
            return 1;
        }

        // Any pair neither equal within Epsilon nor greater beyond it counts as less.
        return -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
