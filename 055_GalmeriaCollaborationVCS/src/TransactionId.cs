/*
 * Wraps a Guid as a transaction identifier. Equality, hashing and the string form all follow that
 * Guid, so two instances holding the same Guid are equal.
 */
namespace Galmeria.Collaboration.VCS;

public sealed class TransactionId
{
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="TransactionId.constructor()"]/summary'/>
    public TransactionId()
    {
        _transactionId = Guid.NewGuid();
    }

    internal TransactionId(Guid transactionId)
    {
        _transactionId = transactionId;
    }

    private readonly Guid _transactionId;

    public Guid ToGuid() => _transactionId;

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is TransactionId transactionId && _transactionId.Equals(transactionId._transactionId);
    }

    public override int GetHashCode()
    {
        return _transactionId.GetHashCode();
    }

    public override string ToString()
    {
        // Format "N" gives 32 hex digits with no hyphens.
        return _transactionId.ToString("N");
    }
}
