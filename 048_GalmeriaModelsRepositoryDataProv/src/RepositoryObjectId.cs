/*
 * Identifies a repository object by its model, its id in the model and an optional generated part,
 * compared by value over all three.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of an object in the repository: its model, its id in the model and, for objects generated from
/// another one, the generated part.
/// </summary>
public sealed class RepositoryObjectId : IEquatable<RepositoryObjectId>
{
    public static readonly RepositoryObjectId Empty = new(new ModelId(Guid.Empty), ModelObjectId.Null);

    public RepositoryObjectId(ModelId modelId, ModelObjectId id)
        : this(modelId, id, null)
    {
    }

    public RepositoryObjectId(ModelId modelId, ModelObjectId id, uint? generatedId)
    {
        Guard.ThrowIf.Argument.IsNull(modelId);

        ModelId = modelId;
        Id = id;
        GeneratedId = generatedId;
    }

    public ModelId ModelId { get; }

    public ModelObjectId Id { get; }

    /// <summary>
    /// Null for objects that are not generated; null and 0 are different values, so they give
    /// different ids.
    /// </summary>
    public uint? GeneratedId { get; }

    public bool Equals(RepositoryObjectId? other)
    {
        if (other is null)
        {
            return false;
        }

        // The same reference is equal at once; otherwise the three parts are compared, the struct
        // id first.
        return ReferenceEquals(this, other)
               || (Id.Equals(other.Id) && GeneratedId == other.GeneratedId && ModelId.Equals(other.ModelId));
    }

    public override bool Equals(object? obj) => obj is RepositoryObjectId id && Equals(id);

    /// <summary>
    /// Combines exactly the parts that Equals compares, so equal ids hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(ModelId, Id, GeneratedId);

    public static bool operator ==(RepositoryObjectId? left, RepositoryObjectId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(RepositoryObjectId? left, RepositoryObjectId? right) => !(left == right);

    /// <summary>
    /// The formatter gives the exact length first, and string.Create lets TryFormat write the
    /// characters straight into the new string.
    /// </summary>
    [Localizable(false)]
    public override string ToString() => string.Create(RepositoryObjectIdFormatter.CalculateStringLength(this), this,
        static (span, id) => RepositoryObjectIdFormatter.TryFormat(id, span));
}
