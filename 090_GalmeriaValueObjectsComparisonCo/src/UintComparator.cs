/*
 * Compares uint operands exactly, with no tolerance, for equality and ordering; the base unboxes
 * each operand with a cast to uint, so a boxed int or long throws InvalidCastException.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class UintComparator: ValueObjectComparatorBase<uint>
{
    protected override bool EqualsTo(uint left, uint right)
    {
        return left == right;
    }

    protected override int CompareTo(uint left, uint right)
    {
        // Only the sign of this result is read by the base, for example 3 against 5 gives a
        // negative value, so Less holds.
        return left.CompareTo(right);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
