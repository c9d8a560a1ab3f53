/*
 * Reports that a field's open state changed. It adds the boolean values from before and after the
 * change to the field identifier kept by the base class.
 */
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class InstancePropertyOpenStateChangedEventArgs : InstancePropertyChangedEventArgs
{
    [PublicInterface]
    public InstancePropertyOpenStateChangedEventArgs(InstanceFieldId fieldId, bool oldValue, bool newValue)
        : base(fieldId)
    {
        OldValue = oldValue;
        NewValue = newValue;
    }

    [PublicInterface]
    public bool OldValue { get; }

    [PublicInterface]
    public bool NewValue { get; }
}
