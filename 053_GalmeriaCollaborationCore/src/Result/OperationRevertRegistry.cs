/*
 * Hands out revert tokens in increasing order and keeps them on a stack, so only the most recently
 * registered token can be deregistered.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;


namespace Galmeria.Collaboration.Core.Result;

[InstancePerRequest( typeof( IDataProviderLifetimeTag ) )]
internal sealed class OperationRevertRegistry : IOperationRevertRegistry
{
	private readonly Stack<RevertToken> _registeredTokens = new();
	private          int                _lastCreatedToken;

	public RevertToken RegisterNextOperation()
	{
		// The pre-increment makes the first token 1.
		var token = new RevertToken( ++_lastCreatedToken );
		_registeredTokens.Push( token );
		return token;
	}

	
	public void DeregisterLastOperation( RevertToken token )
	{
		if( _registeredTokens.Count == 0 )
			throw new InvalidOperationException( $"Token {token} can't be deregistered since the stack is empty" );

		// With tokens 1 and 2 registered, deregistering 1 throws because 2 is on top.
		if( !_registeredTokens.Peek().Equals( token ) )
			throw new InvalidOperationException( $"Token {token} differs from token on top of the" +
			                                     $" stack {_registeredTokens.Peek()}" );

		_registeredTokens.Pop();
	}
}
