/*
 * Collects the reverts of one operation and turns them into an OperationResult. Operations call
 * AppendRevert for each state change, then Build or BuildNoEffectResult; a second build call
 * throws. Fallback undoes whatever has been appended and empties the list.
 */
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;


namespace Galmeria.Collaboration.Core.Result;

/// <summary>
/// As a ref struct it stays on the stack. Copies, such as the one AppendRevert returns, share the
/// reverts list, but each copy has its own built flag.
/// </summary>
internal ref struct OperationResultBuilder
{
	private bool                               _resultBuilt;
	private readonly List<StateChangeRevert> _reverts;
	private readonly IOperationRevertRegistry  _operationRevertRegistry;

	internal OperationResultBuilder( IOperationRevertRegistry       operationRevertRegistry, 
	                                 List<StateChangeRevert> reverts )
	{
		Guard.ThrowIf.Argument.IsNull( operationRevertRegistry, nameof(operationRevertRegistry) );
		Guard.ThrowIf.Argument.IsNull( reverts,                 nameof(reverts)                 );

		_operationRevertRegistry = operationRevertRegistry;
		_reverts                 = reverts;
		_resultBuilt             = false;
	}

	
	public OperationResultBuilder AppendRevert( StateChangeRevert revert )
	{
		Guard.ThrowIf.Argument.IsNull( revert, nameof(revert) );

		ThrowIfBuilt();
		
		_reverts.Add( revert );
		
		return this;
	}


	public OperationResult Build( EventArgs     forwardEvent,
	                              EventArgs     revertEvent,
	                              DataTypeId? affectedObjectTypeId = null )
	{
		Guard.ThrowIf.Argument.IsNull( forwardEvent, nameof(forwardEvent) );
		Guard.ThrowIf.Argument.IsNull( revertEvent,  nameof(revertEvent) );

		ThrowIfBuilt();
		
		_resultBuilt = true;
		
		var changeDescription = new ChangeDescription( forwardEvent, affectedObjectTypeId );
		
		// Creating the OperationRevert registers the next token in the registry, so every effect
		// result takes its place on the registry's stack at build time.
		var revertInfo = new OperationRevertInfo(
		                                         
		                                         new ChangeDescription( revertEvent, affectedObjectTypeId ),
		                                         
		                                         new OperationRevert( _operationRevertRegistry,
		                                                              _reverts.ToConstantList() ) );
		
		return new OperationResult( changeDescription, 
		                            revertInfo );
	}
	
	
	public OperationResult BuildNoEffectResult()
	{
		ThrowIfBuilt();
		
		_resultBuilt = true;

		// The built flag is already set when this throws. For example, after one AppendRevert
		// followed by BuildNoEffectResult, the builder can't be built again.
		if( _reverts.Any() )
			throw new InvalidOperationException( $"Operation can't has no effect since there is {_reverts.Count} reverts" );
		
		return new OperationResult();
	}
	

	internal void Fallback()
	{
		// This temporary OperationRevert registers a token and Revert deregisters it at once, so
		// the registry's stack ends as it began while the reverts run newest first.
		var revert = new OperationRevert( _operationRevertRegistry, 
		                                  _reverts.ToConstantList() );
		
		revert.Revert();
		
		_reverts.Clear();
	}
	

	private void ThrowIfBuilt()
	{
		if( _resultBuilt )
			throw new InvalidOperationException( "Result was already built" );
	}
}
