/*
 * TransformationMatrix supports only NotSpecified, which the base treats as always true after the
 * null checks and cast; every other operator gives false, so no hook is overridden.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TransformationMatrixComparator: ValueObjectComparatorBase<TransformationMatrix>
{
    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = ConstantList.Create(ComparisonOperator.NotSpecified);
}
