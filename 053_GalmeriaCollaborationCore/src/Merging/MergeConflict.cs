using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Guard;

namespace Galmeria.Collaboration.Core.Merging;

/// <summary>
/// Merge conflict.
/// </summary>
public sealed class MergeConflict
{
	/// <summary>
	/// Internal, so conflicts are created only inside this assembly. Both operations are required.
	/// </summary>
	internal MergeConflict(Operation localOperation, Operation otherOperation)
	{
		otherOperation.ThrowIf().IsNull();
		localOperation.ThrowIf().IsNull();

		LocalOperation = localOperation;
		OtherOperation = otherOperation;
	}

	/// <summary>
	/// Gets local operation that caused the conflict.
	/// </summary>
	public Operation LocalOperation { get; }

	/// <summary>
	/// Gets operation to others repository that caused the conflict.
	/// </summary>
	public Operation OtherOperation { get; }
}
