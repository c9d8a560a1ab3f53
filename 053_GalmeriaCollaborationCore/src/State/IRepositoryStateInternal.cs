/*
 * Adds model creation and writable model access to repository state; StateChangeRevert is the
 * delegate that mutators return.
 */
using Galmeria.ModelsRepository.DataProvider;


namespace Galmeria.Collaboration.Core.State;

internal delegate void StateChangeRevert();

internal interface IRepositoryStateInternal : IRepositoryState
{
	IModelStateInternal GetModifiableModel(ModelId modelId);

	StateChangeRevert CreateModel(ModelId modelId);
}
