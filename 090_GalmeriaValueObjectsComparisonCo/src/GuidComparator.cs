/*
 * Compares two Guid values for equality through Guid.Equals, which matches the whole 128-bit
 * value; Guid is a struct, so no null guard is needed, and only the Equatable operator group is
 * advertised.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ValueObjectsComparison;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class GuidComparator : ValueObjectComparatorBase<Guid>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Guid left, Guid right) => left.Equals(right);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
