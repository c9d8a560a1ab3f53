/*
 * Event data for a change to a field's value. It keeps the old and new values as nullable objects,
 * where null means the value was undefined on that side of the change.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class InstancePropertyValueChangedEventArgs : InstancePropertyChangedEventArgs
{
    private readonly object? _oldValue;
    private readonly object? _newValue;

    public InstancePropertyValueChangedEventArgs(InstanceFieldId fieldId, object? oldValue, object? newValue)
        : base(fieldId)
    {
        _oldValue = oldValue;
        _newValue = newValue;
    }

    /// <summary>
    /// Test WasDefined or Defined before calling the matching getter. Each getter throws
    /// InvalidOperationException when its stored value is null.
    /// </summary>
    [PublicInterface]
    public bool WasDefined => _oldValue != null;

    [PublicInterface]
    public bool Defined => _newValue != null;

    [PublicInterface]
    public object GetOldValue() => _oldValue ?? throw new InvalidOperationException("Old value was not defined");

    [PublicInterface]
    public object GetNewValue() => _newValue ?? throw new InvalidOperationException("New value is not defined");
}
