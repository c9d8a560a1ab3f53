/*
 * Holds the identifier of a deleted repository object as event data. The constructor checks that
 * identifier for null before storing it.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class InstanceDeletedEventArgs : EventArgs
{
    [PublicInterface]
    public InstanceDeletedEventArgs(RepositoryObjectId deletedId)
    {
        Guard.ThrowIf.Argument.IsNull(deletedId);
        DeletedId = deletedId;
    }

    [PublicInterface]
    public RepositoryObjectId DeletedId { get; }
}
