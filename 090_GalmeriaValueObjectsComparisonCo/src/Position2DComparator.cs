/*
 * Compares Position2D values for equality only, passing right by reference and using Meter.Epsilon
 * as the tolerance; no ordering is defined, so only the Equatable group is advertised.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position2DComparator : ValueObjectComparatorBase<Position2D>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Position2D left, Position2D right) => left.Equals(ref right, Meter.Epsilon);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
