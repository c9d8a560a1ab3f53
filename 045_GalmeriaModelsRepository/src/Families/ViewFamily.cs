/*
 * Writable struct wrapper around an IFamily that gives typed IPropertyInstance access by field id.
 * It converts to ReadOnlyViewFamily either explicitly or implicitly. Equality and hashing delegate
 * to the wrapped family, as they do in the read-only wrappers.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public readonly struct ViewFamily : IEquatable<ViewFamily>
{
    private readonly IFamily _value;

    public ViewFamily(IFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        _value = value;
    }


    public FamilyId Id => _value.Id;

    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        return _value.GetProperty<T>(fieldId);
    }


    #region Operators

    /// <summary>
    /// The read-only view wraps the result of IFamily.AsReadOnly rather than this struct's own
    /// field.
    /// </summary>
    public ReadOnlyViewFamily AsReadOnly() => new(_value.AsReadOnly());

    /// <summary>
    /// Lets a ViewFamily be passed wherever a ReadOnlyViewFamily is expected. It calls AsReadOnly
    /// on every conversion, so converting a default instance throws.
    /// </summary>
    public static implicit operator ReadOnlyViewFamily(ViewFamily predefinedFamily) => predefinedFamily.AsReadOnly();

    #endregion


    #region Equality

    public bool Equals(ViewFamily other) => _value.Equals(other._value);

    public override bool Equals(object obj)
    {
        if (obj is ViewFamily other)
            return Equals(other);
        return false;
    }

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ViewFamily left, ViewFamily right) => left.Equals(right);

    public static bool operator !=(ViewFamily left, ViewFamily right) => !(left == right);

    #endregion
}
