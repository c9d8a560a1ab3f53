/*
 * Identifies one registered operation by its sequence number. Equality and the hash code use only
 * that number; a default token holds 0, while the registry's first token is 1.
 */
namespace Galmeria.Collaboration.Core.Result;

internal readonly struct RevertToken : IEquatable<RevertToken>
{
	private readonly int _sequenceNumber;
	
	public RevertToken( int sequenceNumber )
	{
		_sequenceNumber = sequenceNumber;
	}
	
	public bool Equals( RevertToken other )
	{
		return _sequenceNumber == other._sequenceNumber;
	}
	

	public override bool Equals( object? obj )
	{
		if( obj is null )
			return false;

		return obj is RevertToken other && Equals( other );
	}
	

	public override int GetHashCode()
	{
		return _sequenceNumber;
	}
}
