using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;

namespace Galmeria.Collaboration.Core.State;

/// <summary>
/// Repository of models that handles <see cref="Operation"/>s.
/// </summary>
public interface IModelsRepository
{
	/// <summary>
	/// Apply operation to repository.
	/// </summary>
	OperationResult ApplyOperation(Operation operation);

	/// <summary>
	/// Gets state of repository.
	/// </summary>
	public IRepositoryState RepositoryState { get; }
}
