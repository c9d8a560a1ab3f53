/*
 * Lists of SpeedColorPair support only NotSpecified: the base returns true for that operator once
 * both operands are non-null and cast, and false for every other operator.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedColorPairCollectionComparator: ValueObjectComparatorBase<IReadOnlyList<SpeedColorPair>>
{
    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = ConstantList.Create(ComparisonOperator.NotSpecified);
}
