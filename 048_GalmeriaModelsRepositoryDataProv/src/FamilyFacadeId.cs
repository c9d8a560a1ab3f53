/*
 * Reference-type wrapper around a Guid that gives facade ids value semantics: equality, hashing,
 * text and ordering all defer to the wrapped Guid. Every comparison operator, and ==, goes through
 * one private static CompareTo that orders null before any instance. As a result, the operators
 * accept null on either side. Empty wraps Guid.Empty.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public sealed class FamilyFacadeId : IEquatable<FamilyFacadeId>, IComparable<FamilyFacadeId>
{
    private readonly Guid _guidId;

    public FamilyFacadeId(Guid facadeId)
    {
        _guidId = facadeId;
    }

    /// <summary>
    /// A null id throws here instead of converting.
    /// </summary>
    public static explicit operator Guid(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        return facadeId._guidId;
    }

    public bool Equals(FamilyFacadeId? other)
    {
        return other is not null
            && _guidId.Equals(other._guidId);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        return obj is FamilyFacadeId identifier
            && Equals(identifier);
    }

    public override int GetHashCode()
    {
        return _guidId.GetHashCode();
    }

    public override string ToString()
    {
        return _guidId.ToString();
    }

    public static bool operator ==(FamilyFacadeId? left, FamilyFacadeId? right)
    {
        // The ReferenceEquals check in CompareTo returns 0 for two nulls, so null == null is true,
        // while null == Empty is false because null sorts first.
        return CompareTo(left, right) == 0;
    }

    public static bool operator !=(FamilyFacadeId? left, FamilyFacadeId? right)
    {
        return !(left == right);
    }

    public int CompareTo(FamilyFacadeId? other)
    {
        return CompareTo(this, other);
    }

    public static bool operator <(FamilyFacadeId left, FamilyFacadeId right)
    {
        return CompareTo(left, right) < 0;
    }

    public static bool operator <=(FamilyFacadeId left, FamilyFacadeId right)
    {
        return CompareTo(left, right) <= 0;
    }

    public static bool operator >(FamilyFacadeId left, FamilyFacadeId right)
    {
        return CompareTo(left, right) > 0;
    }

    public static bool operator >=(FamilyFacadeId left, FamilyFacadeId right)
    {
        return CompareTo(left, right) >= 0;
    }

    /// <summary>
    /// Same reference or both null gives 0, a null left gives -1, a null right gives 1, and
    /// otherwise the Guid comparison decides; e.g. CompareTo(null, Empty) is -1 and
    /// CompareTo(Empty, null) is 1.
    /// </summary>
    private static int CompareTo(FamilyFacadeId? left, FamilyFacadeId? right)
    {
        if (ReferenceEquals(left, right))
            return 0;

        if (left is null)
            return -1;

        if (right is null)
            return 1;

        return left._guidId.CompareTo(right._guidId);
    }

    public static readonly FamilyFacadeId Empty = new(Guid.Empty);
}
