/*
 * Finds conflicts between two operation lists. Each list is first reduced to one operation per
 * group that the overlap comparer counts as equal. Every remaining local operation with an equal
 * operation in the other set is then paired into a MergeConflict. Empty input on either side gives
 * an empty list.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.Core.Operations;
using Guard;

namespace Galmeria.Collaboration.Core.Merging;

/// <summary>
/// Merges operations.
/// </summary>
[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class OperationsMerger : IOperationsMerger
{
	/// <inheritdoc />
	public IReadOnlyList<MergeConflict> MergeOperations(
		IReadOnlyCollection<Operation> localOperations,
		IReadOnlyCollection<Operation> otherOperations)
	{
		otherOperations.ThrowIf().IsNull();
		localOperations.ThrowIf().IsNull();

		var localOperationsCollection = BuildCollectionOfNotOverlappingOperationsLastPriority(localOperations);
		var otherOperationsCollection = BuildCollectionOfNotOverlappingOperationsLastPriority(otherOperations);

		var conflicts = new List<MergeConflict>();
		foreach (var otherOperation in localOperationsCollection)
		{
			// TryGetValue returns the other side's stored operation, not the local key.
			if (otherOperationsCollection.TryGetValue(otherOperation, out var conflictedOtherOperation))
			{
				conflicts.Add(new MergeConflict(otherOperation, conflictedOtherOperation));
			}
		}

		return conflicts;
	}

	private HashSet<Operation> BuildCollectionOfNotOverlappingOperationsLastPriority(
		IReadOnlyCollection<Operation> operations)
	{
		var collection = new HashSet<Operation>(new OverlappedOperationComparer());
		// HashSet.Add ignores items equal to one already added, so adding in reverse keeps the
		// latest operation. For overlapping [A1, A2], A2 is kept and A1 dropped.
		foreach (var operation in operations.Reverse())
		{
			collection.Add(operation);
		}

		return collection;
	}
}
