/*
 * Undoes one operation by running its recorded state-change reverts, guarded by a token from the
 * revert registry. The token is taken when the object is built, and Revert hands it back before
 * running any revert.
 */
using Galmeria.Collaboration.Core.State;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;


namespace Galmeria.Collaboration.Core.Result;

internal sealed class OperationRevert : IOperationRevert
{
	private readonly ConstantList<StateChangeRevert>   _changeReverts;
	private readonly IOperationRevertRegistry          _revertRegistry;
	private readonly RevertToken                       _token;
	
	internal OperationRevert( IOperationRevertRegistry       revertRegistry, 
	                          ConstantList<StateChangeRevert> stateChangeReverts )
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized( stateChangeReverts.IsValid, nameof(stateChangeReverts) );
		Guard.ThrowIf.Argument.IsNull(                 revertRegistry,                  nameof(revertRegistry) );
		
		_changeReverts  = stateChangeReverts;
		_revertRegistry = revertRegistry;
		_token          = _revertRegistry.RegisterNextOperation();
	}

	public void Revert()
	{
		// The registry refuses any but the newest operation, so operations are reverted in reverse order.
		_revertRegistry.DeregisterLastOperation( _token );

		// Walking from the end undoes the newest change first; with reverts A then B, B runs
		// before A.
		for( var i = _changeReverts.Count - 1; i >= 0; i-- )
			_changeReverts[i]();
	}
}
