/*
 * Pairs an InstanceFieldId with a readable data field of T; only the field object is null-checked,
 * and the id is stored as given.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class FieldValue<T>
{
    public FieldValue(InstanceFieldId fieldId, IReadableDataField<T> dataField)
    {
        Guard.ThrowIf.Argument.IsNull(dataField, nameof(dataField));

        FieldId   = fieldId;
        DataField = dataField;
    }

    public InstanceFieldId         FieldId   { get; }
    public IReadableDataField<T>   DataField { get; }
}
