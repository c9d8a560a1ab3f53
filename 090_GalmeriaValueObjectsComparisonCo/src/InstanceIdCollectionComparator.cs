/*
 * Compares two read-only lists of InstanceId, both required to be non-null. Equality goes through
 * the SequenceContainsSameElements extension, while containment holds when every element of the
 * right list appears somewhere in the left list. Because both checks are implemented, the
 * Equatable and Containable operator groups are advertised together.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InstanceIdCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<InstanceId>>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(IReadOnlyList<InstanceId> left, IReadOnlyList<InstanceId> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Equality is delegated entirely to the SequenceContainsSameElements extension.
        return left.SequenceContainsSameElements(right);
    }

    /// <inheritdoc />
    protected override Boolean Contains(IReadOnlyList<InstanceId> left, IReadOnlyList<InstanceId> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Walks the right list and stops at the first element missing from left; for example left
        // [a, b, c] with right [c, a] gives true, and right [a, d] returns false at d.
        foreach (var element in right.ToReadOnly())
        {
            if (!left.Contains(element))
            {
                return false;
            }
        }
        // An empty right list never enters the loop and so counts as contained in any left list.
        return true;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);
}
