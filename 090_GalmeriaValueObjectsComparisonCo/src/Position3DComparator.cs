/*
 * Compares Position3D values for equality only, passing right by reference with Meter.Epsilon as
 * the tolerance; it advertises just the Equatable group and also serves as the per-element
 * comparator for position lists.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position3DComparator : ValueObjectComparatorBase<Position3D>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Position3D left, Position3D right) => left.Equals(ref right, Meter.Epsilon);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
