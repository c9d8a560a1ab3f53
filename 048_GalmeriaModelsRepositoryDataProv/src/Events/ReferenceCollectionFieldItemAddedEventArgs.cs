/*
 * Event data for a reference added to a collection field. The field identifier is null-checked in
 * the base constructor and again in this constructor's body.
 */
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class ReferenceCollectionFieldItemAddedEventArgs : ReferenceCollectionFieldItemChangedEventArgs
{
    [PublicInterface]
    public ReferenceCollectionFieldItemAddedEventArgs(InstanceId toObjectId,
        DataReferenceCollectionFieldId toFieldId,
        InstanceId referencedObjectId)
        : base(toObjectId, toFieldId, referencedObjectId) => Guard.ThrowIf.Argument.IsNull(toFieldId);
}
