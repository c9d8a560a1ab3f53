using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.State;

/// <summary>
/// State of direct model.
/// </summary>
public interface IModelState
{
	/// <summary>
	/// Gets identifier of root object.
	/// </summary>
	ModelObjectId GetRootObject();

	/// <summary>
	/// Gets all objects from the model.
	/// </summary>
	IEnumerable<IObjectState> GetObjects();

	/// <summary>
	/// Gets object state by identifier.
	/// </summary>
	IObjectState GetObject(ModelObjectId objectId);

	/// <summary>
	/// Tries to get object state by identifier.
	/// </summary>
	bool TryGetObject(ModelObjectId objectId, [MaybeNullWhen(false)] out IObjectState objectState);
}
