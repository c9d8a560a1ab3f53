/*
 * Builds a tree of imported objects in which each node carries an instance id, a name and its
 * import conflict. Nodes are created first and then linked into the tree with AddChild.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Guard;

namespace Galmeria.Cloning.Data;

public sealed class ImportedObjectRelationsTreeNodeWithConflicts
{
    private readonly List<ImportedObjectRelationsTreeNodeWithConflicts> _children = new List<ImportedObjectRelationsTreeNodeWithConflicts>();

    public ImportedObjectRelationsTreeNodeWithConflicts(InstanceId objectId, string objectName, ImportConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(objectName);
        ObjectId = objectId;
        ObjectName = objectName;
        Conflict = conflict;
    }

    /// <summary>
    /// Internal, so code outside this assembly sees only the name and conflict, not the id.
    /// </summary>
    internal InstanceId ObjectId { get; }

    public string ObjectName { get; }

    /// <summary>
    /// Each read calls ToReadOnly on the private list, so callers can add children only through
    /// AddChild.
    /// </summary>
    public ReadOnlyList<ImportedObjectRelationsTreeNodeWithConflicts> Children => _children.ToReadOnly();

    public ImportConflict Conflict { get; }

    public void AddChild(ImportedObjectRelationsTreeNodeWithConflicts children)
    {
        Guard.ThrowIf.Argument.IsNull(children);
        _children.Add(children);
    }
}

public enum ImportConflict
{
    Deprecated,
    AlreadyImported,
    None,
}
