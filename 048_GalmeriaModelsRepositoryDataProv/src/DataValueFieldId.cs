/*
 * Identifies a value field by name. Equality requires this exact type and ordinally equal text, so
 * value ids never equal reference ids of the same name, and the hash comes from the base.
 */
using System;
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class DataValueFieldId : DataFieldId, IEquatable<DataValueFieldId>
{
    /// <summary>
    /// A single shared instance built from string.Empty. Equality is by text, so a separately built
    /// id with the same text still equals it.
    /// </summary>
    public static DataValueFieldId Empty { get; } = new DataValueFieldId(string.Empty);

    public DataValueFieldId([Localizable(false)] string fieldId)
        : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    /// <summary>
    /// Applies only when both sides are statically of this type. Null equals only null; otherwise
    /// the texts are compared.
    /// </summary>
    public static bool operator ==(
        DataValueFieldId? left,
        DataValueFieldId? right)
    {
        if ((left is null) || (right is null))
        {
            return ReferenceEquals(left, right);
        }

        return left.FieldId == right.FieldId;
    }

    public static bool operator !=(
        DataValueFieldId? left,
        DataValueFieldId? right) => !(left == right);

    public bool Equals(DataValueFieldId? other)
    {
        return string.Equals(FieldId, other?.FieldId, StringComparison.Ordinal);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        return obj is DataValueFieldId anotherFieldId && Equals(anotherFieldId);
    }

    /// <summary>
    /// Stays in step with Equals, since both use the same stored text.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
