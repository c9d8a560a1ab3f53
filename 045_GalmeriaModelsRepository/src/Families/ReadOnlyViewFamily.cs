/*
 * Read-only struct wrapper around an IReadOnlyFamily that exposes its Id and family description
 * instead of property lookup. Equality, hashing and the operators delegate to the wrapped family.
 * A default instance carries a null _value, and its members throw.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public readonly struct ReadOnlyViewFamily : IEquatable<ReadOnlyViewFamily>
{
    private readonly IReadOnlyFamily _value;

    public ReadOnlyViewFamily(IReadOnlyFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        _value = value;
    }


    public FamilyId Id => _value.Id;

    /// <summary>
    /// Read through from the wrapped family on each access, not cached in the struct.
    /// </summary>
    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    #region Operators

    public IReadOnlyFamily AsRepositoryObject() => _value;

    #endregion


    #region Equality

    public bool Equals(ReadOnlyViewFamily other) => _value.Equals(other._value);

    public override bool Equals(object obj)
    {
        if (obj is ReadOnlyViewFamily other)
            return Equals(other);
        return false;
    }

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ReadOnlyViewFamily left, ReadOnlyViewFamily right) => left.Equals(right);

    public static bool operator !=(ReadOnlyViewFamily left, ReadOnlyViewFamily right) => !(left == right);

    #endregion
}
