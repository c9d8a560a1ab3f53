/*
 * Event data for a model's root object identifier being replaced. It holds the model together with
 * the previous and the new root identifiers.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class RootModelObjectIdSetEventArgs : EventArgs
{
    [PublicInterface]
    public RootModelObjectIdSetEventArgs(ModelId modelId, RepositoryObjectId oldRootId, RepositoryObjectId newRootId)
    {
        // Both root identifiers are checked for null, while the model identifier is stored without
        // a check.
        Guard.ThrowIf.Argument.IsNull(newRootId);
        Guard.ThrowIf.Argument.IsNull(oldRootId);

        ModelId = modelId;
        OldRootId = oldRootId;
        NewRootId = newRootId;
    }

    [PublicInterface]
    public ModelId ModelId { get; }

    [PublicInterface]
    public RepositoryObjectId OldRootId { get; }

    [PublicInterface]
    public RepositoryObjectId NewRootId { get; }
}
