/*
 * Base type for named field identifiers that compare by ordinal text. The text is interned, so
 * equal text yields the same string instance and Equals can compare references; the ordinal hash
 * is computed once. Ordering treats null as smaller than any instance, both in CompareTo and in
 * the comparison operators.
 */
using System;

namespace Galmeria.ModelsRepository.DataProvider;

public abstract class DataFieldId : IComparable<DataFieldId>
{
    protected readonly string FieldId;

    private readonly int _hashCode;

    protected DataFieldId(string fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        // Interning is what lets Equals use ReferenceEquals on FieldId while still matching equal
        // text.
        FieldId = string.Intern(fieldId);
        _hashCode = FieldId.GetHashCode(StringComparison.Ordinal);
    }

    public static explicit operator string(DataFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return fieldId.FieldId;
    }

    public override string ToString() => FieldId;

    public override int GetHashCode() => _hashCode;

    public int CompareTo(DataFieldId? other)
    {
        if (ReferenceEquals(this, other))
        {
            return 0;
        }

        if (other is null)
        {
            return 1;
        }

        return string.Compare(FieldId, other.FieldId, StringComparison.Ordinal);
    }

    /// <summary>
    /// The shown subclasses override this with a same-type check. The base == operator calls Equals
    /// virtually, so ids of different subclasses with the same text compare unequal through it.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is null)
        {
            return false;
        }

        if (obj is not DataFieldId fieldId)
        {
            return false;
        }

        return ReferenceEquals(FieldId, fieldId.FieldId);
    }

    public static bool operator ==(DataFieldId? left, DataFieldId? right)
    {
        return left is null ? right is null : left.Equals(right);
    }

    public static bool operator !=(DataFieldId left, DataFieldId right)
    {
        return !(left == right);
    }

    /// <summary>
    /// With a null left operand, null &lt; x holds only for non-null x; with a null right operand,
    /// CompareTo returns 1, so a non-null left is never less than null.
    /// </summary>
    public static bool operator <(DataFieldId? left, DataFieldId? right)
    {
        return left is null ? right is not null : left.CompareTo(right) < 0;
    }

    public static bool operator <=(DataFieldId? left, DataFieldId? right)
    {
        return left is null || left.CompareTo(right) <= 0;
    }

    public static bool operator >(DataFieldId? left, DataFieldId? right)
    {
        return left is not null && left.CompareTo(right) > 0;
    }

    public static bool operator >=(DataFieldId? left, DataFieldId? right)
    {
        return left is null ? right is null : left.CompareTo(right) >= 0;
    }
}
