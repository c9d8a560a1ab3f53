/*
 * Base event data for a change to one field of an instance. It stores the field identifier as
 * given, without a null check.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public class InstancePropertyChangedEventArgs : EventArgs
{
    [PublicInterface]
    public InstancePropertyChangedEventArgs(InstanceFieldId fieldId) => FieldId = fieldId;

    [PublicInterface]
    public InstanceFieldId FieldId { get; }
}
