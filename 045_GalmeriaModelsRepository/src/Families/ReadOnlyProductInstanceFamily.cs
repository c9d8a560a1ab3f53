/*
 * Read-only struct wrapper around an IReadOnlyFamily that exposes its Id, typed property lookup by
 * field id, and the wrapped object itself. Equality and hash code delegate to the wrapped family,
 * so two wrappers are equal exactly when their families are. A default instance skips the
 * constructor guard and has a null _value, so any member call on it throws NullReferenceException.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public readonly struct ReadOnlyProductInstanceFamily : IEquatable<ReadOnlyProductInstanceFamily>
{
    private readonly IReadOnlyFamily _value;

    public ReadOnlyProductInstanceFamily(IReadOnlyFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        _value = value;
    }


    public FamilyId Id => _value.Id;

    /// <summary>
    /// The null check on fieldId runs here, before the call reaches the wrapped family.
    /// </summary>
    public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        return _value.GetProperty<T>(fieldId);
    }


    #region Operators

    public IReadOnlyFamily AsRepositoryObject() => _value;

    #endregion


    #region Equality

    /// <summary>
    /// Follows whatever equality IReadOnlyFamily defines, which is reference equality unless that
    /// type overrides it.
    /// </summary>
    public bool Equals(ReadOnlyProductInstanceFamily other) => _value.Equals(other._value);

    public override bool Equals(object obj)
    {
        if (obj is ReadOnlyProductInstanceFamily other)
            return Equals(other);
        return false;
    }

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ReadOnlyProductInstanceFamily left, ReadOnlyProductInstanceFamily right) => left.Equals(right);

    public static bool operator !=(ReadOnlyProductInstanceFamily left, ReadOnlyProductInstanceFamily right) => !(left == right);

    #endregion
}
