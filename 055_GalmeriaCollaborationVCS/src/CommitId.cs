namespace Galmeria.Collaboration.VCS;

/// <summary>
/// Is a unique identifier for a commit.
/// </summary>
public sealed class CommitId : IEquatable<CommitId>
{
    /// <summary>
    /// Wraps Guid.Empty and serves as the shared empty identifier that other commits can point to
    /// as a parent.
    /// </summary>
    public static CommitId EmptyId { get; } = new(Guid.Empty);

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.constructor()"]/summary'/>
    public CommitId()
    {
        // Each new identifier gets a fresh random Guid; use the internal constructor to rebuild a
        // known one.
        _commitId = Guid.NewGuid();
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.constructor(Guid"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.constructor(Guid"]/param[@name="commitId"]'/>
    internal CommitId(Guid commitId)
    {
        _commitId = commitId;
    }

    private readonly Guid _commitId;

    internal Guid ToGuid() => _commitId;

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.Equals(Object)"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.Equals(Object)"]/param[@name="obj"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.Equals(Object)"]/returns'/>
    public override bool Equals(object? obj) => obj is CommitId commitId && Equals(commitId);

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.GetHashCode"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.GetHashCode"]/returns'/>
    public override int GetHashCode() => _commitId.GetHashCode();

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.ToString"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.ToString"]/returns'/>
    public override string ToString() => _commitId.ToString("N");

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Equality(CommitId"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Equality(CommitId"]/param[@name="left"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Equality(CommitId"]/param[@name="right"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Equality(CommitId"]/returns'/>
    public static bool operator ==(CommitId left, CommitId right) => Equals(left, right);

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Inequality(CommitId"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Inequality(CommitId"]/param[@name="left"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Inequality(CommitId"]/param[@name="right"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="CommitId.op_Inequality(CommitId"]/returns'/>
    public static bool operator !=(CommitId left, CommitId right) => !(left == right);

    /// <summary>
    /// Compares the wrapped Guids, so two separately built identifiers holding the same Guid are
    /// equal and hash alike.
    /// </summary>
    public bool Equals(CommitId? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return _commitId.Equals(other._commitId);
    }
}
