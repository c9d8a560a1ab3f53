/*
 * Compares two GraphicSymbolPath values for equality through GraphicSymbolPath.Equals, rejecting
 * null on either side first; only the Equatable operator group is advertised.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class GraphicSymbolPathComparator : ValueObjectComparatorBase<GraphicSymbolPath>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(GraphicSymbolPath left, GraphicSymbolPath right)
    {
        // Right is guarded before left, so with both null the right-side check is the one that
        // throws.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        return left.Equals(right);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
