/*
 * Wraps a data type name that compares by ordinal, case-sensitive text, with its hash computed
 * once in the constructor. The name is not interned, so Equals compares contents. This type does
 * not derive from DataFieldId, so a type id never equals a field id.
 */
using Galmeria.Functional;

using System;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class DataTypeId : IEquatable<DataTypeId>
{
    private readonly string _typeId;
    private readonly int _hashCode;

    public DataTypeId(string dataTypeId)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypeId);

        _typeId = dataTypeId;
        _hashCode = _typeId.GetHashCode(StringComparison.Ordinal);
    }

    /// <summary>
    /// A null argument is never equal, and a null name cannot occur because the constructor rejects
    /// it.
    /// </summary>
    public bool Equals(DataTypeId? other) => other is not null && string.Equals(_typeId, other._typeId, StringComparison.Ordinal);

    public static explicit operator string(DataTypeId dataTypeId)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypeId);

        return dataTypeId._typeId;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        return obj is DataTypeId anotherDataTypeId && Equals(anotherDataTypeId);
    }

    public override int GetHashCode() => _hashCode;

    public override string ToString() => _typeId;
}
