/*
 * Holds the outcome of one applied operation: either no effect, or a change description paired
 * with what is needed to revert it. The parameterless constructor makes the no-effect case and the
 * other constructor makes the effect case, so HasEffect alone tells which fields are set.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;


namespace Galmeria.Collaboration.Core.Result;


public sealed class OperationResult
{
	private readonly ChangeDescription? _changeDescription;
	private readonly OperationRevertInfo? _revertInfo;
	
	/// <summary>
	/// Tells the compiler that both fields are non-null when this is true, which lets the getters
	/// return them without null checks.
	/// </summary>
	[MemberNotNullWhen(true, nameof(_changeDescription), nameof(_revertInfo))]
	public bool HasEffect { get; }

	
	internal OperationResult()
	{
		HasEffect = false;
	} 
	
	
	internal OperationResult( ChangeDescription changeDescription,
	                          OperationRevertInfo revertInfo )
	{
		Guard.ThrowIf.Argument.IsNull( changeDescription, nameof(changeDescription) );
		Guard.ThrowIf.Argument.IsNull( revertInfo,        nameof(revertInfo)        );
		
		HasEffect          = true;
		_changeDescription = changeDescription;
		_revertInfo        = revertInfo;
	}


	public ChangeDescription GetChangeDescription()
	{
		if( !HasEffect ) 
			throw new InvalidOperationException( "Operation had no effect" );
		
		return _changeDescription;
	}


	public OperationRevertInfo GetRevertInfo()
	{
		if( !HasEffect ) 
			throw new InvalidOperationException( "Operation had no effect" );
		
		return _revertInfo;
	}
}
