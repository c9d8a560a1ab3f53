using Galmeria.Collaboration.Core.Operations;

namespace Galmeria.Collaboration.Core.Merging;

/// <summary>
/// Merges operations.
/// </summary>
public interface IOperationsMerger
{
	/// <summary>
	/// Merges two operations.
	/// </summary>
	/// <param name="localOperations">Local operations of repository.</param>
	/// <param name="otherOperations">Other operations to merge with.</param>
	/// <returns>List of <see cref="MergeConflict"/>s.</returns>
	IReadOnlyList<MergeConflict> MergeOperations(
		IReadOnlyCollection<Operation> localOperations,
		IReadOnlyCollection<Operation> otherOperations);
}
