/*
 * Identifies a reference-dictionary field by name. Two instances are equal when their text matches
 * ordinally, and ids of other DataFieldId kinds never equal one of these, even with the same text.
 */
using System;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class DataReferenceDictionaryFieldId : DataFieldId, IEquatable<DataReferenceDictionaryFieldId>
{
    public DataReferenceDictionaryFieldId(string fieldId)
        : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    /// <summary>
    /// Chosen only when both operands are statically of this type. Two nulls are equal, one null is
    /// not, and otherwise the texts are compared.
    /// </summary>
    public static bool operator ==(
        DataReferenceDictionaryFieldId? left,
        DataReferenceDictionaryFieldId? right)
    {
        if ((left is null) || (right is null))
        {
            return ReferenceEquals(left, right);
        }

        return left.FieldId == right.FieldId;
    }

    public static bool operator !=(
        DataReferenceDictionaryFieldId? left,
        DataReferenceDictionaryFieldId? right) => !(left == right);

    public bool Equals(DataReferenceDictionaryFieldId? other)
    {
        return string.Equals(FieldId, other?.FieldId, StringComparison.Ordinal);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        return obj is DataReferenceDictionaryFieldId anotherFieldId && Equals(anotherFieldId);
    }

    /// <summary>
    /// Stays consistent with Equals because both rest on the same text.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
