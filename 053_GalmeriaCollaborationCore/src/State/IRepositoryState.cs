using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.State;

/// <summary>
/// State of models repository.
/// </summary>
public interface IRepositoryState
{
	/// <summary>
	/// Gets all models root identifiers.
	/// </summary>
	IEnumerable<RepositoryObjectId> GetModelRootsIds();

	/// <summary>
	/// Gets model state by identifier.
	/// </summary>
	IModelState GetModel(ModelId modelId);

	/// <summary>
	/// Try to get model state by identifier.
	/// </summary>
	bool TryGetModel(ModelId modelId, [MaybeNullWhen(false)] out IModelState modelState);
}
