using System.Linq;

namespace Galmeria.Collaboration.VCS;

/// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.class"]/remarks'/>
public sealed class BranchId
{
    private readonly Guid _branchId;

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.constructor()"]/summary'/>
    public BranchId()
        : this(Guid.NewGuid())
    {
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.constructor(Guid"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.constructor(Guid"]/param[@name="branchId"]'/>
    internal BranchId(Guid branchId)
    {
        // Equality, hashing and text all come from this Guid alone; PersistInt plays no part in
        // them.
        _branchId = branchId;
        // Folds the sixteen Guid bytes as value * 397 + byte in unchecked int arithmetic, so it
        // wraps silently on overflow. For bytes 1 then 2 the first steps give 1, then 399.
        // Distinct Guids may share a value.
        PersistInt = branchId.ToByteArray().Aggregate(0, (value, newByte) => value * 397 + newByte);
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.PersistInt"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.PersistInt"]/value'/>
    public int PersistInt { get; }

    /// <summary>
    /// Internal so that only this assembly, such as the serializer helpers, reads the raw Guid.
    /// </summary>
    internal Guid ToGuid() => _branchId;
    
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.Equals(Object)"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.Equals(Object)"]/param[@name="obj"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.Equals(Object)"]/returns'/>
    public override bool Equals(object? obj)
    {
        // Same instance short-circuits before the Guid comparison.
        if (ReferenceEquals(this, obj))
            return true;

        return obj is BranchId branchId && _branchId.Equals(branchId._branchId);
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.GetHashCode"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.GetHashCode"]/returns'/>
    public override int GetHashCode()
    {
        return _branchId.GetHashCode();
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.ToString"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="BranchId.ToString"]/returns'/>
    public override string ToString()
    {
        // The "N" format gives 32 hex digits with no hyphens or braces.
        return _branchId.ToString("N");
    }

    /// The equality operator.
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    public static bool operator ==(BranchId? left, BranchId? right)
    {
        // Two nulls compare equal; a null against an instance compares unequal, without calling
        // Equals on null.
        if (left is null || right is null)
            return ReferenceEquals(left, right);

        return left.Equals(right);
    }

    /// The inequality operator.
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    public static bool operator !=(BranchId? left, BranchId? right)
    {
        return !(left == right);
    }
}
