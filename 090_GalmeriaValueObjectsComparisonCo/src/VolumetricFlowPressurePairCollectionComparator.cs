using System.Collections.Generic;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// One instance is created per request within the application lifetime scope.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowPressurePairCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<VolumetricFlowPressurePair>>
{
    /// <summary>
    /// Only NotSpecified is offered for lists of flow-pressure pairs; the equality and ordering
    /// operators used by scalar quantities are not supported here.
    /// </summary>
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = ConstantList.Create(ComparisonOperator.NotSpecified);
}
