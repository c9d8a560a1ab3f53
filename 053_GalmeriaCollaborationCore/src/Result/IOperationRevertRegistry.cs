/*
 * Issues a RevertToken on registration and takes a token back on deregistration.
 */
namespace Galmeria.Collaboration.Core.Result;

internal interface IOperationRevertRegistry
{
	RevertToken RegisterNextOperation();

	void DeregisterLastOperation(RevertToken token);
}
