/*
 * Event data for a single reference field being assigned. It identifies the owning object and the
 * field and holds the new and old referenced identifiers.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class SingleReferenceFieldSetEventArgs : EventArgs
{
    /// <summary>
    /// The new value comes before the old one here, unlike the other old-and-new event data in
    /// these files. Only the owner and the field are null-checked.
    /// </summary>
    [PublicInterface]
    public SingleReferenceFieldSetEventArgs(RepositoryObjectId toObjectId, DataReferenceFieldId toFieldId,
        RepositoryObjectId newValue, RepositoryObjectId oldValue)
    {
        Guard.ThrowIf.Argument.IsNull(toObjectId);
        Guard.ThrowIf.Argument.IsNull(toFieldId);
        ToObjectId = toObjectId;
        ToFieldId = toFieldId;
        NewValue = newValue;
        OldValue = oldValue;
    }

    [PublicInterface]
    public RepositoryObjectId ToObjectId { get; }

    [PublicInterface]
    public DataReferenceFieldId ToFieldId { get; }

    [PublicInterface]
    public RepositoryObjectId NewValue { get; }

    [PublicInterface]
    public RepositoryObjectId OldValue { get; }
}
