/*
 * Event data for a change to a value field on an instance. It names the instance and the field and
 * holds the old and new values as plain objects.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class PropertyChangedEventArgs : EventArgs
{
    [PublicInterface]
    public PropertyChangedEventArgs(InstanceId id, DataValueFieldId fieldId, object oldValue, object newValue)
    {
        // The field and both values must be non-null, so unlike
        // InstancePropertyValueChangedEventArgs this type cannot express an undefined value. The
        // instance identifier is not checked.
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(oldValue);
        Guard.ThrowIf.Argument.IsNull(newValue);
        Id = id;
        FieldId = fieldId;
        OldValue = oldValue;
        NewValue = newValue;
    }

    [PublicInterface]
    public InstanceId Id { get; }

    [PublicInterface]
    public DataValueFieldId FieldId { get; }

    [PublicInterface]
    public object OldValue { get; }

    [PublicInterface]
    public object NewValue { get; }
}
