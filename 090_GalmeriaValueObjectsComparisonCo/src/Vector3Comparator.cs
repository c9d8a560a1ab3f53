/*
 * Compares Vector3 values for Equatable operators only, equal within a fixed tolerance of 1e-5
 * rather than a type-level Epsilon; CompareTo is not overridden, so ordering would throw
 * NotSupportedException.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Vector3Comparator: ValueObjectComparatorBase<Vector3>
{
    protected override bool EqualsTo(Vector3 left, Vector3 right)
    {
        return left.Equals(ref right, 1e-5d);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
