/*
 * Offers only Equatable operators for RepositoryObjectId, decided by the type's own Equals;
 * CompareTo is not overridden, so an ordering operator that reached it would throw
 * NotSupportedException.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RepositoryObjectIdComparator: ValueObjectComparatorBase<RepositoryObjectId>
{
    protected override bool EqualsTo(RepositoryObjectId left, RepositoryObjectId right)
    {
        // Null is rejected here as well as in the base, so this hook throws rather than calling
        // Equals on null.
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        return left.Equals(right);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
