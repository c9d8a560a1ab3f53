/*
 * Builds a ModelState for a given model identifier, for internal use.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.State;

internal interface IModelStateFactory
{
	ModelState Create(ModelId modelId);
}
