/*
 * Write side of model state; each change method returns a StateChangeRevert delegate.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.State;

internal interface IModelStateInternal : IModelState
{
	StateChangeRevert SetRootObjectId(ModelObjectId objectId);

	StateChangeRevert CreateObject(ModelObjectId objectId, DataTypeId dataType);

	/// <summary>
	/// Gives writable object access, as SetValueOperation uses.
	/// </summary>
	IObjectStateInternal GetModifiableObject(ModelObjectId objectId);
}
