using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of an object as placed in a context: the data object and the chain of instances above it.
/// </summary>
public readonly struct InstanceId : IEquatable<InstanceId>
{
    public static readonly InstanceId Empty = new(RepositoryObjectId.Empty);

    private readonly RepositoryObjectId? _dataObjectId;
    private readonly InstanceContextId? _contextId;

    public InstanceId(RepositoryObjectId dataObjectId)
        : this(dataObjectId, InstanceContextId.EmptyContextId)
    {
    }

    public InstanceId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId);
        Guard.ThrowIf.Argument.IsNull(contextId);

        _dataObjectId = dataObjectId;
        _contextId = contextId;
    }

    public RepositoryObjectId DataObjectId => _dataObjectId ?? RepositoryObjectId.Empty;

    public InstanceContextId ContextId => _contextId ?? InstanceContextId.EmptyContextId;

    /// <summary>
    /// The object at the top of the chain: the first context element, or the data object itself
    /// when the context is empty.
    /// </summary>
    public RepositoryObjectId TopObjectId => ContextId.IsEmpty() ? DataObjectId : ContextId.RootPathId.First();

    public bool IsEmpty() => DataObjectId.Equals(RepositoryObjectId.Empty) && ContextId.IsEmpty();

    public InstanceId GetTopInstanceId() => ContextId.IsEmpty() ? this : new InstanceId(ContextId.RootPathId.First());

    /// <summary>
    /// The instance that holds this object directly, in its own context; Empty when the context is empty.
    /// </summary>
    public InstanceId GetBottomInstanceId()
    {
        var path = ContextId.RootPathId;
        if (path.IsEmpty)
        {
            return Empty;
        }

        var bottomContext = path.Take(path.Length - 1);
        return new InstanceId(path.Last(), new InstanceContextId(in bottomContext));
    }

    /// <summary>
    /// Element of the full path (context elements, then the data object) at the given depth.
    /// </summary>
    public RepositoryObjectId GetRootPathElement(int depth)
    {
        Guard.ThrowIf.Argument.OutOfRange(depth, 0, ContextId.Length);

        return depth == ContextId.Length ? DataObjectId : ContextId.RootPathId.At(depth);
    }

    /// <summary>
    /// True when the other id is this one placed in further context above (the same data object, and
    /// this context is the lower end of the other's).
    /// </summary>
    public bool IsBaseFor(InstanceId other)
    {
        if (!DataObjectId.Equals(other.DataObjectId) || other.ContextId.Length < ContextId.Length)
        {
            return false;
        }

        var otherPath = other.ContextId.RootPathId;
        return otherPath.Skip(otherPath.Length - ContextId.Length).Equals(ContextId.RootPathId);
    }

    /// <summary>
    /// Places this id into the given context: its elements go above the current ones.
    /// </summary>
    public InstanceId AppendToTop(InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);

        if (contextId.IsEmpty())
        {
            return this;
        }

        var path = ContextId.RootPathId.AppendToTop(contextId.RootPathId);
        return new InstanceId(DataObjectId, new InstanceContextId(in path));
    }

    /// <summary>
    /// The context that this instance forms for the objects inside it.
    /// </summary>
    public InstanceContextId ToContextId()
    {
        var path = ContextId.RootPathId.PushToTail(DataObjectId);
        return new InstanceContextId(in path);
    }

    public bool Equals(InstanceId other) => DataObjectId.Equals(other.DataObjectId) && ContextId.Equals(other.ContextId);

    public override bool Equals(object? obj) => obj is InstanceId id && Equals(id);

    public override int GetHashCode() => HashHelpers.Combine(DataObjectId.GetHashCode(), ContextId.GetHashCode());

    public static bool operator ==(InstanceId left, InstanceId right) => left.Equals(right);

    public static bool operator !=(InstanceId left, InstanceId right) => !left.Equals(right);

    [Localizable(false)]
    public override string ToString() => ContextId.IsEmpty() ? DataObjectId.ToString() : $"{ContextId}, {DataObjectId}";
}
