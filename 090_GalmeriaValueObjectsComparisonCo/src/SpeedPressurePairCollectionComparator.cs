/*
 * Lists of SpeedPressurePair support only NotSpecified, so no hook is overridden: that operator is
 * always true after the null checks and cast, and any other operator yields false.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedPressurePairCollectionComparator: ValueObjectComparatorBase<IReadOnlyList<SpeedPressurePair>>
{
    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = ConstantList.Create(ComparisonOperator.NotSpecified);
}
