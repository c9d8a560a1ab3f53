using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// The chain of instances an object is placed in, from the top (outermost) instance down to the
/// instance that holds it directly.
/// </summary>
public sealed class InstanceContextId : IEquatable<InstanceContextId>
{
    public static readonly InstanceContextId EmptyContextId = new(in ContextPath.EmptyContextPath);

    public InstanceContextId(in ContextPath rootPathId)
    {
        RootPathId = rootPathId;
    }

    public ContextPath RootPathId { get; }

    public int Length => RootPathId.Length;

    public bool IsEmpty() => RootPathId.IsEmpty;

    /// <summary>
    /// The id of the instance that holds the object directly (the last one of the chain).
    /// </summary>
    public RepositoryObjectId GetTailContextId() => RootPathId.Last();

    /// <summary>
    /// The context without its last count ids (the ones nearest the instance).
    /// </summary>
    public InstanceContextId TrimTail(int count) => count == 0 ? this : new InstanceContextId(RootPathId.Take(Length - count));

    /// <summary>
    /// The top (outermost) instance of the chain.
    /// </summary>
    public InstanceId GetTopContextId() => new(RootPathId.First());

    public bool Equals(InstanceContextId? other) => other is not null && RootPathId.Equals(other.RootPathId);

    public override bool Equals(object? obj) => obj is InstanceContextId id && Equals(id);

    public override int GetHashCode() => RootPathId.GetHashCode();

    public static bool operator ==(InstanceContextId? left, InstanceContextId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(InstanceContextId? left, InstanceContextId? right) => !(left == right);

    [Localizable(false)]
    public override string ToString() => RootPathId.ToString();
}
