/*
 * Shared event data for one reference being added to or removed from a collection field. It holds
 * the owning instance, the field and the referenced instance.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public class ReferenceCollectionFieldItemChangedEventArgs : EventArgs
{
    /// <summary>
    /// Protected, so only derived classes build it. Of the three identifiers, only the field
    /// identifier is null-checked.
    /// </summary>
    [PublicInterface]
    protected ReferenceCollectionFieldItemChangedEventArgs(InstanceId toObjectId,
        DataReferenceCollectionFieldId toFieldId,
        InstanceId referencedObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(toFieldId);
        ToObjectId = toObjectId;
        ToFieldId = toFieldId;
        ReferencedObjectId = referencedObjectId;
    }

    [PublicInterface]
    public InstanceId ToObjectId { get; }

    [PublicInterface]
    public DataReferenceCollectionFieldId ToFieldId { get; }

    [PublicInterface]
    public InstanceId ReferencedObjectId { get; }
}
