using System;

namespace Galmeria.ModelsRepository.Objects;

/// <summary>
/// Атрибут, указывающий идентификатор объекта.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class DataTypeAttribute : Attribute, IDataTypeAttribute
{
 #region Constructors (1)

    /// <summary>
    /// Инициализирует атрибут.
    /// </summary>
    /// <param name="dataTypeId">Строковый идентификатор объекта.</param>
    public DataTypeAttribute(string dataTypeId)
    {
        // Null is rejected so DataName is never null. An empty string passes this check unchanged.
        Guard.ThrowIf.Argument.IsNull(dataTypeId);
        DataName = dataTypeId;
    }

 #endregion Constructors

 #region Properties (1)

    /// <inheritdoc />
    public string DataName { get; }

 #endregion Properties
}
