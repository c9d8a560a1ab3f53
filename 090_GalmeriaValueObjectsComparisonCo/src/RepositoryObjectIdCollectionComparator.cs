/*
 * Evaluates Equatable and Containable operators between two read-only lists of RepositoryObjectId;
 * equality is delegated to SequenceContainsSameElements, while containment checks ids one by one.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Guard;
using Galmeria.Extensions;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RepositoryObjectIdCollectionComparator: ValueObjectComparatorBase<IReadOnlyList<RepositoryObjectId>>
{
    protected override bool EqualsTo(IReadOnlyList<RepositoryObjectId> left, IReadOnlyList<RepositoryObjectId> right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        return left.SequenceContainsSameElements(right);
    }

    /// <summary>
    /// Containment means every id in right appears in left, found by scanning left once per id, and
    /// the first missing id ends the loop with false. An empty right list yields true, and extra
    /// ids in left do not matter: left [a, b, c] contains right [c, a] but not [a, d].
    /// </summary>
    protected override bool Contains(IReadOnlyList<RepositoryObjectId> left, IReadOnlyList<RepositoryObjectId> right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);

        foreach(var repositoryObjectId in right.ToReadOnly())
        {
            if(!left.Contains(repositoryObjectId))
            {
                return false;
            }
        }

        return true;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);
}
