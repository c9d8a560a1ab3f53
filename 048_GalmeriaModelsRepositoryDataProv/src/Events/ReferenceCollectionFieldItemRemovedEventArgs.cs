/*
 * Event data for a reference removed from a collection field. The field identifier is null-checked
 * in the base constructor and again in this constructor's body.
 */
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class ReferenceCollectionFieldItemRemovedEventArgs : ReferenceCollectionFieldItemChangedEventArgs
{
    [PublicInterface]
    public ReferenceCollectionFieldItemRemovedEventArgs(InstanceId toObjectId,
        DataReferenceCollectionFieldId toFieldId,
        InstanceId referencedObjectId)
        : base(toObjectId, toFieldId, referencedObjectId) => Guard.ThrowIf.Argument.IsNull(toFieldId);
}
