namespace Galmeria.Collaboration.VCS;

/// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.class"]/remarks'/>
public sealed class Branch
{
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.constructor(BranchId"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.constructor(BranchId"]/param[@name="id"]'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.constructor(BranchId"]/param[@name="branchName"]'/>
    public Branch(BranchId id, string branchName)
    {
        // Both arguments are rejected when null, so every branch always has a name and an
        // identifier; the name is kept as given, so an empty name still passes.
        Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));

        // Both values are fixed at construction; the branch exposes no way to rename it or change
        // its identifier.
        Id = id;
        BranchName = branchName;
    }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.BranchName"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.BranchName"]/value'/>
    public string BranchName { get; }

    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.Id"]/summary'/>
    /// <include file='Resources/TextDoc.xml' path='doc/member[@name="Branch.Id"]/value'/>
    public BranchId Id { get; }
}
